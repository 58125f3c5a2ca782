namespace Elrevia.Eco.Handles
{
	using System.ComponentModel;

	/// <summary>A column of a handle's rows: its name, and the OCL expression evaluated on each row's element.</summary>
	[TypeConverter(typeof(ColumnConverter))]
	public class Column
	{
		string name = "";
		string expression = "";

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Expression
		{
			get { return expression; }
			set { expression = value; }
		}
	}
}
