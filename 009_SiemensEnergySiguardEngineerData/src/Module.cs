using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace Siemens.Energy.Siguard.Engineer.DataDistributionService
{
	public class Module : ModuleInit
	{
		private WorkItem _rootWorkItem;

		/// <summary>
		/// The shell injects the root work item here.
		/// </summary>
		[InjectionConstructor]
		public Module([ServiceDependency] WorkItem rootWorkItem)
		{
			_rootWorkItem = rootWorkItem;
		}

		public override void Load()
		{
			base.Load();
			// Registered on demand, so the service is only created when first requested from the
			// root work item.
			_rootWorkItem.Services.AddOnDemand<DataDistributionService>();
		}
	}
}
