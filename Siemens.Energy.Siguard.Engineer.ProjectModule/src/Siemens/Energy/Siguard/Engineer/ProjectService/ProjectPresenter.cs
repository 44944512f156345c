/*
 * Declares a project presenter that holds no fields, state or methods, only a parameterless
 * constructor.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Constants;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Library;
using Siemens.Energy.Siguard.Engineer.ProjectModule.Constants;

namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
	/// <summary>
	/// Project Presenter
	/// </summary>
	public class ProjectPresenter
	{
		/// <summary>
		/// Does nothing, so new instances carry no data.
		/// </summary>
		public ProjectPresenter()
		{
		}
	}
}
