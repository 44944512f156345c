/*
 * Declares a composite UI work item controller whose Run override and private setup helpers all
 * have empty bodies, so running it changes nothing.
 */
using System.Windows.Forms;
using Siemens.Energy.Siguard.Engineer.Common;

using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Siemens.Energy.Siguard.Engineer.ProjectService
{
    public class ModuleController : WorkItemController
    {
        /// <summary>
        /// Run calls none of the private helpers below.
        /// </summary>
        public override void Run()
        {
        }

		private void AddServices()
		{
		}

		private void ExtendMenu()
		{
		}

		private void ExtendToolStrip()
		{
		}

        private void AddViews()
        {            
        }
    }
}
