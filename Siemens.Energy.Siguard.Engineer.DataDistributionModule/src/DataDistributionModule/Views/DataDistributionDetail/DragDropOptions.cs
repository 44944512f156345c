/*
 * A CAB smart part that holds nine check boxes for the default drag and drop settings and
 * republishes their combined state. Every check state change, and focus entering the group box,
 * calls update_flags, which rebuilds an ICCP_1stPage_FLAGS value from zero and raises the globally
 * published "DataDistributionDragDropOptions" broker event carrying its string form. The presenter
 * is injected by the object builder and linked back to this view, and F1 help opens the
 * communication topic.
 */
#define CODE_ANALYSIS
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionModule.Views.DataDistributionDetail
{
    [SmartPart]
    public partial class DragDropOptions : System.Windows.Forms.UserControl, IDummy
    {
        /// <summary>
        /// Presenter bound to this view; it is set only through the Presenter property and not read
        /// anywhere else in this class.
        /// </summary>
        private DragDropOptionsPresenter _presenter;
        public DragDropOptions()
        {
            InitializeComponent();

        }

        /// <summary>
        /// [CreateNew] makes the CAB object builder build a new DragDropOptionsPresenter for this
        /// view and pass it here; the setter then points the presenter's View back at this control,
        /// linking the pair.
        /// </summary>
        [CreateNew]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
        public DragDropOptionsPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Entering the group box republishes the current flags even when no box changed, so
        /// subscribers also get the state when focus arrives.
        /// </summary>
        private void groupBox1_Enter(object sender, System.EventArgs e)
        {
            update_flags();
        }

        private void cbOutOfService_CheckStateChanged(object sender, System.EventArgs e)
        {
            update_flags();
        }

        private void cbMax3_CheckStateChanged(object sender, System.EventArgs e)
        {
            update_flags();
        }

        private void cbMax2_CheckStateChanged(object sender, System.EventArgs e)
        {
            update_flags();
        }

        private void cbMax1_CheckStateChanged(object sender, System.EventArgs e)
        {
            update_flags();
        }

        private void cbMin3_CheckStateChanged(object sender, System.EventArgs e)
        {
            update_flags();
        }

        private void cbMin2_CheckStateChanged(object sender, System.EventArgs e)
        {
            update_flags();
        }

        private void cbMin1_CheckStateChanged(object sender, System.EventArgs e)
        {
            update_flags();
        }

        private void cbAngle_CheckStateChanged(object sender, System.EventArgs e)
        {
            update_flags();
        }

        private void cbMagnitude_CheckStateChanged(object sender, System.EventArgs e)
        {
            update_flags();
        }

        private void DragDropOptions_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            EngineerHelp.ShowHelp(EngineerHelp.IDH_COMMUNICATION);
        }

        /// <summary>
        /// Last combination published; it is rebuilt from zero on every update, so it never keeps a
        /// bit for a box that has since been cleared.
        /// </summary>
        ICCP_1stPage_FLAGS flags;
        [EventPublication("DataDistributionDragDropOptions", PublicationScope.Global)]
        public event System.EventHandler<System.EventArgs> DataDistributionDragDropOptions;

        private void update_flags()
        {
            flags = 0;
            // Each line ORs in one flag when its box is checked. With Magnitude and Max2 checked,
            // the result is Magnitude | Max2 and the other seven bits stay clear.
            flags = (cbMagnitude.Checked ? (flags | ICCP_1stPage_FLAGS.Magnitude) : flags);
            flags = (cbAngle.Checked ? (flags | ICCP_1stPage_FLAGS.Angle) : flags);
            flags = (cbMin1.Checked ? (flags | ICCP_1stPage_FLAGS.Min1) : flags);
            flags = (cbMin2.Checked ? (flags | ICCP_1stPage_FLAGS.Min2) : flags);
            flags = (cbMin3.Checked ? (flags | ICCP_1stPage_FLAGS.Min3) : flags);
            flags = (cbMax1.Checked ? (flags | ICCP_1stPage_FLAGS.Max1) : flags);
            flags = (cbMax2.Checked ? (flags | ICCP_1stPage_FLAGS.Max2) : flags);
            flags = (cbMax3.Checked ? (flags | ICCP_1stPage_FLAGS.Max3) : flags);
            flags = (cbOutOfService.Checked ? (flags | ICCP_1stPage_FLAGS.OutOfService) : flags);

            // Subscribers get the value as text in an EventArgs<string>, not as the enum, so
            // anything reading it works from the string form of the combined flags.
            DataDistributionDragDropOptions(this, new Infrastructure.Interface.EventArgs<string>(flags.ToString()));
        }
        #region IDummy Members

        /// <summary>
        /// Shows the wait cursor over this control; ResetEggPtr puts the default cursor back.
        /// </summary>
        public void EggPtr()
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }

        public void ResetEggPtr()
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        #endregion
    }
}
