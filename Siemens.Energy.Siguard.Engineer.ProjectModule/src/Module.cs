/*
 * Registers the project module with the Composite UI shell. On load it creates a child work item
 * whose ModuleController adds the Project, Edit and Help menus, the main toolbar buttons and four
 * property list views. Commands from those items reach the controller's handlers by command name
 * and are passed on to the injected project, validation and graphics services. A small state
 * machine (ShellContext with IShellState subclasses) sets which buttons are usable at startup and
 * once project data is ready. After updates and commands the controller re-reads CanUndo, CanRedo
 * and CanSave, while Activate is turned on only by a validation event that arrives while Save is
 * disabled.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Siemens.Energy.Siguard.Engineer.Common.Helper;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Domain.Services.Interfaces;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface.Services;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Library;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Library.CABExtension;
using Siemens.Energy.Siguard.Engineer.ProjectModule;
using Siemens.Energy.Siguard.Engineer.ProjectModule.Constants;
using EventTopicNames = Siemens.Energy.Siguard.Engineer.ProjectModule.Constants.EventTopicNames;
using Siemens.Energy.Siguard.Engineer.ProjectModule.Properties;
using Siemens.Energy.Siguard.Engineer.ProjectService;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Siemens.Energy.Siguard.Engineer.ProjectModule
{
	/// <summary>
	/// Default module implementation for the Composite User Interface Application Block.
	/// </summary>
	/// 
	public class Module : ModuleInit
	{
		#region ATTRIBUTES
		#region Private Attributes
		/// <summary>
		/// Root work item passed in by the container; Load adds the module's controlled work item
		/// beneath it.
		/// </summary>
		private WorkItem _rootWorkItem;
		#endregion Private Attributes
		#endregion ATTRIBUTES

		#region CONSTRUCTORS
		/// <summary>
		/// Constructs an instance of the <see cref="Module"/> class.
		/// </summary>
		/// <param name="rootWorkItem">the root workitem</param>
		[InjectionConstructor]
		public Module(
			[ServiceDependency] 
			WorkItem rootWorkItem)
		{
			#region Code
			_rootWorkItem = rootWorkItem;
			#endregion Code
		}
		#endregion CONSTRUCTORS

		#region PUBLIC METHODS
		public override void Load()
		{
			// The base call comes first. The child work item is then built under the root, which
			// creates its ModuleController with the injected services, and Run sets up the UI.
			base.Load();

			ControlledWorkItem<ModuleController> newWorkItem = this._rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
			newWorkItem.Controller.Run();
		}

		#endregion PUBLIC METHODS
	}

	#region STATE MACHINE STATES

	/// <summary>
	/// Base for the shell states: each transition does nothing and returns an empty string unless a
	/// subclass overrides it, so calling a transition that a state does not handle has no effect.
	/// </summary>
	public abstract class IShellState
	{
		public virtual string Start(ShellContext context)
		{
			return "";
			// do nothing
		}
		public virtual string New(ShellContext context)
		{
			return "";
			// do nothing
		}
		public virtual string Ready(ShellContext context)
		{
			return "";
			// do nothing
		}
	}

	/// <summary>
	/// Startup state: Start leaves only New and Open usable, and New switches the context to
	/// Working without touching any button.
	/// </summary>
	class JustStarted : IShellState
	{
		public override string New(ShellContext context)
		{
			context.State = new Working();
			return "done";
		}	
		public override string Start(ShellContext context)
		{
			context.modulecontroller.EnableActivate(false);
			context.modulecontroller.EnablePrint(false);
			context.modulecontroller.EnableRedo(false);
			context.modulecontroller.EnableSave(false);
			context.modulecontroller.EnableUndo(false);
			context.modulecontroller.EnableValidate(false);
			context.modulecontroller.EnableNew(true);
			context.modulecontroller.EnableOpen(true);
			return base.Start(context);
		}
	}
	/// <summary>
	/// State entered once project data is ready. Print and Validate are enabled, and New, Open,
	/// Save, Undo, Redo and Activate are disabled until later update or validation events change
	/// them.
	/// </summary>
	class Working : IShellState
	{
		public override string Ready (ShellContext context)
		{
			context.modulecontroller.EnableActivate(false);
			context.modulecontroller.EnablePrint(true);
			context.modulecontroller.EnableRedo(false);
			context.modulecontroller.EnableSave(false);
			context.modulecontroller.EnableUndo(false);
			context.modulecontroller.EnableValidate(true);
			context.modulecontroller.EnableNew(false);
			context.modulecontroller.EnableOpen(false);
			return base.Ready(context);
		}

	}

	/// <summary>
	/// Holds the current shell state and the controller whose Enable methods the states call.
	/// </summary>
	public class ShellContext 
	{
		public ModuleController modulecontroller;
		public ShellContext(ModuleController mc)
		{
			modulecontroller = mc;
		}

		public IShellState State
		{
			get;
			set;
		}
	
		/// <summary>
		/// Maps a button action to a fresh state instance and runs its transition. Startup builds
		/// JustStarted and calls Start, and WorkingOnProject builds Working and calls Ready.
		/// NewProject and any other value leave State unchanged. The string returned by a
		/// transition is ignored.
		/// </summary>
		public  void Request(eButtonActions e)
		{
			switch (e)
			{
				case(eButtonActions.Startup):
					State = new JustStarted();
					State.Start(this);
					break;
				case (eButtonActions.NewProject):
					break;
				case (eButtonActions.WorkingOnProject):
					State = new Working();
					State.Ready(this);
					break;
				default:
					break;
			}
		}
	}
	
	#endregion STATE MACHINE STATES

	#region MODULE CONTROLLER

	/// <summary>
	/// Controller of the module's work item. The container injects the four services through the
	/// write-only properties below, and the command handler and event subscription attributes route
	/// shell commands and broker events to its methods.
	/// </summary>
	public class ModuleController : WorkItemController
	{
		#region Attributes
		#region Private Attributes
		private IGEService _GraphicsService;
		private IProjectService _ProjectService;
		private IValidationService _ValidationService;
		private UIExtensionHelper UiExtensionHelper;
		private IShellService _shellService;

		/// <summary>
		/// Created at the end of Run and driven again by OnProjectReady.
		/// </summary>
		private ShellContext _shellContext;

		/// <summary>
		/// Each command has a toolbar item field and a menu item field. The Enable methods below
		/// set both fields of a pair together.
		/// </summary>
		private ToolStripItem _undo;
		private ToolStripItem _redo;
		private ToolStripMenuItem _undoItem;
		private ToolStripMenuItem _redoItem;
		private ToolStripMenuItem _helpItem;

		private ToolStripItem _save;
		private ToolStripItem _print;
		private ToolStripItem _activate;
		private ToolStripItem _activateItem;
		private ToolStripMenuItem _saveItem;
		private ToolStripMenuItem _printItem;

		private ToolStripItem _open;
		private ToolStripItem _new;
		private ToolStripMenuItem _openItem;
		private ToolStripMenuItem _newItem;
		private ToolStripItem _validate;
		private ToolStripMenuItem _validateItem;
		#endregion Private Attributes
		#endregion Attributes

		public override void Run()
		{
			// Used for every menu, menu item, separator and toolbar button that ExtendMenu and
			// ExtendToolStrip add.
			UiExtensionHelper = new UIExtensionHelper(this.WorkItem);

			// The menu is built before the toolbar. The availability checks inside ExtendMenu run
			// while the toolbar fields are still null, which is why those checks test each field
			// for null.
			ExtendMenu();
			ExtendToolStrip();
			AddViews();
			// The state machine is created only after the menus and the toolbar exist, because the
			// startup state calls the Enable methods, which do not test for null.
			_shellContext = new ShellContext(this);
			_shellContext.Request(eButtonActions.Startup);
		}

		private void ExtendMenu()
		{
			// The Project menu holds New, Open, Save, Validate, Print, Activate and Exit, grouped
			// by separators. Exit is not kept in a field because no code here changes its enabled
			// state.
			ToolStripMenuItem fileMenu = UiExtensionHelper.AddMenu(
					UIExtensionSiteNames.MainMenu, "&Project");

			_newItem = UiExtensionHelper.AddMenuItem(fileMenu, "New...", Resources.New, CommandNames.Project_New);
			_openItem = UiExtensionHelper.AddMenuItem(fileMenu, "Open...", Resources.Open, CommandNames.Project_Open);
			_saveItem = UiExtensionHelper.AddMenuItem(fileMenu, "Save", Resources.Save, CommandNames.Project_Save);
			UiExtensionHelper.AddSeperator(fileMenu);

			_validateItem = UiExtensionHelper.AddMenuItem(fileMenu, "Validate", Resources.Validate, CommandNames.Validation_StartValidation);
			UiExtensionHelper.AddSeperator(fileMenu);
			_printItem = UiExtensionHelper.AddMenuItem(fileMenu, "Print...", Resources.Print, CommandNames.Project_Print);
			_activateItem = UiExtensionHelper.AddMenuItem(fileMenu, "Activate", Resources.Activate, CommandNames.Project_Activate);
			UiExtensionHelper.AddSeperator(fileMenu);
			UiExtensionHelper.AddMenuItem(fileMenu, "Exit", CommandNames.ShellExit); 

			UiExtensionHelper.AddMenu(
					UIExtensionSiteNames.MainMenu, "&Project");

			ToolStripMenuItem actionMenu = UiExtensionHelper.AddMenu(
					UIExtensionSiteNames.MainMenu, "&Edit");
			_undoItem = UiExtensionHelper.AddMenuItem(actionMenu, "Undo", Resources.Undo_br, CommandNames.Undo);
			_redoItem = UiExtensionHelper.AddMenuItem(actionMenu, "Redo", Resources.Redo, CommandNames.Redo);
			// Sets the Undo, Redo and Save menu items from the project service's current answers.
			// Activate and Print start disabled whatever those answers are.
			checkUndoAvailiablitly();
			checkSaveAvailability();
			_activateItem.Enabled = false;
			_printItem.Enabled = false;

			_helpItem = UiExtensionHelper.AddMenu(UIExtensionSiteNames.MainMenu, "&Help");

			UiExtensionHelper.AddMenuItem(_helpItem, "Engineer..", Resources.Help, CommandNames.Help);
			UiExtensionHelper.AddMenuItem(_helpItem, "About..", CommandNames.About);
		}

		private void ExtendToolStrip()
		{
			// The toolbar uses the same command names as the menu, so a button and its menu item
			// reach the same handler.
			_new = UiExtensionHelper.AddToolStripButton(UIExtensionSiteNames.MainToolbar, "New...", Resources.New, CommandNames.Project_New);
			_open = UiExtensionHelper.AddToolStripButton(UIExtensionSiteNames.MainToolbar, "Open", Resources.Open, CommandNames.Project_Open);
			_save = UiExtensionHelper.AddToolStripButton(UIExtensionSiteNames.MainToolbar, "Save", Resources.Save, CommandNames.Project_Save);
			_validate = UiExtensionHelper.AddToolStripButton(UIExtensionSiteNames.MainToolbar, "Validate", Resources.Validate, CommandNames.Validation_StartValidation);
			UiExtensionHelper.AddSeperator(UIExtensionSiteNames.MainToolbar);
			_undo = UiExtensionHelper.AddToolStripButton(UIExtensionSiteNames.MainToolbar, "Undo",Resources.Undo_br, CommandNames.Undo);
			_redo = UiExtensionHelper.AddToolStripButton(UIExtensionSiteNames.MainToolbar, "Redo", Resources.Redo, CommandNames.Redo);
			UiExtensionHelper.AddSeperator(UIExtensionSiteNames.MainToolbar);
			_print = UiExtensionHelper.AddToolStripButton(UIExtensionSiteNames.MainToolbar, "Print", Resources.Print, CommandNames.Project_Print);
			_activate = UiExtensionHelper.AddToolStripButton(UIExtensionSiteNames.MainToolbar, "Activate", Resources.Activate, CommandNames.Project_Activate);
			// Repeated here so the toolbar buttons, which did not exist during ExtendMenu, pick up
			// the current undo, redo and save state.
			checkUndoAvailiablitly();
			checkSaveAvailability();
			_activate.Enabled = false;
			_print.Enabled = false;
		}

		/// <summary>
		/// Creates four PropertyListView smart parts in the root work item's SmartParts collection,
		/// each under a fixed ID.
		/// </summary>
		private void AddViews()
		{
			( 		this.WorkItem.RootWorkItem.SmartParts).AddNew<PropertyListView>("SmartPart_AvailableMeasurementsForApp");
			(		this.WorkItem.RootWorkItem.SmartParts).AddNew<PropertyListView>("SmartPart_AvailableMeasurementsForCalc");
			(		this.WorkItem.RootWorkItem.SmartParts).AddNew<PropertyListView>("SmartPart_AvailableMeasurementsForData");
			(		this.WorkItem.RootWorkItem.SmartParts).AddNew<PropertyListView>("SmartPart_AvailableMeasurementsForGraph");
		}


		/// <summary>
		/// Only replaces the stored shell service that OnCommand_NewProject uses to show its
		/// dialog; no dialog is shown here.
		/// </summary>
		public void ShowNewProjectDlg(IShellService shellService)
		{
			_shellService = shellService;
		}

		[CommandHandler(CommandNames.Project_New)]
		public void OnCommand_NewProject(object sender, EventArgs e)
		{
			// The dialog is created as a root smart part and shown in the window workspace, and
			// then Print is enabled in both the menu and the toolbar.
			NewProjectDialog dlg = (		this.WorkItem.RootWorkItem.SmartParts).AddNew<NewProjectDialog>();
			_shellService.ShowInWindowWorkspace(dlg);
			_print.Enabled = true;
			_printItem.Enabled = true;
		}


		[CommandHandler(CommandNames.Undo)]
		public void OnCommand_AppUndo(object sender, EventArgs e)
		{
			// CanUndo and CanRedo are both queried again after the call, since either step can
			// change both answers.
			_ProjectService.UndoProject();
			checkUndoAvailiablitly();
		}


		[CommandHandler(CommandNames.Redo)]
		public void OnCommand_AppRedo(object sender, EventArgs e)
		{
			_ProjectService.RedoProject();
			checkUndoAvailiablitly();
		}

		[CommandHandler(CommandNames.Help)]
		public void OnHelpAbout(object sender, EventArgs e)
		{
			string Helpfilename;
			// Looks for the help file next to the executable and falls back to the default name.
			// For example, if HelpFileName is missing but DefaultHelpFileName exists, the default
			// file is opened; if neither exists, a message naming the default path is shown and
			// nothing opens.
			Helpfilename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), EngineerHelp.HelpFileName);
			if (File.Exists(Helpfilename) == false)
			{
				 
				Helpfilename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), EngineerHelp.DefaultHelpFileName);
				if (File.Exists(Helpfilename) == false)
				{
					System.Windows.Forms.MessageBox.Show(" could not find the Help-File " + Helpfilename, "OnHelpAbout");
					return;
				}
			}
			Help.ShowHelp(null, Helpfilename);
		}

		[CommandHandler(CommandNames.About)]
		public void OnAbout(object sender, EventArgs e)
		{
			// The splash form is shown, the calling thread sleeps for 2000 ms, and then the form
			// is hidden.
			SplashForm slashScreen = new SplashForm(Resources.SIGUARDEngineer);
			slashScreen.Show();
			System.Threading.Thread.Sleep(2000);
			slashScreen.Hide();
		}

		[CommandHandler(CommandNames.Project_Open)]
		public void OnCommand_OpenProject(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			DialogResult result = DialogResult.None;
						
			// The filter and start folder come from the project service. OpenProject runs only on
			// OK, but Print is enabled whatever the dialog result.
			dlg.Filter = _ProjectService.MyExtFilter;
			dlg.InitialDirectory = _ProjectService.ProjectsDir;
			result = dlg.ShowDialog();
			if (result == DialogResult.OK)
			{
				_ProjectService.OpenProject(dlg.FileName);
			}
			_print.Enabled = true;
			_printItem.Enabled = true;
		}

		[CommandHandler(CommandNames.Project_Save)]
		public void OnCommand_SaveProject(object sender, EventArgs e)
		{
			_ProjectService.SaveProject();
			// After a save, Save follows CanSave, but Activate is not turned back on here; only a
			// later validation event does that.
			checkSaveAvailability();
		}

		[CommandHandler(CommandNames.Project_Activate)]
		public void OnCommand_ActivateProject(object sender, EventArgs e)
		{
			// Disposes the graphics service and exits the application only when ActivateProject
			// returns true. On false nothing else happens.
			if (_ProjectService.ActivateProject())
			{
				_GraphicsService.Dispose();
				Application.Exit();
			}
		}

		[CommandHandler(CommandNames.Project_Close)]
		public void OnCommand_CloseProject(object sender, EventArgs e)
		{
			_ProjectService.CloseProject();
		}

		/// <summary>
		/// Published at global scope, so subscribers anywhere in the work item hierarchy receive
		/// print requests.
		/// </summary>
		[EventPublication(EventTopicNames.Print, PublicationScope.Global)]
		public event EventHandler<EventArgs> OnPrint;

		[CommandHandler(CommandNames.Project_Print)]
		public void OnCommand_Print(object sender, EventArgs e)
		{
			
			// Any exception from a subscriber is shown with its stack trace and then rethrown to
			// the command caller.
			try
			{
				OnPrint(this, new EventArgs());
			}
			catch (Exception exc)
			{
				ErrorInfoHandler.Show(exc.Message + exc.StackTrace, " Error during Print ");
				throw;
			}
		}

		[CommandHandler(CommandNames.ShellExit)]
		public void OnCommand_Exit(object sender, EventArgs e)
		{
			DialogResult dialogResult;
			bool k;
			
			// A false result from CheckBeforeExit asks for confirmation, and any answer but Yes
			// keeps the application running.
			k = _ProjectService.CheckBeforeExit();
			if (!k)
			{

				dialogResult = MessageBox.Show("There are changes pending. You did not save the Project. These changes will be lost. Press YES in case you want that. ", "Yes (changes will be lost) or No", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dialogResult != DialogResult.Yes)
				{
					return;
				}
			}

			// Answering No here calls GrantAccessToProductionFiles(false), but the exit still goes
			// ahead; answering Yes exits without that call.
			if (_ProjectService.RTmight_be_prevented_from_working())
			{
				dialogResult = MessageBox.Show(" You did not activate this project which is in use by SIGUARD PDP Server. Do you want to continue data maintenance work with Engineer (after restarting the Engineer) ? Yes: SIGUARD PDP UI is not able to do changes (e.g. limit settings) furthermore No: Your engineering work will be lost. ", " Continue Engineering work? ", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if (dialogResult != DialogResult.Yes)
				{
					_ProjectService.GrantAccessToProductionFiles(false);
				}
			}

			// The graphics service is disposed before the application is told to exit.
			_GraphicsService.Dispose();
			Application.Exit();
		}

		/// <summary>
		/// Runs the same exit sequence as OnCommand_Exit when the Exit topic is published. This
		/// overload differs from the ProjectUpdate handler only by its argument type.
		/// </summary>
		[EventSubscription(EventTopicNames.Exit)]
		public void OnUpdateProjectData(object sender, EventArgs e)
		{
			DialogResult dialogResult;
			bool k;
			k = _ProjectService.CheckBeforeExit();
			if (!k)
			{
				
				dialogResult = MessageBox.Show("There are changes pending. You did not save the Project. These changes will be lost. Press YES in case you want that. ", "Yes (changes will be lost) or No", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dialogResult != DialogResult.Yes)
				{
					return;
				}
			}

			if (_ProjectService.RTmight_be_prevented_from_working())
			{
				dialogResult = MessageBox.Show(" You did not activate this project which is in use by SIGUARD PDP Server. Do you want to continue data maintenance work with Engineer (after restarting the Engineer) ? Yes: SIGUARD PDP UI is not able to do changes (e.g. limit settings) furthermore No: Your engineering work will be lost. ", " Continue Engineering work? ", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if (dialogResult != DialogResult.Yes)
				{
					_ProjectService.GrantAccessToProductionFiles(false);
				}
			}

			_GraphicsService.Dispose();
			Application.Exit();
		}

		[CommandHandler(CommandNames.Validation_StartValidation)]
		public void StartValidation(object sender, EventArgs e)
		{
			// Only starts validation. Activate is enabled separately, by OnSuccessfulValidation.
			_ValidationService.StartValidation();
		}

		[EventSubscription(EventTopicNames.ProjectEventDataReady)]
		public void OnProjectReady(object sender, EventArgs e)
		{
			// Switches the shell to the Working button set once project data is ready.
			_shellContext.Request(eButtonActions.WorkingOnProject);
		}

		/// <summary>
		/// Delivered on the UI thread, so the items can be changed directly. Every project update
		/// refreshes undo, redo and save and enables Print.
		/// </summary>
		[EventSubscription(EventTopicNames.ProjectUpdate, ThreadOption.UserInterface)]
		public void OnUpdateProjectData(object sender, DataEventArgs<sProjectUpdateData> e)
		{
			checkUndoAvailiablitly();
			checkSaveAvailability();
			_print.Enabled = true;
			_printItem.Enabled = true;
		}

		#region DEPENDENCY INJECTIONS SERVICES

		/// <summary>
		/// Write-only setters filled by the container when it builds the controller. They must be
		/// set before Run, because ExtendMenu already calls the project service.
		/// </summary>
		[ServiceDependency]
		[SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
		public IProjectService ProjectService
		{
			set
			{
				_ProjectService = value;
			}
		}

		[ServiceDependency]
		[SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
		public IShellService ShellService
		{
			set
			{
				_shellService = value;
			}
		}

		[ServiceDependency]
		[SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
		public IValidationService ValidationService
		{
			set
			{
				_ValidationService = value;
			}
		}


		[ServiceDependency]
		[SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "CAB")]
		public IGEService GraphicsService
		{
			set
			{
				_GraphicsService = value;
			}
		}

		#endregion DEPENDENCY INJECTIONS SERVICES

		#region DEPENDENCY INJECTION EVENTS
		/// <summary>
		/// Subscribed by a literal topic string. Activate is enabled only while Save is disabled:
		/// if CanSave was true at the last check, Save is on and both Activate items stay off.
		/// </summary>
		[EventSubscription("You may activate now. ")]
		public void OnSuccessfulValidation(object sender, EventArgs<DateTime> eventArgs)
		{
			
			DateTime resultOfValidation = eventArgs.Data;
			if (_activate != null)
			{
				if (!_save.Enabled)
				{
					_activate.Enabled = true;
				}
			}
			if (_activateItem != null)
			{
				if (!_save.Enabled)
				{
					_activateItem.Enabled = true;
				}
			}
		}

		#endregion DEPENDENCY INJECTION EVENTS


		#region PRIVATE METHODS

		/// <summary>
		/// Save follows CanSave. When saving is possible, Activate is forced off; when it is not,
		/// Activate is left as it was. For example, after an edit CanSave is true, so Save is on
		/// and Activate off; after saving, CanSave is false, so Save is off and Activate is still
		/// off.
		/// </summary>
		private void checkSaveAvailability()
		{
			bool saveable = _ProjectService.CanSave();
			if (_save != null)
			{
				_save.Enabled = saveable;
				if (_activate != null)
				{
					if (saveable)
					{
						_activate.Enabled = false;
					}
				}
			}
			if (_saveItem != null)
			{
				_saveItem.Enabled = saveable;
				if (_activateItem != null)
				{
					if (saveable)
					{
						_activateItem.Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// The null checks let this run from ExtendMenu before the toolbar buttons exist.
		/// </summary>
		private void checkUndoAvailiablitly()
		{
			bool undoable = _ProjectService.CanUndo();
			bool redoable = _ProjectService.CanRedo();

			if (_undoItem != null)
			{
				_undoItem.Enabled = undoable;
			}
			if (_undo != null)
			{
				_undo.Enabled = undoable;
			}
			if (_redoItem != null)
			{
				_redoItem.Enabled = redoable;
			}
			if (_redo != null)
			{
				_redo.Enabled = redoable;
			}
		}

		#endregion PRIVATE METHODS

		#region MENU UTILITIES
		/// <summary>
		/// Each Enable method sets the toolbar button and the menu item of one command together.
		/// Unlike the check methods, it expects both to exist.
		/// </summary>
		public void EnableUndo(bool yn)
		{
			_undo.Enabled = yn;
			_undoItem.Enabled = yn;
		}

		public void EnableRedo(bool yn)
		{
			_redo.Enabled = yn;
			_redoItem.Enabled = yn;
		}

		public void EnableOpen(bool yn)
		{
			_open.Enabled = yn;
			_openItem.Enabled = yn;
		}

		public void EnableNew(bool yn)
		{
			_new.Enabled = yn;
			_newItem.Enabled = yn;
		}

		public void EnableSave(bool yn)
		{
			_save.Enabled = yn;
			_saveItem.Enabled = yn;
		}

		public void EnableActivate(bool yn)
		{
			_activate.Enabled = yn;
			_activateItem.Enabled = yn;
		}

		public void EnablePrint(bool yn)
		{
			_print.Enabled = yn;
			_printItem.Enabled = yn;
		}

		public void EnableValidate(bool yn)
		{
			_validate.Enabled = yn;
			_validateItem.Enabled = yn;
		}

		#endregion MENU UTILITIES
	}
	#endregion MODULE CONTROLLER
}
