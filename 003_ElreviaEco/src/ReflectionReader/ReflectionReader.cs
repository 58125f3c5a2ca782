/*
 * Builds a TMold model from .NET types by reading the UML attributes placed on them through
 * reflection. ReadPackage is the entry point. It ensures each class listed as an "ownedElement",
 * appends region definitions, and turns nested types marked as association ends into roles.
 * GetEnsuredClass and GetEnsuredAssociation look up by simple type name first and convert only
 * when nothing is found. ConvertClass and ConvertProperty call back into them for superclasses,
 * property types, collection elements and association classes, so the type graph is walked
 * recursively. Tagged values, constraints and initial values are copied across as strings.
 */
using System;
using System.Reflection;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldUMLTypes;
using Elrevia.Eco.UmlCodeAttributes;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.ReflectionReader
{
    public partial class ReflectionReader : System.Object
    {
        internal void ApplyInitialValue(System.Reflection.PropertyInfo property, Elrevia.Eco.Internal.BoldMeta.TMoldAttribute attribute)
        {
            // Only meta attributes named "initialValue" count; if there are several, the last one
            // read wins, and a non-string Value becomes null through the as cast.
            foreach (Elrevia.Eco.UmlCodeAttributes.UmlMetaAttributeAttribute metaAttribute in System.Attribute.GetCustomAttributes(property,typeof(Elrevia.Eco.UmlCodeAttributes.UmlMetaAttributeAttribute)))
            {
                if (metaAttribute.Name == "initialValue") attribute.InitialValue = metaAttribute.Value as string;
            }
        }

        internal void ApplyConstraints(System.Type type, Elrevia.Eco.Internal.BoldMeta.TMoldClass moldClass)
        {
            // Each "constraint" value is appended in the order reflection returns them, with no
            // check for duplicates.
            foreach (Elrevia.Eco.UmlCodeAttributes.UmlMetaAttributeAttribute metaAttribute in System.Attribute.GetCustomAttributes(type,typeof(Elrevia.Eco.UmlCodeAttributes.UmlMetaAttributeAttribute)))
            {
                if (metaAttribute.Name == "constraint") moldClass.Constraints.Add(metaAttribute.Value as string);
            }
        }

        internal Elrevia.Eco.Internal.BoldMeta.TMoldAssociation GetEnsuredAssociation(System.Type type, Elrevia.Eco.Internal.BoldMeta.TMoldModel model)
        {
            // Lookup is by simple Name, so two types with the same name in different namespaces
            // resolve to one association.
            Elrevia.Eco.Internal.BoldMeta.TMoldAssociation association = model.Associations.get_ItemsByName(type.Name);
            if (association == null)
            {
                association = new Elrevia.Eco.Internal.BoldMeta.TMoldAssociation(model,type.Name);
                Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute element = System.Attribute.GetCustomAttribute(type,typeof(Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute)) as Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute;
                // For an association class the link class is resolved through GetEnsuredClass,
                // which can call ConvertClass on this same type and come back into this method.
                if (element != null && element.MetaType == "AssociationClass") association.LinkClass = this.GetEnsuredClass(type,model);
                this.ConvertElement(type,association);
            }
            return association;
        }

        internal void ConvertAssociationEnd(System.Type type, Elrevia.Eco.Internal.BoldMeta.TMoldModel model)
        {
            Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute element = System.Attribute.GetCustomAttribute(type,typeof(Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute)) as Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute;
            // Only nested types marked "AssociationEnd" produce a role; others are ignored.
            if (element != null && element.MetaType == "AssociationEnd")
            {
                // The role is created with no owning class and a multiplicity of "*".
                Elrevia.Eco.Internal.BoldMeta.TMoldRole role = new Elrevia.Eco.Internal.BoldMeta.TMoldRole(null,type.Name);
                role.Multiplicity = "*";
                this.a(type,role,model);
                this.ConvertElement(type,role);
                // Visibility, navigability and loopback index are assigned after the calls above,
                // so these values are final whatever those calls set.
                role.Visibility = Elrevia.Eco.Internal.BoldUMLTypes.TVisibilityKind.vkPrivate;
                role.Navigable = false;
                role.LoopbackIndex = -1;
            }
        }

        public Elrevia.Eco.Internal.BoldMeta.TMoldClass GetEnsuredClass(System.Type c, Elrevia.Eco.Internal.BoldMeta.TMoldModel Model)
        {
            Elrevia.Eco.Internal.BoldMeta.TMoldClass moldClass = Model.Classes.get_ItemsByName(c.Name);
            // Returns null for a type that is neither in the model nor carries UmlElement, such as
            // System.Object as a base type; callers treat null as not a model class.
            if (moldClass == null && System.Attribute.GetCustomAttribute(c,typeof(Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute)) != null) moldClass = this.ConvertClass(c,Model);
            return moldClass;
        }

        public void ConvertElement(System.Reflection.MemberInfo e, Elrevia.Eco.Internal.BoldMeta.TMoldElement Element)
        {
            // Every tagged value on the member is copied by tag, with its value unchanged.
            foreach (Elrevia.Eco.UmlCodeAttributes.UmlTaggedValueAttribute taggedValue in System.Attribute.GetCustomAttributes(e,typeof(Elrevia.Eco.UmlCodeAttributes.UmlTaggedValueAttribute)))
            {
                Element.set_TVByName(taggedValue.Tag,taggedValue.Value);
            }
        }

        public Elrevia.Eco.Internal.BoldMeta.TMoldClass ConvertClass(System.Type c, Elrevia.Eco.Internal.BoldMeta.TMoldModel Model)
        {
            Elrevia.Eco.Internal.BoldMeta.TMoldClass moldClass = new Elrevia.Eco.Internal.BoldMeta.TMoldClass(Model,c.Name);
            Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute element = System.Attribute.GetCustomAttribute(c,typeof(Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute)) as Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute;
            // An association class gets its association before anything else is converted.
            if (element != null && element.MetaType == "AssociationClass") moldClass.Association = this.GetEnsuredAssociation(c,Model);
            this.ConvertElement(c,moldClass);
            this.ApplyConstraints(c,moldClass);
            moldClass.IsAbstract = c.IsAbstract;
            // The superclass is resolved recursively; a base type without UmlElement leaves
            // SuperClass null.
            moldClass.SuperClass = this.GetEnsuredClass(c.BaseType,Model);
            moldClass.ObjectType = c;
            // DeclaredOnly keeps inherited properties on their declaring class's TMoldClass, and
            // NonPublic brings in private and protected model members; only properties carrying
            // UmlElement are converted.
            System.Reflection.PropertyInfo[] properties = c.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            foreach (System.Reflection.PropertyInfo property in properties)
            {
                if (System.Attribute.GetCustomAttribute(property,typeof(Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute)) != null) this.ConvertProperty(property,moldClass);
            }
            return moldClass;
        }

        public Elrevia.Eco.Internal.BoldMeta.TMoldMember ConvertProperty(System.Reflection.PropertyInfo p, Elrevia.Eco.Internal.BoldMeta.TMoldClass aClass)
        {
            Elrevia.Eco.Internal.BoldMeta.TMoldMember member;
            bool isAssociationEnd = false;
            // A property becomes a role when its type is a model class, or when a UmlCollection's
            // ElementType is one, or when it is marked AssociationEnd (then ReferredClass stays
            // null). Otherwise it becomes an attribute. For example, a property typed as a marked
            // class Person refers to Person, a list whose UmlCollection names Order refers to
            // Order, and an int property becomes an attribute.
            Elrevia.Eco.Internal.BoldMeta.TMoldClass referredClass = this.GetEnsuredClass(p.PropertyType,aClass.Model);
            if (referredClass == null)
            {
                Elrevia.Eco.UmlCodeAttributes.UmlCollectionAttribute collection = System.Attribute.GetCustomAttribute(p,typeof(Elrevia.Eco.UmlCodeAttributes.UmlCollectionAttribute)) as Elrevia.Eco.UmlCodeAttributes.UmlCollectionAttribute;
                if (collection != null) referredClass = this.GetEnsuredClass(collection.ElementType,aClass.Model);
                if (referredClass == null)
                {
                    Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute element = System.Attribute.GetCustomAttribute(p,typeof(Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute)) as Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute;
                    isAssociationEnd = (element != null && element.MetaType == "AssociationEnd");
                }
            }

            if (referredClass != null || isAssociationEnd)
            {
                // The role starts without an owner and is attached to aClass on the next line.
                Elrevia.Eco.Internal.BoldMeta.TMoldRole role = new Elrevia.Eco.Internal.BoldMeta.TMoldRole(null,p.Name);
                role.MoldClass = aClass;
                role.ReferredClass = referredClass;
                this.ConvertMember(p,role);
                this.a(p,role,aClass.Model);
                member = role;
            }
            else
            {
                Elrevia.Eco.Internal.BoldMeta.TMoldAttribute attribute = new Elrevia.Eco.Internal.BoldMeta.TMoldAttribute(aClass,p.Name);
                attribute.BoxedType = p.PropertyType;
                this.ConvertMember(p,attribute);
                // BoldType is the full CLR name, e.g. System.Int32 for an int property.
                attribute.BoldType = p.PropertyType.FullName;
                this.ApplyInitialValue(p,attribute);
                member = attribute;
            }
            return member;
        }

        public void ConvertMember(System.Reflection.PropertyInfo p, Elrevia.Eco.Internal.BoldMeta.TMoldMember Member)
        {
            this.ConvertElement(p,Member);
            Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute element = System.Attribute.GetCustomAttribute(p,typeof(Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute)) as Elrevia.Eco.UmlCodeAttributes.UmlElementAttribute;
            // The loopback index is taken from the UmlElement attribute's Index.
            Member.LoopbackIndex = element.Index;
            // GetGetMethod(true) includes non-public getters. A public getter gives public
            // visibility and a private getter gives private; anything else (internal, protected,
            // protected internal) gives protected.
            if (p.GetGetMethod(true).IsPublic) Member.Visibility = Elrevia.Eco.Internal.BoldUMLTypes.TVisibilityKind.vkPublic;
            else if (p.GetGetMethod(true).IsPrivate) Member.Visibility = Elrevia.Eco.Internal.BoldUMLTypes.TVisibilityKind.vkPrivate;
            else Member.Visibility = Elrevia.Eco.Internal.BoldUMLTypes.TVisibilityKind.vkProtected;
        }

        public void ReadPackage(System.Type Package, Elrevia.Eco.Internal.BoldMeta.TMoldModel Model)
        {
            foreach (Elrevia.Eco.UmlCodeAttributes.UmlMetaAttributeAttribute metaAttribute in System.Attribute.GetCustomAttributes(Package,typeof(Elrevia.Eco.UmlCodeAttributes.UmlMetaAttributeAttribute)))
            {
                // A listed type without UmlElement and not already in the model is skipped,
                // because GetEnsuredClass returns null.
                if (metaAttribute.Name == "ownedElement") this.GetEnsuredClass(metaAttribute.Value as System.Type,Model);
            }

            foreach (Elrevia.Eco.UmlCodeAttributes.UmlTaggedValueAttribute taggedValue in System.Attribute.GetCustomAttributes(Package,typeof(Elrevia.Eco.UmlCodeAttributes.UmlTaggedValueAttribute)))
            {
                // Region definition tagged values are concatenated in order with no separator:
                // with an existing "X", values "A" then "B" give "XAB".
                if (taggedValue.Tag == Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_REGIONDEFINITIONS) Model[Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_REGIONDEFINITIONS] = Model[Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_REGIONDEFINITIONS] + taggedValue.Value;
            }

            // GetNestedTypes() without flags returns only public nested types.
            foreach (System.Type nestedType in Package.GetNestedTypes())
            {
                this.ConvertAssociationEnd(nestedType,Model);
            }
            // Set only after all classes and association ends have been read.
            Model.LoopBackIndexesValid = true;
        }

        public ReflectionReader()
        {
        }

        private static Elrevia.Eco.Internal.BoldUMLTypes.TAggregationKind ConvertAggregationKind(Elrevia.Eco.UmlRt.AggregationKind kind)
        {
            Elrevia.Eco.Internal.BoldUMLTypes.TAggregationKind result = Elrevia.Eco.Internal.BoldUMLTypes.TAggregationKind.akNone;
            // Any kind not listed keeps the akNone default.
            switch (kind)
            {
                case Elrevia.Eco.UmlRt.AggregationKind.None : result = Elrevia.Eco.Internal.BoldUMLTypes.TAggregationKind.akNone; break;
                case Elrevia.Eco.UmlRt.AggregationKind.Aggregate : result = Elrevia.Eco.Internal.BoldUMLTypes.TAggregationKind.akAggregate; break;
                case Elrevia.Eco.UmlRt.AggregationKind.Composite : result = Elrevia.Eco.Internal.BoldUMLTypes.TAggregationKind.akComposite; break;
            }
            return result;
        }

        private static Elrevia.Eco.Internal.BoldUMLTypes.TChangeableKind ConvertChangeableKind(Elrevia.Eco.UmlRt.ChangeableKind kind)
        {
            // Every kind other than Frozen maps to changeable.
            if (kind == Elrevia.Eco.UmlRt.ChangeableKind.Frozen)
                return Elrevia.Eco.Internal.BoldUMLTypes.TChangeableKind.ckFrozen;
            else
                return Elrevia.Eco.Internal.BoldUMLTypes.TChangeableKind.ckChangeable;
        }

        private static string StripQualifier(string name)
        {
            int index = name.LastIndexOf('.');
            // Returns the text after the last dot: "A.B.C" gives "C", and a name without a dot is
            // returned as is.
            if (index == -1) return name; else return name.Substring(index + 1);
        }
    }
}
