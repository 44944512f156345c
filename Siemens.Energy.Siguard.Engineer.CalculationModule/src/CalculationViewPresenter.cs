using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.CalculationModule
{
	/// <summary>
	/// Presenter for the calculation tab: fills the tree from the calculation service, keeps its
	/// items in step with the details and creates, duplicates and deletes calculations.
	/// </summary>
	public class CalculationViewPresenter : Presenter<ICalculationView>
	{
		private ICalculationService m_CalculationService = null;

		[ServiceDependency]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
		public ICalculationService CalculationService
		{
			set { this.m_CalculationService = value; }
		}

		/// <summary>
		/// The service has rebuilt its root node; the selected calculation stays selected.
		/// </summary>
		[EventSubscription("SetItemsInCalculationsTreeview")]
		public void OnSetItemsInCalculationsTreeview(object sender, EventArgs e)
		{
			View.ShowCalculations(m_CalculationService.RootNodeCalculations, SelectedCalcID());
		}

		/// <summary>
		/// Undo and redo change the data under the selection, so the details show the item the
		/// refilled tree selects, as on a selection by the user. The service subscribed first, so
		/// data and tree are already reloaded here.
		/// </summary>
		[EventSubscription("ProjectUpdate")]
		public void OnProjectUpdate(object sender, DataEventArgs<sProjectUpdateData> e)
		{
			if (e.Data.Reason == eProjectUpdateReason.UndoRedo)
				OnNodeSelected(View.SelectedCalcID() == 0 ? null : View.SelectedCalcID());
		}

		[EventSubscription("ActualizeCalculationInTreeView")]
		public void OnActualizeCalculationInTreeView(object sender, EventArgs e)
		{
			View.ActualizeCalculation(m_CalculationService.CalculationToBeUpdatedInTreeView, m_CalculationService.ActualizeCalculationImageIndex);
		}

		[EventSubscription("SelectItemInCalculationInTreeView")]
		public void OnSelectItemInCalculationInTreeView(object sender, EventArgs e)
		{
			View.SelectCalculation(SelectedCalcID());
		}

		/// <summary>
		/// 0 while the root is selected or no calculation is.
		/// </summary>
		private uint SelectedCalcID()
		{
			Calculation selected = m_CalculationService.GetSelectedCalculation();
			if (m_CalculationService.SelectedNodeIsRoot || selected == null)
				return 0;
			return selected.ID;
		}

		/// <summary>
		/// The root (no tag) resets the details, a calculation shows its parameters there.
		/// </summary>
		public void OnNodeSelected(object tag)
		{
			m_CalculationService.SelectedNodeIsRoot = (tag == null);
			if (tag == null)
				m_CalculationService.ResetCalculationDetails();
			else
				m_CalculationService.UpdateCalculationDetails((uint)tag);
		}

		/// <summary>
		/// A new calculation has the name "[n]", factor 1, empty operands and no formula yet. Adding
		/// it rebuilds the tree, which then selects it.
		/// </summary>
		public void NewCalculation()
		{
			Calculation newCalculation = new Calculation();
			newCalculation.ID = m_CalculationService.GetNewID();
			newCalculation.Name = m_CalculationService.GetANewCalcName(newCalculation.ID);
			newCalculation.Factor = 1;
			newCalculation.NoRefIDs = -1;
			for (int ii = 0; ii < Calculation.cMaxRefIDs; ii++)
				newCalculation.Operands[ii] = new Operand(0);

			m_CalculationService.SelectedNodeIsRoot = false;
			m_CalculationService.AddNewCalculationToConfigData(newCalculation);
			OnNodeSelected(newCalculation.ID);
		}

		public void DuplicateCalculation(uint calcID)
		{
			uint newID = m_CalculationService.DuplicateCalculation(calcID);
			OnNodeSelected(newID);
			m_CalculationService.GoDuplicateCalculatedMeasurementInCalculationDetails();
		}

		/// <summary>
		/// Operands that used the calculation are cleared by the deletion; the views are then
		/// updated and the root is selected.
		/// </summary>
		public void DeleteCalculation(uint calcID)
		{
			if (m_CalculationService.DeleteTheActualCalculation(calcID))
			{
				m_CalculationService.SelectedNodeIsRoot = true;
				m_CalculationService.UpdateAllViews();
				m_CalculationService.ResetCalculationDetails();
			}
		}
	}
}
