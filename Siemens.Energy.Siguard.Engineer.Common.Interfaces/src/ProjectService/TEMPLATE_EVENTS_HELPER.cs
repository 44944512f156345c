/*
 * Binds this helper to the Events part of the PDP configuration. Create2Tables lets the base fill
 * its tables first, then maps this object's runtime type name to the single PDP_CONFIGEvents class
 * and to the tag "Events".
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
    public class TEMPLATE_EVENTS_HELPER : XSD_HELPER, ITemplateEventsHelper
    {
        public static String keTag = "Events";

        protected override void Create2Tables()
        {
            base.Create2Tables();

            if (!type_table.ContainsKey(GetType().ToString()))
            {
                type_table.Add(GetType().ToString(), typeof(PDP_CONFIG.PDP_CONFIGEvents));
            }

            // Each table is checked on its own, so a key already present in type_table does not
            // stop tag_table from being filled.
            if (!tag_table.ContainsKey(GetType().ToString()))
            {
                tag_table.Add(GetType().ToString(), keTag);
            }
        }
        public TEMPLATE_EVENTS_HELPER() : base() { ; }
        public TEMPLATE_EVENTS_HELPER(IConfigData iconfigdata, String XmlConfig)
            : base(iconfigdata, XmlConfig) { ; }

    }
}
