/*
 * Implements a design-time editor window that shows a dataset's persistent fields and aggregate
 * fields in two list boxes and lets the user add, define, reorder, cut, copy, paste and delete
 * them. Menu clicks, keys, drag and drop and designer edit actions all lead to a few helpers that
 * change fields inside BeginDesign/EndDesign or DisableControls/EnableControls brackets. Those
 * helpers then call RefreshView and Designer.Modified. RefreshView rebuilds both lists from the
 * dataset, keeps the selection by display name, and pushes the list selection to the designer.
 * Assigning Dataset creates a TDSDesigner linked back through its editor field, and clearing
 * Dataset frees that designer and releases the window.
 */
#pragma warning disable 1591

namespace Elrevia.Vcl.Design.DSDesign {
	public partial class TFieldsEditor : Elrevia.Vcl.Design.DesignWindows.TDesignWindow {
		public Elrevia.Vcl.ExtCtrls.TPanel Panel1;
		public Elrevia.Vcl.Db.TDataSource DataSource;
		public Elrevia.Vcl.Menus.TPopupMenu LocalMenu;
		public Elrevia.Vcl.Menus.TMenuItem AddItem;
		public Elrevia.Vcl.Menus.TMenuItem NewItem;
		public Elrevia.Vcl.Menus.TMenuItem N1;
		public Elrevia.Vcl.Menus.TMenuItem CutItem;
		public Elrevia.Vcl.Menus.TMenuItem CopyItem;
		public Elrevia.Vcl.Menus.TMenuItem PasteItem;
		public Elrevia.Vcl.Menus.TMenuItem DeleteItem;
		public Elrevia.Vcl.Menus.TMenuItem SelectAllItem;
		public Elrevia.Vcl.StdCtrls.TListBox FieldListBox;
		public Elrevia.Vcl.DBCtrls.TDBNavigator DBNavigator;
		public Elrevia.Vcl.Menus.TMenuItem Addallfields1;
		public Elrevia.Vcl.StdCtrls.TListBox AggListBox;
		public Elrevia.Vcl.ExtCtrls.TSplitter Splitter1;
		
		/// <summary>
		/// Created on the first drag start and reused by later drags; Destroy frees it.
		/// </summary>
		internal Elrevia.Vcl.Controls.TDragObject PendingDrag;
		/// <summary>
		/// Owned by this editor: SetDataset creates and replaces it, and FormDestroy frees it after
		/// clearing its back-link.
		/// </summary>
		internal TDSDesigner FieldsDesigner;
		internal Elrevia.Vcl.Db.TDataSet CurrentDataset;
		/// <summary>
		/// Row whose focus rectangle is currently drawn during drag-over, or -1 when none. Drawing
		/// the same focus rectangle a second time erases it, which is how the old mark is removed.
		/// </summary>
		internal int HoverIndex;
		/// <summary>
		/// Form size captured in FormCreate.
		/// </summary>
		internal int DesignWidth;
		internal int DesignHeight;
		
		public void FormCreate(object Sender) {
			// Shared count of open editors, decremented again in FormDestroy.
			Unit.DesignerCount++;
			DesignWidth = Width;
			DesignHeight = Height;
			HelpContext = 28000;
		}
		
		public void FormDestroy(object Sender) {
			if (FieldsDesigner != null) {
				// Clears the designer's link back to this editor before it is freed, so the freed
				// designer no longer points at a closing window.
				FieldsDesigner.editor = null;
				FieldsDesigner.Free();
			}
			Unit.DesignerCount--;
		}
		
		public void AddItemClick(object Sender) => AddFields(false);
		
		public void DeleteItemClick(object Sender) => DeleteSelected(GetActiveListBox());
		
		public void FieldListBoxDragOver(object Sender, object Source, int X, int Y, Elrevia.Vcl.Controls.TDragState State, ref bool Accept) {
			// The range test below rejects any index outside the list, including -1.
			int index = FieldListBox.ItemAtPos(Elrevia.Vcl.Types.Unit.Point(X, Y), false);
			Accept = Source is TDragFields
				&& System.Object.Equals((Source as TDragFields).Control, FieldListBox)
				&& index >= 0
				&& index < FieldListBox.Items.Count
				&& !FieldListBox.get_Selected(index);
			// On entry nothing is drawn yet, so HoverIndex is reset to -1 to avoid erasing a row
			// that was never marked. On leave or rejection the index becomes -1, so only the old
			// mark is erased. Example: moving from row 2 to row 5 redraws row 2, which erases it,
			// then draws row 5 and stores 5.
			if (State == Elrevia.Vcl.Controls.TDragState.dsDragEnter) HoverIndex = -1;
			if (State == Elrevia.Vcl.Controls.TDragState.dsDragLeave || !Accept) index = -1;
			SetDropIndex(this, HoverIndex);
			SetDropIndex(this, index);
		}
		
		public void FieldListBoxDragDrop(object Sender, object Source, int X, int Y) {
			// Only drags that started in FieldListBox are handled, matching the test in
			// FieldListBoxDragOver.
			if (Source is TDragFields && System.Object.Equals((Source as TDragFields).Control, FieldListBox)) {
				try {
					// Keeps data-aware controls from refreshing after every single field move.
					Dataset.DisableControls();
					try {
						Elrevia.Vcl.StdCtrls.TListBox list = FieldListBox;
						Elrevia.Vcl.Db.TField target = list.Items.get_Objects(list.ItemAtPos(Elrevia.Vcl.Types.Unit.Point(X, Y), true)) as Elrevia.Vcl.Db.TField;
						for (int index = 0; index < list.Items.Count; index++) {
							// The target index is read again for each selected field because
							// earlier moves shift it.
							if (list.get_Selected(index)) (list.Items.get_Objects(index) as Elrevia.Vcl.Db.TField).set_Index(target.get_Index());
						}
					}
					finally {
						Dataset.EnableControls();
					}
				}
				finally {
					// Runs even if a move throws, so the list and the designer are resynced with
					// the real field order.
					RefreshView();
					Designer.Modified();
				}
			}
		}
		
		public void AListBoxKeyDown(object Sender, ref System.UInt16 Key, Elrevia.Vcl.Classes.TShiftState Shift) {
			// Code 45 opens the new-field dialog, and 46 deletes the selection of the focused list
			// (Sender). Codes 38 and 40 held with Ctrl move the selected fields by -1 or +1 in
			// FieldListBox only. Without Ctrl they return untouched for normal list navigation.
			switch (Key) {
				case 45:
				NewItemClick(this);
				break;
				case 46:
				DeleteSelected((Elrevia.Vcl.StdCtrls.TListBox)Sender);
				break;
				case 38:
				if ((Shift & Elrevia.Vcl.Classes.TShiftState.ssCtrl) == 0 || !System.Object.Equals(Sender, FieldListBox)) {
					return;
				}
				MoveSelectedFields(-1);
				break;
				case 40:
				if ((Shift & Elrevia.Vcl.Classes.TShiftState.ssCtrl) == 0 || !System.Object.Equals(Sender, FieldListBox)) {
					return;
				}
				MoveSelectedFields(1);
				break;
				default:
				return;
			}
			// Only handled keys are cleared, so the list box does not act on them a second time.
			Key = 0;
		}
		
		public void NewItemClick(object Sender) {
			// Throws before the dialog opens when fields may not be added.
			CheckFieldAdd();
			Elrevia.Vcl.Db.TField field = DoNewField();
			if (field != null) {
				Elrevia.Vcl.Classes.TStringList names = new Elrevia.Vcl.Classes.TStringList();
				try {
					names.Add(field.FieldName);
				}
				finally {
					// Passing a single name makes the new field the only selected row.
					// RestoreSelection frees the list, so the finally block hands it over even if
					// Add fails.
					RestoreSelection(FieldListBox, ref names, -1, -1, false);
				}
			}
			FieldListBox.SetFocus();
		}
		
		public void SelectTable(object Sender) {
			// Clearing every row below leaves the selection empty, so UpdateDesignerSelection
			// selects the dataset itself.
			FieldListBox.ItemIndex = 0;
			Elrevia.Vcl.StdCtrls.TListBox list = FieldListBox;
			for (int index = 0; index < list.Items.Count; index++) {
				if (list.get_Selected(index)) list.set_Selected(index, false);
			}
			UpdateDesignerSelection();
			FieldListBox.SetFocus();
		}
		
		public void AListBoxClick(object Sender) => UpdateDesignerSelection();
		
		public void AListBoxKeyPress(object Sender, ref System.Char Key) {
			switch (Key) {
				// Escape deselects every field and puts the dataset in the inspector.
				case '\u001B':
				SelectTable(this);
				Key = '\0';
				return;
				case '\r':
				break;
				default:
				// Only Enter and the printable ASCII range '!' through '~' go to the inspector;
				// every other key is left as it is.
				if (Key < '!' || Key > '~') return;
				break;
			}
			// Enter is forwarded as a null character rather than as a carriage return.
			if (Key == '\r') Key = '\0';
			base.ActivateInspector(Key);
			Key = '\0';
		}
		
		public void ClearAllClick(object Sender) {
			CheckFieldDelete();
			// Any result other than 2 (Cancel) deletes everything. SelectAllFields selects only
			// the field list, so the field list is focused and passed to DeleteSelected.
			if (Elrevia.Vcl.Dialogs.Unit.MessageDlg(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:SDSConfirmDeleteAll"), Elrevia.Vcl.Dialogs.TMsgDlgType.mtConfirmation, Elrevia.Vcl.Dialogs.TMsgDlgButtons.mbOK | Elrevia.Vcl.Dialogs.TMsgDlgButtons.mbCancel, 0) != 2) {
				FieldListBox.SetFocus();
				SelectAllFields();
				DeleteSelected(FieldListBox);
			}
		}
		
		public void FieldListBoxStartDrag(object Sender, ref Elrevia.Vcl.Controls.TDragObject DragObject) {
			// A TDragFields object is handed out only when there are rows; DragOver and DragDrop
			// recognise the drag by this type and its Control.
			if (FieldListBox.Items.Count > 0) {
				if (PendingDrag == null) PendingDrag = new TDragFields(FieldListBox, this);
				DragObject = PendingDrag;
			}
		}
		
		public void SelectAllItemClick(object Sender) {
			SelectAllFields();
			UpdateDesignerSelection();
		}
		
		public void CutItemClick(object Sender) => CutSelected();
		
		public void CopyItemClick(object Sender) => CopySelected();
		
		public void PasteItemClick(object Sender) => PasteFields();
		
		public void LocalMenuPopup(object Sender) {
			Elrevia.Vcl.Design.DesignIntf.TEditState state = GetEditState();
			// Each menu item follows one bit of GetEditState; Select All needs at least one row in
			// the field list, whatever the aggregate list holds.
			CopyItem.Enabled = (state & Elrevia.Vcl.Design.DesignIntf.TEditState.esCanCopy) != 0;
			PasteItem.Enabled = (state & Elrevia.Vcl.Design.DesignIntf.TEditState.esCanPaste) != 0;
			CutItem.Enabled = (state & Elrevia.Vcl.Design.DesignIntf.TEditState.esCanCut) != 0;
			DeleteItem.Enabled = (state & Elrevia.Vcl.Design.DesignIntf.TEditState.esCanDelete) != 0;
			SelectAllItem.Enabled = FieldListBox.Items.Count > 0;
			// The designer then adjusts the menu items it added through InitializeMenu.
			DSDesigner.UpdateMenus(LocalMenu, state);
		}
		
		public void AddAllFields(object Sender) => AddFields(true);
		
		internal void AddFields(bool All) {
			DoAddFields(All);
			FieldListBox.SetFocus();
		}
		
		internal void CopySelected() {
			// Collects the selected fields of the focused list and copies them with the dataset's
			// owner as the root.
			Elrevia.Vcl.Design.DesignIntf.IDesignerSelections selections = new Elrevia.Vcl.Design.DesignIntf.TDesignerSelections() as Elrevia.Vcl.Design.DesignIntf.IDesignerSelections;
			Elrevia.Vcl.StdCtrls.TListBox list = GetActiveListBox();
			for (int index = 0; index < list.Items.Count; index++) {
				if (list.get_Selected(index)) selections.Add(list.Items.get_Objects(index) as System.ComponentModel.Component);
			}
			CopyComponents(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(Dataset), selections);
		}
		
		/// <summary>
		/// Creates one field for each selected name in List and returns the last field created, or
		/// null when nothing is selected. Example: three selected names lead to three DoCreateField
		/// calls and return the third field. The editor's own selection is saved only while the
		/// window is visible, and restored by name after RefreshView. The nested finally blocks
		/// restore the cursor, end design mode and mark the form modified even if creation throws.
		/// </summary>
		internal Elrevia.Vcl.Db.TField CreateFieldsFromList(Elrevia.Vcl.StdCtrls.TListBox List) {
			Elrevia.Vcl.Db.TField field = null;
			int selectedIndex = default;
			int firstVisible = default;
			Elrevia.Vcl.Classes.TStringList selection = default;
			Elrevia.Vcl.StdCtrls.TListBox activeList = null;
			if (Visible) {
				activeList = GetActiveListBox();
				SaveSelection(activeList, ref selection, ref selectedIndex, ref firstVisible, false);
			}
			try {
				Elrevia.Vcl.Forms.Unit.Screen.Cursor = Elrevia.Vcl.Controls.Unit.crHourGlass;
				try {
					FieldsDesigner.BeginDesign();
					try {
						Elrevia.Vcl.Classes.TStringList names = new Elrevia.Vcl.Classes.TStringList();
						try {
							for (int index = 0; index < List.Items.Count; index++) {
								if (List.get_Selected(index)) names.Add(List.Items.get_Strings(index));
							}
							DSDesigner.BeginCreateFields();
							try {
								for (int index = 0; index < names.Count; index++) {
									field = DSDesigner.DoCreateField(names.get_Strings(index), "");
								}
							}
							finally {
								DSDesigner.EndCreateFields();
							}
						}
						finally {
							names.Free();
						}
					}
					finally {
						FieldsDesigner.EndDesign();
						Designer.Modified();
					}
				}
				finally {
					Elrevia.Vcl.Forms.Unit.Screen.Cursor = Elrevia.Vcl.Controls.Unit.crDefault;
				}
			}
			finally {
				// Passing -1 for index and top row keeps the values the rebuild produced.
				if (activeList != null) {
					RefreshView();
					RestoreSelection(activeList, ref selection, -1, -1, false);
				}
			}
			return field;
		}
		
		internal void CutSelected() {
			// Ancestor fields are checked first, so a refused cut copies nothing.
			CheckFieldDelete();
			CopySelected();
			DeleteSelected(GetActiveListBox());
		}
		
		/// <summary>
		/// Shifts each selected field in FieldListBox by Delta positions in the dataset's field
		/// order. The walk starts at the end the fields move toward, so a moved field never lands
		/// on a selected field that has not been handled yet. Example: with rows A, B, C, where B
		/// and C are selected, Delta -1 moves B to 0, giving B, A, C. It then moves C to 1, giving
		/// B, C, A.
		/// </summary>
		internal void MoveSelectedFields(int Delta) {
			try {
				Dataset.DisableControls();
				try {
					Elrevia.Vcl.StdCtrls.TListBox list = FieldListBox;
					int index = 0;
					int stop = list.Items.Count;
					if (Delta > 0) {
						index = stop - 1;
						stop = -1;
					}
					while (index != stop) {
						if (list.get_Selected(index)) {
							Elrevia.Vcl.Db.TField field = list.Items.get_Objects(index) as Elrevia.Vcl.Db.TField;
							field.set_Index(field.get_Index() + Delta);
						}
						// Steps opposite to the move direction: upward for -1, downward for +1.
						index -= Delta;
					}
				}
				finally {
					Dataset.EnableControls();
				}
			}
			finally {
				RefreshView();
				Designer.Modified();
			}
		}
		
		internal void PasteFields() {
			Elrevia.Vcl.Design.DesignIntf.IDesignerSelections selections = new Elrevia.Vcl.Design.DesignIntf.TDesignerSelections() as Elrevia.Vcl.Design.DesignIntf.IDesignerSelections;
			Elrevia.Vcl.Db.TField anchor = null;
			Elrevia.Vcl.StdCtrls.TListBox list = FieldListBox;
			// The field on the focused row before pasting becomes the insertion point.
			if (list.ItemIndex != -1 && list.Items.Count > 0) anchor = list.Items.get_Objects(list.ItemIndex) as Elrevia.Vcl.Db.TField;
			try {
				FieldsDesigner.BeginDesign();
				try {
					PasteComponents(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(Dataset), Dataset, selections);
				}
				finally {
					FieldsDesigner.EndDesign();
				}
			}
			finally {
				// The first refresh adds the pasted fields to the list so they can be found by
				// FullName below.
				RefreshView();
			}
			try {
				for (int index = 0; index < list.Items.Count; index++) {
					// Afterwards only the pasted fields end up selected.
					list.set_Selected(index, false);
				}
				for (int index = 0; index < selections.GetCount(); index++) {
					Elrevia.Vcl.Db.TField field = selections.Get(index) as Elrevia.Vcl.Db.TField;
					if (field != null) {
						Elrevia.Vcl.Classes.TComponentHelper.SetName(field, UniqueName(field));
						int position = FieldListBox.Items.IndexOf(field.FullName);
						if (position != -1) FieldListBox.set_Selected(position, true);
						// Because the anchor's index is read again each time, pasted fields land
						// in order just before it. Example: A, B, C(anchor), P, Q gives A, B, P,
						// C, Q and then A, B, P, Q, C.
						if (anchor != null) field.set_Index(anchor.get_Index());
					}
				}
			}
			finally {
				// The rebuild keeps the selected names, so the pasted rows stay selected after the
				// reorder.
				RefreshView();
			}
		}
		
		internal void DeleteSelected(Elrevia.Vcl.StdCtrls.TListBox List) {
			CheckFieldDelete();
			int selectedIndex;
			try {
				FieldsDesigner.BeginDesign();
				try {
					// The focused row is remembered so focus can stay near the same place after
					// the deletion.
					selectedIndex = List.ItemIndex;
					for (int index = List.Items.Count - 1; index >= 0; index--) {
						if (List.get_Selected(index)) (List.Items.get_Objects(index) as Elrevia.Vcl.Db.TField).Free();
					}
				}
				finally {
					FieldsDesigner.EndDesign();
					Designer.Modified();
				}
			}
			finally {
				RefreshView();
			}
			if (selectedIndex != -1) {
				// Clamped to the shortened list. Example: with 5 rows, focus on row 4 and rows 3
				// and 4 deleted, 3 rows remain and Min(4, 2) selects row 2.
				selectedIndex = Elrevia.Vcl.Math.Unit.Min(selectedIndex, List.Items.Count - 1);
				List.ItemIndex = selectedIndex;
				List.set_Selected(selectedIndex, true);
				UpdateDesignerSelection();
			}
			// An emptied aggregate list is hidden by RebuildFieldLists, so focus moves back to the
			// field list.
			if (System.Object.Equals(List, AggListBox) && List.Items.Count == 0) FieldListBox.SetFocus();
			else List.SetFocus();
		}
		
		internal void SelectAllFields() {
			// Only the field list is affected; aggregate rows are never selected here.
			Elrevia.Vcl.StdCtrls.TListBox list = FieldListBox;
			for (int index = 0; index < list.Items.Count; index++) {
				list.set_Selected(index, true);
			}
		}
		
		/// <summary>
		/// Selects exactly the rows whose display text appears in Selection. A value of -1 for
		/// FirstVisible or SelectedIndex leaves that property unchanged. This method takes
		/// ownership of Selection: it frees it and sets it to null. With Updating set, it ends the
		/// BeginUpdate started by SaveSelection.
		/// </summary>
		internal void RestoreSelection(Elrevia.Vcl.StdCtrls.TListBox List, ref Elrevia.Vcl.Classes.TStringList Selection, int SelectedIndex, int FirstVisible, bool Updating) {
			try {
				for (int index = 0; index < List.Items.Count; index++) {
					List.set_Selected(index, Selection.IndexOf(List.Items.get_Strings(index)) != -1);
				}
				if (FirstVisible != -1) List.TopIndex = FirstVisible;
				if (SelectedIndex != -1) List.ItemIndex = SelectedIndex;
			}
			finally {
				if (Updating) List.Items.EndUpdate();
				List.Invalidate();
				Selection.Free();
				Selection = null;
				UpdateDesignerSelection();
			}
		}
		
		internal void SaveSelection(Elrevia.Vcl.StdCtrls.TListBox List, ref Elrevia.Vcl.Classes.TStringList Selection, ref int SelectedIndex, ref int FirstVisible, bool Updating) {
			// Records the focused row, the top visible row and the names of the selected rows.
			// With Updating set, it starts an update that RestoreSelection must end. If this
			// throws, the list is freed, Selection is null and the exception is swallowed.
			Selection = new Elrevia.Vcl.Classes.TStringList();
			try {
				SelectedIndex = List.ItemIndex;
				FirstVisible = List.TopIndex;
				for (int index = 0; index < List.Items.Count; index++) {
					if (List.get_Selected(index)) Selection.Add(List.Items.get_Strings(index));
				}
				if (Updating) List.Items.BeginUpdate();
			}
			catch (System.Exception) {
				Selection.Free();
				Selection = null;
			}
		}
		
		internal void SetDataset(Elrevia.Vcl.Db.TDataSet Value) {
			// Assigning the same dataset again does nothing.
			if (!System.Object.Equals(CurrentDataset, Value)) {
				if (CurrentDataset != null) {
					System.Object designer = FieldsDesigner;
					// FreeAndNil takes a ref object, so the designer passes through a local
					// variable and the field is set from it afterwards.
					Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref designer);
					FieldsDesigner = designer as TDSDesigner;
					DataSource.DataSet = null;
				}
				CurrentDataset = Value;
				if (CurrentDataset != null) {
					// The designer is created from the DSDesignerClass registration and linked
					// back to this editor before it sets up the menu.
					FieldsDesigner = DSDesignerClass.CreateInstance(Value) as TDSDesigner;
					FieldsDesigner.editor = this;
					FieldsDesigner.InitializeMenu(LocalMenu);
					DataSource.DataSet = Value;
					RefreshView();
				}
				else Release();
			}
		}
		
		internal void RefreshView() {
			// Order matters: the lists are rebuilt before the caption and the designer selection
			// read from them.
			RebuildFieldLists();
			UpdateCaption();
			UpdateDesignerSelection();
		}
		
		internal void UpdateCaption() {
			System.String caption = "";
			if (Dataset != null && Elrevia.Vcl.Classes.TComponentHelper.get_Owner(Dataset) != null) {
				// The caption is built from the owner's name, DotSep and the dataset name, and
				// stays empty when there is no dataset or no owner.
				System.String format = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:SDatasetEditor");
				System.Object[] args = new System.Object[] { Elrevia.Vcl.Classes.TComponentHelper.get_Name(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(Dataset)), Elrevia.Vcl.TypInfo.Unit.DotSep, Dataset.Name };
				caption = Elrevia.Vcl.SysUtils.Unit.Format(format, args);
			}
			// The caption is assigned only when it changed.
			if (Caption != caption) {
				Caption = caption;
			}
		}
		
		internal void RebuildFieldLists() {
			int selectedIndex = default;
			int firstVisible = default;
			Elrevia.Vcl.Classes.TStringList selection = default;
			Elrevia.Vcl.StdCtrls.TListBox activeList = GetActiveListBox();
			// The focused list's selection is saved by name and restored after both lists are
			// refilled.
			SaveSelection(activeList, ref selection, ref selectedIndex, ref firstVisible, true);
			try {
				FieldListBox.Clear();
				AggListBox.Clear();
				bool filled = false;
				try {
					// The return still runs both finally blocks, so with no dataset the lists end
					// up empty and disabled.
					if (Dataset == null) return;
					for (int index = 0; index < Dataset.FieldList.Count; index++) {
						Elrevia.Vcl.Db.TField field = Dataset.FieldList.get_Fields(index);
						// Lists only fields that are not being destroyed and that share the
						// dataset's owner; other fields of the dataset are skipped.
						if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(field) & Elrevia.Vcl.Classes.TComponentState.csDestroying) == 0 && System.Object.Equals(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(field), Elrevia.Vcl.Classes.TComponentHelper.get_Owner(Dataset))) {
							System.String name = field.FullName;
							if (System.String.IsNullOrEmpty(name)) {
								// A field without a FullName is shown by component name in angle
								// brackets; for example, Name "Field1" shows as "<Field1>".
								name = Elrevia.Vcl.SysUtils.Unit.Format("<%s>", new System.Object[] { Elrevia.Vcl.Classes.TComponentHelper.get_Name(field) });
							}
							FieldListBox.Items.AddObject(name, field);
						}
					}
					for (int index = 0; index < Dataset.AggFields.Count; index++) {
						Elrevia.Vcl.Db.TField field = Dataset.AggFields.get_Fields(index);
						if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(field) & Elrevia.Vcl.Classes.TComponentState.csDestroying) == 0 && System.Object.Equals(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(field), Elrevia.Vcl.Classes.TComponentHelper.get_Owner(Dataset))) {
							System.String name = field.FullName;
							if (System.String.IsNullOrEmpty(name)) {
								name = Elrevia.Vcl.SysUtils.Unit.Format("<%s>", new System.Object[] { Elrevia.Vcl.Classes.TComponentHelper.get_Name(field) });
							}
							AggListBox.Items.AddObject(name, field);
						}
					}
					// The aggregate list and its splitter appear only when there is at least one
					// aggregate field.
					if (AggListBox.Items.Count > 0) {
						AggListBox.Visible = true;
						Splitter1.Visible = true;
					}
					else {
						AggListBox.Visible = false;
						Splitter1.Visible = false;
					}
					filled = true;
				}
				finally {
					// When filling did not finish, both lists are disabled.
					FieldListBox.Enabled = filled;
					AggListBox.Enabled = filled && AggListBox.Items.Count > 0;
				}
			}
			finally {
				if (activeList.Visible) RestoreSelection(activeList, ref selection, selectedIndex, firstVisible, true);
				else if (System.Object.Equals(activeList, AggListBox)) activeList.Items.EndUpdate();
			}
		}
		
		internal void UpdateDesignerSelection() {
			// Runs only while this editor is the active form.
			if (Active) {
				Elrevia.Vcl.Design.DesignIntf.IDesignerSelections selections = new Elrevia.Vcl.Design.DesignIntf.TDesignerSelections() as Elrevia.Vcl.Design.DesignIntf.IDesignerSelections;
				Elrevia.Vcl.StdCtrls.TListBox list = GetActiveListBox();
				for (int index = 0; index < list.Items.Count; index++) {
					if (list.get_Selected(index)) {
						Elrevia.Vcl.Db.TField field = list.Items.get_Objects(index) as Elrevia.Vcl.Db.TField;
						if (field != null) selections.Add(field);
					}
				}
				// When no field is selected, the dataset itself is selected in the designer.
				if (selections.GetCount() == 0) selections.Add(Dataset);
				Designer.SetSelections(selections);
			}
		}
		
		internal Elrevia.Vcl.StdCtrls.TListBox GetActiveListBox() {
			// The aggregate list counts only while it has focus; otherwise operations act on the
			// field list.
			if (System.Object.Equals(ActiveControl, AggListBox)) return AggListBox;
			else return FieldListBox;
		}
		
		protected internal override void Activated() {
			Designer.Activate();
			try {
				UpdateDesignerSelection();
			}
			catch (System.Exception) {
				// If pushing the selection fails, the field list is emptied and the exception is
				// swallowed.
				FieldListBox.Items.Clear();
			}
		}
		
		protected internal void CheckFieldDelete() {
			Elrevia.Vcl.StdCtrls.TListBox list = GetActiveListBox();
			for (int index = 0; index < list.Items.Count; index++) {
				// Throws when any selected field in the focused list has csAncestor in its
				// component state.
				if (list.get_Selected(index) && (Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(list.Items.get_Objects(index) as Elrevia.Vcl.Db.TField) & Elrevia.Vcl.Classes.TComponentState.csAncestor) != 0) throw new System.Exception(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Design.DesignConst.Unit), "Elrevia.Vcl.Design.DesignConst:SCantDeleteAncestor"));
			}
		}
		
		protected internal void CheckFieldAdd() {
			// Throws when the dataset's owner has csInline in its component state.
			if (CurrentDataset != null && Elrevia.Vcl.Classes.TComponentHelper.get_Owner(CurrentDataset) != null && (Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(CurrentDataset)) & Elrevia.Vcl.Classes.TComponentState.csInline) != 0) throw new System.Exception(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Design.DesignConst.Unit), "Elrevia.Vcl.Design.DesignConst:SCantAddToFrame"));
		}
		
		protected internal override string UniqueName(System.ComponentModel.Component Component) {
			string name;
			// The field's FullName is the base for the new name; components that are not fields
			// use an empty base.
			if (Component is Elrevia.Vcl.Db.TField) name = (Component as Elrevia.Vcl.Db.TField).FullName;
			else name = "";
			return Unit.CreateUniqueName(Dataset, name, Elrevia.Delphi.System.TObjectHelper.ClassType(Component) as Elrevia.Vcl.Db.TField.FieldClass, Component);
		}
		
		public override void Destroy() {
			// The Disposed_ guard makes a second call do nothing; the drag object is freed before
			// the base destruction runs.
			if (!Disposed_) {
				PendingDrag.Free();
				PendingDrag = null;
				base.Destroy();
				Disposed_ = true;
			}
		}
		
		public override void ItemDeleted(Elrevia.Vcl.Design.DesignIntf.IDesigner ADesigner, System.MarshalByRefObject AItem) {
			// Deleting the dataset itself goes through SetDataset(null), which frees the designer
			// and releases the window.
			if (System.Object.Equals(AItem, Dataset)) Dataset = null;
			else if (AItem is Elrevia.Vcl.Db.TField && System.Object.Equals((AItem as Elrevia.Vcl.Db.TField).DataSet, Dataset)) RefreshView();
		}
		
		public override Elrevia.Vcl.Design.DesignIntf.TEditState GetEditState() {
			Elrevia.Vcl.Design.DesignIntf.TEditState state = 0;
			// Paste is allowed when the clipboard holds components; cut, copy and delete are
			// allowed when any row in either list is selected.
			if (base.ClipboardComponents()) state = Elrevia.Vcl.Design.DesignIntf.TEditState.esCanPaste;
			if (HasSelection(FieldListBox) || HasSelection(AggListBox)) state |= Elrevia.Vcl.Design.DesignIntf.TEditState.esCanCut | Elrevia.Vcl.Design.DesignIntf.TEditState.esCanCopy | Elrevia.Vcl.Design.DesignIntf.TEditState.esCanDelete;
			return state;
		}
		
		public override bool EditAction(Elrevia.Vcl.Design.DesignIntf.TEditAction Action) {
			// True means the action was handled; false leaves any other action to the caller.
			switch (Action) {
				case Elrevia.Vcl.Design.DesignIntf.TEditAction.eaCut:
				CutSelected();
				return true;
				case Elrevia.Vcl.Design.DesignIntf.TEditAction.eaCopy:
				CopySelected();
				return true;
				case Elrevia.Vcl.Design.DesignIntf.TEditAction.eaPaste:
				PasteFields();
				return true;
				case Elrevia.Vcl.Design.DesignIntf.TEditAction.eaDelete:
				DeleteSelected(GetActiveListBox());
				return true;
				case Elrevia.Vcl.Design.DesignIntf.TEditAction.eaSelectAll:
				SelectAllFields();
				UpdateDesignerSelection();
				return true;
				default:
				return false;
			}
		}
		
		public bool ForEachSelection(TSelectionProc Proc) {
			// Calls Proc for each selected field in the field list, in list order, and stops with
			// false at the first false. The aggregate list is not visited, and the result is true
			// when nothing is selected.
			Elrevia.Vcl.StdCtrls.TListBox list = FieldListBox;
			for (int index = 0; index < list.Items.Count; index++) {
				if (list.get_Selected(index)) {
					Elrevia.Vcl.Db.TField field = list.Items.get_Objects(index) as Elrevia.Vcl.Db.TField;
					if (field != null && !Proc(field)) return false;
				}
			}
			return true;
		}
		
		public override void ItemsModified(Elrevia.Vcl.Design.DesignIntf.IDesigner Designer) => UpdateCaption();
		
		public override void SelectionChanged(Elrevia.Vcl.Design.DesignIntf.IDesigner ADesigner, Elrevia.Vcl.Design.DesignIntf.IDesignerSelections ASelection) {
			SelectionState state;
			// Copies the designer's selection into both lists, changing Selected only on rows
			// where it differs. A null selection deselects every row.
			state.ASelection = ASelection;
			Elrevia.Vcl.StdCtrls.TListBox fields = FieldListBox;
			for (int index = 0; index < fields.Items.Count; index++) {
				bool selected = IsInSelection(ref state, fields.Items.get_Objects(index) as System.ComponentModel.Component);
				if (fields.get_Selected(index) != selected) fields.set_Selected(index, selected);
			}
			Elrevia.Vcl.StdCtrls.TListBox aggregates = AggListBox;
			for (int index = 0; index < aggregates.Items.Count; index++) {
				bool selected = IsInSelection(ref state, aggregates.Items.get_Objects(index) as System.ComponentModel.Component);
				if (aggregates.get_Selected(index) != selected) aggregates.set_Selected(index, selected);
			}
		}
		
		public Elrevia.Vcl.Db.TField DoNewField() {
			Elrevia.Vcl.Design.DSDefine.TDefineField dialog;
			int columns;
			Elrevia.Vcl.Db.TField field = null;
			dialog = new Elrevia.Vcl.Design.DSDefine.TDefineField(Elrevia.Vcl.Forms.Unit.Application);
			try {
				dialog.DSDesigner = FieldsDesigner;
				dialog.Designer = Designer;
				dialog.Dataset = Dataset;
				// One radio column per field kind: three base kinds, plus one each for internal
				// calc and aggregate when the designer supports them. Example: with both
				// supported, there are 5 columns.
				columns = 3;
				if (DSDesigner.SupportsInternalCalc()) {
					dialog.FieldKind.Items.Add(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:SFKInternalCalc"));
					columns++;
				}
				if (DSDesigner.SupportsAggregates()) {
					dialog.FieldKind.Items.Add(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:SFKAggregate"));
					columns++;
				}
				dialog.FieldKind.Columns = columns;
				// A modal result of mrOk accepts the new field.
				if (dialog.ShowModal() == Elrevia.Vcl.Controls.Unit.mrOk) {
					field = dialog.Field;
					// Returns null when the dialog is not confirmed; in every case the dialog is
					// released in the finally block.
					if (Visible) RefreshView();
					Designer.Modified();
				}
			}
			finally {
				dialog.Release();
			}
			return field;
		}
		
		public Elrevia.Vcl.Db.TField DoNewLookupField(System.String ADataSet, System.String AKey, System.String ALookup, System.String AResult, System.String AType, System.UInt16 ASize) {
			CheckFieldAdd();
			Elrevia.Vcl.Design.DSDefine.TDefineField dialog;
			Elrevia.Vcl.Db.TField field = null;
			dialog = new Elrevia.Vcl.Design.DSDefine.TDefineField(Elrevia.Vcl.Forms.Unit.Application);
			try {
				dialog.DSDesigner = FieldsDesigner;
				dialog.Designer = Designer;
				dialog.Dataset = Dataset;
				// Presets the dialog with the lookup values passed in before it is shown.
				dialog.ConfigureForLookupOnly(ADataSet, AKey, ALookup, AResult, AType, ASize);
				if (dialog.ShowModal() == Elrevia.Vcl.Controls.Unit.mrOk) {
					field = dialog.Field;
					if (Visible) RefreshView();
					Designer.Modified();
				}
			}
			finally {
				dialog.Release();
			}
			return field;
		}
		
		public Elrevia.Vcl.Db.TField DoAddFields(bool All) {
			CheckFieldAdd();
			Elrevia.Vcl.Design.DSAdd.TAddFields dialog;
			Elrevia.Vcl.Db.TField result = null;
			try {
				// Field definitions are refreshed inside the designer's update bracket before the
				// list is built from them.
				DSDesigner.BeginUpdateFieldDefs();
				Dataset.FieldDefs.Update();
			}
			finally {
				DSDesigner.EndUpdateFieldDefs();
			}
			dialog = new Elrevia.Vcl.Design.DSAdd.TAddFields(Elrevia.Vcl.Forms.Unit.Application);
			try {
				for (int index = 0; index < Dataset.FieldDefList.Count; index++) {
					Elrevia.Vcl.Db.TFieldDef fieldDef = Dataset.FieldDefList[index];
					// Offers each definition that has a field class, is not a hidden column, and
					// has no field yet owned by the dataset's owner.
					if (fieldDef.FieldClass != null && (fieldDef.Attributes & Elrevia.Vcl.Db.TFieldAttributes.faHiddenCol) == 0) {
						System.String name = Dataset.FieldDefList.get_Strings(index);
						Elrevia.Vcl.Db.TField field = Dataset.FindField(name);
						if (field == null || !System.Object.Equals(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(field), Elrevia.Vcl.Classes.TComponentHelper.get_Owner(Dataset))) dialog.FieldsList.Items.Add(name);
					}
				}
				// Every offered name starts selected, so All creates them all.
				dialog.SelectAll();
				dialog.FieldsList.ItemIndex = 0;
				// With All set, every listed definition is created without showing the dialog.
				// Otherwise any modal result other than mrCancel creates the selected names.
				if (All || dialog.ShowModal() != Elrevia.Vcl.Controls.Unit.mrCancel) result = CreateFieldsFromList(dialog.FieldsList);
			}
			finally {
				dialog.Release();
			}
			return result;
		}
		
		[System.ComponentModel.BrowsableAttribute(false)]
		public Elrevia.Vcl.Db.TDataSet Dataset {
			get => CurrentDataset;
			set => SetDataset(value);
		}
		
		[System.ComponentModel.BrowsableAttribute(false)]
		public TDSDesigner.DSDesignerRegistration DSDesignerClass {
			get => ap;
			set => ap = value;
		}
		
		[System.ComponentModel.BrowsableAttribute(false)]
		public TDSDesigner DSDesigner => FieldsDesigner;
		
		static TFieldsEditor() {
			// Runs Unit's static constructor before any editor is created, so the static members
			// of Unit that the editor uses are set up first.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		
		public TFieldsEditor(System.ComponentModel.Component AOwner) : base(AOwner) {
		}
		
		public TFieldsEditor(System.ComponentModel.Component AOwner, int Dummy = 0, Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d CreateFlags = default(Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d)) : base(AOwner, Dummy, CreateFlags) {
		}
		
		private static void SetDropIndex(TFieldsEditor Editor, int Index) {
			// An index of -1 draws nothing and only records that no row is marked.
			if (Index != -1) {
				Elrevia.Vcl.StdCtrls.TListBox list = Editor.FieldListBox;
				list.Canvas.DrawFocusRect(list.ItemRect(Index));
			}
			Editor.HoverIndex = Index;
		}
		
		private static bool HasSelection(Elrevia.Vcl.StdCtrls.TListBox List) {
			for (int index = 0; index < List.Items.Count; index++) {
				if (List.get_Selected(index)) return true;
			}
			return false;
		}
		
		private static bool IsInSelection(ref SelectionState State, System.ComponentModel.Component Item) {
			// A null selection counts as containing nothing.
			if (State.ASelection != null) {
				for (int index = 0; index < State.ASelection.GetCount(); index++) {
					if (System.Object.Equals(Item, State.ASelection.Get(index))) return true;
				}
			}
			return false;
		}
	}
}

#pragma warning restore 1591
