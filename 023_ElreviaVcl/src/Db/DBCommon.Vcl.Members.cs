namespace Elrevia.Vcl.Db;
using Elrevia.Delphi.System;

/// <summary>Registers field classes with the host's designer; no host is attached by default.</summary>
public delegate void RegisterFieldsHandler(TField.FieldClass[] FieldClasses);

public partial class Unit
{
	public static RegisterFieldsHandler RegisterFieldsProc;

	/// <summary>
	/// The field class a data set creates for each field type, indexed by TFieldType; null where no
	/// field class holds that type.
	/// </summary>
	public static readonly TField.FieldClass[] DefaultFieldClasses = new TField.FieldClass[] {
		null, Of(typeof(TStringField)), Of(typeof(TSmallintField)), Of(typeof(TIntegerField)), Of(typeof(TWordField)),
		Of(typeof(TBooleanField)), Of(typeof(TFloatField)), Of(typeof(TCurrencyField)), Of(typeof(TBCDField)), Of(typeof(TDateField)),
		Of(typeof(TTimeField)), Of(typeof(TDateTimeField)), Of(typeof(TBytesField)), Of(typeof(TVarBytesField)), Of(typeof(TAutoIncField)),
		Of(typeof(TBlobField)), Of(typeof(TMemoField)), Of(typeof(TGraphicField)), Of(typeof(TBlobField)), Of(typeof(TBlobField)),
		Of(typeof(TBlobField)), Of(typeof(TBlobField)), null, Of(typeof(TStringField)), Of(typeof(TWideStringField)),
		Of(typeof(TLargeintField)), Of(typeof(TADTField)), Of(typeof(TArrayField)), Of(typeof(TReferenceField)), Of(typeof(TDataSetField)),
		Of(typeof(TBlobField)), Of(typeof(TMemoField)), null, null, null,
		Of(typeof(TGuidField)), Of(typeof(TSQLTimeStampField)), Of(typeof(TFMTBCDField)) };

	static TField.FieldClass Of(System.Type FieldType) => (TField.FieldClass)TObjectHelper.ClassOf(FieldType);

	/// <summary>The unit's initialization: the default screen and application until a host sets its own.</summary>
	static Unit() => InitializeScreens();
}
