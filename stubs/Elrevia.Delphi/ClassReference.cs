// Stand-in for the Delphi runtime's class references (TClass, ClassReference), TObjectHelper and the type-alias
// and marker attributes that the compiler puts on declarations. A class reference is the metaclass object nested
// in each class; TObjectHelper finds it by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Elrevia.Delphi.System
{
    public class ClassReference
    {
        protected internal RuntimeTypeHandle FInstanceTypeHandle;
        protected internal ClassReference FClassParent;

        public Type InstanceType => Type.GetTypeFromHandle(FInstanceTypeHandle);
    }

    public class TAliasTypeBase { }

    public class TClass : TAliasTypeBase { }

    public class TUniqueTypeModifier { }

    public enum TTextLineBreakStyle : byte { tlbsLF, tlbsCRLF }
    public enum TFileMode : ushort { fmOpenRead = 0, fmOpenWrite = 1, fmOpenReadWrite = 2, fmCreate = 0xFFFF }
    public class EAssertionFailed : Exception { public EAssertionFailed(string Msg) : base(Msg) { } }

    /// <summary>The extra parameter that tells overloaded constructors apart.</summary>
    public enum TOverloadMarker : byte { }

    public static class TObjectHelper
    {
        static readonly Dictionary<Type, ClassReference> classRefs = new Dictionary<Type, ClassReference>();

        /// <summary>The class reference of a type: the metaclass nested in it, else one of its nearest ancestor's metaclass type.</summary>
        public static ClassReference ClassOf(Type type)
        {
            lock (classRefs)
            {
                if (classRefs.TryGetValue(type, out ClassReference result)) return result;
                foreach (Type nested in type.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!typeof(ClassReference).IsAssignableFrom(nested) || nested.IsAbstract || nested.ContainsGenericParameters) continue;
                    ConstructorInfo ctor = nested.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
                    if (ctor == null) continue;
                    // The class reference the code names (its static instance) is the one handed back, so both compare equal.
                    var candidate = nested.GetField("__nb235c1e93c71e7796b98d39c", BindingFlags.Public | BindingFlags.Static)?.GetValue(null) as ClassReference ?? (ClassReference)ctor.Invoke(null);
                    if (candidate.InstanceType == type) { result = candidate; break; }
                }
                if (result == null && type.BaseType != null && type.BaseType != typeof(object))
                {
                    // A class with no metaclass of its own gets one of its nearest ancestor's metaclass type, standing for itself.
                    ClassReference parent = ClassOf(type.BaseType);
                    ConstructorInfo ctor = parent.GetType().IsAbstract ? null : parent.GetType().GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
                    result = ctor != null ? (ClassReference)ctor.Invoke(null) : new ClassReference();
                    result.FInstanceTypeHandle = type.TypeHandle;
                    result.FClassParent = parent;
                }
                if (result == null) result = new ClassReference { FInstanceTypeHandle = type.TypeHandle };
                classRefs[type] = result;
                return result;
            }
        }

        public static void Free(object self) { (self as IDisposable)?.Dispose(); }
        public static ClassReference ClassType(object self) => self == null ? null : ClassOf(self.GetType());
        public static string ClassName(ClassReference self) => self?.InstanceType.Name ?? "";
        public static bool ClassNameIs(ClassReference self, string name) => string.Equals(ClassName(self), name, StringComparison.OrdinalIgnoreCase);
        public static ClassReference ClassParent(ClassReference self)
        {
            if (self == null) return null;
            if (self.FClassParent != null) return self.FClassParent;
            Type parent = self.InstanceType.BaseType;
            return parent == null ? null : ClassOf(parent);
        }
        public static Type ClassInfo(ClassReference self) => self?.InstanceType;
        public static bool InheritsFrom(ClassReference self, ClassReference aClass) =>
            self != null && aClass != null && aClass.InstanceType.IsAssignableFrom(self.InstanceType);
        public static MemberInfo MethodAddress(ClassReference self, string name) =>
            self?.InstanceType.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase);
        public static string MethodName(ClassReference self, MemberInfo code) => code?.Name ?? "";
        public static object FieldAddress(object self, string name) =>
            self.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase)?.GetValue(self);
        /// <summary>Message dispatch: no message handlers are called by this stand-in.</summary>
        public static void Dispatch(object self, ref object message) { }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TAliasTypeAttribute : Attribute
    {
        public TAliasTypeAttribute(Type aliasType) { }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TSetElementTypeAttribute : Attribute
    {
        public TSetElementTypeAttribute(Type elementType) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TResourceKeyStringAttribute : Attribute { }

    /// <summary>Marks a Double that was an Extended in the source.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ExtendedAttribute : Attribute { }

    /// <summary>Marks a subrange type; TUnsignedSubrangeAttribute gives its range and base type.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class TSubrangeAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All)]
    public class TUnsignedSubrangeAttribute : Attribute
    {
        public TUnsignedSubrangeAttribute(long low, long high, Type baseType) { }
    }
}
