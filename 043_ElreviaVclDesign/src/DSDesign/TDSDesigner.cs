namespace Elrevia.Vcl.Design.DSDesign
{
	using System;
	using System.ComponentModel;
	
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Db;
	using Elrevia.Vcl.Design;
	using Elrevia.Vcl.Design.EditorUtils;
	using Elrevia.Vcl.Design.DesignIntf;
	using Elrevia.Vcl.Forms;
	using Elrevia.Vcl.Menus;
	
	/// <summary>Dataset designer.</summary>
	/// <remarks>
	/// <para>The <c>TDSDesigner</c> object implements the dataset components' customized designer. It is used by a dataset component editor that launches the dataset's designer with the command "<c>Edit Fields</c>" from the dataset's pop-up menu. <c>Edit Fields</c> displays a custom dialog that allows the programmer to create and edit the sets of persistent fields and field definitions.</para>
	/// </remarks>
	public partial class TDSDesigner : TDataSetDesigner
	{
		internal TFieldsEditor editor;
		
		/// <summary>Frees memory and releases resources used by the dataset designer.</summary>
		/// <remarks>Detaches the fields editor from this designer and releases it before the designer itself is destroyed.</remarks>
		public override void Dispose()
		{
			// The Disposed_ flag makes a second Destroy call do nothing, so the editor is not
			// released twice.
			if (!Disposed_) {
				// The editor's back link is cleared before Release so that it cannot reach this
				// designer while the designer is being torn down.
				if (editor != null) {
					editor.FieldsDesigner = null;
					editor.Release();
				}
				base.Dispose();
				Disposed_ = true;
			}
		}
		
		/// <summary>Responds to data events of the designed dataset.</summary>
		/// <param name="Event">Indicates the reason for the notification.</param>
		/// <param name="Info">Additional information about the event.</param>
		/// <remarks>
		/// <para>When the dataset's field list changes, <c>DataEvent</c> rebuilds the field lists of the fields editor.</para>
		/// </remarks>
		public override void DataEvent(TDataEvent Event, object Info)
		{
			// Only field list changes are handled; this assumes editor is set whenever such an
			// event can arrive, since there is no null check here.
			if (Event == TDataEvent.deFieldListChange)
				editor.RebuildFieldLists();
		}
		
		/// <summary>Marks the beginning of the creation process for a dataset's persistent fields.</summary>
		/// <remarks>Call <c>BeginCreateFields</c> before any calls to <see cref="TDSDesigner.DoCreateField"/> or <see cref="TDSDesigner.EndCreateFields"/>.</remarks>
		public virtual void BeginCreateFields()
		{
		}
		
		/// <summary>Begins working with field definitions.</summary>
		/// <remarks>Call <c>BeginUpdateFieldDefs</c> when making changes to a dataset's field definitions and then call <see cref="TDSDesigner.EndUpdateFieldDefs"/> to while completing the operation.</remarks>
		public virtual void BeginUpdateFieldDefs()
		{
		}
		
		/// <summary>Creates a persistent field dynamically and assigns it to a dataset.</summary>
		/// <param name="FieldName">Specifies the name of the new field.</param>
		/// <param name="Origin">Sets the <see cref="TField">TField</see>.<see cref="TField.Origin">Origin</see> property to this string value.</param>
		public virtual TField DoCreateField(string FieldName, string Origin)
		{
			TField Result;
			// FieldDef is used without a null check, so FieldName must name an entry in the
			// dataset's field definition list.
			TFieldDef FieldDef = DataSet.FieldDefList.FieldByName(FieldName);
			TField ParentField = null;
			string A;
			string B;
			string C;
			// In object view a child field needs its parent object field to exist first, so A
			// names the parent and C names the child as it is passed to CreateField.
			if (DataSet.ObjectView) {
				if (FieldDef.ParentDef != null) {
					if (FieldDef.ParentDef.DataType == TFieldType.ftArray) {
						// For an array element the subscript is split off, for example "Arr[2]"
						// gives B "[2]" and A "Arr". AnsiPos returns 0 when there is no bracket,
						// and the Max with 1 then makes B the whole name.
						B = FieldName.Substring(global::System.Math.Max(Elrevia.Vcl.SysUtils.Unit.AnsiPos("[", FieldName), 1) - 1);
						A = FieldName.Substring(0, FieldName.Length - B.Length);
						C = FieldDef.ParentDef.Name + B;
					} else {
						// An unnamed parent has no dotted prefix in the child's name, so the
						// parent definition's own name is used to find it.
						if (((int)FieldDef.ParentDef.Attributes & (1 << (int)TFieldAttribute.faUnNamed)) != 0) {
							A = FieldDef.ParentDef.Name;
						} else {
							// ChangeFileExt with an empty extension drops the last dotted part,
							// for example "Addr.City" gives the parent name "Addr".
							A = Elrevia.Vcl.SysUtils.Unit.ChangeFileExt(FieldName, "");
						}
						C = FieldDef.Name;
					}
					ParentField = DataSet.FieldList.Find(A);
					if (ParentField == null) {
						// The recursive call creates any missing ancestors first, from the top
						// down, so that ParentField exists before the child is attached to it.
						ParentField = DoCreateField(A, Origin);
					}
				} else {
					C = FieldDef.Name;
				}
			} else {
				C = FieldName;
			}
			// The field is owned by the dataset's owner, not by the dataset, so it is stored with
			// the form or data module.
			Result = FieldDef.CreateField(TComponentHelper.get_Owner(DataSet), (TObjectField)ParentField, C, false);
			try
			{
				Result.Origin = Origin;
				// A failure while naming the field frees it before the exception is rethrown, so
				// no half-initialised field is left on the dataset.
				TComponentHelper.SetName(Result, Unit.CreateUniqueName(DataSet, FieldName, Elrevia.Delphi.System.TObjectHelper.ClassType(this) as TField.FieldClass, null));
			}
			catch (System.Exception)
			{
				Result.Free();
				throw;
			}
			return Result;
		}
		
		/// <summary>Marks the end of a sequence of calls to <c>DoCreateField</c>.</summary>
		public virtual void EndCreateFields()
		{
		}
		
		/// <summary>Marks the end of a session of editing field definitions.</summary>
		public virtual void EndUpdateFieldDefs()
		{
		}
		
		/// <summary>Returns a default control class that corresponds to the specified field.</summary>
		/// <param name="Field">A field for which to find the default data control.</param>
		/// <returns>Returns a default data control's class. To get default data controls on table and stored proc queries, override this method.</returns>
		/// <remarks><para>Descendants of <c>TDataSetDesigner</c> override <c>GetControlClass</c> to determine the class of data control to create on a form for a given field, based on the Dataset's class.</para>
		///<para>The default dataset designer returns an empty string.</para>
		/// </remarks>
		public virtual string GetControlClass(TField Field)
		{
			return "";
		}
		
		/// <summary>Stores custom menu items in a pop-up menu's <c>UserData</c> property.</summary>
		/// <param name="Menu">The menu that's being initialized.</param>
		/// <remarks>
		/// <para>Call <c>InitializeMenu</c> when the user clicks the right mouse button to initialize the pop-up menu for the designed dataset component. This lets you insert designer menu items that take effect with the next item-selection event.</para>
		/// <para>For example, such a menu may include a method for duplicating a field, or for retrieving information about a data dictionary. Your method should then call <see cref="TDataSetDesigner.InsertMenuItem">InsertMenuItem</see>, specifying <paramref name="Menu"/>'s <c>UserData</c> property as the menu to add to, to add the menu item to the list being displayed.  To update the menu depending on the state of the designed component, use <see cref="TDataSetDesigner.UpdateMenus"/> instead or in addition to this method.</para>
		/// </remarks>
		public virtual void InitializeMenu(TPopupMenu Menu)
		{
		}
		
		/// <summary>Indicates whether the dataset supports aggregated operations.</summary>
		/// <returns>Returns whether the dataset supports aggregated operations.</returns>
		/// <remarks>By default, most datasets do not support aggregated operations.</remarks>
		public virtual bool SupportsAggregates()
		{
			return false;
		}
		
		/// <summary>Indicates whether the dataset supports both <see cref="TFieldKind">ftCalc</see> and <see cref="TFieldKind">ftInternalCalc</see> fields.</summary>
		/// <returns>Returns whether the dataset supports both <c>TFieldKind.ftCalc</c> and <c>TFieldKind.ftInternalCalc</c> fields.</returns>
		/// <remarks><c>SupportsInternalCalc</c> returns <c>False</c> by default, so the dataset doesn't support <c>TFieldKind.ftCalc</c> and <c>TFieldKind.ftInternalCalc</c> fields.</remarks>
		public virtual bool SupportsInternalCalc()
		{
			return false;
		}
		
		/// <summary>Updates the pop-up menu's item states based on the current <see cref="TEditState">EditState</see>.</summary>
		/// <param name="Menu">The menu that's being updated.</param>
		/// <param name="EditState">An object that stores enabled/disabled properties for cut/copy/paste operations.</param>
		/// <remarks><c>UpdateMenus</c> is called when preparing to display a component's (such as TQuery) pop-up menu, in order to update the states of the customized pop-up menu items that the component's designer added to the menu.</remarks>
		public virtual void UpdateMenus(TPopupMenu Menu, TEditState EditState)
		{
		}
		
		/// <summary>Provides access to the form that edits persistent fields on the dataset.</summary>
		/// <remarks>Use this read-only property to access the persistent fields form to view derived information, such as whether it is hooked into the form designer or to display the fields editor.</remarks>
		[BrowsableAttribute(false)]
		public TFieldsEditor FieldsEditor {
			get {
				return editor;
			}
		}
		
		/// <summary>Creates the editor for the specified dataset.</summary>
		/// <param name="DataSet">The dataset component to design.</param>
		/// <remarks><c>Create</c> is the primary constructor for <c>TDSDesigners</c>.</remarks>
		public TDSDesigner(TDataSet DataSet) : base(DataSet)
		{
		}
	}
}
