using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;			// Arraylist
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
	public class EcoSpaceTypeTypeConverter : TypeConverter
	{
		/// <summary>Initialization.</summary>
		public EcoSpaceTypeTypeConverter()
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
			// A null value throws here.
			if (value.GetType() == typeof(string))
			{
				string assemblyQualifiedName = (string)value;
				// An empty string clears the property and does not try to resolve a type.
				if (assemblyQualifiedName == "")
				{
					return null;
				}

                // Types are resolved through the designer host, so ecospace classes in the current
                // project can be found. This requires a non-null context.
                ITypeResolutionService ITRS = (ITypeResolutionService)((IServiceProvider)context).GetService(typeof(ITypeResolutionService));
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
					// FullName leaves out the assembly, so ConvertFrom depends on the resolution
					// service to find the type again.
					return ((System.Type)value).FullName;
				}
				else
				{
					return "";
				}
			}
			// Other target types go to ConvertFrom, with value as the source.
			return base.ConvertFrom(context, culture, value);
		}

        /// <summary>Gets a value indicating whether this object supports a standard set of values that can be picked from a list.</summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <returns>true if GetStandardValues should be called to find a common set of values the object supports; otherwise, false.</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>Gets a collection of standard values for the data type this validator is designed for.</summary>
		/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
		/// <returns>A TypeConverter.StandardValuesCollection that holds a standard set of valid values, or null if the data type does not support a standard set of values.</returns>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
            // With a null context, the dropdown is empty rather than throwing.
            ArrayList collection = new ArrayList();
            if (context != null)
            {
                ITypeResolutionService ITRS = (ITypeResolutionService)((IServiceProvider)context).GetService(typeof(ITypeResolutionService));
                IDesignerHost designerHost = (IDesignerHost)((IServiceProvider)context).GetService(typeof(IDesignerHost));
                // The project comes from the designer host, not from the context. It throws if the
                // host or the project service is missing.
                IOTAProject project = (IOTAProject)designerHost.GetService(typeof(IOTAProject));
                for (int idx = 0; idx < project.ModuleCount; idx++)
                {
                    IOTAModuleInfo moduleInfo = project.GetModuleInfo(idx);
                    // Modules without a class name are skipped, since there is nothing to resolve.
                    if (moduleInfo.ClassName != null && moduleInfo.ClassName != "")
                    {
                        // Every named module class in the project is resolved. Only those carrying
                        // EcoSpaceAttribute are offered, and unresolved names are skipped.
                        Type sourceType = ITRS.GetType(moduleInfo.ClassName);
                        if (sourceType != null && Attribute.GetCustomAttribute(sourceType, typeof(EcoSpaceAttribute)) != null)
                        {
                            collection.Add(sourceType);
                        }
                    }
                }
            }
		    // The list holds Type objects, and ConvertTo shows each one by its FullName.
		    return new StandardValuesCollection(collection);
		}

		/// <summary>Callback function for the filter.</summary>
		/// <param name="typeObj">The type to check.</param>
		/// <param name="criteriaObj">Other side of obejct to compare with.</param>
		/// <returns>True if the string form of typeObj equals the string form of criteriaObj
		/// else false.
		/// </returns>
		public static bool MyInterfaceFilter(Type typeObj, Object criteriaObj)
		{
			// Compares names only, so same-named types from different assemblies match.
			if (typeObj.ToString() == criteriaObj.ToString())
				return true;
			else
				return false;
        }

        /// <summary>Gets a value indicating whether this object does not allow a value outside of the standard set of values.</summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <returns>true if GetStandardValues is an exhaustive list of valid values; false if other values are allowed.</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Non-exclusive, so a type name outside the project list can still be typed in.
			return false;
		}
    }
}
