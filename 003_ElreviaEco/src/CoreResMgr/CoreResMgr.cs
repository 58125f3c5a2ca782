/*
 * Supplies description and category attributes whose text is fetched lazily from resources through
 * one shared ResourceManager, which is created in the CoreResources static constructor. Both
 * attributes treat their constructor string as a resource key and call CoreResources.GetString.
 * That method falls back to the key in square brackets when no text is found. Each attribute
 * caches its result after the first lookup, so it reads the resource set once per instance.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using System.Reflection;
using System.Resources;
using System.ComponentModel;

using System.Text;

namespace Elrevia.Eco.CoreResMgr
{
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate | AttributeTargets.ReturnValue)]
    public sealed class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// Set once Description has replaced the key with its looked-up text; without it, every
        /// later read would look up the already-localized text as if it were a key.
        /// </summary>
        internal bool localized;

        public override String Description
        {
            get
            {
                // The first read uses the stored DescriptionValue as the key and overwrites it
                // with the result. For example, key "NameDesc" with no resource becomes
                // "[NameDesc]" and stays that way for all later reads.
                if (!(localized)) {
                    base.DescriptionValue = CoreResources.GetString(CoreResources.jf.blo, base.DescriptionValue);
                    localized = true;
                }
                return base.DescriptionValue;
            }
        }

        public LocalizableDescriptionAttribute() : base() {
        }

        public LocalizableDescriptionAttribute(string  description) : base(description) {
        }
    }


    internal abstract partial class CoreResources
    {
        private static ResourceManager resourceManager;

        static CoreResources() {
            // Resources are read from the assembly that defines CoreResources, under the base name
            // "Elrevia.Eco.CoreResMgr".
            resourceManager = new ResourceManager("Elrevia.Eco.CoreResMgr", typeof(CoreResources).Assembly);
        }

        /// <summary>
        /// Looks up Key through the shared ResourceManager for the current UI culture; Self is not
        /// read.
        /// </summary>
        public static string GetString(CoreResources.jf Self, string  Key)
        {
            string  S;

            S = resourceManager.GetString(Key);
            // When the helper returns 0 comparing S against "", the key is returned in brackets,
            // so a missing "Title" shows as "[Title]" rather than as blank text. The returned
            // value therefore never compares as empty.
            if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(S, "") == 0)
            {
                S = "[" + Key + "]";
            }

            return S;
        }
        /// <summary>
        /// The members from here on forward to TObjectHelper, passing this or the Self argument
        /// unchanged.
        /// </summary>
        public void Free() { TObjectHelper.Free(this); }
        [return: TAliasType(typeof(TClass))]
        public __na21253d601aa31a4612b438b ClassType() { return TObjectHelper.ClassType(this); }
        public static string ClassName(jf Self) { return TObjectHelper.ClassName(Self); }
        public static bool ClassNameIs(jf Self, [In()] string  Name) { return TObjectHelper.ClassNameIs(Self, Name); }
        [return: TAliasType(typeof(TClass))]
        public static __na21253d601aa31a4612b438b ClassParent(jf Self) { return TObjectHelper.ClassParent(Self); }
        public static System.Type ClassInfo(jf Self) { return TObjectHelper.ClassInfo(Self); }
        public static bool InheritsFrom(jf Self, __na21253d601aa31a4612b438b AClass) { return TObjectHelper.InheritsFrom(Self, AClass); }
        public static System.Reflection.MemberInfo MethodAddress(jf Self, [In()] string  AName) { return TObjectHelper.MethodAddress(Self, AName); }
        public static string MethodName(jf Self, System.Reflection.MemberInfo ACode) { return TObjectHelper.MethodName(Self, ACode); }

        public Object FieldAddress([In()] string  AName) { return TObjectHelper.FieldAddress(this, AName); }
        public void Dispatch(ref Object Message) { TObjectHelper.Dispatch(this, ref Message); }
    }


    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate | AttributeTargets.ReturnValue)]
    public sealed class LocalizableCategoryAttribute : CategoryAttribute
    {
        /// <summary>
        /// The resource key given to the constructor, kept separately because GetLocalizedString
        /// ignores its value argument.
        /// </summary>
        internal string key;
        internal string localizedValue;

        protected override string GetLocalizedString(string value)
        {
            // The lookup runs while localizedValue still compares as empty. GetString never
            // returns such a value, so the first call fixes the cached text as either the resource
            // text or "[key]".
            if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(localizedValue, "") == 0)
                localizedValue = CoreResources.GetString(CoreResources.jf.blo, key);

            return localizedValue;
        }

        public LocalizableCategoryAttribute(string key) : base(key)
        {
            this.key = key;
        }
    }
}
