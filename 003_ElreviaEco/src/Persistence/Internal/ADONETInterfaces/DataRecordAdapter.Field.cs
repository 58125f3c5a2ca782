/*
 * Routes each IBoldField member, reachable only through that interface, to the adapter's matching
 * get_ reader for the field's name, null test, value and Int16 or Int32 forms.
 */
namespace Elrevia.Eco.Persistence.Internal.ADONETInterfaces
{
	// The field's interface, joined to the adapter's readers.
	public partial class DataRecordAdapter
	{
		string Elrevia.Eco.Internal.BoldDBInterfaces.IBoldField.FieldName => get_FieldName();
		bool Elrevia.Eco.Internal.BoldDBInterfaces.IBoldField.IsNull => get_IsNull();
		object Elrevia.Eco.Internal.BoldDBInterfaces.IBoldField.Value => get_Value();
		short Elrevia.Eco.Internal.BoldDBInterfaces.IBoldField.AsInt16 => get_AsInt16();
		int Elrevia.Eco.Internal.BoldDBInterfaces.IBoldField.AsInt32 => get_AsInt32();
	}
}
