/*
 * Lets design-time serialization recreate a Column by calling its parameterless constructor; other
 * conversions keep the expandable property-grid behavior.
 */
namespace Elrevia.Eco.Handles
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Reflection;
	using System.Globalization;
    public class ColumnConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Returning true here is what makes the serializer go on to ask ConvertTo for an
            // InstanceDescriptor.
            if(destinationType == typeof(InstanceDescriptor))
            return true;
            return base.CanConvertTo(context, destinationType);
        }
        
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, 
            object value, Type destinationType)
        {
            if(destinationType == typeof(InstanceDescriptor) && value != null)
            {
                ConstructorInfo ci = typeof(Column).GetConstructor(new Type[0]);
                // Passing false marks the descriptor incomplete, so the serializer also writes the
                // property values after the constructor call.
                return new InstanceDescriptor(ci, new object[0], false);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
