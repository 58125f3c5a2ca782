/*
 * A property descriptor that holds one fixed value with its category and description, and returns
 * that value for any component. Its value type and component type both come from the held value.
 * SetValue and ResetValue do nothing, and reset and serialization are never offered.
 */
using System;
using System.ComponentModel;

namespace CaliberRMAddin.Util
{
	public partial class SimpleReadOnlyPropertyDescriptor : PropertyDescriptor
	{
		private string category;
		private string description;
		private object propValue;

		public override string Description { get { return description; } }
		public override string Category { get { return category; } }
		public override Type ComponentType { get { return propValue.GetType(); } }
		public override bool IsReadOnly { get { return false; } }
		public override Type PropertyType { get { return propValue.GetType(); } }

		public override bool CanResetValue(object component)	{ return false; }
		public override object GetValue(object component)		{ return propValue; }
		public override void SetValue(object component, object value) { }
		public override void ResetValue(object component) { }
		public override bool ShouldSerializeValue(object component) { return false; }
	}
}
