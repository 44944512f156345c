// Stand-in for AxWBOCXLib.AxWbocx, the AxHost wrapper of the skin ActiveX control placed on both shell forms
// (ShellForm.Designer.cs of Engineer.Infrastructure.Shell and UI.Infrastructure.Shell). Mono cannot show AxHost controls, so this is a plain Control that
// keeps the OcxState the designer reads from the resx and takes part in ISupportInitialize. The skin engine draws
// nothing of its own, so the control stays hidden.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxWBOCXLib
{
    public class AxWbocx : Control, ISupportInitialize
    {
        public AxWbocx()
        {
            Visible = false;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
