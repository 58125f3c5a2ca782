using System.ComponentModel;
using System.Globalization;

namespace Elrevia.ITE
{
    /// <summary>The translation tool's conversions that the form designer calls: a property's value from the text the host sends.</summary>
    public static class DotNetUtils
    {
        /// <summary>The text converted to the property's type by the property's own type converter (an enumeration by name, a number, a string as it is).</summary>
        public static object StringToObject(PropertyDescriptor Property, string Value)
        {
            if (Property.PropertyType == typeof(string)) return Value;
            return Property.Converter.ConvertFromString(null, CultureInfo.InvariantCulture, Value);
        }
    }
}
