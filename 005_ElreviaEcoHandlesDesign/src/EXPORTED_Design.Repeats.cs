// Repeats moved out of EXPORTED_Design.cs: DesignUtils.cs and StringLiterals.cs hold these classes, which are built.
using System.ComponentModel;

namespace Elrevia.Eco.Persistence.Design {
internal sealed class StringLiterals {
} // StringLiterals

internal sealed class DesignUtils {
#region Methods
  public static void SetPropertyValue(object instance, string propertyName, object value) {
    // Goes through TypeDescriptor rather than a direct assignment so the designer sees the change
    // as a property edit. Throws if no property of this name exists.
    TypeDescriptor.GetProperties(instance)[propertyName].SetValue(instance, value);
  } // SetPropertyValue
#endregion
#region Construction
#endregion
} // DesignUtils
} // Elrevia.Eco.Persistence.Design
