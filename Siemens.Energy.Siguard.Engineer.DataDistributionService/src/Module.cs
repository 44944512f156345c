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
			// The service itself is registered by its [Service] attribute; a second registration
			// here would make a second instance and validate everything twice.
		}
	}
}
