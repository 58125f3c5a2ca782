// Stand-in for the requirements server SDK (Starbase.CaliberRM.Interop): user-defined attributes
// and the values a requirement holds for them.
namespace Starbase.CaliberRM.Interop
{
	public interface IAttribute { string Name { get; } }

	public class Attribute : CaliberObject, IAttribute
	{
		// Names of the list editors: multiple/single selection of groups, users or plain values.
		public readonly string UI_NAME_MSGL = "Multiple Selection Group List";
		public readonly string UI_NAME_MSUL = "Multiple Selection User List";
		public readonly string UI_NAME_SSGL = "Single Selection Group List";
		public readonly string UI_NAME_SSUL = "Single Selection User List";
		public readonly string UI_NAME_MSL = "Multiple Selection List";
		public readonly string UI_NAME_SSL = "Single Selection List";

		internal int IDNumber;
		public string UITypeName { get; internal set; }
	}

	public class UDAList : Attribute
	{
		internal UDAList() { ListValues = new Collection(); }
		public Collection ListValues { get; private set; }
	}

	public class UDADuration : Attribute
	{
		public string GranularityText { get; internal set; }
	}

	public class AttributeValue
	{
		public Attribute Attribute { get; internal set; }
	}

	public class UDABooleanValue : AttributeValue { public bool Value { get; internal set; } }
	public class UDAIntegerValue : AttributeValue { public int Value { get; internal set; } }
	public class UDAFloatValue : AttributeValue { public double Value { get; internal set; } }
	public class UDADurationValue : AttributeValue { public double Value { get; internal set; } }
	public class UDATextValue : AttributeValue { public string Value { get; internal set; } }

	public class UDADateValue : AttributeValue
	{
		public bool Blank { get; internal set; }
		public double OLEDate { get; internal set; }
	}

	public class UDAListValue : AttributeValue
	{
		internal UDAListValue() { SelectedIndices = new Collection(); SelectedObjects = new Collection(); }
		/// <summary>The first selected entry, or null when nothing is selected.</summary>
		public object SelectedValue { get { return SelectedObjects.Count > 0 ? SelectedObjects[0] : null; } }
		public Collection SelectedIndices { get; private set; }
		public Collection SelectedObjects { get; private set; }
	}
}
