/*
 * Creates, duplicates and deletes the PSR entries of a PDP_CONFIG application configuration held
 * in an IConfigData, together with their jobs, modes and the application-result records that
 * mirror each output. New PSRs and jobs are deep-copied from a template that InitTemplates4New
 * decodes from embedded Base64 XML and caches in template_applications; NewPSR and NewJOB call it
 * first. Deletion cascades downward: DeletePSR removes every job through DeleteJob, which removes
 * every mode through DeleteMODE, and each level can drop the matching records through
 * DeleteApplicationResult. Duplication copies a PSR or job and then rebuilds its jobs and modes
 * through DuplicateJob and NewMODE, so each copy draws fresh ids from ProjectService.GetUniqueId
 * and gets its own results. Arrays grow and shrink through HCloner.ResizeMe with shift-down
 * copies, and results are appended at index NoApplicationResults right after that counter is
 * incremented.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using System.Xml.Serialization;

namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
    /// <summary>
    /// Helper registered in the base class tables under its own runtime type name. Most operations
    /// work on the config passed in, but NewMODE and the result records made by NewJOB and
    /// DuplicateJob always go through ProjectService.ApplicationConfigData, whichever config object
    /// the caller hands over.
    /// </summary>
    public sealed class PSR_HELPER : XSD_HELPER, IPPSH_HELPER
    {
        /// <summary>
        /// Invariant culture for every id and float conversion here, so ids stored as text such as
        /// "1001" and frequencies such as "0.80" convert the same way under every user locale.
        /// </summary>
        private static System.Globalization.CultureInfo m_Ci = System.Globalization.CultureInfo.InvariantCulture;

        /// <summary>
        /// Tag string that Create2Tables registers for this type in tag_table.
        /// </summary>
        public  static string keTag = "PSRs";

        /// <summary>
        /// Adds entries keyed by this type's full name, mapping it to the PSRs container type and
        /// to keTag. Each entry is added only when its key is absent, so a repeated call never
        /// throws on a duplicate key and the first registered value is kept.
        /// </summary>
        protected override void Create2Tables()
        {
            // Base entries are set up first, then this type's own entries are added on top of
            // them.
            base.Create2Tables();

            // Which type is this? We use the table to resolve wildcarded tags.
            if (!type_table.ContainsKey(this.GetType().ToString()))
                type_table.Add(this.GetType().ToString(), typeof(PDP_CONFIG.PDP_CONFIGApplicationsPSRs));
            // Tag used to parameterized the xml.
            if (!tag_table.ContainsKey(this.GetType().ToString()))
                tag_table.Add(this.GetType().ToString(), PSR_HELPER.keTag);
        }

        /// <summary>
        /// Parameterless form leaves all setup to the XSD_HELPER base constructor.
        /// </summary>
        public PSR_HELPER()
            : base()
        {

        }

        /// <summary>
        /// Hands the config data and XML config text to the base constructor; nothing PSR-specific
        /// happens here.
        /// </summary>
        public PSR_HELPER(IConfigData iconfigdata, string XmlConfig)
            : base(iconfigdata, XmlConfig)
        {

        }

        /// <summary>
        /// Column indices read by NewMODE's column argument: 0 takes value as the mode name, 1
        /// clears both frequency limits, 2 and 3 parse value as the minimum or maximum frequency.
        /// </summary>
        private const int COL4_MIN_F = 2;
        private const int COL4_MAX_F = 3;
        /// <summary>
        /// DuplicateJob passes this column so that copied modes keep their source names.
        /// </summary>
        private const int COL4_MODE_NAME = 0;
        private const int COL4_YN = 1;

        /// <summary>
        /// Loads the template applications into iconfigdata.template_applications by decoding the
        /// embedded Base64 text as UTF-8 XML, writing it to a file and deserializing it as
        /// PDP_CONFIG. With fn null the call does nothing once a template is cached; otherwise it
        /// writes a temporary file and deletes it after reading. With a path in fn it always
        /// rewrites that file and reloads, and the file is kept. NewPSR and NewJOB need the
        /// template to hold PSRs.PSR[0] with at least one job.
        /// </summary>
        public void InitTemplates4New(IConfigData iconfigdata, string fn)
        {
            // The guard applies only when fn is null, so passing an explicit path forces a reload
            // even when a template is already cached.
            if (iconfigdata.template_applications != null && fn == null)
                return;

            // The template is stored as fixed Base64 fragments appended in order. They form valid
            // Base64 only when joined exactly as they stand, so no fragment may be reordered,
            // trimmed or split differently.
            StringBuilder sb = new StringBuilder("");
            sb.Append("PD94bWwgdmVyc2lvbj0iMS4wIiBlbmNvZGluZz0idXRmLTgiIHN0YW5kYWxvbmU9Im5vIj8+DQo8IS0tQ3JlYXRlZCBieSBTSUdVQVJELVBEUCBFbmdpbmVlciBWZXJzaW9uIDIuMC4xLjMwIGF0IDA3LzIzLzIwMTAgMTg6MzI6MDItLT4NCjxQRFBfQ09ORklHIHhtbG5zOnhzaT0iaHR0cDovL3d3dy53My5vcmcvMjAwMS9YTUxTY2hlbWEtaW5zdGFuY2UiIHhzaTpub05hbWVzcGFjZVNjaGVtYUxvY2F0aW9uPSJQRFBfQ29uZmlnLnhzZCIgcHJvZHVjdE5hbWU9IlNJR1VBUkQtUERQIiB2ZXJzaW9uPSJWMi4w");
            sb.Append("MCI+CQ0KCTxDb21tb24+DQogICAgPFBEUCBpcEFkZHJlc3M9IjEyNy4wLjAuMSIgcG9ydD0iNTkxNTIiIHJldGVudGlvblBlcmlvZD0iNjAiIHJldGVudGlvblBlcmlvZEFyY2hpdmVNYXg9IjM2MDAiIHRpbWVvdXQ9IjQiIG5vRGF0YUN5Y2xlVGltZUlu");
            sb.Append("TXM9IjEwMDAiIHBvcnRBcHBsaWNhdGlvbkRhdGE9IjU5MTUzIiByZXRlbnRpb25QZXJpb2RBcHBsaWNhdGlvbkRhdGE9IjcwIiB0aW1lb3V0QXBwbGljYXRpb25EYXRhPSI0IiAvPg0KICAgIDxQcm90b2NvbCBub09mVGhyZWFkcz0iMiIgcmVjb3ZlcnlE");
            sb.Append("ZWxheT0iNSIgY2hhdHRlckJsb2NraW5nRHVyYXRpb249IjIiIHJjdkVyclRvbGVyYW5jZUNvdW50PSIzIiB0aW1lU3luY0FjdGl2ZT0idHJ1ZSIgLz4NCiAgICA8QXJjaGl2ZSBwYXRoVG9SaW5nQnVmZmVyPSJEOlxTaWVtZW5zIEVuZXJneVxTSUdVQVJE");
            sb.Append("LVBEUFxBcmNoaXZlXFJpbmdCdWZmZXIiIHBhdGhUb1Blcm1hbmVudEJ1ZmZlcj0iRDpcU2llbWVucyBFbmVyZ3lcU0lHVUFSRC1QRFBcQXJjaGl2ZVxQZXJtYW5lbnRCdWZmZXIiIHBhdGhUb0NTVj0iRDpcU2llbWVucyBFbmVyZ3lcU0lHVUFSRC1QRFBc");
            sb.Append("Q1NWLUV4cG9ydCIgcGFydER1cmF0aW9uSW5NaW49IjE4MCIgcGFydHNJblJpbmdCdWZmZXI9IjU2IiBidWZmZXJFeHRlbnRzUGVyUGFydD0iMyIgYnVmZmVyRXh0ZW5kc0V2ZW50cz0iMjAwMDAwIj4NCiAgICAgIDxDYWNoZVBhcmFtZXRlclRhYmxlPg0K");
            sb.Append("ICAgICAgICA8Q2FjaGUgcmVwUmF0ZT0iNSIgZHVyYXRpb249IjgiIC8+DQogICAgICAgIDxDYWNoZSByZXBSYXRlPSIxMCIgZHVyYXRpb249IjciIC8+DQogICAgICAgIDxDYWNoZSByZXBSYXRlPSIyNSIgZHVyYXRpb249IjYiIC8+DQogICAgICAgIDxD");
            sb.Append("YWNoZSByZXBSYXRlPSI1MCIgZHVyYXRpb249IjUiIC8+DQogICAgICA8L0NhY2hlUGFyYW1ldGVyVGFibGU+DQogICAgPC9BcmNoaXZlPg0KICAgIDxVSUFwcGxpY2F0aW9uIGdlQ29uZmlnRmlsZT0iQzpcU2lndWFyZFxUZXN0R2VvQ29uZmlnLWV4dGVu");
            sb.Append("ZGVkLnhtbCIgLz4NCiAgPC9Db21tb24+DQogIDxFdmVudHM+DQogICAgPFRyYW5zaXRpb24gYXBwZWFyaW5nPSJhcHBlYXJpbmciIGRpc2FwcGVhcmluZz0iZGlzYXBwZWFyaW5nIiAvPg0KICAgIDxJbmNpZGVudEtleXM+DQogICAgICA8SW5jaWRlbnRL");
            sb.Append("ZXkga2V5PSJMaWNlbnNlRXJyb3IiIHRleHQ9IkxpY2Vuc2UgRXJyb3IiIGVsZW1lbnRUeXBlPSJOb0VsZW0iIGFkZGl0aW9uPSJNaXNzaW5nIGxpY2Vuc2UgZm9yICNVTkxJQ0VOU0VERkVBVFVSRSMiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5");
            sb.Append("PSJDb21tRmFpbCIgdGV4dD0iUE1VIGRldmljZSBjb21tdW5pY2F0aW9uIGZhaWx1cmUiIGVsZW1lbnRUeXBlPSJQTVVkZXZpY2UiIGFkZGl0aW9uPSIiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5PSJDb21tRmFpbCIgdGV4dD0iUERDIGNvbW11bmljYXRp");
            sb.Append("b24gZmFpbHVyZSIgZWxlbWVudFR5cGU9IlBEQyIgYWRkaXRpb249IiIgLz4NCiAgICAgIDxJbmNpZGVudEtleSBrZXk9IkNvbW1GYWlsIiB0ZXh0PSJJQ0NQIFJlbW90ZSAgY29tbXVuaWNhdGlvbiBmYWlsdXJlIiBlbGVtZW50VHlwZT0iSUNDUCIgYWRk");
            sb.Append("aXRpb249IiIgLz4NCiAgICAgIDxJbmNpZGVudEtleSBrZXk9IkNvbW1GYWlsIiB0ZXh0PSJPUEMgIGRldmljZSBjb21tdW5pY2F0aW9uIGZhaWx1cmUiIGVsZW1lbnRUeXBlPSJPUEMiIGFkZGl0aW9uPSIiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5");
            sb.Append("PSJTdG9wQ29tbSIgdGV4dD0iUE1VIENvbW11bmljYXRpb24gc3RvcCBjb21tYW5kIiBlbGVtZW50VHlwZT0iUE1VZGV2aWNlIiBhZGRpdGlvbj0iIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iU3RvcENvbW0iIHRleHQ9IlBEQyBDb21tdW5pY2F0");
            sb.Append("aW9uIHN0b3AgY29tbWFuZCIgZWxlbWVudFR5cGU9IlBEQyIgYWRkaXRpb249IiIgLz4NCiAgICAgIDxJbmNpZGVudEtleSBrZXk9IlN0b3BDb21tIiB0ZXh0PSJJQ0NQIFJlbW90ZSBDb21tdW5pY2F0aW9uIHN0b3AgY29tbWFuZCIgZWxlbWVudFR5cGU9");
            sb.Append("IklDQ1AiIGFkZGl0aW9uPSIiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5PSJTdG9wQ29tbSIgdGV4dD0iT1BDIENvbW11bmljYXRpb24gc3RvcCBjb21tYW5kIiBlbGVtZW50VHlwZT0iT1BDIiBhZGRpdGlvbj0iIiAvPg0KICAgICAgPEluY2lkZW50");
            sb.Append("S2V5IGtleT0iQ29tbVN0b3BwZWQiIHRleHQ9IlBNVSBDb21tdW5pY2F0aW9uIHN0b3BwZWQiIGVsZW1lbnRUeXBlPSJQTVVkZXZpY2UiIGFkZGl0aW9uPSIiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5PSJDb21tU3RvcHBlZCIgdGV4dD0iUERDIENv");
            sb.Append("bW11bmljYXRpb24gc3RvcHBlZCIgZWxlbWVudFR5cGU9IlBEQyIgYWRkaXRpb249IiIgLz4NCiAgICAgIDxJbmNpZGVudEtleSBrZXk9IkNvbW1TdG9wcGVkIiB0ZXh0PSJJQ0NQIFJlbW90ZSBDb21tdW5pY2F0aW9uIHN0b3BwZWQiIGVsZW1lbnRUeXBl");
            sb.Append("PSJJQ0NQIiBhZGRpdGlvbj0iIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iQ29tbVN0b3BwZWQiIHRleHQ9Ik9QQyBDb21tdW5pY2F0aW9uIHN0b3BwZWQiIGVsZW1lbnRUeXBlPSJPUEMiIGFkZGl0aW9uPSIiIC8+DQogICAgICA8SW5jaWRlbnRL");
            sb.Append("ZXkga2V5PSJDb25maWdFcnJvciIgdGV4dD0iUE1VIGRldmljZSBjb25maWd1cmF0aW9uIGVycm9yIiBlbGVtZW50VHlwZT0iUE1VZGV2aWNlIiBhZGRpdGlvbj0iIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iQ29uZmlnRXJyb3IiIHRleHQ9IlBE");
            sb.Append("QyBjb25maWd1cmF0aW9uIGVycm9yIiBlbGVtZW50VHlwZT0iUERDIiBhZGRpdGlvbj0iIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iQ29uZmlnRXJyb3IiIHRleHQ9IkFwcGxpY2F0aW9uIElTRCBjb25maWd1cmF0aW9uIGVycm9yIiBlbGVtZW50");
            sb.Append("VHlwZT0iSVNEIiBhZGRpdGlvbj0iIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iQ29uZmlnRXJyb3IiIHRleHQ9IkFwcGxpY2F0aW9uIFBTUiBjb25maWd1cmF0aW9uIGVycm9yIiBlbGVtZW50VHlwZT0iUFNSIiBhZGRpdGlvbj0iIiAvPg0KICAg");
            sb.Append("ICAgPEluY2lkZW50S2V5IGtleT0iQ29uZmlnRXJyb3IiIHRleHQ9IklDQ1AgUmVtb3RlIGNvbmZpZ3VyYXRpb24gZXJyb3IiIGVsZW1lbnRUeXBlPSJJQ0NQIiBhZGRpdGlvbj0iIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iQ29uZmlnRXJyb3Ii");
            sb.Append("IHRleHQ9Ik9QQyBjb25maWd1cmF0aW9uIGVycm9yIiBlbGVtZW50VHlwZT0iT1BDIiBhZGRpdGlvbj0iIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iUmVzdGFydCIgdGV4dD0iQXBwbGljYXRpb24gUmVzdGFydCIgZWxlbWVudFR5cGU9Ik5vRWxl");
            sb.Append("bSIgYWRkaXRpb249IiIgLz4NCiAgICAgIDxJbmNpZGVudEtleSBrZXk9IlBEUExpbWl0TG93M1Zpb2xhdGVkIiB0ZXh0PSJMaW1pdCBMb3cgMyB2aW9sYXRlZCIgZWxlbWVudFR5cGU9IkNoYW5uZWwiIGFkZGl0aW9uPSJ2YWx1ZSAjVkFMVUUjICNVTklU");
            sb.Append("IyIgLz4NCiAgICAgIDxJbmNpZGVudEtleSBrZXk9IlBEUExpbWl0TG93MlZpb2xhdGVkIiB0ZXh0PSJMaW1pdCBMb3cgMiB2aW9sYXRlZCIgZWxlbWVudFR5cGU9IkNoYW5uZWwiIGFkZGl0aW9uPSJ2YWx1ZSAjVkFMVUUjICNVTklUIyIgLz4NCiAgICAg");
            sb.Append("IDxJbmNpZGVudEtleSBrZXk9IlBEUExpbWl0TG93MVZpb2xhdGVkIiB0ZXh0PSJMaW1pdCBMb3cgMSB2aW9sYXRlZCIgZWxlbWVudFR5cGU9IkNoYW5uZWwiIGFkZGl0aW9uPSJ2YWx1ZSAjVkFMVUUjICNVTklUIyIgLz4NCiAgICAgIDxJbmNpZGVudEtl");
            sb.Append("eSBrZXk9IlBEUExpbWl0SGlnaDFWaW9sYXRlZCIgdGV4dD0iTGltaXQgSGlnaCAxIHZpb2xhdGVkIiBlbGVtZW50VHlwZT0iQ2hhbm5lbCIgYWRkaXRpb249InZhbHVlICNWQUxVRSMgI1VOSVQjIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iUERQ");
            sb.Append("TGltaXRIaWdoMlZpb2xhdGVkIiB0ZXh0PSJMaW1pdCBIaWdoIDIgdmlvbGF0ZWQiIGVsZW1lbnRUeXBlPSJDaGFubmVsIiBhZGRpdGlvbj0idmFsdWUgI1ZBTFVFIyAjVU5JVCMiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5PSJQRFBMaW1pdEhpZ2gz");
            sb.Append("VmlvbGF0ZWQiIHRleHQ9IkxpbWl0IEhpZ2ggMyB2aW9sYXRlZCIgZWxlbWVudFR5cGU9IkNoYW5uZWwiIGFkZGl0aW9uPSJ2YWx1ZSAjVkFMVUUjICNVTklUIyIgLz4NCiAgICAgIDxJbmNpZGVudEtleSBrZXk9IlBEUE91dE9mU2VydmljZSIgdGV4dD0i");
            sb.Append("T3V0IG9mIHNlcnZpY2UiIGVsZW1lbnRUeXBlPSJDaGFubmVsIiBhZGRpdGlvbj0idmFsdWUgI1ZBTFVFIyAjVU5JVCMiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5PSJQRFBTc2lXcml0ZVRpbWVvdXQiIHRleHQ9IlBTUiBhcHBsaWNhdGlvbiBkb2Vz");
            sb.Append("IG5vdCBzZW5kIGRhdGEgdG8gdGhlIFBEUCBzZXJ2ZXIgYW55bW9yZSIgZWxlbWVudFR5cGU9IlBTUiIgYWRkaXRpb249IiIgLz4NCiAgICAgIDxJbmNpZGVudEtleSBrZXk9IlByb3RUaW1lU3RhbXBFcnIiIHRleHQ9IlBNVSBkZXZpY2UgdGltZSBzdGFt");
            sb.Append("cCBmYWlsdXJlIiBlbGVtZW50VHlwZT0iUE1VZGV2aWNlIiBhZGRpdGlvbj0iY291bnQgPSNDT1VOVCMsIGRlbHRhIGNvdW50PSNERUxUQUNPVU5UIyIgLz4NCiAgICAgIDxJbmNpZGVudEtleSBrZXk9IlByb3RTeW5jRmFpbCIgdGV4dD0iUE1VIGRldmlj");
            sb.Append("ZSBjaGVja3N1bSBmYWlsdXJlIiBlbGVtZW50VHlwZT0iUE1VZGV2aWNlIiBhZGRpdGlvbj0iY291bnQ9I0NPVU5UIywgZGVsdGEgY291bnQ9I0RFTFRBQ09VTlQjIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iUG11Tm9TeW5jIiB0ZXh0PSJQTVUg");
            sb.Append("bm8gdGltZSBzeW5jaHJvbml6YXRpb24iIGVsZW1lbnRUeXBlPSJQTVUiIGFkZGl0aW9uPSIiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5PSJQbXVFcnIiIHRleHQ9IlBNVSBlcnJvciIgZWxlbWVudFR5cGU9IlBNVSIgYWRkaXRpb249IiIgLz4NCiAg");
            sb.Append("ICAgIDxJbmNpZGVudEtleSBrZXk9IlBtdURhdGFJbnZhbGlkIiB0ZXh0PSJQTVUgZGF0YSBpbnZhbGlkIiBlbGVtZW50VHlwZT0iUE1VIiBhZGRpdGlvbj0iIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iQXJjaENyZWF0ZVJpbmdGb2xkZXJGYWls");
            sb.Append("ZWQiIHRleHQ9IkFyY2hpdmUgcmluZyBidWZmZXIgY3JlYXRpb24gZmFpbGVkIiBlbGVtZW50VHlwZT0iQXJjaGl2ZSIgYWRkaXRpb249IlBhdGg6ICNQQVRIVE9DUkVBVEUjIG9uIHNlcnZlciIgLz4NCiAgICAgIDxJbmNpZGVudEtleSBrZXk9IkFyY2hD");
            sb.Append("cmVhdGVQZXJtRm9sZGVyRmFpbGVkIiB0ZXh0PSJBcmNoaXZlIHBlcm1hbmVudCBidWZmZXIgY3JlYXRpb24gZmFpbGVkIiBlbGVtZW50VHlwZT0iQXJjaGl2ZSIgYWRkaXRpb249IlBhdGg6ICNQQVRIVE9DUkVBVEUjIG9uIHNlcnZlciIgLz4NCiAgICAg");
            sb.Append("IDxJbmNpZGVudEtleSBrZXk9IkFyY2hDcmVhdGVOZXdBcmNoaXZlRmFpbGVkIiB0ZXh0PSJBcmNoaXZlIGNyZWF0aW9uIG9mIGJ1ZmZlciBmYWlsZWQiIGVsZW1lbnRUeXBlPSJBcmNoaXZlIiBhZGRpdGlvbj0iUGF0aDogI1BBVEhUT0NSRUFURSMgb24g");
            sb.Append("c2VydmVyLiBFcnJvcnRleHQ6ICNFUlJPUlRFWFQjIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iQXJjaEJhZENvbmZpZ3VyZWQiIHRleHQ9IkFyY2hpdmUgaXMgYmFkIGNvbmZpZ3VyZWQiIGVsZW1lbnRUeXBlPSJBcmNoaXZlIiBhZGRpdGlvbj0i");
            sb.Append("cmVxdWVzdGVkIHBhcnRzOiAjUEFSVFNJTlJJTkdCVUZGRVIjIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iQXJjaENhbm5vdEFjY2Vzc1JpbmciIHRleHQ9IkFyY2hpdmUgY2Fubm90IGFjY2VzcyB0aGUgcmluZyBhcmNoaXZlIiBlbGVtZW50");
            sb.Append("VHlwZT0iQXJjaGl2ZSIgYWRkaXRpb249IlBhdGg6ICNQQVRIVE9DUkVBVEUjIG9uIHNlcnZlciIgLz4NCiAgICAgIDxJbmNpZGVudEtleSBrZXk9IkFyY2hDYW5ub3RBY2Nlc3NQZXJtIiB0ZXh0PSJBcmNoaXZlIGNhbm5vdCBhY2Nlc3MgdGhlIHBlcm0gYXJj");
            sb.Append("aGl2ZSIgZWxlbWVudFR5cGU9IkFyY2hpdmUiIGFkZGl0aW9uPSJQYXRoOiAjUEFUSFRPQ1JFQVRFIyBvbiBzZXJ2ZXIiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5PSJBcmNoQmFkUGVybUFyY2hMaXN0IiB0ZXh0PSJBcmNoaXZlIGNhbm5vdCBhY2Nl");
            sb.Append("c3MgdGhlIGxpc3Qgb2YgdGltZSBzbGljZXMiIGVsZW1lbnRUeXBlPSJBcmNoaXZlIiBhZGRpdGlvbj0iIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iQXJjaE5vTWFwcGluZ0ZvdW5kIiB0ZXh0PSJBcmNoaXZlIGNhbm5vdCBhY2Nlc3MgdGhlIG1h");
            sb.Append("cHBpbmcgZnJvbSB0aGUgYXJjaGl2ZSIgZWxlbWVudFR5cGU9IkFyY2hpdmUiIGFkZGl0aW9uPSIiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5PSJBcmNoQ2Fubm90V3JpdGVNYXBwaW5nIiB0ZXh0PSJBcmNoaXZlIGNhbm5vdCB3cml0ZSB0aGUgbWFw");
            sb.Append("cGluZyB0byB0aGUgYXJjaGl2ZSIgZWxlbWVudFR5cGU9IkFyY2hpdmUiIGFkZGl0aW9uPSIiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5PSJBcmNoQ2Fubm90UHJlcGFyZVJpbmciIHRleHQ9IkFyY2hpdmUgY2Fubm90IHByZXBhcmUgdGhlIHJpbmcg");
            sb.Append("YnVmZmVyIiBlbGVtZW50VHlwZT0iQXJjaGl2ZSIgYWRkaXRpb249IiIgLz4NCiAgICAgIDxJbmNpZGVudEtleSBrZXk9IkFyY2hDYW5ub3RTdGFydFRocmVhZEFyY2hpdmluZyIgdGV4dD0iQXJjaGl2ZSB0aHJlYWQgZm9yIGFyY2hpdmluZyBjb3VsZCBu");
            sb.Append("b3QgYmUgc3RhcnRlZCIgZWxlbWVudFR5cGU9IkFyY2hpdmUiIGFkZGl0aW9uPSIiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5PSJBcmNoQ2Fubm90U3RhcnRUaHJlYWRDaGVja0hERCIgdGV4dD0iQXJjaGl2ZSB0aHJlYWQgZm9yIGNoZWNraW5nIEhE");
            sb.Append("RCBzcGFjZSBjb3VsZCBub3QgYmUgc3RhcnRlZCIgZWxlbWVudFR5cGU9IkFyY2hpdmUiIGFkZGl0aW9uPSIiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5PSJBcmNoRGlza0Z1bGxSaW5nIiB0ZXh0PSJBcmNoaXZlIHJpbmcgYnVmZmVyIGRpc2sgaXMg");
            sb.Append("ZnVsbCAiIGVsZW1lbnRUeXBlPSJBcmNoaXZlIiBhZGRpdGlvbj0iIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iQXJjaERpc2tGdWxsUGVybSIgdGV4dD0iQXJjaGl2ZSBwZXJtYW5lbnQgYnVmZmVyIGRpc2sgaXMgZnVsbCIgZWxlbWVudFR5cGU9");
            sb.Append("IkFyY2hpdmUiIGFkZGl0aW9uPSIiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5PSJBcmNoRGlza05lYXJseUZ1bGxSaW5nIiB0ZXh0PSJBcmNoaXZlIHJpbmcgYnVmZmVyIGRpc2sgaXMgbmVhcmx5IGZ1bGwiIGVsZW1lbnRUeXBlPSJBcmNoaXZlIiBh");
            sb.Append("ZGRpdGlvbj0iIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iQXJjaERpc2tOZWFybHlGdWxsUGVybSIgdGV4dD0iQXJjaGl2ZSBwZXJtYW5lbnQgYnVmZmVyIGRpc2sgaXMgbmVhcmx5IGZ1bGwiIGVsZW1lbnRUeXBlPSJBcmNoaXZlIiBhZGRpdGlv");
            sb.Append("bj0iIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iQXJjaE5vSW5mb0Fib3V0SEREIiB0ZXh0PSJBcmNoaXZlIGNhbm5vdCByZWFkIGRpc2sgaW5mbyIgZWxlbWVudFR5cGU9IkFyY2hpdmUiIGFkZGl0aW9uPSIiIC8+DQogICAgICA8SW5jaWRlbnRL");
            sb.Append("ZXkga2V5PSJJU0RFcnJvciIgdGV4dD0iSVNEIGVycm9yIiBlbGVtZW50VHlwZT0iSVNEIiBhZGRpdGlvbj0iIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iSVNEQWN0dWFsTmV0d29ya1NwbGl0IiB0ZXh0PSJJU0QgbmV0d29yayBzcGxpdCIgZWxl");
            sb.Append("bWVudFR5cGU9IklTRCIgYWRkaXRpb249Ik5ldHdvcmsgc3BsaXQ6ICNaT05FX0RBVEEjIiAvPg0KICAgICAgPEluY2lkZW50S2V5IGtleT0iSVNEUG90ZW50aWFsTmV0d29ya1N1YnNwbGl0IiB0ZXh0PSJJU0QgcG90ZW50aWFsIG5ldHdvcmsgc3Vic3Bs");
            sb.Append("aXQiIGVsZW1lbnRUeXBlPSJJU0QiIGFkZGl0aW9uPSJQb3RlbnRpYWwgbmV0d29yayBzdWJzcGxpdDogI1pPTkVfREFUQSMiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5PSJJU0RQb3RlbnRpYWxOZXR3b3JrU3BsaXQiIHRleHQ9IklTRCBwb3RlbnRp");
            sb.Append("YWwgbmV0d29yayBzcGxpdCIgZWxlbWVudFR5cGU9IklTRCIgYWRkaXRpb249IlBvdGVudGlhbCBuZXR3b3JrIHNwbGl0OiAjWk9ORV9EQVRBIyIgLz4NCiAgICAgIDxJbmNpZGVudEtleSBrZXk9IklTRFBvdGVudGlhbE5ldHdvcmtUcmFuc2l0aW9uIiB0");
            sb.Append("ZXh0PSJJU0QgcG90ZW50aWFsIG5ldHdvcmsgc3BsaXQgdHJhbnNpdGlvbiIgZWxlbWVudFR5cGU9IklTRCIgYWRkaXRpb249IlBvdGVudGlhbCBuZXR3b3JrIHNwbGl0IHRyYW5zaXRpb246ICNaT05FX0RBVEEjIiAvPg0KICAgICAgPEluY2lkZW50S2V5");
            sb.Append("IGtleT0iSVNEU3RvcE9uRXJyb3IiIHRleHQ9IklTRCBzdG9wcGVkIGR1ZSB0byBlcnJvciIgZWxlbWVudFR5cGU9IklTRCIgYWRkaXRpb249IiIgLz4NCiAgICAgIDxJbmNpZGVudEtleSBrZXk9IlBTUkVycm9yIiB0ZXh0PSJQU1IgZXJyb3IiIGVsZW1l");
            sb.Append("bnRUeXBlPSJQU1IiIGFkZGl0aW9uPSIiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5PSJQU1JTdG9wT25FcnJvciIgdGV4dD0iUFNSIHN0b3BwZWQgZHVlIHRvIGVycm9yIiBlbGVtZW50VHlwZT0iUFNSIiBhZGRpdGlvbj0iIiAvPg0KICAgICAgPElu");
            sb.Append("Y2lkZW50S2V5IGtleT0iUFNSVW5kYW1wZWRDcml0aWNhbFBvd2VyU3dpbmciIHRleHQ9IlBTUiB1bmRhbXBlZCBjcml0aWNhbCBwb3dlciBzd2luZyIgZWxlbWVudFR5cGU9IlBTUiIgYWRkaXRpb249ImYgPSAjRlJFUVVFTkNZIyBIeiIgLz4NCiAgICAg");
            sb.Append("IDxJbmNpZGVudEtleSBrZXk9IlBTUkNyaXRpY2FsUG93ZXJTd2luZyIgdGV4dD0iUFNSIGNyaXRpY2FsIHBvd2VyIHN3aW5nIiBlbGVtZW50VHlwZT0iUFNSIiBhZGRpdGlvbj0iZiA9ICNGUkVRVUVOQ1kjIEh6IiAvPg0KICAgICAgPEluY2lkZW50S2V5");
            sb.Append("IGtleT0iUFNSRGlzdGluY3RQb3dlclN3aW5nIiB0ZXh0PSJQU1IgZGlzdGluY3QgcG93ZXIgc3dpbmciIGVsZW1lbnRUeXBlPSJQU1IiIGFkZGl0aW9uPSJmID0gI0ZSRVFVRU5DWSMgSHoiIC8+DQogICAgICA8SW5jaWRlbnRLZXkga2V5PSJQU1JOb3Rp");
            sb.Append("ZmllZFBvd2VyU3dpbmciIHRleHQ9IlBTUiBub3RpZmllZCBwb3dlciBzd2luZyIgZWxlbWVudFR5cGU9IlBTUiIgYWRkaXRpb249ImYgPSAjRlJFUVVFTkNZIyBIeiIgLz4NCiAgICAgIDxJbmNpZGVudEtleSBrZXk9IkNvbmZpZ0NoYW5nZWQiIHRleHQ9");
            sb.Append("IkNvbmZpZ3VyYXRpb24gY2hhbmdlZCIgZWxlbWVudFR5cGU9Ik5vRWxlbSIgYWRkaXRpb249IlJlYXNvbjogI0tJTkRPRkNIQU5HRSMiIC8+DQogICAgPC9JbmNpZGVudEtleXM+DQogIDwvRXZlbnRzPg0KICA8VW5pdFR5cGVzPg0KICAgIDxVbml0VHlw");
            sb.Append("ZSBuYW1lPSJ1bmRlZmluZWQiIHVuaXQ9Ij8iIHVuaXRUeXBlSUQ9IjAiIC8+DQogICAgPFVuaXRUeXBlIG5hbWU9IkN1cnJlbnQiIHVuaXQ9IkEiIHVuaXRUeXBlSUQ9IjEiIC8+DQogICAgPFVuaXRUeXBlIG5hbWU9IlZvbHRhZ2UiIHVuaXQ9IlYiIHVu");
            sb.Append("aXRUeXBlSUQ9IjIiIC8+DQogICAgPFVuaXRUeXBlIG5hbWU9IkFjdGl2ZSBQb3dlciIgdW5pdD0iVyIgdW5pdFR5cGVJRD0iMyIgLz4NCiAgICA8VW5pdFR5cGUgbmFtZT0iUmVhY3RpdmUgUG93ZXIiIHVuaXQ9IlZBciIgdW5pdFR5cGVJRD0iNCIgLz4N");
            sb.Append("CiAgICA8VW5pdFR5cGUgbmFtZT0iQXBwYXJlbnQgUG93ZXIiIHVuaXQ9IlZBIiB1bml0VHlwZUlEPSI1IiAvPg0KICAgIDxVbml0VHlwZSBuYW1lPSJQaGFzZSIgdW5pdD0iRGVncmVlIiB1bml0VHlwZUlEPSI2IiAvPg0KICAgIDxVbml0VHlwZSBuYW1l");
            sb.Append("PSJGcmVxdWVuY3kiIHVuaXQ9Ikh6IiB1bml0VHlwZUlEPSI3IiAvPg0KICAgIDxVbml0VHlwZSBuYW1lPSJGcmVxLmRldmlhLiIgdW5pdD0iSHovcyIgdW5pdFR5cGVJRD0iOCIgLz4NCiAgICA8VW5pdFR5cGUgbmFtZT0ibm9Vbml0IiB1bml0PSIgIiB1");
            sb.Append("bml0VHlwZUlEPSI5IiAvPg0KICAgIDxVbml0VHlwZSBuYW1lPSJDb3VudCIgdW5pdD0iICIgdW5pdFR5cGVJRD0iMTAiIC8+DQogICAgPFVuaXRUeXBlIG5hbWU9IlRpbWUiIHVuaXQ9InMiIHVuaXRUeXBlSUQ9IjExIiAvPg0KICAgIDxVbml0VHlwZSBu");
            sb.Append("YW1lPSJJbXBlZGFuY2UiIHVuaXQ9Ik9obSIgdW5pdFR5cGVJRD0iMTIiIC8+DQogICAgPFVuaXRUeXBlIG5hbWU9IkFkbWl0dGFuY2UiIHVuaXQ9IlMiIHVuaXRUeXBlSUQ9IjEzIiAvPg0KICA8L1VuaXRUeXBlcz4NCiAgPEZ1bmN0aW9ucz4NCiAgICA8");
            sb.Append("RnVuY3Rpb24gZnVuY3Rpb25JRD0iMSIgZGVzY3JpcHRpb249IkFkZCB0d28gcGhhc29ycyIgZm9ybXVsYT0iWCA9IEEgKyBCIiBvdXRUeXBlPSJQaGFzb3IiIHJlZlVuaXRUeXBlSUQ9IjAiIGlucHV0Q291bnQ9IjIiIGluMVR5cGU9IlBoYXNvciIgaW4y");
            sb.Append("VHlwZT0iUGhhc29yIiAvPg0KICAgIDxGdW5jdGlvbiBmdW5jdGlvbklEPSIyIiBkZXNjcmlwdGlvbj0iU3VidHJhY3QgdHdvIHBoYXNvcnMiIGZvcm11bGE9IlggPSBBIC0gQiIgb3V0VHlwZT0iUGhhc29yIiByZWZVbml0VHlwZUlEPSIwIiBpbnB1dENv");
            sb.Append("dW50PSIyIiBpbjFUeXBlPSJQaGFzb3IiIGluMlR5cGU9IlBoYXNvciIgLz4NCiAgICA8RnVuY3Rpb24gZnVuY3Rpb25JRD0iNCIgZGVzY3JpcHRpb249IkNvbmp1Z2F0ZSBhIHBoYXNvciIgZm9ybXVsYT0iWCA9IGNvbmooQSkiIG91dFR5cGU9IlBoYXNv");
            sb.Append("ciIgcmVmVW5pdFR5cGVJRD0iMCIgaW5wdXRDb3VudD0iMSIgaW4xVHlwZT0iUGhhc29yIiAvPg0KICAgIDxGdW5jdGlvbiBmdW5jdGlvbklEPSI1IiBkZXNjcmlwdGlvbj0iUm90YXRlIGEgcGhhc29yIiBmb3JtdWxhPSJYID0gQSAqIFBvd2VyKGUseCki");
            sb.Append("IG91dFR5cGU9IlBoYXNvciIgcmVmVW5pdFR5cGVJRD0iMCIgaW5wdXRDb3VudD0iMiIgaW4xVHlwZT0iUGhhc29yIiBpbjJUeXBlPSJBbmFsb2dDb25zdGFudCIgLz4NCiAgICA8RnVuY3Rpb24gZnVuY3Rpb25JRD0iNyIgZGVzY3JpcHRpb249IkFuZ2xl");
            sb.Append("IGRpZmZlcmVuY2UgYmV0d2VlbiB0d28gcGhhc29ycyIgZm9ybXVsYT0ieCA9IGRlZyhBKSAtIGRlZyhCKSIgb3V0VHlwZT0iQW5hbG9nIiByZWZVbml0VHlwZUlEPSI2IiBpbnB1dENvdW50PSIyIiBpbjFUeXBlPSJQaGFzb3IiIGluMlR5cGU9IlBoYXNv");
            sb.Append("ciIgLz4NCiAgICA8RnVuY3Rpb24gZnVuY3Rpb25JRD0iOCIgZGVzY3JpcHRpb249IkFjdGl2ZSBwb3dlciAodHdvIGlucHV0cykiIGZvcm11bGE9IlAgPSBSZXtWICogY29uaihJKX0iIG91dFR5cGU9IkFuYWxvZyIgcmVmVW5pdFR5cGVJRD0iMyIgaW5w");
            sb.Append("dXRDb3VudD0iMiIgaW4xVHlwZT0iVlBoYXNvciIgaW4yVHlwZT0iQ1BoYXNvciIgLz4NCiAgICA8RnVuY3Rpb24gZnVuY3Rpb25JRD0iOSIgZGVzY3JpcHRpb249IkFwcGFyZW50IHBvd2VyICh0d28gaW5wdXRzKSIgZm9ybXVsYT0iUyA9IHxWICogY29u");
            sb.Append("aihJKXwiIG91dFR5cGU9IkFuYWxvZyIgcmVmVW5pdFR5cGVJRD0iNSIgaW5wdXRDb3VudD0iMiIgaW4xVHlwZT0iVlBoYXNvciIgaW4yVHlwZT0iQ1BoYXNvciIgLz4NCiAgICA8RnVuY3Rpb24gZnVuY3Rpb25JRD0iMTAiIGRlc2NyaXB0aW9uPSJSZWFj");
            sb.Append("dGl2ZSBwb3dlciAodHdvIGlucHV0cykiIGZvcm11bGE9IlEgPSBJbXtWICogY29uaihJKX0iIG91dFR5cGU9IkFuYWxvZyIgcmVmVW5pdFR5cGVJRD0iNCIgaW5wdXRDb3VudD0iMiIgaW4xVHlwZT0iVlBoYXNvciIgaW4yVHlwZT0iQ1BoYXNvciIgLz4N");
            sb.Append("CiAgICA8RnVuY3Rpb24gZnVuY3Rpb25JRD0iMTEiIGRlc2NyaXB0aW9uPSJQb3dlciBmYWN0b3IiIGZvcm11bGE9ImxhbWJkYSA9IFAvUyA9IFJle1YgKiBjb25qKEkpfSAvIHxWICogY29uaihJKXwiIG91dFR5cGU9IkFuYWxvZyIgcmVmVW5pdFR5cGVJ");
            sb.Append("RD0iOSIgaW5wdXRDb3VudD0iMiIgaW4xVHlwZT0iVlBoYXNvciIgaW4yVHlwZT0iQ1BoYXNvciIgLz4NCiAgICA8RnVuY3Rpb24gZnVuY3Rpb25JRD0iMTIiIGRlc2NyaXB0aW9uPSJBY3RpdmUgcG93ZXIgKHNpeCBpbnB1dHMpIiBmb3JtdWxhPSJQID0g");
            sb.Append("UmV7VjEgKiBjb25qKEkxKX0gKyBSZXtWMiAqIGNvbmooSTIpfSArIFJle1YzICogY29uaihJMyl9IiBvdXRUeXBlPSJBbmFsb2ciIHJlZlVuaXRUeXBlSUQ9IjMiIGlucHV0Q291bnQ9IjYiIGluMVR5cGU9IlZQaGFzb3IiIGluMlR5cGU9IkNQaGFzb3Ii");
            sb.Append("IGluM1R5cGU9IlZQaGFzb3IiIGluNFR5cGU9IkNQaGFzb3IiIGluNVR5cGU9IlZQaGFzb3IiIGluNlR5cGU9IkNQaGFzb3IiIC8+DQogICAgPEZ1bmN0aW9uIGZ1bmN0aW9uSUQ9IjEzIiBkZXNjcmlwdGlvbj0iQXBwYXJlbnQgcG93ZXIgKHNpeCBpbnB1");
            sb.Append("dHMpIiBmb3JtdWxhPSJTID0gfFYxICogY29uaihJMSl8ICsgfFYyICogY29uaihJMil8ICsgfFYzICogY29uaihJMyl8IiBvdXRUeXBlPSJBbmFsb2ciIHJlZlVuaXRUeXBlSUQ9IjUiIGlucHV0Q291bnQ9IjYiIGluMVR5cGU9IlZQaGFzb3IiIGluMlR5");
            sb.Append("cGU9IkNQaGFzb3IiIGluM1R5cGU9IlZQaGFzb3IiIGluNFR5cGU9IkNQaGFzb3IiIGluNVR5cGU9IlZQaGFzb3IiIGluNlR5cGU9IkNQaGFzb3IiIC8+DQogICAgPEZ1bmN0aW9uIGZ1bmN0aW9uSUQ9IjE0IiBkZXNjcmlwdGlvbj0iUmVhY3RpdmUg");
            sb.Append("cG93ZXIgKHNpeCBpbnB1dHMpIiBmb3JtdWxhPSJRID0gSW17VjEgKiBjb25qKEkxKSkgKyBJbXtWMiAqIGNvbmooSTIpfSArIElte1YzICogY29uaihJMyl9IiBvdXRUeXBlPSJBbmFsb2ciIHJlZlVuaXRUeXBlSUQ9IjQiIGlucHV0Q291bnQ9IjYiIGluMVR5");
            sb.Append("cGU9IlZQaGFzb3IiIGluMlR5cGU9IkNQaGFzb3IiIGluM1R5cGU9IlZQaGFzb3IiIGluNFR5cGU9IkNQaGFzb3IiIGluNVR5cGU9IlZQaGFzb3IiIGluNlR5cGU9IkNQaGFzb3IiIC8+DQogICAgPEZ1bmN0aW9uIGZ1bmN0aW9uSUQ9IjE1IiBkZXNjcmlw");
            sb.Append("dGlvbj0iUG9zaXRpdmUgc2VxdWVuY2UiIGZvcm11bGE9Ilhwb3MgPSAoQSArIGEgKiBCICsgYSoqMiAqQykgLzMiIG91dFR5cGU9IlBoYXNvciIgcmVmVW5pdFR5cGVJRD0iMCIgaW5wdXRDb3VudD0iMyIgaW4xVHlwZT0iUGhhc29yIiBpbjJUeXBlPSJQ");
            sb.Append("aGFzb3IiIGluM1R5cGU9IlBoYXNvciIgLz4NCiAgICA8RnVuY3Rpb24gZnVuY3Rpb25JRD0iMTYiIGRlc2NyaXB0aW9uPSJOZWdhdGl2ZSBzZXF1ZW5jZSIgZm9ybXVsYT0iWG5lZyA9IChBICsgYSoqMiAqQiArIGEqQykgLyAzIiBvdXRUeXBlPSJQaGFz");
            sb.Append("b3IiIHJlZlVuaXRUeXBlSUQ9IjAiIGlucHV0Q291bnQ9IjMiIGluMVR5cGU9IlBoYXNvciIgaW4yVHlwZT0iUGhhc29yIiBpbjNUeXBlPSJQaGFzb3IiIC8+DQogICAgPEZ1bmN0aW9uIGZ1bmN0aW9uSUQ9IjE3IiBkZXNjcmlwdGlvbj0iWmVybyBzZXF1");
            sb.Append("ZW5jZSIgZm9ybXVsYT0iWHplcm8gPSAoQSArIEIgKyBDKSAvIDMiIG91dFR5cGU9IlBoYXNvciIgcmVmVW5pdFR5cGVJRD0iMCIgaW5wdXRDb3VudD0iMyIgaW4xVHlwZT0iUGhhc29yIiBpbjJUeXBlPSJQaGFzb3IiIGluM1R5cGU9IlBoYXNvciIgLz4N");
            sb.Append("CiAgICA8RnVuY3Rpb24gZnVuY3Rpb25JRD0iMTgiIGRlc2NyaXB0aW9uPSJBZGQgdHdvIGFuYWxvZ3MiIGZvcm11bGE9InggPSBhICsgYiIgb3V0VHlwZT0iQW5hbG9nIiByZWZVbml0VHlwZUlEPSIwIiBpbnB1dENvdW50PSIyIiBpbjFUeXBlPSJBbmFs");
            sb.Append("b2ciIGluMlR5cGU9IkFuYWxvZ09yQ29uc3RhbnQiIC8+DQogICAgPEZ1bmN0aW9uIGZ1bmN0aW9uSUQ9IjE5IiBkZXNjcmlwdGlvbj0iU3VidHJhY3QgdHdvIGFuYWxvZ3MiIGZvcm11bGE9InggPSBhIC0gYiIgb3V0VHlwZT0iQW5hbG9nIiByZWZVbml0");
            sb.Append("VHlwZUlEPSIwIiBpbnB1dENvdW50PSIyIiBpbjFUeXBlPSJBbmFsb2dPckNvbnN0YW50IiBpbjJUeXBlPSJBbmFsb2dPckNvbnN0YW50IiAvPg0KICAgIDxGdW5jdGlvbiBmdW5jdGlvbklEPSIyMCIgZGVzY3JpcHRpb249Ik11bHRpcGx5IHR3byBhbmFs");
            sb.Append("b2dzIiBmb3JtdWxhPSJ4ID0gYSAqIGIiIG91dFR5cGU9IkFuYWxvZyIgcmVmVW5pdFR5cGVJRD0iMCIgaW5wdXRDb3VudD0iMiIgaW4xVHlwZT0iQW5hbG9nIiBpbjJUeXBlPSJBbmFsb2dPckNvbnN0YW50IiAvPg0KICAgIDxGdW5jdGlvbiBmdW5j");
            sb.Append("dGlvbklEPSIyMSIgZGVzY3JpcHRpb249IkRpdmlkZSB0d28gYW5hbG9ncyIgZm9ybXVsYT0ieCA9IGEgLyBiIiBvdXRUeXBlPSJBbmFsb2ciIHJlZlVuaXRUeXBlSUQ9IjAiIGlucHV0Q291bnQ9IjIiIGluMVR5cGU9IkFuYWxvZyIgaW4yVHlwZT0iQW5hbG9n");
            sb.Append("T3JDb25zdGFudCIgLz4NCiAgICA8RnVuY3Rpb24gZnVuY3Rpb25JRD0iMjIiIGRlc2NyaXB0aW9uPSJQb3dlciBzeXN0ZW0gc3RhdHVzIiBmb3JtdWxhPSJwYXRlbnQgcHJvdGVjdGVkIiBvdXRUeXBlPSJBbmFsb2ciIHJlZlVuaXRUeXBlSUQ9IjkiIGlu");
            sb.Append("cHV0Q291bnQ9IjAiIC8+DQogICAgPEZ1bmN0aW9uIGZ1bmN0aW9uSUQ9IjIzIiBkZXNjcmlwdGlvbj0iUmVzaXN0YW5jZSBmcm9tIFYgYW5kIEkiIGZvcm11bGE9IlIgPSBSZXsxL1lxfSA9IFJleyhWMSoqMiAtIFYyKioyKSAvIChWMSpJMiAtIFYyKkkx");
            sb.Append("KX0iIG91dFR5cGU9IkFuYWxvZyIgcmVmVW5pdFR5cGVJRD0iMTIiIGlucHV0Q291bnQ9IjQiIGluMVR5cGU9IlZQaGFzb3IiIGluMlR5cGU9IkNQaGFzb3IiIGluM1R5cGU9IlZQaGFzb3IiIGluNFR5cGU9IkNQaGFzb3IiIC8+DQogICAgPEZ1bmN0aW9u");
            sb.Append("IGZ1bmN0aW9uSUQ9IjI0IiBkZXNjcmlwdGlvbj0iUmVhY3RhbmNlIGZyb20gViBhbmQgSSIgZm9ybXVsYT0iWCA9IEltezEvWXF9ID0gSW17KFYxKioyIC0gVjIqKjIpIC8gKFYxKkkyIC0gVjIqSTEpfSIgb3V0VHlwZT0iQW5hbG9nIiByZWZVbml0");
            sb.Append("VHlwZUlEPSIxMiIgaW5wdXRDb3VudD0iNCIgaW4xVHlwZT0iVlBoYXNvciIgaW4yVHlwZT0iQ1BoYXNvciIgaW4zVHlwZT0iVlBoYXNvciIgaW40VHlwZT0iQ1BoYXNvciIgLz4NCiAgICA8RnVuY3Rpb24gZnVuY3Rpb25JRD0iMjUiIGRlc2NyaXB0aW9u");
            sb.Append("PSJDb25kdWN0YW5jZSBmcm9tIFYgYW5kIEkiIGZvcm11bGE9IkcgPSBSZXsgWyhWMSpJMSAtIFYyKkkyKSArIChWMSpJMiAtIFYyKkkxKV0gLyAoVjIqKjIgLSBWMSoqMil9IiBvdXRUeXBlPSJBbmFsb2ciIHJlZlVuaXRUeXBlSUQ9IjEzIiBpbnB1dENvdW50");
            sb.Append("PSI0IiBpbjFUeXBlPSJWUGhhc29yIiBpbjJUeXBlPSJDUGhhc29yIiBpbjNUeXBlPSJWUGhhc29yIiBpbjRUeXBlPSJDUGhhc29yIiAvPg0KICAgIDxGdW5jdGlvbiBmdW5jdGlvbklEPSIyNiIgZGVzY3JpcHRpb249IlN1c2NlcHRhbmNlIGZyb20gViBh");
            sb.Append("bmQgSSIgZm9ybXVsYT0iQiA9IElteyBbKFYxKkkxIC0gVjIqSTIpICsgKFYxKkkyIC0gVjIqSTEpXSAvIChWMioqMiAtIFYxKioyKX0iIG91dFR5cGU9IkFuYWxvZyIgcmVmVW5pdFR5cGVJRD0iMTMiIGlucHV0Q291bnQ9IjQiIGluMVR5cGU9IlZQaGFz");
            sb.Append("b3IiIGluMlR5cGU9IkNQaGFzb3IiIGluM1R5cGU9IlZQaGFzb3IiIGluNFR5cGU9IkNQaGFzb3IiIC8+DQogICAgPEZ1bmN0aW9uIGZ1bmN0aW9uSUQ9IjI3IiBkZXNjcmlwdGlvbj0iQWN0aXZlIHBvd2VyIChzdWJzdGF0aW9uIHVzYWdlKSIgZm9ybXVs");
            sb.Append("YT0iUCA9IFJleyAoYmIxICogVjEgKyBiYjIgKiBWMiArIGJiMyAqIFYzKSAqIGNvbmooSSkgfSIgb3V0VHlwZT0iQW5hbG9nIiByZWZVbml0VHlwZUlEPSIzIiBpbnB1dENvdW50PSI3IiBpbjFUeXBlPSJEaWdpdGFsIiBpbjJUeXBlPSJWUGhhc29yIiBp");
            sb.Append("bjNUeXBlPSJEaWdpdGFsIiBpbjRUeXBlPSJWUGhhc29yIiBpbjVUeXBlPSJEaWdpdGFsIiBpbjZUeXBlPSJWUGhhc29yIiAvPg0KICAgIDxGdW5jdGlvbiBmdW5jdGlvbklEPSIyOCIgZGVzY3JpcHRpb249IlJlYWN0aXZlIHBvd2VyIChzdWJzdGF0aW9u");
            sb.Append("IHVzYWdlKSIgZm9ybXVsYT0iUSA9IElteyAoYmIxICogVjEgKyBiYjIgKiBWMiArIGJiMyAqIFYzKSAqIGNvbmooSSkgfSIgb3V0VHlwZT0iQW5hbG9nIiByZWZVbml0VHlwZUlEPSIzIiBpbnB1dENvdW50PSI3IiBpbjFUeXBlPSJEaWdpdGFsIiBpbjJU");
            sb.Append("eXBlPSJWUGhhc29yIiBpbjNUeXBlPSJEaWdpdGFsIiBpbjRUeXBlPSJWUGhhc29yIiBpbjVUeXBlPSJEaWdpdGFsIiBpbjZUeXBlPSJWUGhhc29yIiAvPg0KICAgIDxGdW5jdGlvbiBmdW5jdGlvbklEPSIyOSIgZGVzY3JpcHRpb249IkFwcGFyZW50IHBv");
            sb.Append("d2VyIChzdWJzdGF0aW9uIHVzYWdlKSIgZm9ybXVsYT0iUyA9IHwoYmIxICogVjEgKyBiYjIgKiBWMiArIGJiMyAqIFYzKSAqIGNvbmooSSl8IiBvdXRUeXBlPSJBbmFsb2ciIHJlZlVuaXRUeXBlSUQ9IjMiIGlucHV0Q291bnQ9IjciIGluMVR5cGU9IkRp");
            sb.Append("Z2l0YWwiIGluMlR5cGU9IlZQaGFzb3IiIGluM1R5cGU9IkRpZ2l0YWwiIGluNFR5cGU9IlZQaGFzb3IiIGluNVR5cGU9IkRpZ2l0YWwiIGluNlR5cGU9IlZQaGFzb3IiIC8+DQogICAgPEZ1bmN0aW9uIGZ1bmN0aW9uSUQ9IjMwIiBkZXNjcmlwdGlvbj0i");
            sb.Append("TG9naWNhbCBBTkQiIGZvcm11bGE9InggPSBBTkQoYSxiKSIgb3V0VHlwZT0iRGlnaXRhbCIgcmVmVW5pdFR5cGVJRD0iOSIgaW5wdXRDb3VudD0iMiIgaW4xVHlwZT0iRGlnaXRhbCIgaW4yVHlwZT0iRGlnaXRhbCIgLz4NCiAgICA8RnVuY3Rpb24gZnVu");
            sb.Append("Y3Rpb25JRD0iMzEiIGRlc2NyaXB0aW9uPSJMb2dpY2FsIE9SIiBmb3JtdWxhPSJ4ID0gT1IoYSxiKSIgb3V0VHlwZT0iRGlnaXRhbCIgcmVmVW5pdFR5cGVJRD0iOSIgaW5wdXRDb3VudD0iMiIgaW4xVHlwZT0iRGlnaXRhbCIgaW4yVHlwZT0iRGlnaXRh");
            sb.Append("bCIgLz4NCiAgICA8RnVuY3Rpb24gZnVuY3Rpb25JRD0iMzIiIGRlc2NyaXB0aW9uPSJMb2dpY2FsIE5PVCIgZm9ybXVsYT0ieCA9IE5PVChhKSIgb3V0VHlwZT0iRGlnaXRhbCIgcmVmVW5pdFR5cGVJRD0iOSIgaW5wdXRDb3VudD0iMSIgaW4xVHlwZT0i");
            sb.Append("RGlnaXRhbCIgLz4NCiAgICA8RnVuY3Rpb24gZnVuY3Rpb25JRD0iMzMiIGRlc2NyaXB0aW9uPSJMb2dpY2FsIFhPUiIgZm9ybXVsYT0ieCA9IFhPUihhLGIpIiBvdXRUeXBlPSJEaWdpdGFsIiByZWZVbml0VHlwZUlEPSI5IiBpbnB1dENvdW50PSIyIiBp");
            sb.Append("bjFUeXBlPSJEaWdpdGFsIiBpbjJUeXBlPSJEaWdpdGFsIiAvPg0KICAgIDxGdW5jdGlvbiBmdW5jdGlvbklEPSIzNCIgZGVzY3JpcHRpb249IlNjYWxpbmcgb2YgYW5hbG9nIiBmb3JtdWxhPSJ4ID0gbSAqIGEgKyBjIiBvdXRUeXBlPSJBbmFsb2ciIHJl");
            sb.Append("ZlVuaXRUeXBlSUQ9IjAiIGlucHV0Q291bnQ9IjMiIGluMVR5cGU9IkFuYWxvZ0NvbnN0YW50IiBpbjJUeXBlPSJBbmFsb2ciIGluM1R5cGU9IkFuYWxvZ0NvbnN0YW50IiAvPg0KICA8L0Z1bmN0aW9ucz4NCjxBcHBsaWNhdGlvbnM+CQkNCgkJPFBTUnMg");
            sb.Append("bmFtZT0iUFNSIFRlbXBsYXRlIiBwc3JJRD0iMTI3IiA+DQoJCQk8UFNSIG5hbWU9IlBTUiAobmV3KSIgcHNySUQ9IjExIiB0aW1lb3V0SW5Ncz0iMTAwMCIgaXNFbmFibGVkSVNEPSJ0cnVlIiBpc0FjdGl2ZT0idHJ1ZSIgaW5wdXRNb2RlPSJEb3duU2Ft");
            sb.Append("cGxpbmciPg0KCQkJCTxKb2JzPg0KCQkJCQk8Sm9iIG5hbWU9IkpPQiAobmV3KSIgcHNySUQ9IjEwMDEiIGlzVXNpbmdJU0Q9InRydWUiIGlzQWN0aXZlPSJ0cnVlIiAgam9iTW9kZT0iQWN0aXZlUG93ZXIiID4NCgkJCQkJPE91dHB1dCByZWZJRD0iNDAi");
            sb.Append("PjwvT3V0cHV0Pg0KCQkJCQk8SW5wdXRHcm91cHM+DQoJCQkJCQk8SW5wdXRHcm91cCBzaWduYWxUeXBlPSJWb2x0YWdlIj4NCgkJCQkJCQk8SW5wdXQgcGhhc2U9IkwxIiByZWZJRD0iMSIvPg0KCQkJCQkJCTxJbnB1dCBwaGFzZT0iTDIiIHJlZklEPSIy");
            sb.Append("Ii8+DQoJCQkJCQkJPElucHV0IHBoYXNlPSJMMyIgcmVmSUQ9IjMiLz4NCgkJCQkJCTwvSW5wdXRHcm91cD4NCgkJCQkJCTxJbnB1dEdyb3VwIHNpZ25hbFR5cGU9IkN1cnJlbnQiPg0KCQkJCQkJCTxJbnB1dCBwaGFzZT0iTDEiIHJlZklEPSI0Ii8+DQoJ");
            sb.Append("CQkJCQkJPElucHV0IHBoYXNlPSJMMiIgcmVmSUQ9IjUiLz4NCgkJCQkJCQk8SW5wdXQgcGhhc2U9IkwzIiByZWZJRD0iNiIvPg0KCQkJCQkJPC9JbnB1dEdyb3VwPg0KCQkJCTwvSW5wdXRHcm91cHM+CQkJCQkJDQoJCQkJCQk8IS0tIGNvbXBsZXRlbHkg");
            sb.Append("bmV3IC0tPg0KCQkJCQkJICAgPFNwZWN0cmFsRGF0YVNldHMgbm9PZlNhbXBsZXM9IjEyOCI+IA0KICAgICAgICAgICAgICAJCQkJCQk8U3BlY3RyYWxEYXRhU2V0IHNhbXBsZXNNdWx0aXBsaWVyPSIxIiB1cHBlckN1dE9mZkZyZXF1ZW5jeT0iNSIgbG93");
            sb.Append("ZXJDdXRPZmZGcmVxdWVuY3k9IjEuNSIgLz4gDQoJCQkJCSAgICAgICAgICAgICAgICA8U3BlY3RyYWxEYXRhU2V0IHNhbXBsZXNNdWx0aXBsaWVyPSIyIiB1cHBlckN1dE9mZkZyZXF1ZW5jeT0iMS41IiBsb3dlckN1dE9mZkZyZXF1ZW5jeT0iMC41IiAv");
            sb.Append("PiANCgkJCQkJICAgICAgICAgICAgICAgIDxTcGVjdHJhbERhdGFTZXQgc2FtcGxlc011bHRpcGxpZXI9IjQiIHVwcGVyQ3V0T2ZmRnJlcXVlbmN5PSIwLjUiIGxvd2VyQ3V0T2ZmRnJlcXVlbmN5PSIwIiAvPiANCgkJCQkJICAgICAgICAgICAgPC9T");
            sb.Append("cGVjdHJhbERhdGFTZXRzPiANCg0KCQkJCQkJPCEtLSBlbmQgb2YgY29tcGxldGVseSBuZXcgZGF0YSBpdGVtcyAtLT4NCgkJCQkJCTxQU01vZGVzIG5vT2ZTYW1wbGVzPSI2MDAiIHJlcFJhdGU9IjEiPg0KCQkJCQkJCTxQU01vZGUgIG5hbWU9Ik1vZGVOYW1l");
            sb.Append("IiBwc3JJRD0iNDUxIiBtaW5GcmVxdWVuY3k9IjAuODAiIG1heEZyZXF1ZW5jeT0iMS4wMCI+DQoJCQkJCQkJCTxPdXRwdXRzID4NCgkJCQkJCQkJCTxPdXRwdXQgcGh5c1R5cGU9IkZyZXF1ZW5jeSIgcmVmSUQ9IjciLz4NCgkJCQkJCQkJCTxPdXRwdXQg");
            sb.Append("cGh5c1R5cGU9Ik1hZ25pdHVkZSIgcmVmSUQ9IjgiLz4NCgkJCQkJCQkJCTxPdXRwdXQgcGh5c1R5cGU9IkRhbXBpbmdSYXRpbyIgcmVmSUQ9IjkiLz4NCgkJCQkJCQkJCTxPdXRwdXQgcGh5c1R5cGU9IkRlZ3JlZU9mRXhwb3N1cmUiIHJlZklEPSIxMCIv");
            sb.Append("Pg0KCQkJCQkJCQk8L091dHB1dHM+DQoJCQkJCQkJPC9QU01vZGU+CQkJCQkJCQ0KCQkJCQkJPC9QU01vZGVzPg0KCQkJCQkJPFBTTWFnbml0dWRlIG5vbWluYWw9IjAuMCI+DQoJCQkJCQkJPFBTTWFnbml0dWRlQWxhcm0gaXNBY3RpdmU9InRydWUiIHZh");
            sb.Append("bHVlPSIwLjEwIiAvPg0KCQkJCQkJCTxQU01hZ25pdHVkZVdhcm5pbmcgaXNBY3RpdmU9InRydWUiIHZhbHVlPSIwLjAyIi8+DQoJCQkJCQk8L1BTTWFnbml0dWRlPg0KCQkJCQkJPFBTRGFtcGluZ1JhdGlvPg0KCQkJCQkJCTxQU0RhbXBpbmdSYXRpb0Fs");
            sb.Append("YXJtIGlzQWN0aXZlPSJ0cnVlIiB2YWx1ZT0iLTAuMDMiPjwvUFNEYW1waW5nUmF0aW9BbGFybT4NCgkJCQkJCQk8UFNEYW1waW5nUmF0aW9XYXJuaW5nIGlzQWN0aXZlPSJ0cnVlIiB2YWx1ZT0iLTAuMDUiPjwvUFNEYW1waW5nUmF0aW9XYXJuaW5nPg0K");
            sb.Append("CQkJCQkJPC9QU0RhbXBpbmdSYXRpbz4NCgkJCQkJCTxQU0V2ZW50cz4NCgkJCQkJCQk8UFNFdmVudCB0eXBlPSJDcml0aWNhbCIgaXNBY3RpdmU9InRydWUiPjwvUFNFdmVudD4NCgkJCQkJCQk8UFNFdmVudCB0eXBlPSJEaXN0aW5jdCIgaXNBY3RpdmU9");
            sb.Append("InRydWUiPjwvUFNFdmVudD4NCgkJCQkJCQk8UFNFdmVudCB0eXBlPSJOb3RpZmllZCIgaXNBY3RpdmU9InRydWUiPjwvUFNFdmVudD4NCgkJCQkJCTwvUFNFdmVudHM+DQoJCQkJCTwvSm9iPg0KCQkJCQkNCgkJCQk8L0pvYnM+DQoJCQk8L1BTUj4NCgkJ");
            // Last fragment ends the Base64 text; Convert.FromBase64String throws FormatException
            // if the joined characters or length are not valid Base64.
            sb.Append("PC9QU1JzPg0KCTwvQXBwbGljYXRpb25zPg0KPC9QRFBfQ09ORklHPg0K");

            // A null fn selects a temporary path: GetTempFileName returns a unique .tmp path, and
            // the extension is swapped to .xml before writing.
            string tempfn = fn != null ? fn : System.IO.Path.GetTempFileName().Replace(".tmp", ".xml");
            // Base64 decoding gives bytes and UTF-8 turns them into XML text; the file round trip
            // that follows lets XmlTextReader read it as an ordinary document.
            string s = Encoding.UTF8.GetString((Convert.FromBase64String(sb.ToString())));
            // WriteAllText replaces any existing file at the path, so a caller-supplied fn loses
            // its previous content.
            System.IO.File.WriteAllText(tempfn, s);
            PDP_CONFIG.PDP_CONFIG cc;
            // The reader keeps the file open until Close, which has to run before the delete
            // below.
            XmlTextReader r = new XmlTextReader(tempfn);
            // Serializer built for the root PDP_CONFIG type; the XML root element must match that
            // type for Deserialize to succeed.
            XmlSerializer xs = new XmlSerializer(typeof(PDP_CONFIG.PDP_CONFIG));
            try
            {
                // Deserialize throws InvalidOperationException when the XML does not fit the
                // PDP_CONFIG classes, which lands in the catch below.
                cc = (PDP_CONFIG.PDP_CONFIG)xs.Deserialize(r);
                // Closed before the delete, since the file cannot be removed reliably while the
                // reader still holds it open.
                r.Close();
                // Only the temporary file is removed; a caller-supplied fn stays on disk holding
                // the decoded template.
                if (fn == null)
                    System.IO.File.Delete(tempfn);

                // Keep template.
                iconfigdata.template_applications = cc.Applications != null ? HCloner.DeepCopy(cc.Applications) : null;
            }
            catch (Exception E)
            {
                // Shows the message and stack trace, then the rethrow hands the original exception
                // on. A caller that also catches, such as NewJOB, shows it a second time; NewPSR
                // calls this outside any try, so there it is shown once.
                ErrorInfoHandler.Show(E.Message + E.StackTrace.ToString(), " Error reading template information.  ");
                throw;
            }
        }
        /// <summary>
        /// Finds the first PSR whose psrID equals psrID, removes all its jobs with their modes and
        /// application results, then closes the gap in the PSR array. Returns false without changes
        /// when no PSR matches. iconfigdata.psrs and its PSR and Jobs arrays must be non-null, or
        /// the member access or Count() throws.
        /// </summary>
        public bool DeletePSR(IConfigData iconfigdata, uint psrID)
        {
            // The stored psrID is int and the argument uint, so both are widened to long for the
            // comparison; a negative stored id never matches.
            for (int i = 0; i < iconfigdata.psrs.PSR.Count(); i++)
                if (iconfigdata.psrs.PSR[i].psrID == psrID)
                {
                    // delete jobs (recursive)
                    for (int j = iconfigdata.psrs.PSR[i].Jobs.Count(), k = 0; k < j; k++)
                        foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJob job in iconfigdata.psrs.PSR[i].Jobs)
                        {
                            // Each pass removes the first remaining job and leaves the foreach,
                            // because DeleteJob replaces the Jobs array being enumerated. The
                            // outer loop repeats this once per job counted beforehand, e.g. 3 jobs
                            // give 3 passes that each remove Jobs[0]. Passing true also removes
                            // the results of the job and of its modes.
                            iconfigdata.psr_helper.DeleteJob(iconfigdata, psrID, (uint)job.psrID, true);
                            break;
                        }
                    // delete psr
                    int ca = iconfigdata.psrs.PSR.Count();
                    // Shift-down removal: with ca = 4 and a match at i = 1, slots 1 and 2 receive
                    // deep copies of slots 2 and 3, slot 3 is cleared, and the array is resized to
                    // 3.
                    for (int k = i; k < ca - 1; k++)
                        iconfigdata.psrs.PSR[k] = HCloner.DeepCopy(iconfigdata.psrs.PSR[k + 1]);
                    iconfigdata.psrs.PSR[ca - 1] = null;
                    // ResizeMe to ca - 1 drops the cleared last slot, so Count() matches the real
                    // number of PSRs.
                    iconfigdata.psrs.PSR = HCloner.ResizeMe(iconfigdata.psrs.PSR, ca - 1);
                    // Once empty, the container is set to null; the next NewPSR then rebuilds it
                    // with name "PSR" and psrID 0, and any code reading psrs afterwards must
                    // handle null.
                    if (iconfigdata.psrs.PSR.Count() == 0)
                        iconfigdata.psrs = null;

                    // Returns right after the first match, so any later PSR with the same id is
                    // left in place.
                    return true;
                }

            // not found
            return false;
        }
        /// <summary>
        /// Removes one job from the PSR with id psrID: deletes its modes through DeleteMODE,
        /// optionally its output result, then shifts later jobs down and shrinks the array. With
        /// delete_ar false every result is kept, which DuplicatePSR needs when it strips copied
        /// jobs whose results still belong to the original. Returns false when the PSR or the job
        /// is missing; only the first PSR with a matching id is searched.
        /// </summary>
        public bool DeleteJob(IConfigData iconfigdata, uint psrID, uint jobID, bool delete_ar)
        {
            for (int i = 0; i < iconfigdata.psrs.PSR.Count(); i++)
                if (iconfigdata.psrs.PSR[i].psrID == psrID)
                {
                    // Jobs are matched on their own psrID field, which holds the job's id rather
                    // than the parent PSR's id.
                    for (int j = 0; j < iconfigdata.psrs.PSR[i].Jobs.Count(); j++)
                        if (iconfigdata.psrs.PSR[i].Jobs[j].psrID == jobID)
                        {
                            // delete modes (recursive)
                            if (iconfigdata.psrs.PSR[i].Jobs[j].PSModes.PSMode != null)
                                for (int k = iconfigdata.psrs.PSR[i].Jobs[j].PSModes.PSMode.Count(), m = 0; m < k; m++)
                                    foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJobPSModesPSMode mode in iconfigdata.psrs.PSR[i].Jobs[j].PSModes.PSMode)
                                    {
                                        // Mode, PSR and job ids reach DeleteMODE as invariant
                                        // strings. Each pass deletes the first remaining mode and
                                        // breaks, since the mode array is replaced, repeating once
                                        // per mode counted beforehand; the null check above lets a
                                        // job without modes be deleted.
                                        iconfigdata.psr_helper.DeleteMODE(iconfigdata, mode.psrID.ToString(m_Ci), psrID.ToString(m_Ci), jobID.ToString(m_Ci), delete_ar);
                                        break;
                                    }
                            // delete application result
                            if (delete_ar)
                                this.DeleteApplicationResult(iconfigdata, uint.Parse(iconfigdata.psrs.PSR[i].Jobs[j].Output.refID, m_Ci));
                            // delete job
                            int ca = iconfigdata.psrs.PSR[i].Jobs.Count();
                            // When delete_ar is set, the job's output result is removed first;
                            // uint.Parse on Output.refID throws FormatException if it is not a
                            // plain unsigned number. Then the same shift-down removal as in
                            // DeletePSR moves later jobs down one slot by deep copy.
                            for (int k = j; k < ca - 1; k++)
                                iconfigdata.psrs.PSR[i].Jobs[k] = HCloner.DeepCopy(iconfigdata.psrs.PSR[i].Jobs[k + 1]);
                            iconfigdata.psrs.PSR[i].Jobs[ca - 1] = null;
                            // Resizing drops the cleared last slot; unlike DeletePSR, nothing is
                            // set to null when the last job goes.
                            iconfigdata.psrs.PSR[i].Jobs = HCloner.ResizeMe(iconfigdata.psrs.PSR[i].Jobs, ca - 1);

                            return true;
                        }

                    // job not found
                    return false;
                }

            // psr not found
            return false;
        }
        /// <summary>
        /// Removes the first application result whose ID equals refID, scanning slots 0 through
        /// NoApplicationResults, and returns false when none matches. The highest used slot is
        /// NoApplicationResults because every append increments that counter before writing at the
        /// new index.
        /// </summary>
        public bool DeleteApplicationResult(IConfigData iconfigdata, uint refID)
        {
            // jj follows the slot index of hitem as the foreach advances; starting at -1 makes the
            // first item index 0.
            int jj = -1;
            foreach (Siemens.Energy.Siguard.Engineer.Common.Interfaces.ApplicationResult hitem in iconfigdata.ApplicationResults)
            {
                jj++;
                // Recomputed per item from the current count; with NoApplicationResults = 4 the
                // bound is 5, so slots 0 to 4 are compared and the loop breaks before comparing
                // slot 5.
                int ca = iconfigdata.NoApplicationResults + 1;
                if (jj >= ca)
                    break;
                // On a match, later results shift down: with NoApplicationResults = 4 and a hit at
                // slot 2, slot 3 is copied to 2 and 4 to 3, slot 4 is cleared and the counter
                // drops to 3.
                if (hitem.ID == refID)
                {
                    // found
                    for (int j = jj; j < ca - 1; j++)
                        iconfigdata.ApplicationResults[j] = HCloner.DeepCopy(iconfigdata.ApplicationResults[j + 1]);
                    // Clearing the old last slot keeps every slot above the counter empty for the
                    // next append.
                    iconfigdata.ApplicationResults[ca - 1] = null;
                    iconfigdata.NoApplicationResults--;

                    // Returning at once also ends the enumeration, so the shifted array is not
                    // read again inside this foreach.
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Appends a copy of the PSR with id psrID under a fresh id, gives each copied job a new
        /// job id, a new output result and new modes, and saves. Returns false when no PSR matches;
        /// a unique id is drawn in either case.
        /// </summary>
        public bool DuplicatePSR(IConfigData iconfigdata, uint psrID)
        {
            // Drawn before the search, so one id is used up even when psrID is not found.
            uint new_id = this.ProjectService.GetUniqueId();
            for (int i = 0; i < iconfigdata.psrs.PSR.Count(); i++)
                if (iconfigdata.psrs.PSR[i].psrID == psrID)
                {
                    // ca is the old count and becomes the copy's index once the array grows by
                    // one; the source keeps index i because growth only adds at the end.
                    int ca = iconfigdata.psrs.PSR.Count();
                    // Make two physical copies of everything!
                    iconfigdata.psrs.PSR = HCloner.ResizeMe(iconfigdata.psrs.PSR, iconfigdata.psrs.PSR.Count() + 1);
                    // Deep copy, so the new PSR shares no objects with the source; its jobs still
                    // carry the source's job ids and output refIDs until they are replaced below.
                    iconfigdata.psrs.PSR[ca] = HCloner.DeepCopy(iconfigdata.psrs.PSR[i]);
                    // Only the id changes; the name is copied as it stands, so both PSRs show the
                    // same name.
                    iconfigdata.psrs.PSR[ca].psrID = (int)new_id;
                    // Delete all sub-structures of the new (ca) element
                    for (int j = iconfigdata.psrs.PSR[ca].Jobs.Count(), k = 0; k < j; k++)
                        foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJob sjob in iconfigdata.psrs.PSR[ca].Jobs)
                        {
                            // Strips the copied jobs one at a time. The copy's id makes DeleteJob
                            // find the copy rather than the source, and delete_ar false keeps the
                            // results these jobs share with the source's jobs. Each pass removes
                            // the first job and breaks, because Jobs is replaced.
                            this.DeleteJob(iconfigdata, (uint) iconfigdata.psrs.PSR[ca].psrID, (uint)sjob.psrID, false);
                            break;
                        }
                    // Create new sub-systems/ARs via recursive ...
                    foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJob sjob in iconfigdata.psrs.PSR[i].Jobs)
                        this.DuplicateJob(iconfigdata, sjob, iconfigdata.psrs.PSR[ca]);

                    // Saved once, after every job has been rebuilt; DuplicateJob itself does not
                    // save.
                    iconfigdata.SaveChanges();
                    return true;
                }

            // not found
            return false;
        }
        /// <summary>
        /// Appends a deep copy of sourceJob to targetPSR.Jobs with a new job id and a new output
        /// id, registers an analog result for that output in ProjectService.ApplicationConfigData,
        /// then recreates each source mode through NewMODE so modes get fresh ids and their own
        /// four results. NewMODE finds the target by PSR and job id strings in
        /// ProjectService.ApplicationConfigData.psrs, so targetPSR must already belong to that
        /// configuration. Exceptions are shown and rethrown, and work done before the failure stays
        /// in place.
        /// </summary>
        public bool DuplicateJob(IConfigData iconfigdata, PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJob sourceJob, PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR targetPSR)
        {
            try
            {
                // ca is the index the new job occupies once the array grows by one.
                int ca = targetPSR.Jobs.Count();
                // Make distinct sub copies...
                uint new_id = this.ProjectService.GetUniqueId();
                // Second id, for the output result; if the two calls return 56 and 57, the job id
                // is 56 and the output refID "57".
                int new_arid = (int)this.ProjectService.GetUniqueId();
                targetPSR.Jobs = HCloner.ResizeMe(targetPSR.Jobs, targetPSR.Jobs.Count() + 1);
                // Deep copy leaves the source job untouched; the copy's modes remain copies of the
                // source's until they are cleared below.
                targetPSR.Jobs[ca] = HCloner.DeepCopy(sourceJob);
                targetPSR.Jobs[ca].psrID = (int)new_id;
                // Output.refID has to stay a numeric string because DeleteJob later parses it with
                // uint.Parse.
                targetPSR.Jobs[ca].Output.refID = new_arid.ToString(m_Ci);

                // Create the AR belonging to the new job ...
                this.ProjectService.ApplicationConfigData.NoApplicationResults++;
                // The counter is incremented first and the result written at the new counter
                // value, the same append rule DeleteApplicationResult relies on when it scans up
                // to that index.
                this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults] = new Siemens.Energy.Siguard.Engineer.Common.Interfaces.ApplicationResult();
                this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].Archive = true;
                this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].AType = Siemens.Energy.Siguard.Engineer.Common.Interfaces.ApplicationResult.ATypes.ApplicationAnalog;
                this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].ID = (uint)new_arid;
                this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].Name = "Name" + new_arid.ToString(m_Ci);
                // Unit type id 3 for ActivePower jobs and 6 for any other job mode, the same rule
                // NewJOB and NewMODE's magnitude output use.
                this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].RefUnitTypeId = (Int16)(targetPSR.Jobs[ca].jobMode == PDP_CONFIG.tPSRJobMode.ActivePower ? 3 : 6);
                // The copy is named from the result id, e.g. result id 57 gives "New Job 57", so
                // its name differs from the source's.
                targetPSR.Jobs[ca].name = "New Job " + new_arid.ToString(m_Ci);

                // Set modes
                targetPSR.Jobs[ca].PSModes.PSMode = null; // because recursivecall creates at least one...
                // cj counts source modes, so the n-th mode appended to the copy receives the
                // frequencies of the n-th source mode.
                int cj = -1;
                if (sourceJob.PSModes == null) return true;
                // A source job without modes returns here, leaving the copy's PSMode null.
                if (sourceJob.PSModes.PSMode == null) return true;
                foreach (var mode in sourceJob.PSModes.PSMode)
                {
                    cj++;
                    // Column 0 makes NewMODE use mode.name as the new mode's name, and its null
                    // check turns the cleared PSMode into an empty array before appending, so
                    // index cj is the mode just added.
                    iconfigdata.psr_helper.NewMODE(mode.name, 0, targetPSR.psrID.ToString(m_Ci), new_id.ToString(m_Ci));
                    // Frequencies are copied afterwards because NewMODE with column 0 leaves them
                    // unset.
                    targetPSR.Jobs[ca].PSModes.PSMode[cj].minFrequency = sourceJob.PSModes.PSMode[cj].minFrequency;
                    targetPSR.Jobs[ca].PSModes.PSMode[cj].maxFrequency = sourceJob.PSModes.PSMode[cj].maxFrequency;
                    // The Specified flags decide whether XmlSerializer writes minFrequency and
                    // maxFrequency, so they travel together with the values.
                    targetPSR.Jobs[ca].PSModes.PSMode[cj].maxFrequencySpecified = sourceJob.PSModes.PSMode[cj].maxFrequencySpecified;
                    targetPSR.Jobs[ca].PSModes.PSMode[cj].minFrequencySpecified = sourceJob.PSModes.PSMode[cj].minFrequencySpecified;
                    targetPSR.Jobs[ca].PSModes.PSMode[cj].minFrequency = sourceJob.PSModes.PSMode[cj].minFrequency;

                }

                return true;
            }
            catch (Exception E)
            {
                // Shows message and stack trace, then the rethrow reaches DuplicatePSR or
                // DuplicateJOB, which do not catch it, so their SaveChanges call is skipped.
                ErrorInfoHandler.Show(E.Message + E.StackTrace.ToString(), "DuplicateJob");
                throw;
            }
        }
        /// <summary>
        /// Duplicates job jobID inside its own PSR psrID through DuplicateJob and saves the
        /// configuration when that succeeds. Returns false if the PSR or job is not found; only the
        /// first PSR with a matching id is searched.
        /// </summary>
        public bool DuplicateJOB(IConfigData iconfigdata, uint psrID, uint jobID)
        {
            for (int i = 0; i < iconfigdata.psrs.PSR.Count(); i++)
                if (iconfigdata.psrs.PSR[i].psrID == psrID)
                {
                    for (int j = 0; j < iconfigdata.psrs.PSR[i].Jobs.Count(); j++)
                        if (iconfigdata.psrs.PSR[i].Jobs[j].psrID == jobID)
                        {
                            // Source and target are the same PSR; the copy is appended at the end,
                            // and the method returns before the loop could reach it.
                            if (DuplicateJob(iconfigdata, iconfigdata.psrs.PSR[i].Jobs[j], iconfigdata.psrs.PSR[i]))
                            {
                                iconfigdata.SaveChanges();
                                return true;
                            }
                            return false;
                        }

                    // job not found
                    return false;
                }

            // psr not found
            return false;
        }
        /// <summary>
        /// Appends a new PSR copied from the template's first PSR, with a fresh id and name and no
        /// jobs, then adds one job to it through NewJOB and returns that call's result. The
        /// template is loaded first when it is not cached. Nothing is saved here.
        /// </summary>
        public bool NewPSR(IConfigData iconfigdata)
        {
            this.InitTemplates4New(iconfigdata, null);
            // Drawn before the array grows, then used both as the PSR's id and in its name.
            uint id = this.ProjectService.GetUniqueId();
            // Create compound structures if needed for first insertion.
            if (iconfigdata.psrs == null)
            {
                // First insertion builds the container with name "PSR" and psrID 0, which also
                // covers a container that DeletePSR set to null.
                iconfigdata.psrs = new PDP_CONFIG.PDP_CONFIGApplicationsPSRs();
                iconfigdata.psrs.name = "PSR";
                iconfigdata.psrs.psrID = 0;
            }
            // c is the old count and the new PSR's index after growth; it stays 0 when the array
            // is created fresh with one slot.
            int c = 0;
            if (iconfigdata.psrs.PSR == null)
                iconfigdata.psrs.PSR = new PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR[1];
            else
            {
                c = iconfigdata.psrs.PSR.Count();
                iconfigdata.psrs.PSR = HCloner.ResizeMe(iconfigdata.psrs.PSR, c + 1);
            }
             
            // Copy from template, as a basis... and modify the necessary parts
            iconfigdata.psrs.PSR[c] = new PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR();
            // Deep copy, so editing the new PSR never changes the cached template; this needs
            // template_applications.PSRs.PSR[0] to exist.
            iconfigdata.psrs.PSR[c] = HCloner.DeepCopy(iconfigdata.template_applications.PSRs.PSR[0]);

            iconfigdata.psrs.PSR[c].psrID = (int)id;
            // Name built from the id, e.g. id 42 gives "New PSR 42".
            iconfigdata.psrs.PSR[c].name = "New PSR " + id.ToString(m_Ci);
            // Template jobs are dropped so that the NewJOB call below leaves the PSR with exactly
            // one job.
            iconfigdata.psrs.PSR[c].Jobs = HCloner.ResizeMe(iconfigdata.psrs.PSR[c].Jobs, 0);

            // NewJOB finds the PSR by this id, so the id has to be set before the call.
            return NewJOB(iconfigdata, id);
        }
        /// <summary>
        /// Appends to the PSR with id psrID a job copied from the template's first job, with a
        /// fresh job id, no modes and a fresh output id, and registers an analog result named after
        /// the job. Returns true even when no PSR matches; then nothing is added but two ids are
        /// still drawn. Exceptions are shown and rethrown.
        /// </summary>
        public bool NewJOB(IConfigData iconfigdata, uint psrID)
        {
            try
            {
                // Reloads the template only when it is not cached; on the path through NewPSR it
                // was already loaded.
                this.InitTemplates4New(iconfigdata, null);
                
                int k = 0;
                // Two ids are drawn before the search, one for the job and one for its output
                // result.
                int id = (int)this.ProjectService.GetUniqueId();
                int arid = (int)this.ProjectService.GetUniqueId();
                // The search ends at the first PSR whose id matches, through the break below.
                for (; k < iconfigdata.psrs.PSR.Count(); k++)
                    if (iconfigdata.psrs.PSR[k].psrID == psrID)
                    {
                        // Create it (psrID pass by param, jobid = generated).
                        int c = iconfigdata.psrs.PSR[k].Jobs.Count();
                        // Jobs must be non-null here; Count() on a null array throws, which the
                        // catch then reports.
                        iconfigdata.psrs.PSR[k].Jobs = HCloner.ResizeMe(iconfigdata.psrs.PSR[k].Jobs, c + 1);
                        // Needs template_applications.PSRs.PSR[0].Jobs[0]; the deep copy keeps the
                        // template unchanged.
                        iconfigdata.psrs.PSR[k].Jobs[c] = HCloner.DeepCopy(iconfigdata.template_applications.PSRs.PSR[0].Jobs[0]);
                        iconfigdata.psrs.PSR[k].Jobs[c].psrID = id;
                        // Template modes are dropped, so a new job has none until NewMODE adds
                        // them.
                        iconfigdata.psrs.PSR[k].Jobs[c].PSModes.PSMode = HCloner.ResizeMe(iconfigdata.psrs.PSR[k].Jobs[c].PSModes.PSMode, 0);
                        // Stored as invariant text so DeleteJob can parse it back with uint.Parse.
                        iconfigdata.psrs.PSR[k].Jobs[c].Output.refID = arid.ToString(m_Ci);
                        // Named from the job id, e.g. 42 gives "New Job 42".
                        iconfigdata.psrs.PSR[k].Jobs[c].name = "New Job " + id.ToString(m_Ci);

                        // Create the application result
                        this.ProjectService.ApplicationConfigData.NoApplicationResults++;
                        // The result goes in at the incremented counter, in
                        // ProjectService.ApplicationConfigData even if iconfigdata is a different
                        // object.
                        this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults] = new Siemens.Energy.Siguard.Engineer.Common.Interfaces.ApplicationResult();
                        this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].Archive = true;
                        this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].AType = Siemens.Energy.Siguard.Engineer.Common.Interfaces.ApplicationResult.ATypes.ApplicationAnalog;
                        this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].ID = (uint)arid;
                        // Unit type 3 for ActivePower jobs, 6 otherwise; jobMode comes from the
                        // template job, so the template decides it.
                        this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].RefUnitTypeId = (Int16)(iconfigdata.psrs.PSR[k].Jobs[c].jobMode == PDP_CONFIG.tPSRJobMode.ActivePower ? 3 : 6);
                        // Built from the job name set above, e.g. "New Job 42" gives "Output New
                        // Job 42".
                        this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].Name = "Output " + iconfigdata.psrs .PSR[k].Jobs[c].name;
                        break;
                    }
            }
            catch (Exception E)
            {
                ErrorInfoHandler.Show(E.Message + E.StackTrace, " Severe Error ");
                throw;
            }

            // Reached after a match and also when no PSR matched.
            return true;
        }
        /// <summary>
        /// Removes the mode mode_id from job jobid of PSR psrid, all compared as invariant strings,
        /// optionally deleting its output results first, then shifts later modes down and shrinks
        /// the array. Returns after the first removal and changes nothing when no match is found.
        /// The matching job's PSModes.PSMode must be non-null, since it is enumerated directly.
        /// </summary>
        public void DeleteMODE(IConfigData ConfigData, string mode_id, string psrid, string jobid, bool delete_ar)
        {
            // Only an alias; both names refer to the same config object.
            IConfigData iconfigdata = ConfigData;
            foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR psritem in iconfigdata.psrs.PSR)
            {
                    // PSR ids are int and compared through their invariant text, so "7" matches 7
                    // while "07" does not.
                    if ((psritem.psrID).ToString(m_Ci) == psrid)
                        foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJob jobitem in psritem.Jobs)
                        {
                            if ((jobitem.psrID).ToString(m_Ci) == jobid)
                            {
                                // mi follows the index of mitem so the shift knows where the
                                // removed mode sat.
                                int mi = -1;
                                foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJobPSModesPSMode mitem in jobitem.PSModes.PSMode)
                                {
                                    mi++;
                                    // Mode ids are stored as strings, so mode_id is compared
                                    // exactly as given.
                                    if (mitem.psrID == mode_id)
                                    {
                                        // delete this mode (add existing outputs to application result deletion list)
                                        if (delete_ar)
                                            foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJobPSModesPSModeOutput output in mitem.Outputs)
                                                this.DeleteApplicationResult(iconfigdata, uint.Parse(output.refID, m_Ci));

                                        // Same shift-down removal as the other deletes: with 3
                                        // modes and a match at 0, slots 0 and 1 receive copies of
                                        // 1 and 2 and slot 2 is cleared before resizing to 2.
                                        int ca = jobitem.PSModes.PSMode.Length;
                                        for (int k = mi; k < ca - 1; k++)
                                            jobitem.PSModes.PSMode[k] = HCloner.DeepCopy(jobitem.PSModes.PSMode[k + 1]);
                                        jobitem.PSModes.PSMode[ca - 1] = null;
                                        jobitem.PSModes.PSMode = HCloner.ResizeMe(jobitem.PSModes.PSMode, ca - 1);
                                        // Returning leaves all foreach loops, whose enumerators
                                        // still point at the replaced array.
                                        return;
                                    }
                                }
                            }
                        }
            }
        }

        /// <summary>
        /// Appends a mode to job jobid of PSR psrid in ProjectService.ApplicationConfigData, with a
        /// fresh id, four outputs with fresh ids and one result per output, and sets one field from
        /// value according to column. Nothing happens when the ids match nothing; the loops do not
        /// stop after a hit, so every matching job gets a mode. The job's PSModes must be non-null,
        /// while a null PSMode is first replaced by an empty array.
        /// </summary>
        public void NewMODE(string value, int column, string psrid, string jobid)
        {
            // Works on the project's configuration rather than a passed one; DuplicateJob relies
            // on this to reach its target PSR.
            IConfigData iconfigdata = this.ProjectService.ApplicationConfigData;
            // Add the mode ...
            foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSR psritem in iconfigdata.psrs.PSR)
                if ((psritem.psrID).ToString(m_Ci) == psrid)
                    foreach (PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJob jobitem in psritem.Jobs)
                        if ((jobitem.psrID).ToString(m_Ci) == jobid)
                        {
                            // Create recursive substructures if needed for first insertion.
                            if (jobitem.PSModes.PSMode == null) jobitem.PSModes.PSMode = new PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJobPSModesPSMode[0];
                            // Drawn before the new slot exists: GetUniqueId reads every mode.
                            uint new_id = this.ProjectService.GetUniqueId();
                            // c is the new mode's index; e.g. 2 existing modes give c = 2 and a
                            // new length of 3.
                            int c = jobitem.PSModes.PSMode.Length;
                            jobitem.PSModes.PSMode = HCloner.ResizeMe(jobitem.PSModes.PSMode, c + 1);

                            // Fill the mode item.
                            jobitem.PSModes.PSMode[c] = new PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJobPSModesPSMode();
                            // Stored as invariant text; DeleteMODE matches modes against exactly
                            // this string.
                            jobitem.PSModes.PSMode[c].psrID = new_id.ToString(m_Ci);
                            // For column 0 this is value plus the id, e.g. "Mode" and 88 give
                            // "Mode88", but the column 0 branch below overwrites it with value
                            // alone; for other columns the id is appended to the new object's
                            // current name.
                            jobitem.PSModes.PSMode[c].name = (column == PSR_HELPER.COL4_MODE_NAME ? value : jobitem.PSModes.PSMode[c].name) + new_id.ToString(m_Ci);
                            // Exactly four outputs in a fixed order, matching the four results
                            // created below.
                            jobitem.PSModes.PSMode[c].Outputs = new PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJobPSModesPSModeOutput[4];
                            jobitem.PSModes.PSMode[c].Outputs[0] = new PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJobPSModesPSModeOutput();
                            jobitem.PSModes.PSMode[c].Outputs[1] = new PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJobPSModesPSModeOutput();
                            jobitem.PSModes.PSMode[c].Outputs[2] = new PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJobPSModesPSModeOutput();
                            jobitem.PSModes.PSMode[c].Outputs[3] = new PDP_CONFIG.PDP_CONFIGApplicationsPSRsPSRJobPSModesPSModeOutput();
                            // Each output draws its own id after the mode slot exists; these ids
                            // become the IDs of the results below.
                            jobitem.PSModes.PSMode[c].Outputs[0].refID = this.ProjectService.GetUniqueId().ToString(m_Ci);
                            jobitem.PSModes.PSMode[c].Outputs[1].refID = this.ProjectService.GetUniqueId().ToString(m_Ci);
                            jobitem.PSModes.PSMode[c].Outputs[2].refID = this.ProjectService.GetUniqueId().ToString(m_Ci);
                            jobitem.PSModes.PSMode[c].Outputs[3].refID = this.ProjectService.GetUniqueId().ToString(m_Ci);
                            // Physical type per slot: 0 frequency, 1 magnitude, 2 damping ratio, 3
                            // degree of exposure; DeleteMODE later removes the results through
                            // these refIDs.
                            jobitem.PSModes.PSMode[c].Outputs[0].physType = PDP_CONFIG.tPSRPhysType.Frequency;
                            jobitem.PSModes.PSMode[c].Outputs[1].physType = PDP_CONFIG.tPSRPhysType.Magnitude;
                            jobitem.PSModes.PSMode[c].Outputs[2].physType = PDP_CONFIG.tPSRPhysType.DampingRatio;
                            jobitem.PSModes.PSMode[c].Outputs[3].physType = PDP_CONFIG.tPSRPhysType.DegreeOfExposure;
                            // value is read only for the chosen column; a column outside 0 to 3
                            // leaves every field as set above.
                            if (column == PSR_HELPER.COL4_MIN_F)
                            {
                                // Parsed with the invariant culture, so "0.80" gives 0.8 under any
                                // locale; text that is not a number throws FormatException after
                                // the mode slot has already been added.
                                float x = float.Parse(value, m_Ci);
                                jobitem.PSModes.PSMode[c].minFrequency = x;
                                // Setting the Specified flag makes XmlSerializer write the minimum
                                // frequency attribute.
                                jobitem.PSModes.PSMode[c].minFrequencySpecified = true;
                            }
                            else if (column == PSR_HELPER.COL4_MAX_F)
                            {
                                float x = float.Parse(value, m_Ci);
                                jobitem.PSModes.PSMode[c].maxFrequency = x;
                                // Same as the minimum case: the flag makes XmlSerializer write the
                                // maximum frequency.
                                jobitem.PSModes.PSMode[c].maxFrequencySpecified = true;
                            }
                            else if (column == PSR_HELPER.COL4_YN)
                            {
                                // Column 1 clears both limits: false flags keep XmlSerializer from
                                // writing them, and the stored bounds span every float value.
                                jobitem.PSModes.PSMode[c].minFrequencySpecified = false;
                                jobitem.PSModes.PSMode[c].maxFrequencySpecified = false;
                                jobitem.PSModes.PSMode[c].maxFrequency = float.MaxValue;
                                jobitem.PSModes.PSMode[c].minFrequency = float.MinValue;
                            }
                            else if (column == PSR_HELPER.COL4_MODE_NAME)
                            {
                                // Overwrites the name from above, so column 0 yields exactly
                                // value; DuplicateJob relies on this to keep source mode names.
                                jobitem.PSModes.PSMode[c].name = value;
                            }

                            // Create an application result for each output.
                            this.ProjectService.ApplicationConfigData.NoApplicationResults++;
                            // Four results are appended in output order, each at the counter value
                            // after incrementing; names use the final mode name, e.g. "Mode" gives
                            // "Mode Frequency".
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults] = new Siemens.Energy.Siguard.Engineer.Common.Interfaces.ApplicationResult();
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].Archive = true;
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].AType = Siemens.Energy.Siguard.Engineer.Common.Interfaces.ApplicationResult.ATypes.ApplicationAnalog;
                            // ID parsed back from the output's refID, so result and output share
                            // the same number.
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].ID = uint.Parse(jobitem.PSModes.PSMode[c].Outputs[0].refID, m_Ci);
                            // The frequency result uses unit type 7.
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].RefUnitTypeId = 7;
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].Name = jobitem.PSModes.PSMode[c].name + " " + PDP_CONFIG.tPSRPhysType.Frequency.ToString();
                            
                            this.ProjectService.ApplicationConfigData.NoApplicationResults++;
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults] = new Siemens.Energy.Siguard.Engineer.Common.Interfaces.ApplicationResult();
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].Archive = true;
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].AType = Siemens.Energy.Siguard.Engineer.Common.Interfaces.ApplicationResult.ATypes.ApplicationAnalog;
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].ID = uint.Parse(jobitem.PSModes.PSMode[c].Outputs[1].refID, m_Ci);
                            // Magnitude uses 3 for ActivePower jobs and 6 otherwise, the same rule
                            // as the job's output result.
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].RefUnitTypeId = (Int16)(jobitem.jobMode == PDP_CONFIG.tPSRJobMode.ActivePower ? 3 : 6);
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].Name = jobitem.PSModes.PSMode[c].name + " " + PDP_CONFIG.tPSRPhysType.Magnitude.ToString();
                            
                            this.ProjectService.ApplicationConfigData.NoApplicationResults++;
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults] = new Siemens.Energy.Siguard.Engineer.Common.Interfaces.ApplicationResult();
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].Archive = true;
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].AType = Siemens.Energy.Siguard.Engineer.Common.Interfaces.ApplicationResult.ATypes.ApplicationAnalog;
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].ID = uint.Parse(jobitem.PSModes.PSMode[c].Outputs[2].refID, m_Ci);
                            // The damping ratio result uses unit type 9.
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].RefUnitTypeId = 9;
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].Name = jobitem.PSModes.PSMode[c].name + " " + PDP_CONFIG.tPSRPhysType.DampingRatio.ToString();
                            
                            this.ProjectService.ApplicationConfigData.NoApplicationResults++;
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults] = new Siemens.Energy.Siguard.Engineer.Common.Interfaces.ApplicationResult();
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].Archive = true;
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].AType = Siemens.Energy.Siguard.Engineer.Common.Interfaces.ApplicationResult.ATypes.ApplicationAnalog;
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].ID = uint.Parse(jobitem.PSModes.PSMode[c].Outputs[3].refID, m_Ci);
                            // The degree of exposure result also uses unit type 9.
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].RefUnitTypeId = 9;
                            this.ProjectService.ApplicationConfigData.ApplicationResults[this.ProjectService.ApplicationConfigData.NoApplicationResults].Name = jobitem.PSModes.PSMode[c].name + " " + PDP_CONFIG.tPSRPhysType.DegreeOfExposure.ToString();

                            // Called once per added mode, after all four results exist.
                            this.ProjectService.ApplicationConfigData.Check_AR_Consistency();
                        }
        }
    }   // class

}   // namespace
