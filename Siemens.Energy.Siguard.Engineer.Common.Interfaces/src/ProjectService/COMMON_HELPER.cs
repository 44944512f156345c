/*
 * Binds this helper to the Common part of the PDP configuration. Create2Tables lets the base fill
 * type_table and tag_table first, then maps this object's runtime type name to the
 * PDP_CONFIGCommon class and to the tag in keTag.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using System.Xml.Schema;
using Microsoft.Practices.CompositeUI;
using  Siemens.Energy.Siguard.Engineer.ProjectService;

namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
    public class COMMON_HELPER : XSD_HELPER, IApplicationCommonHelper
    {
        public static String keTag = "Common";

        protected override void Create2Tables()
        {
            base.Create2Tables();

            // GetType() gives the runtime type, so a subclass registers under its own name. An
            // entry already present is kept unchanged.
            if (!type_table.ContainsKey(GetType().ToString()))
            {
                type_table.Add(GetType().ToString(), typeof(PDP_CONFIG.PDP_CONFIGCommon));
            }

            if (!tag_table.ContainsKey(GetType().ToString()))
            {
                tag_table.Add(GetType().ToString(), keTag);
            }
        }
        public COMMON_HELPER() : base() { ; }
        public COMMON_HELPER(IConfigData iconfigdata, String XmlConfig)
            : base(iconfigdata, XmlConfig) { ; }
    }
}
