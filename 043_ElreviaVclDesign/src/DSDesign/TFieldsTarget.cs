namespace Elrevia.Vcl.Design.DSDesign
{
	using System;
	
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Controls;
	using Elrevia.Vcl.Dialogs;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.Design;
	using Elrevia.Vcl.Design.DBDesign;
	using Elrevia.Vcl.Design.DrpCtrls;
	using Elrevia.Vcl.Design.DesignIntf;
	using Elrevia.Vcl.Forms;
	using Elrevia.Vcl.Db;
	using Elrevia.Vcl.Design.DsnDBCst;
	
	/// <summary>The drop target for field controls, used by Drag-and-Drop.</summary>
	internal partial class TFieldsTarget : TDragTarget
	{
		
		/// <summary>Determines whether the drag-and-drop operation is accepted.</summary>
		/// <param name="Target">The dragged control or object.</param>
		/// <param name="Source">The data source.</param>
		/// <param name="X">The X coordinates for the drop point.</param>
		/// <param name="Y">The Y coordinates for the drop point.</param>
		/// <param name="State">The state for the dragged control or object. (dsDragEnter, dsDragLeave, dsDragMove)</param>
		/// <returns>Always returns <c>True</c>.</returns>
		/// <remarks>Overrides <c>TDragTarget.DragOver</c> to accept every drop.</remarks>
		/// <inheritdoc cref="TDragTarget.DragOver" />
		public override bool DragOver(object Target, object Source, int X, int Y, TDragState State)
		{
			return true;
		}
		
		/// <summary>Creates a new form field control for a dragged field.</summary>
		/// <param name="Target">The dragged control or object.</param>
		/// <param name="Source">The data source.</param>
		/// <param name="X">The X coordinates for the drop point.</param>
		/// <param name="Y">The Y coordinates for the drop point.</param>
		/// <remarks>Overrides <c>TDragTarget.DragDrop</c> to create a data-aware control on a form for each selected dragged field.</remarks>
		/// <inheritdoc cref="TDragTarget.DragDrop" />
		public override void DragDrop(object Target, object Source, int X, int Y)
		{
			int I;
			TFieldsEditor Editor;
			TControl Control;
			TField Field;
			// The owner is the root of the designer that hosts the fields editor, so the drop may
			// come from a different form or data module.
			System.ComponentModel.Component SourceOwner = ((IDesigner60)(Source as TDragFields).Editor.Designer).GetRoot();
			TList SelectedFields;
			
			// Linking across forms needs the user's consent; any answer other than Yes, including
			// Cancel, drops nothing.
			if (!((IDesigner60)Designer).IsComponentLinkable(SourceOwner)) {
				if (Elrevia.Vcl.Dialogs.Unit.MessageDlg(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Vcl.Design.DsnDBCst.Unit.SDSLinkForms, new System.Object[]{TComponentHelper.get_Name(((IDesigner60)Designer).GetRoot()), TComponentHelper.get_Name(SourceOwner)}), TMsgDlgType.mtConfirmation, (TMsgDlgButtons)((1 << (int)TMsgDlgBtn.mbYes) | (1 << (int)TMsgDlgBtn.mbNo) | (1 << (int)TMsgDlgBtn.mbCancel)), 0) != Elrevia.Vcl.Controls.Unit.mrYes) {
					return;
				}
				((IDesigner60)Designer).MakeComponentLinkable(SourceOwner);
			}
			// The selection is copied first because creating controls can shift focus and change
			// the list box while the loop runs.
			SelectedFields = new TList();
			try
			{
				Editor = (Source as TDragFields).Editor;
				for (I = 0; I < Editor.FieldListBox.Items.Count; I++)
				{
					if (Editor.FieldListBox.get_Selected(I))
						SelectedFields.Add(Editor.FieldListBox.Items.get_Objects(I));
				}
				Elrevia.Vcl.Forms.Unit.Screen.Cursor = Elrevia.Vcl.Controls.Unit.crHourGlass;
				try
				{
					for (I = 0; I < SelectedFields.Count; I++)
					{
						Field = SelectedFields[I] as TField;
						Control = Elrevia.Vcl.Design.DrpCtrls.Unit.CreateFieldControl(Designer, Field, Editor.DSDesigner.GetControlClass(Field), Target as System.ComponentModel.Component, X, Y, true);
						// Each new control is placed 5 pixels below the one before it, for example
						// a control at Top 10 with Height 21 puts the next one at Y 36.
						Y = Control.Top+Control.Height+5;
					}
				} finally
				{
					// The cursor is restored even if creating a control throws.
					Elrevia.Vcl.Forms.Unit.Screen.Cursor = Elrevia.Vcl.Controls.Unit.crDefault;
				}
			} finally
			{
				SelectedFields.Free();
			}
		}
		
		/// <summary>Creates a TFieldsTarget object to implement data drops on a form.</summary>
		/// <param name="ADesigner">The Designer object for which to create the target.</param>
		public TFieldsTarget(IDesigner ADesigner) : base(ADesigner)
		{
		}
	}
}
