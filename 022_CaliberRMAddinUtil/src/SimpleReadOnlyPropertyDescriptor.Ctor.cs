using System;
using System.ComponentModel;

namespace CaliberRMAddin.Util
{
	public partial class SimpleReadOnlyPropertyDescriptor
	{
		/// <summary>
		/// One row of a property grid: its label, the text shown as its description, its category
		/// and the value it holds.
		/// </summary>
		public SimpleReadOnlyPropertyDescriptor(string name, string description, string category, object value)
			: base(name, new Attribute[0])
		{
			this.description = description;
			this.category = category;
			this.propValue = value;
		}
	}
}
