using System.ComponentModel;

namespace Elrevia.Eco.Handles.Design
{
	/// <summary>The static class to help DesignTime UI to use Reflection to set property
	/// values.
	/// </summary>
	/// <exclude/>
	internal sealed class DesignUtils
	{
		/// <summary>Sets the property value of the instance.</summary>
		/// <param name="instance">The instance that the property value should be set to.</param>
		/// <param name="propertyName">The property name that to be set value.</param>
		/// <param name="value">The value to be set to the property of the instance.</param>
		public static void SetPropertyValue(object instance, string propertyName, object value)
		{
            // Going through TypeDescriptor rather than plain reflection lets the designer's
            // property filtering, change notification and undo see the assignment. Throws
            // NullReferenceException when no property of that name is exposed.
            TypeDescriptor.GetProperties(instance)[propertyName].SetValue(instance, value);
		}
	}
}
