/*
 * Pairs a field class with a control class given only by name. Instance members and static members
 * forward object-model queries such as class name, parent, inheritance and method lookup to
 * TObjectHelper. The static members take a registration argument and cast it to ClassRef before
 * forwarding.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.Design.DrpCtrls
{
    partial class TControlEntry
    {
        static TControlEntry()
        {
            // Runs the unit's static initialization before any entry is created.
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Holds the control class as a name, not as a class reference.
        /// </summary>
        internal string ControlClassName;

        public TControlEntry([TAliasType(typeof(TFieldClass))] TField.FieldClass FieldClass,
            [In] string ControlClass)
        {
            // The field class passed in is stored as given.
            a = FieldClass;
            ControlClassName = ControlClass;
        }

        public void Free()
        {
            // Release goes through TObjectHelper rather than through this class.
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(TClass))]
        public ClassRef ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// Each static query below casts Self to ClassRef, so Self must be convertible to ClassRef
        /// for the call to succeed.
        /// </summary>
        public static String ClassName(ControlEntryRegistration Self)
        {
            return TObjectHelper.ClassName((ClassRef)Self);
        }

        public static bool ClassNameIs(ControlEntryRegistration Self, [In] String Name)
        {
            return TObjectHelper.ClassNameIs((ClassRef)Self, Name);
        }

        [return: TAliasType(typeof(TClass))]
        public static ClassRef ClassParent(ControlEntryRegistration Self)
        {
            return TObjectHelper.ClassParent((ClassRef)Self);
        }

        public static Type ClassInfo(ControlEntryRegistration Self)
        {
            return TObjectHelper.ClassInfo((ClassRef)Self);
        }

        public static bool InheritsFrom(ControlEntryRegistration Self, ClassRef AClass)
        {
            return TObjectHelper.InheritsFrom((ClassRef)Self, AClass);
        }

        public static MemberInfo MethodAddress(ControlEntryRegistration Self, [In] String AName)
        {
            return TObjectHelper.MethodAddress((ClassRef)Self, AName);
        }

        public static String MethodName(ControlEntryRegistration Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName((ClassRef)Self, ACode);
        }

        /// <summary>
        /// Looks up a field by name on this instance through TObjectHelper.
        /// </summary>
        public object FieldAddress([In] String AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            // Message is passed by reference, so the handler may replace it.
            TObjectHelper.Dispatch(this, ref Message);
        }
    }
}
