/*
 * Lets the designer serialize an OclVariable as a constructor call by reporting InstanceDescriptor
 * as a supported target and building one from the (string, ElementHandle) constructor with the
 * variable's name and handle.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using Elrevia.Eco.Handles;

namespace Elrevia.Eco.Handles.Design
{

    public class OclVariableConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}

			else
				return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor) && value != null)
			{
				ConstructorInfo ctor = typeof(OclVariable).GetConstructor(new Type[] { typeof(string), typeof(ElementHandle) });
				if (null != ctor)
				{
					// The final false marks the descriptor as incomplete, so the serializer may
					// also write property assignments beyond these two constructor arguments.
					return new InstanceDescriptor(ctor, new object[] { ((OclVariable)value).VariableName, ((OclVariable)value).ElementHandle }, false);
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
