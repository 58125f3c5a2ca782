/*
 * Gives each control an EcoAction and performs that action when the control is clicked.
 * SetEcoAction stores the action for each control in a table and hooks Click; ControlClick looks
 * the action up and passes it to Perform. Perform takes the persistence, dirty-list and undo
 * services from the root handle. To toggle activity or create the schema it instead follows
 * RootedHandle links up to the RootHandle and uses that handle's object space.
 */
namespace Elrevia.Eco.WinForm
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Elrevia.Eco.Handles;
	using Elrevia.Eco.Services;
	using Elrevia.Eco.Internal.DefaultImpl;

	/// <summary>
	/// Gives each control an EcoAction: a click on the control performs it on the object space of the extender's
	/// root handle.
	/// </summary>
	[ToolboxItem(true)]
	[ProvideProperty("EcoAction", typeof(Control))]
	[Designer("Elrevia.Eco.Handles.Design.EcoActionExtenderDesigner, Elrevia.Eco.Handles.Design", typeof(System.ComponentModel.Design.IDesigner))]
	public class EcoActionExtender : Component, IExtenderProvider
	{
		readonly Hashtable actions = new Hashtable();
		ElementHandle rootHandle;

		public ElementHandle RootHandle
		{
			get { return rootHandle; }
			set { rootHandle = value; }
		}

		public bool CanExtend(object extendee)
		{
			return extendee is Control;
		}

		[DefaultValue(EcoAction.None)]
		public EcoAction GetEcoAction(Control control)
		{
			object action = actions[control];
			// A control that was never set gets None, and Perform has no case for None, so a click
			// does nothing.
			return action == null ? EcoAction.None : (EcoAction)action;
		}

		public void SetEcoAction(Control control, EcoAction value)
		{
			// Only the first setting for a control hooks Click, so setting it again does not make
			// one click perform twice; setting None later keeps the handler, which then finds no
			// action.
			if (!actions.ContainsKey(control))
				control.Click += new EventHandler(ControlClick);
			actions[control] = value;
		}

		void ControlClick(object sender, EventArgs e)
		{
			Perform(GetEcoAction((Control)sender));
		}

		/// <summary>The object space at the root of the chain of handles.</summary>
		EcoSpace EcoSpace()
		{
			ElementHandle handle = rootHandle;
			// The climb stops at the first handle that is not a RootedHandle; if that handle is
			// not a RootHandle, there is no space and the result is null.
			while (handle is RootedHandle)
				handle = ((RootedHandle)handle).RootHandle;
			return handle is RootHandle ? ((RootHandle)handle).EcoSpace : null;
		}

		T Service<T>()
		{
			return (T)rootHandle.GetEcoService(typeof(T));
		}

		/// <summary>Performs the action on the object space.</summary>
		public void Perform(EcoAction action)
		{
			switch (action)
			{
				case EcoAction.UpdateDatabase:
					Service<IPersistenceService>().UpdateDatabaseWithList(Service<IDirtyListService>().AllDirtyObjects());
					break;
				case EcoAction.Undo:
					Service<IUndoService>().UndoLatest();
					break;
				case EcoAction.Redo:
					Service<IUndoService>().RedoLatest();
					break;
				case EcoAction.SetCheckPoint:
					Service<IUndoService>().StartUndoBlock();
					break;
				case EcoAction.ToggleActive:
					EcoSpace().Active = !EcoSpace().Active;
					break;
				case EcoAction.CreateSchema:
					DefaultEcoSpace space = (DefaultEcoSpace)EcoSpace();
					((IPersistenceHandleDbImpl)space.PersistenceMapper.PersistenceHandle).CreateDataBaseSchema();
					break;
			}
		}
	}
}
