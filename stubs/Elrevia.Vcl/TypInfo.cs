// Stand-in for the TypInfo unit's published-property access, over reflection: a property is found by name,
// without case, among an object's public properties.
using System;
using System.Reflection;

namespace Elrevia.Vcl.TypInfo
{
    public partial class Unit
    {
        /// <summary>The public property PropName of Instance's class; null when it has none.</summary>
        public static MemberInfo GetPropInfo(object Instance, string PropName) =>
            Instance?.GetType().GetProperty(PropName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

        public static object GetObjectProp(object Instance, MemberInfo PropInfo) => ((PropertyInfo)PropInfo).GetValue(Instance, null);
        public static string GetStrProp(object Instance, MemberInfo PropInfo) => Convert.ToString(((PropertyInfo)PropInfo).GetValue(Instance, null)) ?? "";
    }
}

namespace Elrevia.Vcl.TypInfo
{
    public partial class Unit
    {
        public static TTypeData GetTypeData(Type TypeInfo) => new TTypeData(TypeInfo);
    }
}
