using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;			// DictionaryEntry
using System.Globalization;		// CultureInfo
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Elrevia.Studio.ToolsAPI;
using Elrevia.Eco;
using Elrevia.Eco.Data;
using Elrevia.Eco.Data.Uml;
using Elrevia.Eco.Handles;
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.UmlCodeAttributes;
using Elrevia.Eco.UmlCodeAttributes.Design;

namespace Elrevia.Eco.Handles.Design
{
	/// <summary>The TypeConverter.</summary>
	public class PersistenceMapperTypeConverter : TypeConverter
	{
		/// <summary>Initialization.</summary>
		public PersistenceMapperTypeConverter()
		{
		}

		/// <summary>Gets a value indicating whether this converter can
		/// convert an object in the given source type to the native type
		/// of the converter.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="type">A Type that represents the type you want to convert from.</param>
		/// <returns>Returns true if this converter can perform the conversion; otherwise, false.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type type)
		{
			if (type == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, type);
		}

		/// <summary>Converts the given value to the native type of the converter by
		/// using the specified context and culture information.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="culture">The CultureInfo to use for conversion.</param>
		/// <param name="value">The Object to convert. You must check that the object is of the type returned by GetStandardValues.</param>
		/// <returns>Returns an Object that represents the converted value.</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// A null value throws here, before the base conversion is reached.
			if (value.GetType() == typeof(string))
			{
				string assemblyQualifiedName = (string)value;
				// An empty string clears the property and does not try to resolve a type.
				if (assemblyQualifiedName == "")
				{
					return null;
				}

                // Resolving through the designer's type resolution service finds types in project
                // references that Type.GetType would miss. This requires a non-null context that
                // provides the service.
                ITypeResolutionService ITRS = (ITypeResolutionService)((IServiceProvider)context).GetService(typeof(ITypeResolutionService));
                // Returns null when the name cannot be resolved, so an unknown name leaves the
                // property empty.
                return ITRS.GetType(assemblyQualifiedName);
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>Gets a value indicating whether this converter can
		/// convert the object to the specified type, using the specified context.
		/// </summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="type">A Type that represents the type you want to convert to.</param>
		/// <returns>Returns true if this converter can perform the conversion; otherwise, false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type type)
		{
			if (type == typeof(string))
			{
				return true;
			}
			return base.CanConvertTo(context, type);
		}

		/// <summary>Converts the given value to the specified type, using the specified context and culture information.</summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <param name="culture">A CultureInfo object. If null is passed, the current culture is assumed.</param>
		/// <param name="value">The Object to convert.</param>
		/// <param name="type">The Type to convert the value parameter to.</param>
		/// <returns>Returns an Object that represents the converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type type)
		{
			if (type == typeof(string))
			{
				if (value != null)
				{
					// FullName omits the assembly part, so the text round-trips only if the
					// resolution service can find the type by its full name alone.
					return ((System.Type)value).FullName;
				}
				else
				{
					// Null is shown as an empty string, which ConvertFrom turns back into null.
					return "";
				}
			}
			// Other target types go to ConvertFrom, with value as the source.
			return base.ConvertFrom(context, culture, value);
		}


		/// <summary>Callback function for the filter.</summary>
		/// <param name="typeObj">The type to check.</param>
		/// <param name="criteriaObj">Other side of obejct to compare with.</param>
		/// <returns>True if the string form of typeObj equals the string form of criteriaObj
		/// else false.
		/// </returns>
		public static bool MyInterfaceFilter(Type typeObj, Object criteriaObj)
		{
			// Compares names only, so types with the same name from different assemblies count as
			// equal.
			if (typeObj.ToString() == criteriaObj.ToString())
				return true;
			else
				return false;
		}
	}
}
