/*
 * Shows the stored time slices in a grid and passes the button clicks to a presenter.
 * ObjectBuilder sets the presenter through the write-only Presenter property. That must happen
 * before OnLoad, because OnLoad calls the presenter before anything else.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Siemens.Energy.Siguard.UI.Infrastructure.Shell
{
    /// <summary>
    /// Lists the stored time slices; Delete removes the selected one.
    /// </summary>
    [SmartPart]
    public partial class DeleteSnapShotDialog : ShellDialog, IDeleteSnapShotDialog
    {
        private DeleteSnapShotDialogPresenter _presenter;

        public DeleteSnapShotDialog()
            : base("Delete timeslice")
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        public void SetTimeSlices(List<TimeslicepInfo> timeSlices)
        {
            dataGridTimeSlices.DataSource = timeSlices;
            // An empty list leaves Delete disabled.
            buttonOk.Enabled = timeSlices.Count > 0;
        }

        public string TimeSlice
        {
            // Uses the row that holds the grid's cursor. Each row is bound to a TimeslicepInfo
            // because SetTimeSlices binds that list.
            get { return ((TimeslicepInfo)dataGridTimeSlices.CurrentRow.DataBoundItem).Name; }
        }

        public void Close()
        {
            _presenter.OnCloseView();
        }

        protected override void Dispose(bool disposing)
        {
            // The presenter is checked because it is null if it was never injected.
            if (disposing && _presenter != null)
            {
                _presenter.Dispose();
            }
            base.Dispose(disposing);
        }

        [CreateNew]
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public DeleteSnapShotDialogPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
                // Each set attaches the click handlers again, so setting the presenter twice makes
                // each click reach it twice.
                buttonOk.Click += _presenter.OnOk;
                buttonAbort.Click += _presenter.OnAbort;
            }
        }
    }
}
