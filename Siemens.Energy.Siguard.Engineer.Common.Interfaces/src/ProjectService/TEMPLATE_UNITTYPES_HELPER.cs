/*
 * Binds this helper to the UnitTypes part of the PDP configuration. After the base fills its
 * tables, Create2Tables maps this object's runtime type name to the tag "UnitTypes" and to an
 * array type.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using System.Xml.Schema;
using Microsoft.Practices.CompositeUI;
using Siemens.Energy.Siguard.Engineer.ProjectService;

namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
    public class TEMPLATE_UNITTYPES_HELPER : XSD_HELPER, ITemplateUnittypesHelper
    {
        public static String keTag = "UnitTypes";

        protected override void Create2Tables()
        {
            base.Create2Tables();

            if (!type_table.ContainsKey(GetType().ToString()))
            {
                // UnitTypes is held as a sequence of PDP_CONFIGUnitType entries. An existing
                // mapping for this type name is left as it is.
                type_table.Add(GetType().ToString(), typeof(PDP_CONFIG.PDP_CONFIGUnitType[]));
            }

            if (!tag_table.ContainsKey(GetType().ToString()))
            {
                tag_table.Add(GetType().ToString(), keTag);
            }
        }
        public TEMPLATE_UNITTYPES_HELPER() : base() { ; }
        /// <summary>
        /// Both constructors only forward to XSD_HELPER. This one passes on the config data and the
        /// XML configuration string.
        /// </summary>
        public TEMPLATE_UNITTYPES_HELPER(IConfigData iconfigdata, String XmlConfig)
            : base(iconfigdata, XmlConfig) { ; }
    }
}
