using System;
using System.Reflection;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.UmlCodeAttributes;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.ReflectionReader
{
    public partial class ReflectionReader
    {
        /// <summary>
        /// Reads the meta attributes of an association end: "association" names its association (a type, or the
        /// path of one, whose last part is the name) and its Index the end (0 or 1); "multiplicity",
        /// "aggregation", "changeability" and "ordering" set those of the role.
        /// </summary>
        internal void a(MemberInfo e, TMoldRole role, TMoldModel model)
        {
            foreach (UmlMetaAttributeAttribute metaAttribute in Attribute.GetCustomAttributes(e, typeof(UmlMetaAttributeAttribute)))
            {
                switch (metaAttribute.Name)
                {
                    case "association":
                        TMoldAssociation association;
                        if (metaAttribute.Value is Type type)
                            association = GetEnsuredAssociation(type, model);
                        else
                        {
                            string name = StripQualifier(metaAttribute.Value as string);
                            association = model.Associations.get_ItemsByName(name) ?? new TMoldAssociation(model, name);
                        }
                        role.SetAssociation(association, metaAttribute.Index);
                        break;
                    case "multiplicity": role.Multiplicity = metaAttribute.Value as string; break;
                    case "aggregation": role.Aggregation = ConvertAggregationKind((AggregationKind)metaAttribute.Value); break;
                    case "changeability": role.Changeability = ConvertChangeableKind((ChangeableKind)metaAttribute.Value); break;
                    case "ordering": role.Ordered = (OrderingKind)metaAttribute.Value == OrderingKind.Ordered; break;
                }
            }
        }
    }
}
