// Stand-in for the IDE's design API, unit DesignEditors: the property editors (reading and writing the real
// property of each selected component by reflection) and the component editors with their verbs.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.DesignIntf;

namespace Elrevia.Vcl.Design.DesignEditors
{
    /// <summary>
    /// Property editors read and write one property on each selected component through reflection,
    /// and the first component supplies the shown value; writes go to every component, then notify
    /// the designer, and a double-click on a component editor runs its first verb.
    /// </summary>
    public class TPropertyEditor : TBasePropertyEditor
    {
        readonly IDesigner designer;
        readonly MarshalByRefObject[] instances;
        readonly PropertyInfo[] props;

        public TPropertyEditor(IDesigner ADesigner, int APropCount)
        {
            designer = ADesigner;
            instances = new MarshalByRefObject[APropCount];
            props = new PropertyInfo[APropCount];
        }

        /// <summary>The host's part: the Index-th selected component and the property edited on it.</summary>
        public void SetPropEntry(int Index, MarshalByRefObject AInstance, PropertyInfo APropInfo)
        {
            instances[Index] = AInstance;
            props[Index] = APropInfo;
        }

        public IDesigner Designer => designer;
        public int PropCount => instances.Length;
        public MarshalByRefObject GetComponent(int Index) => instances[Index];
        public PropertyInfo GetPropInfo() => props[0];
        public Type GetPropType() => props[0].PropertyType;
        public virtual string GetName() => props[0].Name;

        public virtual TPropertyAttributes GetAttributes() => TPropertyAttributes.paMultiSelect | TPropertyAttributes.paRevertable;
        /// <summary>
        /// In this stub the base editor shows the first component's value converted to text, unlike
        /// the IDE, whose base TPropertyEditor.GetValue gives "(Unknown)".
        /// </summary>
        public virtual string GetValue() => Convert.ToString(props[0].GetValue(instances[0], null)) ?? "";
        public virtual void SetValue(string Value) => throw new EDesignPropertyError(Elrevia.Delphi.System.Unit.LoadResString(typeof(DesignConst.Unit), DesignConst.Unit.SInvalidPropertyValue));
        public virtual void GetValues(TGetStrProc Proc) { }
        public virtual void Edit() { }
        /// <summary>Whether the inspector completes typed text from the value list.</summary>
        public virtual bool AutoFill() => true;

        public void Modified() => designer?.Modified();

        public string GetStrValue() => (string)props[0].GetValue(instances[0], null) ?? "";
        public int GetOrdValue() => Convert.ToInt32(props[0].GetValue(instances[0], null));
        public object GetObjValue() => props[0].GetValue(instances[0], null);

        /// <summary>Writes the value to the property of every selected component (what the setter raises reaches the caller), then tells the designer.</summary>
        protected void SetPropValue(object Value)
        {
            try { for (int i = 0; i < instances.Length; i++) props[i].SetValue(instances[i], Value, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            Modified();
        }

        public void SetStrValue(string Value) => SetPropValue(Value);
        public void SetOrdValue(int Value) => SetPropValue(Value);
        public void SetObjValue(object Value) => SetPropValue(Value);

        public class __n669fd21aba9707c2e809415d : TPropertyEditorClass
        {
            public static __n669fd21aba9707c2e809415d __nb235c1e93c71e7796b98d39c = new __n669fd21aba9707c2e809415d();
            public __n669fd21aba9707c2e809415d() { FInstanceTypeHandle = typeof(TPropertyEditor).TypeHandle; }
        }
    }

    public class TStringProperty : TPropertyEditor
    {
        public TStringProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
        public override string GetValue() => GetStrValue();
        public override void SetValue(string Value) => SetStrValue(Value);

        public class __n6641fd3fad43f804001c9f63 : TPropertyEditorClass
        {
            public static __n6641fd3fad43f804001c9f63 __nb235c1e93c71e7796b98d39c = new __n6641fd3fad43f804001c9f63();
            public __n6641fd3fad43f804001c9f63() { FInstanceTypeHandle = typeof(TStringProperty).TypeHandle; }
        }
    }

    public class TOrdinalProperty : TPropertyEditor
    {
        public TOrdinalProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
    }

    public class TIntegerProperty : TOrdinalProperty
    {
        public TIntegerProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
        public override string GetValue() => GetOrdValue().ToString();

        /// <summary>A value that is no integer is refused.</summary>
        public override void SetValue(string Value)
        {
            // Only parsing is checked in this stub; the IDE's TIntegerProperty also refuses a
            // number outside the property type's range.
            if (!int.TryParse(Value?.Trim(), out int v))
                throw new EDesignPropertyError(Elrevia.Delphi.System.Unit.LoadResString(typeof(DesignConst.Unit), DesignConst.Unit.SInvalidPropertyValue));
            SetOrdValue(v);
        }
    }

    /// <summary>An object-typed property: shown as its class name, edited through its sub-properties.</summary>
    public class TClassProperty : TPropertyEditor
    {
        public TClassProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
        public override TPropertyAttributes GetAttributes() =>
            TPropertyAttributes.paMultiSelect | TPropertyAttributes.paSubProperties | TPropertyAttributes.paReadOnly;
        public override string GetValue() => "(" + GetPropType().Name + ")";

        public class ClassPropertyClassRef : TPropertyEditorClass
        {
            public static ClassPropertyClassRef ClassValue = new ClassPropertyClassRef();
            public ClassPropertyClassRef() { FInstanceTypeHandle = typeof(TClassProperty).TypeHandle; }
        }
    }

    /// <summary>A component-typed property: its value is the name of a component of the designer.</summary>
    public class TComponentProperty : TPropertyEditor
    {
        public TComponentProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }

        public override TPropertyAttributes GetAttributes() =>
            TPropertyAttributes.paMultiSelect | TPropertyAttributes.paValueList | TPropertyAttributes.paSortList | TPropertyAttributes.paRevertable;

        public override string GetValue() => GetObjValue() is Component c ? Designer.GetComponentName(c) : "";

        /// <summary>The designer's components of the property's type, by name.</summary>
        public override void GetValues(TGetStrProc Proc) => Designer.GetComponentNames(TypInfo.Unit.GetTypeData(GetPropType()), Proc);

        /// <summary>An empty name clears the property; a name that is no component of the property's type is refused.</summary>
        public override void SetValue(string Value)
        {
            Component component = null;
            if (!string.IsNullOrEmpty(Value))
            {
                component = Designer.GetComponent(Value);
                if (component == null || !GetPropType().IsInstanceOfType(component))
                    throw new EDesignPropertyError(Elrevia.Delphi.System.Unit.LoadResString(typeof(DesignConst.Unit), DesignConst.Unit.SInvalidPropertyValue));
            }
            SetObjValue(component);
        }

        public class __ncc4651bb5b82fe1977a8be62 : TPropertyEditorClass
        {
            public static __ncc4651bb5b82fe1977a8be62 __nb235c1e93c71e7796b98d39c = new __ncc4651bb5b82fe1977a8be62();
            public __ncc4651bb5b82fe1977a8be62() { FInstanceTypeHandle = typeof(TComponentProperty).TypeHandle; }
        }
    }

    public class TComponentEditor : TBaseComponentEditor
    {
        readonly Component component;
        readonly IDesigner designer;

        public TComponentEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner)
        {
            component = AComponent;
            designer = ADesigner;
        }

        public Component Component => component;
        public IDesigner Designer => designer;

        /// <summary>Double-click: runs the first verb, if there is one.</summary>
        public virtual void Edit()
        {
            if (GetVerbCount() > 0) ExecuteVerb(0);
        }

        public virtual void ExecuteVerb(int Index) { }
        public virtual string GetVerb(int Index) => "";
        public virtual int GetVerbCount() => 0;
        public virtual void Copy() { }

        public class __nfce92e2b12d353066a465689 : TComponentEditorClass
        {
            public static __nfce92e2b12d353066a465689 __nb235c1e93c71e7796b98d39c = new __nfce92e2b12d353066a465689();
            public __nfce92e2b12d353066a465689() { FInstanceTypeHandle = typeof(TComponentEditor).TypeHandle; }
        }
    }

    /// <summary>The editor a component gets when none is registered for its class.</summary>
    public class TDefaultEditor : TComponentEditor
    {
        /// <summary>
        /// TDefaultEditor adds nothing in this stub, so a double-click only runs the first verb, if
        /// there is one, unlike the IDE, whose TDefaultEditor.Edit opens the code editor on a
        /// handler for the component's default event.
        /// </summary>
        public TDefaultEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }

        public class __nf1fa68e3a089feab30addd2b : TComponentEditorClass
        {
            public static __nf1fa68e3a089feab30addd2b __nb235c1e93c71e7796b98d39c = new __nf1fa68e3a089feab30addd2b();
            public __nf1fa68e3a089feab30addd2b() { FInstanceTypeHandle = typeof(TDefaultEditor).TypeHandle; }
        }
    }

    public class Unit
    {
    }
}
