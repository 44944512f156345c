/*
 * Defines the project command names as string constants, each equal to its own identifier, on top
 * of the shared command names it inherits. The module controller binds its handlers, menu items
 * and toolbar buttons to these strings.
 */
using Siemens.Energy.Siguard.Engineer.Infrastructure.Library;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Energy.Siguard.Engineer.ProjectModule.Constants
{
	/// <summary>
	/// The rule is suppressed because the class keeps a public constructor and derives from the
	/// shared base rather than being static.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "CAB")]
	public class CommandNames : Infrastructure.Interface.Constants.CommandNames
	{
		#region CONSTANT DEFINTIONS

        public const string Project_New = "Project_New";
        public const string Project_Save = "Project_Save";
        public const string Project_SaveAs = "Project_SaveAs";
        public const string Project_Open = "Project_Open";
        public const string Project_Close = "Project_Close";
        public const string Project_Activate = "Project_Activate";
        public const string Project_Print = "Project_Print";

		#endregion CONSTANT DEFINTIONS

		public CommandNames() { }
	}



}
