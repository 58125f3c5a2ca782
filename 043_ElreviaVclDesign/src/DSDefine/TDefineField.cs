namespace Elrevia.Vcl.Design.DSDefine
{
	using System;
	using System.ComponentModel;
	
	using Elrevia.Vcl.StdCtrls;
	using Elrevia.Vcl.ExtCtrls;
	using Elrevia.Vcl.Controls;
	using Elrevia.Vcl.Forms;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.Dialogs;
	using Elrevia.Vcl.Menus;
	using Elrevia.Vcl.Db;
	using Elrevia.Vcl.Graphics;
	using Elrevia.Vcl.Design.DsnDBCst;
	using Elrevia.Vcl.Design;
	using Elrevia.Vcl.Design.DesignIntf;
	using Elrevia.Vcl.DBConsts;
	using Elrevia.Vcl.Design.DSDesign;
	
	/// <summary>The <c>New Field</c> dialog for creating or editing dataset fields.</summary>
	/// <remarks>
	/// <para>The <c>New Field</c> dialog lets you create or edit an existing field. You access this dialog by choosing <c>New Field</c> from the <c>Add</c> menu or the <c>Fields Editor</c> pop-up menu. You can also access the dialog using the key assigned to the <c>Add</c> item in Editing options in the Environment Options dialog box.</para>
	/// </remarks>
	public class TDefineField : TForm
	{
		public TButton OkBtn;
		public TButton CancelBtn;
		public TButton HelpBtn;
		public TGroupBox FieldGroup;
		public TLabel ComponentNameLabel;
		public TLabel FieldNameLabel;
		public TEdit ComponentNameEdit;
		public TEdit FieldNameEdit;
		public TComboBox FieldTypeList;
		public TLabel SizeEditLabel;
		public TEdit SizeEdit;
		public TRadioGroup FieldKind;
		public TGroupBox LookupGroup;
		public TComboBox DatasetList;
		public TLabel DatasetLabel;
		public TComboBox KeyFieldsList;
		public TComboBox LookupKeysList;
		public TComboBox ResultFieldList;
		public TLabel KeyFieldsLabel;
		public TLabel LookupKeysLabel;
		public TLabel ResultFieldLabel;
		public TLabel FieldTypeLabel;
		internal TDataSet targetDataset;
		internal IDesigner designerInstance;
		internal TDataSetDesigner dataSetDesigner;
		internal TField createdField;
		
		static TDefineField()
		{
			// This forces the unit's static initialisation, which fills the registered field class
			// list used by FormCreate, before any dialog is built.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Design.DSDefine.Unit).TypeHandle);
		}
		
		/// <summary>Proposes a component name as you type in the <c>Field name</c> edit box.</summary>
		/// <param name="Sender">FieldNameEdit</param>
		/// <remarks>
		/// <para>Triggered when the contents of the <see cref="DSDefine.TDefineField.FieldNameEdit">FieldNameEdit</see> edit box change.</para>
		/// <para>The <c>FieldNameEditChange</c> method derives a unique component name from the field name. If the field name matches a field definition of the dataset, the field class of that definition is selected; otherwise a new field of a dataset with field definitions is marked as calculated.</para>
		/// </remarks>
		public void FieldNameEditChange(object Sender)
		{
			// The component name is regenerated on every keystroke, so a name the user typed by
			// hand is overwritten when the field name changes.
			if (!string.IsNullOrEmpty(FieldName))
				ComponentName = Elrevia.Vcl.Design.DSDesign.Unit.CreateUniqueName(Dataset, FieldName, FieldClass, null);
			else
				ComponentName = "";
			int FieldIndex = Dataset.FieldDefs.IndexOf(FieldName);
			if (FieldIndex >= 0)
				FieldClass = Dataset.FieldDefs[FieldIndex].FieldClass;
			// When the dataset has field definitions and Data is selected, a name with no
			// definition switches the kind to Calculated. Other kinds chosen by the user are left
			// unchanged.
			if ((Dataset.FieldDefs.Count != 0) && FieldKind.ItemIndex == 0)
				Calculated = FieldIndex < 0;
		}
		
		public void FormCreate(object Sender)
		{
			// The type list is filled from the registered field classes with the leading T
			// removed, which is the form FindFieldClassByName expects back.
			for (int I = 0; I < Unit.RegisteredFieldClasses.Count; I++)
			{
				FieldTypeList.Items.Add(Unit.ClassNameNoT(Unit.RegisteredFieldClasses[I] as TField.FieldClass));
			}
			HelpContext = 27130;
		}
		
		public void OkBtnClick(object Sender)
		{
			// ModalResult is reset so that the dialog stays open unless every check passes; mrOk
			// is set only at the end.
			ModalResult = Elrevia.Vcl.Controls.Unit.mrNone;
			DefineState State = new DefineState();
			State.ErrorFound = false;
			// Names longer than 31 characters are rejected with an exception rather than with the
			// focus-and-message path the other checks use.
			if ((FieldName?.Length ?? 0) > 31)
			{
				string Message = global::Elrevia.Vcl.SysUtils.Unit.Format(global::Elrevia.Vcl.DBConsts.Unit.SFieldNameTooLarge, new System.Object[]{FieldName, (byte)31});
				throw new System.Exception(Message);
			}
			// Only the first missing entry is reported, in this order, and the lookup entries are
			// checked only when the kind is Lookup.
			if (string.IsNullOrEmpty(FieldName)) {
				ShowRequiredError(ref State, FieldNameLabel);
			} else
			if (FieldClass == null) {
				ShowRequiredError(ref State, FieldTypeLabel);
			} else
			if (string.IsNullOrEmpty(ComponentName)) {
				ShowRequiredError(ref State, ComponentNameLabel);
			} else
			if (Lookup)
				if (LookupDataset == null)
					ShowRequiredError(ref State, DatasetLabel);
				else
				if (object.Equals(LookupDataset, Dataset))
					ShowErrorAndFocus(ref State, global::Elrevia.Vcl.DBConsts.Unit.SCircularDataLink, DatasetLabel);
				else
				if (string.IsNullOrEmpty(LookupKeyFields))
					ShowRequiredError(ref State, LookupKeysLabel);
				else
				if (string.IsNullOrEmpty(KeyFields))
					ShowRequiredError(ref State, KeyFieldsLabel);
				else
				if (string.IsNullOrEmpty(LookupResultField))
					ShowRequiredError(ref State, ResultFieldLabel);
			if (!State.ErrorFound) {
				// The new field is owned by the dataset's owner, as it is in DoCreateField.
				createdField = FieldClass.CreateField(TComponentHelper.get_Owner(Dataset)) as TField;
				try
				{
					Elrevia.Vcl.Classes.TComponentHelper.SetName(createdField, ComponentName);
					createdField.FieldName = FieldName;
					if (Calculated)
						createdField.FieldKind = TFieldKind.fkCalculated;
					else
					if (Lookup) {
						createdField.FieldKind = TFieldKind.fkLookup;
						createdField.LookupDataSet = LookupDataset;
						createdField.KeyFields = KeyFields;
						createdField.LookupKeyFields = LookupKeyFields;
						createdField.LookupResultField = LookupResultField;
					} else
					if (FieldKind.ItemIndex == 3)
						createdField.FieldKind = TFieldKind.fkInternalCalc;
					else
					if (FieldKind.ItemIndex == 4) {
						createdField.FieldKind = TFieldKind.fkAggregate;
						createdField.Visible = false;
					}
					// A data field cannot be added to an open dataset, so the kind is checked
					// after it has been set and the field is freed before any further change is
					// made.
					if ((createdField.FieldKind == TFieldKind.fkData) && Dataset.Active) {
						ShowErrorAndFocus(ref State, global::Elrevia.Vcl.Design.DsnDBCst.Unit.SDSDataFieldOnOpenTable, FieldTypeLabel);
						createdField.Free();
						return ;
					}
					// -1 means the size box was empty, and the field class's default size is then
					// kept.
					if (Size != -1)
						createdField.Size = Size;
					// Attaching to the dataset is bracketed by BeginDesign and EndDesign, and
					// EndDesign runs even if the assignment throws.
					DSDesigner.BeginDesign();
					try
					{
						createdField.DataSet = Dataset;
					} finally
					{
						DSDesigner.EndDesign();
					}
				} catch (System.Exception)
				{
					// On any failure the field is freed and the exception is rethrown, so
					// createdField may refer to a freed object when ModalResult is not mrOk.
					createdField.Free();
					throw;
				}
				ModalResult = Elrevia.Vcl.Controls.Unit.mrOk;
			}
		}
		
		public void DatasetListDropDown(object Sender)
		{
			string SavText;
			// Each dropdown refills its list, which clears the text, so the typed text is saved
			// first and restored afterwards.
			SavText = DatasetList.Text;
			DatasetList.Clear();
			((IDesigner60)Designer).GetComponentNames(TypInfo.Unit.GetTypeData(TDataSet.ClassInfo(TDataSet.DataSetClass.DefaultInstance)), DatasetList.Items.Append);
			DatasetList.Text = SavText;
		}
		
		public void LookupKeysListDropDown(object Sender)
		{
			string SavText;
			SavText = LookupKeysList.Text;
			LookupKeysList.Clear();
			FillLookupFieldNames(LookupKeysList.Items);
			LookupKeysList.Text = SavText;
		}
		
		public void KeyFieldsListDropDown(object Sender)
		{
			string SavText;
			SavText = KeyFieldsList.Text;
			KeyFieldsList.Clear();
			Dataset.GetFieldNames(KeyFieldsList.Items);
			KeyFieldsList.Text = SavText;
		}
		
		public void ResultFieldListDropDown(object Sender)
		{
			string SavText;
			SavText = ResultFieldList.Text;
			ResultFieldList.Clear();
			FillLookupFieldNames(ResultFieldList.Items);
			ResultFieldList.Text = SavText;
		}
		
		/// <summary>Responds to clicking the Field kind radio buttons.</summary>
		/// <param name="Sender">FieldKind</param>
		/// <remarks>Triggered when the user selects one of the radio buttons in the <see cref="DSDefine.TDefineField.FieldKind">FieldKind</see> group. <c>FieldKindClick</c> enables and disables the lookup controls in the dialog. Clicking the <c>Aggregate</c> radio button also sets the <see cref="DSDefine.TDefineField.FieldTypeList">FieldTypeList</see> combo box to "<c>Aggregate</c>".</remarks>
		public void FieldKindClick(object Sender)
		{
			if (FieldKind.ItemIndex == 4)
				FieldTypeList.Text = "Aggregate";
			UpdateLookupControls();
		}
		
		public void DatasetListChange(object Sender)
		{
			UpdateLookupControls();
		}
		
		public void HelpBtnClick(object Sender)
		{
			Elrevia.Vcl.Forms.Unit.Application.HelpCommand(1, (int)HelpContext);
		}
		
		/// <summary>Disables the <c>Size</c> edit box if the field type is not valid.</summary>
		/// <param name="Sender">FieldTypeList</param>
		/// <remarks>Triggered when the text in the <see cref="DSDefine.TDefineField.FieldTypeList">FieldTypeList</see> combo box changes. If the text does not name a known field class, <c>FieldTypeListChange</c> sets the field size to zero and disables the <see cref="DSDefine.TDefineField.SizeEdit">SizeEdit</see> edit box; otherwise it enables the edit box.</remarks>
		public void FieldTypeListChange(object Sender)
		{
			if (!string.IsNullOrEmpty(FieldTypeList.Text)) {
				try
				{
					// The value is discarded; the getter is read only so that an unknown type name
					// throws, which is caught to disable SizeEdit.
					TField.FieldClass FieldType = FieldClass;
					SizeEdit.Enabled = true;
				} catch (System.Exception)
				{
					SizeEdit.Text = "0";
					SizeEdit.Enabled = false;
				}
			}
		}
		
		internal bool IsCalculatedKind()
		{
			return FieldKind.ItemIndex == 1;
		}
		
		internal string GetComponentNameText()
		{
			return ComponentNameEdit.Text;
		}
		
		[return:Elrevia.Delphi.System.TAliasType(typeof(TFieldClass))]
		internal TField.FieldClass GetFieldClassFromText()
		{
			return Unit.FindFieldClassByName(FieldTypeList.Text);
		}
		
		internal string GetFieldNameText()
		{
			return FieldNameEdit.Text;
		}
		
		internal bool IsLookupKind()
		{
			return FieldKind.ItemIndex == 2;
		}
		
		internal TDataSet GetLookupDataset()
		{
			return (TDataSet)((IDesigner60)Designer).GetComponent(DatasetList.Text);
		}
		
		internal string GetKeyFieldsText()
		{
			return KeyFieldsList.Text;
		}
		
		internal string GetLookupKeyFieldsText()
		{
			return LookupKeysList.Text;
		}
		
		internal string GetResultFieldText()
		{
			return ResultFieldList.Text;
		}
		
		internal void FillLookupFieldNames(TStrings List)
		{
			TDataSet DataSet;
			DataSet = (TDataSet)((IDesigner60)Designer).GetComponent(DatasetList.Text);
			if (DataSet != null) {
				DataSet.GetFieldNames(List);
			}
		}
		
		internal int GetSizeValue()
		{
			int Result;
			Result = -1;
			if (!string.IsNullOrEmpty(SizeEdit.Text))
				Result = global::Elrevia.Vcl.SysUtils.Unit.StrToInt(SizeEdit.Text);
			return Result;
		}
		
		internal void SetCalculatedKind(bool Value)
		{
			// Clearing Calculated while Lookup is selected leaves Lookup in place instead of
			// resetting to Data.
			if (Value || !Lookup)
				FieldKind.ItemIndex = Value ? 1 : 0;
		}
		
		internal void SetComponentNameText(string Value)
		{
			ComponentNameEdit.Text = Value;
		}
		
		internal void SetDataset(TDataSet Value)
		{
			targetDataset = Value;
			FieldNameEdit.Text = "";
		}
		
		internal void SetFieldClass([Elrevia.Delphi.System.TAliasType(typeof(TFieldClass))] TField.FieldClass Value)
		{
			if (Value != null)
			{
				TComboBox TypeList = FieldTypeList;
				TypeList.ItemIndex = TypeList.Items.IndexOf(Unit.ClassNameNoT(Value));
			}
		}
		
		internal void SetFieldNameText(string Value)
		{
			FieldNameEdit.Text = Value;
		}
		
		internal void SetLookupKind(bool Value)
		{
			// Clearing Lookup while Calculated is selected leaves Calculated in place.
			if (Value || !Calculated)
				FieldKind.ItemIndex = Value ? 2 : 0;
		}
		
		internal void SetSizeText(int Value)
		{
			SizeEdit.Text = global::Elrevia.Vcl.SysUtils.Unit.IntToStr(Value);
		}
		
		internal void UpdateLookupControls()
		{
			int Ord;
			// The key and result lists need a resolvable lookup dataset to list its fields, while
			// the dataset and key field lists only need the Lookup kind.
			Ord = (Lookup && (((IDesigner60)Designer).GetComponent(DatasetList.Text)) != null) ? 1  : 0;
			DatasetList.Enabled = Lookup;
			DatasetLabel.Enabled = Lookup;
			KeyFieldsList.Enabled = Lookup;
			KeyFieldsLabel.Enabled = Lookup;
			LookupKeysList.Enabled = Ord != 0;
			LookupKeysLabel.Enabled = Ord != 0;
			ResultFieldList.Enabled = Ord != 0;
			ResultFieldLabel.Enabled = Ord != 0;
		}
		
		public void ConfigureForLookupOnly(string ADataSet, string AKey, string ALookup, string AResult, string AType, ushort ASize)
		{
			Lookup = true;
			FieldKind.Hide();
			int Delta;
			// The kind radio group is hidden, and the lookup group, the buttons and the form
			// height all move up by the gap it left.
			Delta = LookupGroup.Top-FieldKind.Top;
			LookupGroup.Top = FieldKind.Top;
			OkBtn.Top = OkBtn.Top-Delta;
			CancelBtn.Top = CancelBtn.Top-Delta;
			HelpBtn.Top = HelpBtn.Top-Delta;
			Height = Height-Delta;
			Caption = global::Elrevia.Vcl.DBConsts.Unit.SNewLookupFieldCaption;
			DatasetList.Text = ADataSet;
			KeyFieldsList.Text = AKey;
			LookupKeysList.Text = ALookup;
			ResultFieldList.Text = AResult;
			SizeEdit.Text = global::Elrevia.Vcl.SysUtils.Unit.IntToStr(ASize);
			// The type is set last, after the size, so that FieldTypeListChange can zero and
			// disable the size if the type is unknown.
			FieldTypeList.Text = AType;
			UpdateLookupControls();
		}
		
		/// <summary>Gets or sets whether the field is computed at run time.</summary>
		/// <value>Specifies whether the field is computed at run time.</value>
		/// <remarks><para>The getter returns <c>True</c> when the <see cref="DSDefine.TDefineField.FieldKind">FieldKind</see> radio group's <see cref="TCustomRadioGroup.ItemIndex">ItemIndex</see> is 1, <c>Calculated</c>.</para>
		///<para>The setter selects <c>Calculated</c> when the value is <c>True</c>, or the first item when it is <c>False</c> and the field is not a lookup field.</para>
		///</remarks>
		[BrowsableAttribute(false)]
		public bool Calculated {
			get {
				return IsCalculatedKind();
			}
			set {
				SetCalculatedKind(value);
			}
		}
		
		/// <summary>Gets or sets whether the field is of type <c>TLookupField</c>.</summary>
		/// <value>Specifies whether the field is of type <c>TLookupField</c>.</value>
		/// <remarks><para>The getter returns <c>True</c> when the <see cref="DSDefine.TDefineField.FieldKind">FieldKind</see> radio group's <see cref="TCustomRadioGroup.ItemIndex">ItemIndex</see> is 2, <c>Lookup</c>.</para>
		///<para>The setter selects <c>Lookup</c> when the value is <c>True</c>, or the first item when it is <c>False</c> and the field is not calculated.</para>
		///</remarks>
		[BrowsableAttribute(false)]
		public bool Lookup {
			get {
				return IsLookupKind();
			}
			set {
				SetLookupKind(value);
			}
		}
		
		/// <summary>Gets or sets the string that specifies the name of the component.</summary>
		/// <value>Specifies the name of the component.</value>
		/// <remarks><para>The getter returns the value in the <c>ComponentName</c> edit box.</para>
		///<para>The setter sets the value in the <c>ComponentName</c> edit box with the text in the <c>Value</c> parameter.</para>
		///</remarks>
		[BrowsableAttribute(false)]
		public string ComponentName {
			get {
				return GetComponentNameText();
			}
			set {
				SetComponentNameText(value);
			}
		}
		
		/// <summary>Gets or sets the class of the field being edited in the dialog.</summary>
		/// <value>Specifies the class of the field being edited in the dialog.</value>
		/// <remarks><para>The getter returns the field class named by the text of the <see cref="DSDefine.TDefineField.FieldTypeList">FieldTypeList</see> combo box.</para>
		///<para>The setter selects the item of the <c>FieldTypeList</c> combo box that names the class in <c>Value</c>.</para>
		///</remarks>
		[BrowsableAttribute(false)]
		[Elrevia.Delphi.System.TAliasType(typeof(TFieldClass))]
		public TField.FieldClass FieldClass {
			[return:Elrevia.Delphi.System.TAliasType(typeof(TFieldClass))]
			get {
				return GetFieldClassFromText();
			}
			set {
				SetFieldClass(value);
			}
		}
		
		/// <summary>Gets or sets a field's name.</summary>
		/// <value>Specifies the name of the field.</value>
		/// <remarks><para>The getter returns the text in the <see cref="DSDefine.TDefineField.FieldNameEdit">FieldNameEdit</see> edit box.</para>
		///<para>The setter sets the text in the <c>FieldNameEdit</c> edit box with the text in the <c>Value</c> parameter.</para>
		///</remarks>
		[BrowsableAttribute(false)]
		public string FieldName {
			get {
				return GetFieldNameText();
			}
			set {
				SetFieldNameText(value);
			}
		}
		
		/// <summary>Specifies the dynamically created persistent field that the user wants to create or edit.</summary>
		/// <remarks>Contains a reference to a persistent field created dynamically on dataset.</remarks>
		[BrowsableAttribute(false)]
		public TField Field {
			get {
				return createdField;
			}
		}
		
		/// <summary>Gets or sets the size of the field.</summary>
		/// <value>Specifies the size of the field.</value>
		/// <remarks><para>The getter returns -1 if the <see cref="DSDefine.TDefineField.SizeEdit">SizeEdit</see> edit box is empty; otherwise it returns its value.</para>
		///<para>The setter sets the value in the <c>SizeEdit</c> edit box with the value in the <c>Value</c> parameter.</para>
		///</remarks>
		[BrowsableAttribute(false)]
		public int Size {
			get {
				return GetSizeValue();
			}
			set {
				SetSizeText(value);
			}
		}
		
		/// <summary>Contains the lookup dataset named in the dataset list.</summary>
		/// <value>The designer component named by the text of the dataset list, as a dataset.</value>
		/// <remarks>Contains the dataset used to look up a value if a field is a lookup field.</remarks>
		[BrowsableAttribute(false)]
		public TDataSet LookupDataset {
			get {
				return GetLookupDataset();
			}
		}
		
		/// <summary>Contains the <c>KeyFields</c> property value for a lookup field.</summary>
		/// <value>A field's <c>KeyFields</c> property value for a lookup field.</value>
		/// <remarks><c>KeyFields</c> is used only by <see cref="DSDefine.TDefineField">TDefineField</see> to store a lookup dataset's key fields selection.</remarks>
		[BrowsableAttribute(false)]
		public string KeyFields {
			get {
				return GetKeyFieldsText();
			}
		}

		
		/// <summary>Contains the <c>LookupKeyFields</c> property value for a lookup field.</summary>
		/// <value>A field's <c>LookupKeyFields</c> property value for a lookup field.</value>
		/// <remarks><c>LookupKeyFields</c> is used only by <see cref="DSDefine.TDefineField">TDefineField</see> to store a lookup dataset's lookup key fields selection.</remarks>
		[BrowsableAttribute(false)]
		public string LookupKeyFields {
			get {
				return GetLookupKeyFieldsText();
			}
		}

		
		/// <summary>Contains the <c>LookupResultField</c> property value for a lookup field.</summary>
		/// <value>A field's <c>LookupResultField</c> property value for a lookup field.</value>
		/// <remarks><c>LookupResultField</c> is used only by <see cref="DSDefine.TDefineField">TDefineField</see> to store a lookup dataset's result field selection.</remarks>
		[BrowsableAttribute(false)]
		public string LookupResultField {
			get {
				return GetResultFieldText();
			}
		}
		
		/// <summary>Contains the dataset for which the dialog displays the fields.</summary>
		/// <remarks><c>Dataset</c> is used exclusively by <see cref="DSDefine.TDefineField">TDefineField</see> in the dynamic creation of a persistent field.</remarks>
		[BrowsableAttribute(false)]
		public TDataSet Dataset {
			get {
				return targetDataset;
			}
			set {
				SetDataset(value);
			}
		}
		
		/// <summary>Contains an interface to the form designer.</summary>
		/// <remarks>For more information, see <see cref="IDesigner">IDesigner</see>.</remarks>
		[BrowsableAttribute(false)]
		public IDesigner Designer {
			get {
				return designerInstance;
			}
			set {
				designerInstance = value;
			}
		}
		
		/// <summary>Contains an object that references the dataset's designer.</summary>
		/// <remarks>For more information, see <see cref="DSDesign.TDSDesigner">TDSDesigner</see> and <see cref="TDataSetDesigner">TDataSetDesigner</see>.</remarks>
		[BrowsableAttribute(false)]
		public TDataSetDesigner DSDesigner {
			get {
				return dataSetDesigner;
			}
			set {
				dataSetDesigner = value;
			}
		}
		
		/// <summary>Creates the New Field dialog.</summary>
		/// <param name="AOwner">The data module on which the dataset component is placed.</param>
		/// <remarks>
		/// <para><c>Create</c> is the constructor for the <c>TDefineField</c> dialog.</para>
		/// </remarks>
		public TDefineField(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}

		public TDefineField(System.ComponentModel.Component AOwner, int Dummy = 0, Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d CreateMode = 0) : base(AOwner, Dummy, CreateMode)
		{
		}
		
		private static void ShowErrorAndFocus(ref DefineState State, string Message, TLabel TheLabel)
		{
			global::Elrevia.Vcl.Dialogs.Unit.MessageDlg(Message, TMsgDlgType.mtError, (TMsgDlgButtons)(1 << (int)TMsgDlgBtn.mbOK), 0);
			// A label with no FocusControl shows the message only.
			if (TheLabel.FocusControl != null)
				TheLabel.FocusControl.SetFocus();
			State.ErrorFound = true;
		}
		
		private static void ShowRequiredError(ref DefineState State, TLabel TheLabel)
		{
			int ALen;
			string MyStr = global::Elrevia.Vcl.Menus.Unit.StripHotkey(TheLabel.Caption);
			ALen = MyStr?.Length ?? 0;
			// A trailing colon is stripped from the label text, for example "&Dataset:" becomes
			// "Dataset" in the message.
			if (global::Elrevia.Vcl.SysUtils.Unit.IsDelimiter(":", MyStr, ALen))
				MyStr = MyStr.Substring(0, ALen-1);
			ShowErrorAndFocus(ref State, global::Elrevia.Vcl.SysUtils.Unit.Format(global::Elrevia.Vcl.Design.DsnDBCst.Unit.SDSMustBeSpecified, new System.Object[]{MyStr}), TheLabel);
		}
	}
}
