/*
 * Wraps one SCI class element as a model class, keeps its attribute, association-end and operation
 * lists in step with the source, and rewrites a region of generated members in that source. The
 * constructor reads tagged values, stereotype and constraints from the CodeDom custom attributes
 * and looks up the list interface; RebuildMemberLists and Update re-derive the member lists from
 * the SCI members and the CodeDom type. MaintainAutoCode strips earlier generated members, numbers
 * the storage slots with AssignMemberIndexes, inserts fresh members where the old ones stood,
 * rewrites the UmlElement Index arguments and writes the DOM back. While the model is in a
 * transaction, Update and MaintainAutoCode only queue this class with the model. RemoveAutoCode
 * and MaintainAutoCode communicate through fValidAutoCode, and the order of the three member lists
 * decides every generated slot number.
 */
using Elrevia.SCI;
using Elrevia.Vcl.Classes;
using System;
using System.Collections;
using System.CodeDom;
using System.Text;
namespace Elrevia.Together.EcoSourceModel
{
    /// <summary>
    /// Represents a CLASS element.
    /// Instances are to be found in the <see cref="EcoElement.Children"> </see> collection 
    /// in the MODEL, PACKAGE and USECASE types.
    /// </summary>
    public class EcoClass : EcoElement
    {
        /// <summary>
        /// Constraints as one comma-separated string. The constructor builds it from the
        /// "constraint" meta attributes, and the Constraints setter writes it back to the source.
        /// </summary>
        private string fvConstraints;
        /// <summary>
        /// Set true by RemoveAutoCode when it strips an auto-maintained constructor.
        /// MaintainAutoCode clears it first and then reads it to decide whether to append a fresh
        /// service-provider constructor.
        /// </summary>
        private bool fValidAutoCode;
        /// <summary>
        /// Association ends in source order. RebuildMemberLists replaces the list and
        /// AddAssociationEnd appends to it. The position of each navigable end decides its storage
        /// slot in AssignMemberIndexes.
        /// </summary>
        private ArrayList fvAssociationEnds;
        /// <summary>
        /// Generalization to the superclass. It is filled lazily by the Generalization getter and
        /// replaced by SetGeneralization or the SuperClass setter.
        /// </summary>
        internal EcoGeneralization fvGeneralization;
        /// <summary>
        /// Attributes in source order; attribute i gets storage slot i in AssignMemberIndexes.
        /// </summary>
        private ArrayList fvAttributes;
        private ArrayList fvOperations;
        /// <summary>
        /// Association this class is tied to. NameChanged renames it and Delete clears its
        /// LinkClass. When it is set, AssignMemberIndexes reserves two extra slots and
        /// MaintainAutoCode generates properties for both of its ends.
        /// </summary>
        private EcoAssociation fvAssociation;
        /// <summary>
        /// Owning package. SetPackage changes it, and Model and Owner resolve through it.
        /// </summary>
        private EcoPackage fvPackage;
        /// <summary>
        /// SCI class in the same namespace whose name equals ListName. Null means none was found,
        /// and EnsureListInterface then generates the list interface.
        /// </summary>
        private SciClass fvListClass = null;
        /// <summary>
        /// Once true, the Generalization getter stops scanning the SCI inheritances, even if it
        /// found nothing.
        /// </summary>
        private bool fvPossiblyHasGeneralization = false;
        /// <summary>
        /// Subclasses of this class. NameChanged regenerates them, and Delete removes their
        /// generalizations before this class goes.
        /// </summary>
        internal ArrayList fvSubClasses = new ArrayList();
        /// <summary>
        /// Creates a new instance with an underlying CLASS element and
        /// with an associated package 
        /// </summary>
        /// <param name="el"></param>
        /// <param name="package"></param>
        public EcoClass(SciElement el, EcoPackage package)
            : base(el)
        {
            // The lists start empty; RebuildMemberLists fills them from the source.
            fvAttributes = new ArrayList();
            fvOperations = new ArrayList();
            fvAssociationEnds = new ArrayList();
            fvPackage = package;
            // The CodeDom declaration of this class is the source of its tagged values, stereotype
            // and constraints; these are all held as custom attributes.
            CodeTypeDeclaration cls = DomHelper.GetCodeDomType(this);
            SciHelper.GetTaggedValues(cls.CustomAttributes, this.TaggedValues);
            // With no "stereotype" meta attribute the stereotype becomes the empty default passed
            // as the last argument.
            InternalSetStereotype(SciHelper.GetMetaAttribute("stereotype", cls.CustomAttributes, ""));
            TStringList list = new TStringList();
            // Collects each UmlMetaAttribute named "constraint". The constraint text is argument
            // 1, matching the layout the Constraints setter writes, and an argument that is not a
            // primitive expression is skipped.
            foreach (CodeAttributeDeclaration decl in cls.CustomAttributes)
            {
                if ((SciHelper.IsUmlMetaAttribute(decl)) && (SciHelper.GetAttributeName(decl) == "constraint"))
                {
                    if (decl.Arguments[1].Value is CodePrimitiveExpression)
                    {
                        list.Add(((CodePrimitiveExpression)decl.Arguments[1].Value).Value.ToString());
                    }
                }
            }
            // Joins the collected texts into the single comma text kept in fvConstraints. With no
            // constraints it is the TStringList's comma text for an empty list.
            fvConstraints = list.CommaText;
            // We head forward to find our list class, if available
            foreach (SciClass cl in GetSciClass().ContainingNamespace.Classes)
            {
                if (cl.Name == this.ListName)
                {
                    fvListClass = cl;
                    break;
                }
            }
        }

        public string Constraints
        {
            get
            {
                // A missing value reads as an empty string, so callers never see null.
                if (fvConstraints == null)
                    return "";
                else
                    return fvConstraints;
            }
            set
            {
                // The new text is stored first and then mirrored into the source as one meta
                // attribute per comma item.
                fvConstraints = value;
                DomHelper dh = new DomHelper(GetSciElement(), this.Model.Project);
                CodeTypeDeclaration cls = dh.GetType();
                CodeAttributeDeclarationCollection customAttribs = cls.CustomAttributes;

                // Walks backwards so that removing an attribute does not shift the ones not yet
                // visited. Every existing constraint attribute is dropped before the new set is
                // added.
                for (int i = customAttribs.Count - 1; i >= 0; i--)
                {
                    CodeAttributeDeclaration decl = customAttribs[i];
                    if ((SciHelper.IsUmlMetaAttribute(decl)) && (SciHelper.GetAttributeName(decl) == "constraint"))
                    {
                        customAttribs.Remove(decl);
                    }
                }
                // The comma text is split again. Setting "a,b" gives two attributes,
                // UmlMetaAttribute("constraint","a") and UmlMetaAttribute("constraint","b"), each
                // with its text trimmed.
                TStringList list = new TStringList();
                list.CommaText = fvConstraints;
                for (int i = 0; i < list.Count; i++)
                {
                    CodeAttributeDeclaration decl = new CodeAttributeDeclaration("UmlMetaAttribute");
                    customAttribs.Add(decl);
                    // Argument 0 is the name "constraint" and argument 1 the text; the constructor
                    // reads them back from index 1.
                    decl.Arguments.Add(new CodeAttributeArgument(new CodePrimitiveExpression("constraint")));
                    decl.Arguments.Add(new CodeAttributeArgument(new CodePrimitiveExpression(list[i].Trim())));
                }
                // Writes the changed declaration back to the source; before this call the edits
                // exist only in the CodeDom tree.
                dh.WriteDom();
            }
        }

        protected override string UmlElementType => "Class";

        /// <summary>
        /// The <see cref="EcoModel"/> containing this items main connection.
        /// </summary>
        public override EcoModel Model => this.Owner.Model;
        #region "Automatic code generation"

        /// <summary>
        /// Re-derives the three member lists. Each SCI member is matched to a UML-marked CodeDom
        /// member, and the wrapper cached in the SCI member's UserData["ECO"] is reused if present.
        /// A new wrapper is created otherwise and also appended to added when added is not null,
        /// which lets Update tell new items from existing ones.
        /// </summary>
        internal void RebuildMemberLists(IList added)
        {
            DomHelper dh = new DomHelper(GetSciClass(), Model.Project);
            // Name-to-CodeDom-member index of UML-marked members. The first member with a given
            // name wins, so of several UML constructors, which all share the CodeDom name ".ctor",
            // only the first is considered.
            Hashtable membersByName = new Hashtable();
            // Fresh lists drop members that left the source. Update compares the old counts with
            // the new ones to notice removals.
            fvAttributes = new ArrayList();
            fvOperations = new ArrayList();
            fvAssociationEnds = new ArrayList();
            foreach (CodeTypeMember m in dh.GetType().Members)
            {
                if (!membersByName.ContainsKey(m.Name))
                {
                    if (SciHelper.IsUmlElement(m))
                    {
                        membersByName.Add(m.Name, m);
                    }
                }
            }
            foreach (SciObject obj in GetSciClass().Members)
            {
                if (obj is SciMember)
                {
                    SciMember member = (SciMember) obj;
                    CodeTypeMember typeMember = null;
                    // A member of OperationKind is matched only against the UML constructor, by
                    // parameter list; every other member kind is matched by its name alone.
                    if (member.Kind == SciElementKind.OperationKind)
                    {
                        SciMethod method = (SciMethod) member;
                        CodeConstructor constr =(CodeConstructor) membersByName[".ctor"];
                        if (constr !=null)
                        {
                            // Walks the SCI parameters and the constructor parameters together,
                            // comparing their unqualified type names position by position. It
                            // stops at the first missing or differing one.
                            bool matches = true;
                            IEnumerator ctorParams = constr.Parameters.GetEnumerator();
                            foreach (SciParameter param in ((SciFunction)method).ParameterList.Parameters)
                            {
                                if (matches)
                                {
                                    matches = ctorParams.MoveNext();
                                }
                                if (matches)
                                {
                                    CodeParameterDeclarationExpression ctorParam = (CodeParameterDeclarationExpression)ctorParams.Current;
                                    matches = UnqualifiedName(ctorParam.Type.BaseType) == UnqualifiedName(((SciObject)((SciVariable)param).Type).GetText());
                                }
                                if (!matches)
                                {
                                    break;
                                }
                            }
                            // All SCI parameters matched, so the constructor must have no
                            // parameter left over. SCI (a, b) against constructor (a, b, c) fails
                            // here because MoveNext still returns true, while zero against zero
                            // matches.
                            if (matches)
                            {
                                matches = ctorParams.MoveNext() == false;
                            }
                            if (matches)
                            {
                                typeMember = constr;
                            }
                        }
                    }
                    else
                    {
                        typeMember = (CodeTypeMember) membersByName[member.Name];
                    }
                    if (typeMember != null)
                    {
                        // Generated members are rebuilt by MaintainAutoCode and are not model
                        // elements, so they never enter the lists.
                        if (SciHelper.IsUmlElementAutoGenerated(typeMember))
                        {
                            continue;
                        }
                        // The tests run in this order: a UML property becomes an attribute, then
                        // an association end, then a method becomes an operation. A member that is
                        // none of these is ignored.
                        if (SciHelper.IsUmlElementProperty(typeMember))
                        {
                            // Reusing the cached wrapper keeps the object's identity across
                            // rebuilds; only wrappers created here count as added.
                            EcoAttribute attrib = member.UserData["ECO"] as EcoAttribute;
                            if (attrib == null)
                            {
                                attrib = new EcoAttribute(member, (CodeMemberProperty) typeMember, this);
                                if (added != null)
                                {
                                    added.Add(attrib);
                                }
                            }
                            fvAttributes.Add(attrib);
                            continue;
                        }
                        if (SciHelper.IsAssociationEnd(typeMember))
                        {
                            EcoAssociationEnd assocEnd = member.UserData["ECO"] as EcoAssociationEnd;
                            if (assocEnd == null)
                            {
                                // A new end finds its association through the model by the
                                // association name stored on the member, and takes its
                                // multiplicity from the member too.
                                String name = SciHelper.GetUmlAssociationName(typeMember);
                                int aggr = SciHelper.GetMultiplicity(typeMember);
                                EcoAssociation asc = Model.GetAssociationWithRole(name);
                                assocEnd = new EcoAssociationEnd(member, typeMember, asc, this, aggr);
                                if (asc != null)
                                {
                                    // When the association exists, every end of the class named by
                                    // the property type is pointed at it through
                                    // SetEndsAssociation.
                                    String otherClassName = ((CodeMemberProperty)typeMember).Type.BaseType;
                                    EcoClass otherClass = Model.FindClassByName(otherClassName, this.Owner);
                                    if (otherClass != null)
                                    {
                                        otherClass.SetEndsAssociation(asc);
                                    }
                                }
                                if (added != null)
                                {
                                    added.Add(assocEnd);
                                }
                            }
                            fvAssociationEnds.Add(assocEnd);
                            continue;
                        }
                        if (typeMember is CodeMemberMethod)
                        {
                            EcoOperation op = member.UserData["ECO"] as EcoOperation;
                            if (op == null)
                            {
                                op = new EcoOperation(member, (CodeMemberMethod) typeMember, this);
                                if (added != null)
                                {
                                    added.Add(op);
                                }
                            }
                            fvOperations.Add(op);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the same association on every association end of this class, not only the end that
        /// belongs to it.
        /// </summary>
        private void SetEndsAssociation(EcoAssociation association)
        {
            foreach (EcoAssociationEnd ae in fvAssociationEnds)
            {
                ae.SetAssociation(association);
            }
        }

        /// <summary>
        /// Returns true when this class or its member lists changed, adding this class to changes
        /// in that case. Child updates may append their own entries to changes.
        /// </summary>
        public override bool Update(IList changes)
        {
            // Inside a transaction the update is only queued with the model and reports no change
            // yet.
            if (Model.InTransaction)
            {
                Model.AddToUpdateModel(this);
                return false;
            }
            if (Deleted)
            {
                return false;
            }
            // Counts are taken before RebuildMemberLists(added) rebuilds the lists, so that removals, which never
            // show up in added, are still detected.
            int attributeCount = fvAttributes.Count;
            int associationEndCount = fvAssociationEnds.Count;
            int operationCount = fvOperations.Count;
            // The base update runs before the member lists are rebuilt, so its result covers the
            // element's own properties.
            bool changed = base.Update(changes);
            ArrayList added = new ArrayList();
            this.RebuildMemberLists(added);
            if (changed == false)
            {
                // Any new wrapper or any count difference counts as a change. With 3 attributes
                // before, one removed and one added, the count stays 3 but added holds 1, so the
                // class is still reported.
                if (added.Count > 0 || attributeCount != fvAttributes.Count || associationEndCount != fvAssociationEnds.Count || operationCount != fvOperations.Count)
                {
                    changes.Add(this);
                    changed = true;
                }
            }
            // Items just created by RebuildMemberLists(added) are already current, so only the existing ones are
            // asked to update.
            foreach (EcoAttribute attribute in fvAttributes)
            {
                if (added.IndexOf(attribute) < 0)
                {
                    attribute.Update(changes);
                }
            }
            foreach (EcoAssociationEnd associationEnd in fvAssociationEnds)
            {
                if (added.IndexOf(associationEnd) < 0)
                {
                    associationEnd.Update(changes);
                }
            }
            foreach (EcoOperation operation in fvOperations)
            {
                if (added.IndexOf(operation) < 0)
                {
                    operation.Update(changes);
                }
            }
            return changed;
        }

        /// <summary>
        /// Appends without regenerating code; the position still counts when storage slots are next
        /// assigned.
        /// </summary>
        internal void AddAssociationEnd(EcoAssociationEnd associationEnd)
        {
            fvAssociationEnds.Add(associationEnd);
        }

        internal void SuperClassRenamed(String oldName)
        {
        }

        /// <summary>
        /// Propagates a rename of this class to all generated code that spells its name. The
        /// MaintainAutoCode calls run inside a model transaction, so they are queued and done once
        /// at EndTransaction.
        /// </summary>
        internal override void NameChanged(string oldname)
        {
            Model.StartTransaction();
            try
            {
                // The association tied to this class takes on the class's new name.
                if (this.fvAssociation != null)
                {
                    this.fvAssociation.RenameInternal(this.Name);
                }
                MaintainAutoCode();
                // The package drops the connection registered under the old name.
                this.fvPackage.RemoveConnection(this, oldname);
                // Classes at the far ends hold generated members typed by this class, so they are
                // regenerated and the opposite ends refresh their properties; link classes of
                // these associations are regenerated as well.
                foreach (EcoAssociationEnd eco_ae in this.fvAssociationEnds)
                {
                    eco_ae.OtherEndClass.MaintainAutoCode();
                    eco_ae.OtherAssociationEnd.SetOtherProperties();
                    EcoAssociation eco_a = eco_ae.Association;
                    if (eco_a.LinkClass != null)
                    {
                        eco_a.LinkClass.MaintainAutoCode();
                    }
                }
                // Subclasses derive from this class by name and base their FirstMember constant on
                // its MemberCount constant, so each one is regenerated.
                foreach (EcoClass ecoClass in SubClasses)
                {
                    ecoClass.SuperClassRenamed(oldname);
                    ecoClass.MaintainAutoCode();
                }
                if (fvAssociation != null)
                {
                    fvAssociation.ClientEnd.Class.MaintainAutoCode();
                    fvAssociation.SupplierEnd.Class.MaintainAutoCode();
                }
            }
            finally
            {
                // Ends the transaction even when a step throws, so the queued regeneration is not
                // left pending.
                Model.EndTransaction();
            }
        }

        /// <summary>
        /// Removes every generated member, every const field and every auto-maintained constructor
        /// from decl. It returns the index at which regenerated members should go, which is where
        /// the first such member was found. Two marker properties inserted at that spot keep the
        /// index valid while later members are removed.
        /// </summary>
        private int RemoveAutoCode(CodeTypeDeclaration decl)
        {

            CodeMemberProperty startMarker = new CodeMemberProperty();
            startMarker.Name = "___start_marker___";
            CodeMemberProperty endMarker = new CodeMemberProperty();
            endMarker.Name = "___end_marker___";
            int insertAt = -1;
            for (int i = 0; i < decl.Members.Count; i++)
            {
                // Inserting the start marker and then the end marker at i leaves [end, start,
                // first generated member] at i, i+1 and i+2. Members [A, g1, B, g2] become [A,
                // end, start, g1, B, g2] with insertAt 2, then [A, end, start, B] after removal;
                // new members go between the markers and RemoveMarkers leaves [A, new..., B].
                if (SciHelper.IsUmlElementAutoGenerated(decl.Members[i]) || decl.Members[i] is CodeConstructor && SciHelper.IsUmlElementAutoMaintained(decl.Members[i]) || (decl.Members[i].Attributes & MemberAttributes.Const) > 0 && decl.Members[i] is CodeMemberField)
                {
                    if (insertAt == -1)
                    {
                        decl.Members.Insert(i, startMarker);
                        decl.Members.Insert(i, endMarker);
                        insertAt = i + 1;
                        break;
                    }
                }
            }
            // With nothing generated yet, regenerated members go to the top of the type.
            if (insertAt == -1)
            {
                insertAt = 0;
            }
            for (int i = decl.Members.Count - 1; i >= 0; i--)
            {
                CodeTypeMember member = decl.Members[i];
                // Every const field is removed, not only marked ones, because InsertConst marks
                // consts as generated only in csharp projects.
                if (SciHelper.IsUmlElementAutoGenerated(member) || (decl.Members[i].Attributes & MemberAttributes.Const) > 0 && decl.Members[i] is CodeMemberField)
                {
                    decl.Members.RemoveAt(i);
                    continue;
                }
                // An auto-maintained constructor is removed too, and fValidAutoCode tells
                // MaintainAutoCode to append a fresh one at the end.
                if (decl.Members[i] is CodeConstructor && SciHelper.IsUmlElementAutoMaintained(decl.Members[i]))
                {
                    fValidAutoCode = true;
                    decl.Members.RemoveAt(i);
                }
            }
            return insertAt;
        }

        /// <summary>
        /// Deletes the two marker properties by name once generation is done, walking backwards so
        /// the removals do not shift unvisited indexes.
        /// </summary>
        private void RemoveMarkers(CodeTypeDeclaration decl)
        {
            for (int i = decl.Members.Count - 1; i >= 0; i--)
            {
                if (decl.Members[i].Name == "___start_marker___" || decl.Members[i].Name == "___end_marker___")
                {
                    decl.Members.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Creates a method, or a constructor when isConstructor is true; a constructor ignores
        /// name. An index of -1 appends to decl and any other value inserts at that index.
        /// </summary>
        private CodeMemberMethod AddMethod(CodeTypeDeclaration decl, int index, String name, MemberAttributes attributes, bool autoGenerated, bool isConstructor)
        {

            CodeMemberMethod method;
            if (isConstructor == false)
            {
                method = new CodeMemberMethod();
                method.Name = name;
            }
            else
            {
                method = new CodeConstructor();
            }
            if (autoGenerated)
            {
                MarkAutoGenerated(method);
            }
            method.Attributes = attributes;
            if (index == -1)
            {
                decl.Members.Add(method);
            }
            else
            {
                decl.Members.Insert(index, method);
            }
            return method;
        }

        private CodeMemberMethod AddMethod(CodeTypeDeclaration decl, int index, String name, MemberAttributes attributes, bool autoGenerated)
        {
            return AddMethod(decl, index, name, attributes, autoGenerated, false);
        }

        /// <summary>
        /// Same as the plain overload but with a return type given by name, for types that exist
        /// only in the generated source.
        /// </summary>
        private CodeMemberMethod AddMethod(CodeTypeDeclaration decl, int index, String name, MemberAttributes attributes, String returnType, bool autoGenerated)
        {
            CodeMemberMethod method = AddMethod(decl, index, name, attributes, autoGenerated);
            method.ReturnType = new CodeTypeReference(returnType);
            return method;
        }

        private CodeMemberMethod AddMethod(CodeTypeDeclaration decl, int index, String name, MemberAttributes attributes, Type returnType, bool autoGenerated)
        {
            CodeMemberMethod method = AddMethod(decl, index, name, attributes, autoGenerated);
            method.ReturnType = new CodeTypeReference(returnType);
            return method;
        }

        /// <summary>
        /// Property counterpart of AddMethod with the same -1 convention for appending; its type is
        /// left for the typed overloads to set.
        /// </summary>
        private CodeMemberProperty AddProperty(CodeTypeDeclaration decl, int index, String name, MemberAttributes attributes, bool autoGenerated)
        {
            CodeMemberProperty property = new CodeMemberProperty();
            if (autoGenerated)
            {
                MarkAutoGenerated(property);
            }
            property.Name = name;
            property.Attributes = attributes;
            if (index == -1)
            {
                decl.Members.Add(property);
            }
            else
            {
                decl.Members.Insert(index, property);
            }
            return property;
        }

        private CodeMemberProperty AddProperty(CodeTypeDeclaration decl, int index, String name, MemberAttributes attributes, Type type, bool autoGenerated)
        {
            CodeMemberProperty property = this.AddProperty(decl, index, name, attributes, autoGenerated);
            property.Type = new CodeTypeReference(type);
            return property;
        }

        private CodeMemberProperty AddProperty(CodeTypeDeclaration decl, int index, String name, MemberAttributes attributes, String type, bool autoGenerated)
        {
            CodeMemberProperty property = this.AddProperty(decl, index, name, attributes, autoGenerated);
            property.Type = new CodeTypeReference(type);
            return property;
        }

        private CodeMemberField InsertField(CodeTypeDeclaration decl, int index, String name, MemberAttributes attributes)
        {
            CodeMemberField field = new CodeMemberField();
            MarkAutoGenerated(field);
            field.Name = name;
            field.Attributes = attributes;
            decl.Members.Insert(index, field);
            return field;
        }

        private CodeMemberField InsertField(CodeTypeDeclaration decl, int index, String name, MemberAttributes attributes, Type type)
        {
            CodeMemberField field = InsertField(decl, index, name, attributes);
            field.Type = new CodeTypeReference(type);
            return field;
        }

        private CodeMemberField InsertField(CodeTypeDeclaration decl, int index, String name, MemberAttributes attributes, String type)
        {
            CodeMemberField field = InsertField(decl, index, name, attributes);
            field.Type = new CodeTypeReference(type);
            return field;
        }

        private CodeMemberField InsertConst(CodeTypeDeclaration decl, int index, String name, MemberAttributes attributes, Type type, CodeExpression value)
        {
            attributes = attributes | MemberAttributes.Const;
            CodeMemberField field = new CodeMemberField();
            if (((SciElement)GetSciElement()).SciProject.Language == "csharp")
            {
                MarkAutoGenerated(field);
            }
            field.Name = name;
            field.Attributes = attributes;
            field.Type = new CodeTypeReference(type);
            decl.Members.Insert(index, field);
            field.InitExpression = value;
            return field;
        }

        /// <summary>
        /// Numbers the storage slots of this class's own members, relative to its FirstMember
        /// constant, and returns how many slots it uses. Two attributes, a navigable end with a
        /// link role, a non-navigable end and a set Association give slots 0 and 1, then 2 with 3
        /// reserved, then -1, then 4 and 5, and a result of 6.
        /// </summary>
        private int AssignMemberIndexes()
        {
            int index = 0;
            for (int i = 0; i < this.GetAttributeCount(); i++)
            {
                ((EcoStructuralFeature)GetAttribute(i)).m_StorageIndex = i;
            }
            // The running index starts at the last attribute slot, so with no attributes it is -1
            // and the first navigable end gets slot 0.
            index = GetAttributeCount() - 1;
            for (int i = 0; i < GetAssociationEndCount(); i++)
            {
                if (GetAssociationEnd(i).Navigable)
                {
                    index += 1;
                    ((EcoStructuralFeature)GetAssociationEnd(i)).m_StorageIndex = index;
                    if ((GetAssociationEnd(i)).HasLinkRole)
                    {
                        // A link role takes the slot right after its end; MaintainAutoCode reads
                        // the link object from storage index + 1.
                        index += 1;
                    }
                }
                else
                {
                    ((EcoStructuralFeature)GetAssociationEnd(i)).m_StorageIndex = -1;
                }
            }
            // The two slots after all ends belong to the association's two ends: memberCount-2 for
            // end 1 and memberCount-1 for end 0.
            if (Association != null)
            {
                index += 2;
            }
            return index + 1;
        }

        /// <summary>
        /// The EcoAutoGenerated attribute is what marks a member as generated; the member is also
        /// tagged KeepInRegion in its UserData.
        /// </summary>
        private void MarkAutoGenerated(CodeTypeMember member)
        {
            member.CustomAttributes.Add(new CodeAttributeDeclaration("EcoAutoGenerated"));
            member.UserData["KeepInRegion"] = true;
        }

        /// <summary>
        /// Auto-maintained members carry only this attribute, without KeepInRegion. RemoveAutoCode
        /// strips such members only when they are constructors.
        /// </summary>
        private void MarkAutoMaintained(CodeTypeMember member)
        {
            member.CustomAttributes.Add(new CodeAttributeDeclaration("EcoAutoMaintained"));
        }


        /// <summary>
        /// Builds the typed list interface, for example IPersonList for Person. It carries
        /// UmlCollection(typeof(Person)) and declares Clear, RemoveAt, Count, Add, Contains,
        /// IndexOf, Insert and Remove.
        /// </summary>
        private CodeTypeDeclaration CreateListInterface()
        {
            CodeTypeDeclaration coll = new CodeTypeDeclaration(this.ListName);
            coll.CustomAttributes.Add(new CodeAttributeDeclaration("UmlCollection", new CodeAttributeArgument(new CodeTypeOfExpression(this.Name))));
            this.MarkAutoGenerated(coll);
            coll.IsInterface = true;
            CodeParameterDeclarationExpression valueParam = new CodeParameterDeclarationExpression(this.Name, "value");
            CodeParameterDeclarationExpression indexParam = new CodeParameterDeclarationExpression(new CodeTypeReference(typeof(int)), "index");
            AddMethod(coll, -1, "Clear", 0, false);
            AddMethod(coll, -1, "RemoveAt", 0, false).Parameters.Add(indexParam);
            AddProperty(coll, -1, "Count", 0, typeof(int), false).HasGet = true;
            AddMethod(coll, -1, "Add", 0, typeof(int), false).Parameters.Add(valueParam);
            AddMethod(coll, -1, "Contains", 0, typeof(bool), false).Parameters.Add(valueParam);
            AddMethod(coll, -1, "IndexOf", 0, typeof(int), false).Parameters.Add(valueParam);
            CodeMemberMethod insertMethod = AddMethod(coll, -1, "Insert", 0, false);
            insertMethod.Parameters.Add(indexParam);
            insertMethod.Parameters.Add(valueParam);
            AddMethod(coll, -1, "Remove", 0, false).Parameters.Add(valueParam);
            // The indexer cannot be expressed in plain CodeDom here. csharp gets a snippet
            // declaring a get/set indexer, delphi gets an Item property with an int index
            // parameter, and any other language gets no indexer.
            switch (this.Model.SciProject.Language)
            {
                case "csharp":
                    CodeSnippetTypeMember indexer = new CodeSnippetTypeMember(this.Name + " this[int index] {get; set;}");
                    coll.Members.Add(indexer);
                    break;
                case "delphi":
                    CodeMemberProperty itemProperty = this.AddProperty(coll, -1, "Item", 0, this.Name, false);
                    itemProperty.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(typeof(int)), "index"));
                    itemProperty.HasGet = true;
                    itemProperty.HasSet = true;
                    break;
                default:
                    break;
            }
            return coll;
        }

        /// <summary>
        /// Makes sure the list interface exists under the current ListName. Nothing is done when
        /// the found list class already has that name.
        /// </summary>
        private void EnsureListInterface(CodeNamespace ns)
        {
            if (this.fvListClass == null)
            {
                ns.Types.Add(this.CreateListInterface());
            }
            else if (this.fvListClass.Name != this.ListName)
            {

                for (int i = ns.Types.Count - 1;i >= 0;i--)
                {
                    CodeTypeDeclaration type = ns.Types[i];
                    if (type.Name == this.fvListClass.Name)
                    {
                        ns.Types.Remove(type);
                    }
                }
                ns.Types.Add(this.CreateListInterface());
                this.fvListClass = null;
            }
        }

        /// <summary>
        /// Builds the nested list adapter class, for example PersonListAdapter. It implements
        /// IPersonList by forwarding to the inherited Adaptee list and casting results back to the
        /// element type.
        /// </summary>
        private CodeTypeDeclaration CreateListAdapter()
        {
            CodeTypeDeclaration adapter = new CodeTypeDeclaration(this.ListAdapterName);
            MarkAutoGenerated(adapter);
            // The root adapter derives from ObjectListAdapter. A subclass adapter derives from the
            // superclass's adapter, so lists of subclass objects keep the superclass's typed
            // members.
            if (this.IsRootClass)
            {
                adapter.BaseTypes.Add(new CodeTypeReference("ObjectListAdapter"));
            }
            else
            {
                adapter.BaseTypes.Add(new CodeTypeReference(this.SuperClass.QualifiedListAdapterName));
            }
            adapter.BaseTypes.Add(new CodeTypeReference(this.ListName));
            adapter.IsClass = true;
            adapter.Attributes = MemberAttributes.Public;
            CodeParameterDeclarationExpression valueParam = new CodeParameterDeclarationExpression(this.Name, "value");
            CodeParameterDeclarationExpression indexParam = new CodeParameterDeclarationExpression(new CodeTypeReference(typeof(int)), "index");
            CodePropertyReferenceExpression adaptee = new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Adaptee");
            CodeVariableReferenceExpression valueRef = new CodeVariableReferenceExpression("value");
            CodeExpression[] valueArgs = new CodeExpression[] { valueRef };
            CodeConstructor constructor = new CodeConstructor();
            constructor.Parameters.Add(new CodeParameterDeclarationExpression("IList", "source"));
            constructor.Attributes = MemberAttributes.Public;
            // The IList passed to the constructor goes straight to the base adapter's constructor.
            constructor.BaseConstructorArgs.Add(new CodeArgumentReferenceExpression("source"));
            adapter.Members.Add(constructor);
            MemberAttributes publicFinal = MemberAttributes.Public | MemberAttributes.Final;
            CodeMemberMethod method = AddMethod(adapter, -1, "Add", publicFinal, typeof(int), false);
            method.Parameters.Add(valueParam);
            method.Statements.Add(new CodeMethodReturnStatement(new CodeMethodInvokeExpression(adaptee, "Add", valueArgs)));
            method = this.AddMethod(adapter, -1, "Contains", publicFinal, typeof(bool), false);
            method.Parameters.Add(valueParam);
            method.Statements.Add(new CodeMethodReturnStatement(new CodeMethodInvokeExpression(adaptee, "Contains", valueArgs)));
            method = AddMethod(adapter, -1, "IndexOf", publicFinal, typeof(int), false);
            method.Parameters.Add(valueParam);
            method.Statements.Add(new CodeMethodReturnStatement(new CodeMethodInvokeExpression(adaptee, "IndexOf", valueArgs)));
            CodeMemberMethod insertMethod = AddMethod(adapter, -1, "Insert", publicFinal, false);
            insertMethod.Parameters.Add(indexParam);
            insertMethod.Parameters.Add(valueParam);
            insertMethod.Statements.Add(new CodeMethodInvokeExpression(adaptee, "Insert", new CodeVariableReferenceExpression("index"), valueRef));
            method = AddMethod(adapter, -1, "Remove", publicFinal, false);
            method.Parameters.Add(valueParam);
            method.Statements.Add(new CodeMethodInvokeExpression(adaptee, "Remove", valueArgs));
            // A subclass adapter's indexer hides the inherited, differently typed indexer, so "new
            // " is prefixed.
            string newModifier = "";
            if (!this.IsRootClass)
            {
                newModifier = "new ";
            }
            switch (this.Model.SciProject.Language)
            {
                case "csharp":
                    // For Person this produces a public indexer whose getter returns
                    // (Person)Adaptee[index] and whose setter stores value into Adaptee[index].
                    CodeSnippetTypeMember indexer = new CodeSnippetTypeMember(newModifier + "public " + this.Name + " this[int index] {get {return (" + this.Name + ")Adaptee[index];} set {Adaptee[index] = value;}}");
                    adapter.Members.Add( indexer);
                    break;
                case "delphi":
                    // delphi gets explicit get_Item and set_Item methods with the same cast and
                    // store.
                    method = AddMethod(adapter, -1, "get_Item", publicFinal, this.Name, false);
                    method.Parameters.Add(indexParam);
                    method.Statements.Add(new CodeMethodReturnStatement(new CodeSnippetExpression(this.Name + "(Adaptee[index])")));
                    CodeMemberMethod setItem = AddMethod(adapter, -1, "set_Item", publicFinal, false);
                    setItem.Parameters.Add(indexParam);
                    setItem.Parameters.Add(valueParam);
                    setItem.Statements.Add(new CodeSnippetStatement("Adaptee[index] := value;"));
                    break;
                default:
                    break;
            }
            return adapter;
        }

        private CodeTypeDeclaration CreateEnumerator()
        {
            CodeTypeDeclaration enumerator = new CodeTypeDeclaration(this.Name + "Enumerator");
            enumerator.IsClass = true;
            enumerator.Attributes = MemberAttributes.Public;
            enumerator.Members.Add(new CodeMemberField(this.QualifiedListAdapterName, "adapter"));
            CodeMemberField currentIndex = new CodeMemberField("System.Int32", "currentIndex");
            currentIndex.InitExpression = new CodePrimitiveExpression(-1);
            enumerator.Members.Add(currentIndex);
            CodeConstructor constructor = new CodeConstructor();
            constructor.Parameters.Add(new CodeParameterDeclarationExpression(this.QualifiedListAdapterName, "adapter"));
            constructor.Attributes = MemberAttributes.Public;
            constructor.Statements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "adapter"), new CodeArgumentReferenceExpression("adapter")));
            enumerator.Members.Add(constructor);
            CodeMemberProperty current = this.AddProperty(enumerator, -1, "Current", MemberAttributes.Public, this.Name, false);
            current.GetStatements.Add(new CodeMethodReturnStatement(new CodeIndexerExpression(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "adapter"), new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "currentIndex"))));
            CodeMemberMethod moveNext = this.AddMethod(enumerator, -1, "MoveNext", MemberAttributes.Public, "System.Boolean", false);
            moveNext.Statements.Add(new CodeVariableDeclarationStatement("System.Int32", "count", new CodePrimitiveExpression(-1)));
            moveNext.Statements.Add(new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "currentIndex"), CodeBinaryOperatorType.LessThan, new CodeVariableReferenceExpression("count")), new CodeStatement[] { new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "currentIndex"), new CodeBinaryOperatorExpression(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "currentIndex"), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1))), new CodeMethodReturnStatement(new CodeBinaryOperatorExpression(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "currentIndex"), CodeBinaryOperatorType.LessThan, new CodeVariableReferenceExpression("count"))) }, new CodeStatement[] { new CodeThrowExceptionStatement(new CodeObjectCreateExpression("InvalidOperationException")) }));
            return enumerator;
        }

        /// <summary>
        /// Adds a protected final Initialize(IEcoServiceProvider) that creates _content through the
        /// IInternalObjectContentFactory service, but only while _content is still null, so a
        /// second call leaves it as it is.
        /// </summary>
        private void AddInitialize(int index, CodeTypeDeclaration decl)
        {
            CodeMemberMethod method = this.AddMethod(decl, index, "Initialize", MemberAttributes.Family | MemberAttributes.Final, true);
            method.Parameters.Add(new CodeParameterDeclarationExpression("IEcoServiceProvider", "serviceProvider"));
            CodeBinaryOperatorExpression contentIsNull = new CodeBinaryOperatorExpression(new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "_content"), CodeBinaryOperatorType.IdentityEquality, new CodePrimitiveExpression(null));
            CodeVariableReferenceExpression serviceProvider = new CodeVariableReferenceExpression("serviceProvider");
            CodeMethodInvokeExpression getService = new CodeMethodInvokeExpression(serviceProvider, "GetEcoService", new CodeTypeOfExpression("IInternalObjectContentFactory"));
            CodeStatement declareFactory = new CodeVariableDeclarationStatement("IInternalObjectContentFactory", "factory", new CodeCastExpression(new CodeTypeReference("IInternalObjectContentFactory"), getService));
            CodePropertyReferenceExpression content = new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "_content");
            CodeVariableReferenceExpression factory = new CodeVariableReferenceExpression("factory");
            CodeAssignStatement assignContent = new CodeAssignStatement(content, new CodeMethodInvokeExpression(factory, "CreateContent", new CodeExpression[] { new CodeThisReferenceExpression() }));
            CodeConditionStatement condition = new CodeConditionStatement(contentIsNull, new CodeStatement[] { declareFactory, assignContent });
            method.Statements.Add(condition);
        }

        /// <summary>
        /// Adds Deinitialize, the counterpart of Initialize. When _content is set it reports it to
        /// the factory through CreateContentFailed and then clears it; the service-provider
        /// constructor calls it from its catch block.
        /// </summary>
        private void AddDeinitialize(int index, CodeTypeDeclaration decl)
        {
            CodeMemberMethod method = this.AddMethod(decl, index, "Deinitialize", MemberAttributes.Family | MemberAttributes.Final, true);
            method.Parameters.Add(new CodeParameterDeclarationExpression("IEcoServiceProvider", "serviceProvider"));
            CodeBinaryOperatorExpression contentNotNull = new CodeBinaryOperatorExpression(new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "_content"), CodeBinaryOperatorType.IdentityInequality, new CodePrimitiveExpression(null));
            CodeVariableReferenceExpression serviceProvider = new CodeVariableReferenceExpression("serviceProvider");
            CodeMethodInvokeExpression getService = new CodeMethodInvokeExpression(serviceProvider, "GetEcoService", new CodeTypeOfExpression("IInternalObjectContentFactory"));
            CodeStatement declareFactory = new CodeVariableDeclarationStatement("IInternalObjectContentFactory", "factory", new CodeCastExpression(new CodeTypeReference("IInternalObjectContentFactory"), getService));
            CodeVariableReferenceExpression factory = new CodeVariableReferenceExpression("factory");
            CodeStatement contentFailed = new CodeExpressionStatement(new CodeMethodInvokeExpression(factory, "CreateContentFailed", new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "_content"), new CodeThisReferenceExpression()));
            CodeAssignStatement clearContent = new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "_content"), new CodePrimitiveExpression(null));
            CodeConditionStatement condition = new CodeConditionStatement(contentNotNull, new CodeStatement[] { declareFactory, contentFailed, clearContent });
            method.Statements.Add(condition);
        }

        /// <summary>
        /// Builds "FirstMember + offset". For Person with offset 3 the qualified form is
        /// Person.PersonFirstMember + 3, used in attribute arguments; the unqualified form
        /// PersonFirstMember + 3 is used inside the class body.
        /// </summary>
        private CodeBinaryOperatorExpression MemberIndexExpression(int offset, bool qualified)
        {
            CodeExpression firstMember;
            if (qualified)
            {
                firstMember = new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(this.Name), this.FirstMemberConstName);
            }
            else
            {
                firstMember = new CodeTypeReferenceExpression(this.FirstMemberConstName);
            }
            return new CodeBinaryOperatorExpression(firstMember, CodeBinaryOperatorType.Add, new CodePrimitiveExpression(offset));
        }

        /// <summary>
        /// Builds this._content.get_MemberByIndex(FirstMember + offset), or set_MemberByIndex with
        /// (object)value as an extra argument when accessor is "set".
        /// </summary>
        private CodeMethodInvokeExpression MemberByIndexCall(String accessor, int offset)
        {
            CodePropertyReferenceExpression content = new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "_content");
            String methodName = accessor + "_MemberByIndex";
            CodeMethodInvokeExpression call = new CodeMethodInvokeExpression(content, methodName, this.MemberIndexExpression(offset, false));
            if (accessor == "set")
            {
                call.Parameters.Add(new CodeCastExpression(typeof(object), new CodePropertySetValueReferenceExpression()));
            }
            return call;
        }

        /// <summary>
        /// Rewrites the UmlElement attribute on the user property of the same name as feature, so
        /// its Index matches the slot just assigned. Only the first UmlElement attribute is
        /// replaced, and the new one goes first in the attribute list.
        /// </summary>
        private void UpdateUmlElementAttribute(Hashtable members, EcoStructuralFeature feature)
        {
            CodeMemberProperty property =(CodeMemberProperty)members[feature.Name];
            if (property != null)
            {
                // The loop breaks right after the removal so the collection is not enumerated
                // again once it has been modified.
                foreach (CodeAttributeDeclaration cad in property.CustomAttributes)
                {
                    if (cad.Name == "UmlElement")
                    {
                        property.CustomAttributes.Remove(cad);
                        break;
                    }
                }
                CodeAttributeDeclaration umlElement = new CodeAttributeDeclaration("UmlElement");
                // Ends get a leading "AssociationEnd" argument, giving for example
                // UmlElement("AssociationEnd", Index = Person.PersonFirstMember + 2).
                if (feature is EcoAssociationEnd)
                {
                    umlElement.Arguments.Add(new CodeAttributeArgument(new CodePrimitiveExpression("AssociationEnd")));
                }
                umlElement.Arguments.Add(new CodeAttributeArgument("Index", this.MemberIndexExpression(feature.m_StorageIndex, true)));
                property.CustomAttributes.Insert(0, umlElement);
            }
        }

        /// <summary>
        /// Refreshes the Index arguments of all attribute properties and navigable end properties.
        /// It must run after AssignMemberIndexes has set each m_StorageIndex.
        /// </summary>
        internal void UpdateMemberIndexes(CodeTypeDeclaration cls)
        {

            Hashtable members = new Hashtable();
            foreach (CodeTypeMember ctm in cls.Members)
            {
                // Only hand-written, named members are indexed, and the first member with a name
                // wins, so the UmlElement of a generated property of the same name is never
                // touched.
                if (!(SciHelper.IsUmlElementAutoGenerated(ctm)) && ctm.Name != "" && !members.ContainsKey(ctm.Name))
                {
                    members.Add(ctm.Name, ctm);
                }
            }
            for (int attrIndex = 0; attrIndex < this.GetAttributeCount(); attrIndex++)
            {
                this.UpdateUmlElementAttribute(members, this.GetAttribute(attrIndex));
            }
            for (int endIndex = 0; endIndex < this.GetAssociationEndCount(); endIndex++)
            {
                if (this.GetAssociationEnd(endIndex).Navigable)
                {
                    this.UpdateUmlElementAttribute(members, this.GetAssociationEnd(endIndex));
                }
            }
        }

        /// <summary>
        /// Regenerates this class's generated code and writes it to the source. A class the
        /// DomHelper cannot find a type declaration for is left alone.
        /// </summary>
        internal override void MaintainAutoCode()
        {
            // Inside a transaction the class is only queued with the model, so many changes lead
            // to a single regeneration.
            if (Model.InTransaction)
            {
                Model.AddToUpdate(this);
                return;
            }
            DomHelper dh = new DomHelper(GetSciClass(), Model.Project);
            CodeTypeDeclaration cls = dh.GetType();
            if (cls == null)
            {
                return;
            }
            // Base types are rebuilt from scratch: object and ILoopBack for a root class, the
            // superclass name otherwise.
            cls.BaseTypes.Clear();
            if (IsRootClass)
            {
                cls.BaseTypes.Add(new CodeTypeReference(typeof(object)));
                cls.BaseTypes.Add(new CodeTypeReference("ILoopBack"));
            }
            else
            {
                cls.BaseTypes.Add(new CodeTypeReference(SuperClass.Name));
            }
            // Cleared before RemoveAutoCode, which sets it only when it strips an auto-maintained
            // constructor.
            fValidAutoCode = false;
            int insertAt = this.RemoveAutoCode(cls);
            // Slots are assigned after stripping and before any member that uses them is
            // generated; the count becomes the MemberCount offset.
            int memberCount = this.AssignMemberIndexes();
            // Subclasses override the indexed accessors. A root class declares them Final when it
            // is sealed and with no extra modifier otherwise.
            MemberAttributes memberByIndexModifier = MemberAttributes.Override;
            if (this.IsRootClass == true)
            {
                if (this.GetSciElement().SciProperties[SciProperty.sp_IsFinalClass] == true)
                {
                    memberByIndexModifier = MemberAttributes.Final;
                }
                else
                {
                    memberByIndexModifier = 0;
                }
            }
            // True when the SCI class has no methods. A begin-region snippet is then appended, a
            // matching end-region snippet is added later, and insertion starts at position 1.
            bool noMethods = !(GetSciClass().Methods.GetEnumerator().MoveNext());
            if (noMethods)
            {
                switch (this.Model.SciProject.Language)
                {
                    case "csharp":
                        cls.Members.Add(new CodeSnippetTypeMember(EcoSourceModelResources.GetString("sBeginECORegion")));
                        break;
                    case "delphi":
                        cls.Members.Add(new CodeSnippetTypeMember(EcoSourceModelResources.GetString("sBeginECORegionDelphi")));
                        break;
                    default:
                        break;
                }
                insertAt = 1;
            }
            // The list interface lives in the namespace, while the adapter is nested in the class,
            // which is why QualifiedListAdapterName includes the class's qualified name.
            this.EnsureListInterface(dh.GetNamespace());
            cls.Members.Insert(insertAt, this.CreateListAdapter());
            insertAt++;
            // Only the root class holds the _content field and its AsIObject forwarder; subclasses
            // inherit both.
            if (this.IsRootClass)
            {
                CodeMemberMethod asIObject = this.AddMethod(cls, insertAt, "AsIObject", MemberAttributes.Public | MemberAttributes.Final, "IObject", true);
                asIObject.Statements.Add(new CodeMethodReturnStatement(new CodeMethodInvokeExpression(new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "_content"), "AsIObject")));
                insertAt++;
                this.InsertField(cls, insertAt, "_content", MemberAttributes.Family, "IContent");
                insertAt++;
            }
            // The IContent constructor assigns _content in a root class and passes content to the
            // base constructor in a subclass.
            CodeConstructor contentConstructor = new CodeConstructor();
            MarkAutoGenerated(contentConstructor);
            contentConstructor.Parameters.Add(new CodeParameterDeclarationExpression("IContent","content"));
            contentConstructor.Attributes = MemberAttributes.Public | MemberAttributes.Overloaded;
            if (this.IsRootClass)
            {
                contentConstructor.Statements.Add(new CodeAssignStatement(new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "_content"), new CodeVariableReferenceExpression("content")));
            }
            else
            {
                contentConstructor.BaseConstructorArgs.Add(new CodeArgumentReferenceExpression("content"));
            }
            cls.Members.Insert(insertAt, contentConstructor);
            insertAt++;
            // Slot numbering chains down the hierarchy. A root Person with 3 slots gets
            // PersonFirstMember 0 and PersonMemberCount 0 + 3; its subclass Employee gets
            // EmployeeFirstMember = Employee.PersonMemberCount, that is 3.
            if (this.IsRootClass)
            {
                this.InsertConst(cls, insertAt, this.FirstMemberConstName, MemberAttributes.FamilyOrAssembly | MemberAttributes.Const, typeof(int), new CodePrimitiveExpression(0));
            }
            else
            {
                this.InsertConst(cls, insertAt, this.FirstMemberConstName, MemberAttributes.FamilyOrAssembly | MemberAttributes.Const, typeof(int), new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(this.Name), this.SuperClass.MemberCountConstName));
            }
            insertAt++;
            this.InsertConst(cls, insertAt, this.MemberCountConstName, MemberAttributes.FamilyOrAssembly | MemberAttributes.Const, typeof(int), this.MemberIndexExpression(memberCount, true));
            insertAt++;
            // Each attribute gets a protected final property "_Name" that reads its slot through
            // _content and casts the result to the attribute's CLR type; a setter is added only
            // when the attribute is settable.
            for (int attrIndex = 0; attrIndex < GetAttributeCount(); attrIndex++)
            {
                EcoAttribute attribute = this.GetAttribute(attrIndex);
                CodeMemberProperty attributeProperty = new CodeMemberProperty();
                this.MarkAutoGenerated(attributeProperty);
                attributeProperty.Type = new CodeTypeReference(attribute.ClrType);
                attributeProperty.Attributes = MemberAttributes.Family | MemberAttributes.Final;
                attributeProperty.Name = '_' + attribute.Name;
                CodeMethodInvokeExpression getCall = this.MemberByIndexCall("get", ((EcoStructuralFeature)attribute).m_StorageIndex);
                attributeProperty.GetStatements.Add(new CodeMethodReturnStatement(new CodeCastExpression(new CodeTypeReference(attribute.ClrType), getCall)));
                if (attribute.IsSettable)
                {
                    attributeProperty.SetStatements.Add(this.MemberByIndexCall("set", ((EcoStructuralFeature)attribute).m_StorageIndex));
                }
                cls.Members.Insert(insertAt, attributeProperty);
                insertAt++;
            }
            // Non-navigable ends have slot -1 and get no backing property.
            for (int endIndex = 0; endIndex < GetAssociationEndCount(); endIndex++)
            {
                EcoAssociationEnd associationEnd = GetAssociationEnd(endIndex);
                if (associationEnd.Navigable)
                {
                    CodeMemberProperty endProperty = new CodeMemberProperty();
                    this.MarkAutoGenerated(endProperty);
                    endProperty.Attributes = MemberAttributes.Family | MemberAttributes.Final;
                    endProperty.Name = '_' + associationEnd.Name;
                    endProperty.Type = new CodeTypeReference(associationEnd.FQGetTypeName());
                    endProperty.GetStatements.Add(new CodeMethodReturnStatement(new CodeCastExpression(new CodeTypeReference(associationEnd.FQGetUseTypeName()), this.MemberByIndexCall("get", ((EcoStructuralFeature)associationEnd).m_StorageIndex))));
                    if (associationEnd.IsSettable)
                    {
                        endProperty.SetStatements.Add(this.MemberByIndexCall("set", ((EcoStructuralFeature)associationEnd).m_StorageIndex));
                    }
                    cls.Members.Insert(insertAt, endProperty);
                    insertAt++;
                    // Only when the end's association has a link class, the link object is read
                    // from the slot right after the end's own slot.
                    if (associationEnd.Association.LinkClass != null)
                    {
                        CodeMemberProperty linkProperty = new CodeMemberProperty();
                        this.MarkAutoGenerated(linkProperty);
                        linkProperty.Attributes = MemberAttributes.Family | MemberAttributes.Final;
                        linkProperty.Name = '_' + associationEnd.FQLinkMemberName();
                        linkProperty.Type = new CodeTypeReference(associationEnd.FQLinkReturnTypeName());
                        linkProperty.GetStatements.Add(new CodeMethodReturnStatement(new CodeCastExpression(new CodeTypeReference(associationEnd.FQLinkFieldTypeName()), this.MemberByIndexCall("get", ((EcoStructuralFeature)associationEnd).m_StorageIndex + 1))));
                        cls.Members.Insert(insertAt, linkProperty);
                        insertAt++;
                    }
                }
            }
            // A class tied to an association gets two backing properties. Side 0 reads end 1 from
            // slot memberCount-2 and side 1 reads end 0 from memberCount-1; with memberCount 6
            // these are slots 4 and 5.
            if (this.Association != null)
            {
                for (int side = 0; side < 2; side++)
                {
                    EcoAssociationEnd linkedEnd = this.Association.GetAssociationEnd(1 - side);
                    CodeMemberProperty linkedProperty = new CodeMemberProperty();
                    this.MarkAutoGenerated(linkedProperty);
                    linkedProperty.Attributes = MemberAttributes.Family | MemberAttributes.Final;
                    linkedProperty.Name = '_' + linkedEnd.Name;
                    CodeTypeReference linkedType = new CodeTypeReference(linkedEnd.OtherEndClass.Name);
                    linkedProperty.Type = linkedType;
                    linkedProperty.GetStatements.Add(new CodeMethodReturnStatement(new CodeCastExpression(new CodeTypeReference(linkedEnd.FQLinkSetParameterTypeName()), this.MemberByIndexCall("get", memberCount - 2 + side))));
                    cls.Members.Insert(insertAt, linkedProperty);
                    insertAt++;
                }
            }
            // The body of get_MemberByIndex is written as source text, because a switch over
            // FirstMember-relative constants cannot be expressed in CodeDom.
            CodeMemberMethod getMemberByIndex = this.AddMethod(cls, insertAt, "get_MemberByIndex", MemberAttributes.Public | memberByIndexModifier, typeof(object), true);
            getMemberByIndex.Parameters.Add(new CodeParameterDeclarationExpression(typeof(int), "index"));
            String indent = "            ";
            String caseIndent = "                ";
            String bodyIndent = "                    ";
            // delphi uses shallower indentation for the generated case lines.
            if (this.Model.SciProject.Language == "delphi")
            {
                indent = "  ";
                caseIndent = "    ";
                bodyIndent = "      ";
            }
            StringBuilder code = new StringBuilder();
            switch (this.Model.SciProject.Language)
            {

                case "csharp":
                    // Each attribute yields a case such as "case PersonFirstMember + 0:" returning
                    // this.Name. The default case throws IndexOutOfRangeException in a root class
                    // and hands the index to base.get_MemberByIndex in a subclass.
                    code.AppendFormat("switch(index)\r\n", new object[0]);
                    code.Append(indent + "{");
                    code.AppendFormat("\r\n", new object[0]);
                    for (int attrIndex = 0; attrIndex < this.GetAttributeCount(); attrIndex++)
                    {
                        code.AppendFormat(caseIndent + "case {0} + {1}:\r\n", this.FirstMemberConstName, ((EcoStructuralFeature)this.GetAttribute(attrIndex)).m_StorageIndex);
                        code.AppendFormat(bodyIndent + "  return this.{0};\r\n", this.GetAttribute(attrIndex).Name);
                    }
                    for (int endIndex = 0; endIndex < this.GetAssociationEndCount(); endIndex++)
                    {
                        EcoAssociationEnd associationEnd = GetAssociationEnd(endIndex);
                        if (associationEnd.Navigable)
                        {
                            code.AppendFormat(caseIndent + "case {0} + {1}:\r\n", this.FirstMemberConstName, ((EcoStructuralFeature)associationEnd).m_StorageIndex);
                            code.AppendFormat(bodyIndent + "  return this.{0};\r\n", associationEnd.Name);
                            if (associationEnd.HasLinkRole)
                            {
                                code.AppendFormat(caseIndent + "case {0} + {1}:\r\n", this.FirstMemberConstName, ((EcoStructuralFeature)associationEnd).m_StorageIndex + 1);
                                code.AppendFormat(bodyIndent + "  return this.{0};\r\n", associationEnd.FQLinkMemberName());
                            }
                        }
                    }
                    // Case order matches the slots reserved by AssignMemberIndexes: end 1 at
                    // memberCount-2, end 0 at memberCount-1.
                    if (this.Association != null)
                    {
                        code.AppendFormat(caseIndent + "case {0} + {1}:\r\n", this.FirstMemberConstName, memberCount - 2);
                        code.AppendFormat(bodyIndent + "  return this.{0};\r\n", this.Association.GetAssociationEnd(1).Name);
                        code.AppendFormat(caseIndent + "case {0} + {1}:\r\n", this.FirstMemberConstName, memberCount - 1);
                        code.AppendFormat(bodyIndent + "  return this.{0};\r\n", this.Association.GetAssociationEnd(0).Name);
                    }
                    code.AppendFormat(caseIndent + "default:\r\n", new object[0]);
                    if (this.IsRootClass)
                    {
                        code.AppendFormat(bodyIndent + "throw new System.IndexOutOfRangeException();\r\n", new object[0]);
                    }
                    else
                    {
                        code.AppendFormat(bodyIndent + "return base.get_MemberByIndex(index);\r\n", new object[0]);
                    }
                    code.Append(indent + "}");
                    code.AppendFormat("\r\n", new object[0]);
                    break;
                case "delphi":
                    // With no attributes, no ends and no association, the body is a single
                    // statement instead of a case statement.
                    if (this.GetAttributeCount() == 0 && this.GetAssociationEndCount() == 0 && this.Association == null)
                    {
                        if (this.IsRootClass == true)
                        {
                            code.AppendFormat("raise System.IndexOutOfRangeException.Create();", new object[0]);
                        }
                        else
                        {
                            code.AppendFormat("result := inherited get_MemberByIndex(index);", new object[0]);
                        }
                        break;
                    }
                    code.AppendFormat("case index of\r\n", new object[0]);
                    for (int attrIndex = 0; attrIndex < this.GetAttributeCount(); attrIndex++)
                    {
                        code.AppendFormat(caseIndent + "{0} + {1}:\r\n", this.FirstMemberConstName, ((EcoStructuralFeature)this.GetAttribute(attrIndex)).m_StorageIndex);
                        String attributeName = this.GetAttribute(attrIndex).Name;
                        // Attribute values are boxed with System.Object(...) in the delphi case.
                        code.AppendFormat(bodyIndent + "  result := System.Object(self.{0});\r\n", attributeName);
                    }
                    for (int endIndex = 0; endIndex < this.GetAssociationEndCount(); endIndex++)
                    {
                        EcoAssociationEnd associationEnd = this.GetAssociationEnd(endIndex);
                        if (associationEnd.Navigable)
                        {
                            code.AppendFormat(caseIndent + "{0} + {1}:\r\n", this.FirstMemberConstName, ((EcoStructuralFeature)associationEnd).m_StorageIndex);
                            code.AppendFormat(bodyIndent + "  result := self.{0};\r\n", associationEnd.Name);
                            if (associationEnd.HasLinkRole)
                            {
                                code.AppendFormat(caseIndent + "{0} + {1}:\r\n", this.FirstMemberConstName, ((EcoStructuralFeature)associationEnd).m_StorageIndex + 1);
                                code.AppendFormat(bodyIndent + "  result := self.{0};\r\n", associationEnd.FQLinkMemberName());
                            }
                        }
                    }
                    if (this.Association != null)
                    {
                        code.AppendFormat(caseIndent + "{0} + {1}:\r\n", this.FirstMemberConstName, memberCount - 2);
                        code.AppendFormat(bodyIndent + "  result := self.{0};\r\n", this.Association.GetAssociationEnd(1).Name);
                        code.AppendFormat(caseIndent + "{0} + {1}:\r\n", this.FirstMemberConstName, memberCount - 1);
                        code.AppendFormat(bodyIndent + "  result := self.{0};\r\n", this.Association.GetAssociationEnd(0).Name);
                    }
                    code.AppendFormat(caseIndent + "else\r\n", new object[0]);
                    if (this.IsRootClass)
                    {
                        code.AppendFormat(caseIndent + "  raise System.IndexOutOfRangeException.Create();\r\n", new object[0]);
                    }
                    else
                    {
                        code.AppendFormat(caseIndent + "  result := inherited get_MemberByIndex(index);\r\n", new object[0]);
                    }
                    code.Append(indent + "end;");
                    break;
                default:
                    break;
            }
            getMemberByIndex.Statements.Add(new CodeSnippetStatement(code.ToString()));
            insertAt++;
            // The setter counterpart. Only settable attributes and settable ends get cases, and an
            // end whose OtherEndClass is null gets a case that only breaks.
            CodeMemberMethod setMemberByIndex = this.AddMethod(cls, insertAt, "set_MemberByIndex", MemberAttributes.Public | memberByIndexModifier, true);
            setMemberByIndex.Parameters.Add(new CodeParameterDeclarationExpression(typeof(int), "index"));
            setMemberByIndex.Parameters.Add(new CodeParameterDeclarationExpression(typeof(object), "value"));
            code = new StringBuilder();
            switch (this.Model.SciProject.Language)
            {
                case "csharp":
                    code.AppendFormat("switch(index)\r\n", new object[0]);
                    code.Append(indent + "{");
                    code.AppendFormat("\r\n", new object[0]);
                    for (int attrIndex = 0; attrIndex < this.GetAttributeCount(); attrIndex++)
                    {
                        if (this.GetAttribute(attrIndex).IsSettable)
                        {
                            code.AppendFormat(caseIndent + "case {0} + {1}:\r\n", this.FirstMemberConstName, ((EcoStructuralFeature)this.GetAttribute(attrIndex)).m_StorageIndex);
                            // The incoming object is cast to the attribute's declared type, giving
                            // for example this.Age = (int)value; followed by break.
                            code.AppendFormat(bodyIndent + "this.{0} = ({1})value;\r\n", this.GetAttribute(attrIndex).Name, this.GetAttribute(attrIndex).Type);
                            code.AppendFormat(bodyIndent + "break;\r\n", new object[0]);
                        }
                    }
                    for (int endIndex = 0; endIndex < this.GetAssociationEndCount(); endIndex++)
                    {
                        EcoAssociationEnd associationEnd = this.GetAssociationEnd(endIndex);
                        if (associationEnd.IsSettable)
                        {
                            code.AppendFormat(caseIndent + "case {0} + {1}:\r\n", this.FirstMemberConstName, ((EcoStructuralFeature)associationEnd).m_StorageIndex);
                            if (associationEnd.OtherEndClass != null)
                            {
                                code.AppendFormat(bodyIndent + "this.{0} = ({1})value;\r\n", associationEnd.Name, associationEnd.FQReturnTypeName());
                            }
                            code.AppendFormat(bodyIndent + "break;\r\n", new object[0]);
                        }
                    }
                    code.AppendFormat(caseIndent + "default:\r\n", new object[0]);
                    if (this.IsRootClass)
                    {
                        code.AppendFormat(bodyIndent + "throw new System.IndexOutOfRangeException();\r\n", new object[0]);
                    }
                    else
                    {
                        // A subclass passes unknown indexes up to base.set_MemberByIndex and then
                        // breaks.
                        code.AppendFormat(bodyIndent + "base.set_MemberByIndex(index, value);\r\n", new object[0]);
                        code.AppendFormat(bodyIndent + "break;\r\n", new object[0]);
                    }
                    code.Append(indent + "}");
                    code.AppendFormat("\r\n", new object[0]);
                    break;
                case "delphi":
                    // delphi first checks whether anything is settable at all; if nothing is, the
                    // body is a single raise or inherited call instead of a case statement.
                    bool hasSettable = false;
                    for (int attrIndex = 0; attrIndex < this.GetAttributeCount(); attrIndex++)
                    {
                        if (this.GetAttribute(attrIndex).IsSettable)
                        {
                            hasSettable = true;
                            break;
                        }
                    }
                    if (hasSettable == false)
                    {
                        for (int endIndex = 0; endIndex < this.GetAssociationEndCount(); endIndex++)
                        {
                            if (this.GetAssociationEnd(endIndex).IsSettable)
                            {
                                hasSettable = true;
                                break;
                            }
                        }
                    }
                    if (hasSettable == false)
                    {
                        if (this.IsRootClass == true)
                        {
                            code.AppendFormat("raise System.IndexOutOfRangeException.Create();", new object[0]);
                        }
                        else
                        {
                            code.AppendFormat("inherited set_MemberByIndex(index, value);", new object[0]);
                        }
                        break;
                    }
                    code.AppendFormat("case index of\r\n", new object[0]);
                    for (int attrIndex = 0; attrIndex < this.GetAttributeCount(); attrIndex++)
                    {
                        if (this.GetAttribute(attrIndex).IsSettable)
                        {
                            code.AppendFormat(caseIndent + "{0} + {1}:\r\n", this.FirstMemberConstName, ((EcoStructuralFeature)this.GetAttribute(attrIndex)).m_StorageIndex);
                            code.AppendFormat(bodyIndent + "self.{0} := {1}(value);\r\n", this.GetAttribute(attrIndex).Name, this.GetAttribute(attrIndex).Type);
                        }
                    }
                    for (int endIndex = 0; endIndex < this.GetAssociationEndCount(); endIndex++)
                    {
                        EcoAssociationEnd associationEnd = this.GetAssociationEnd(endIndex);
                        if (associationEnd.IsSettable)
                        {
                            code.AppendFormat(caseIndent + "{0} + {1}:\r\n", this.FirstMemberConstName, ((EcoStructuralFeature)associationEnd).m_StorageIndex);
                            if (associationEnd.OtherEndClass != null)
                            {
                                // Ends are cast with FQFieldName in delphi, while the csharp
                                // branch casts with FQReturnTypeName.
                                code.AppendFormat(bodyIndent + "self.{0} := {1}(value);\r\n", associationEnd.Name, associationEnd.FQFieldName());
                            }
                        }
                    }
                    code.AppendFormat(caseIndent + "else\r\n", new object[0]);
                    if (this.IsRootClass)
                    {
                        code.AppendFormat(bodyIndent + "raise System.IndexOutOfRangeException.Create();\r\n", new object[0]);
                    }
                    else
                    {
                        code.AppendFormat(bodyIndent + "inherited set_MemberByIndex(index, value);\r\n", new object[0]);
                    }
                    code.Append(indent + "end;");
                    break;
                default:
                    break;
            }
            setMemberByIndex.Statements.Add(new CodeSnippetStatement(code.ToString()));
            insertAt++;
            // Public link-role properties for navigable ends with a link role. A multi end wraps
            // the backing property in its link adapter type, and a single end returns the backing
            // property directly.
            for (int endIndex = 0; endIndex < this.GetAssociationEndCount(); endIndex++)
            {
                EcoAssociationEnd linkEnd = this.GetAssociationEnd(endIndex);
                if (linkEnd.HasLinkRole && linkEnd.Navigable)
                {
                    CodeMemberProperty linkRoleProperty = new CodeMemberProperty();
                    this.MarkAutoGenerated(linkRoleProperty);
                    linkRoleProperty.Name = linkEnd.FQLinkMemberName();
                    linkRoleProperty.Attributes = MemberAttributes.Public | MemberAttributes.Final;
                    CodePropertyReferenceExpression backingProperty = new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "_" + linkEnd.FQLinkMemberName());
                    CodeTypeReference linkRoleType = new CodeTypeReference(linkEnd.FQLinkReturnTypeName());
                    linkRoleProperty.Type = linkRoleType;
                    if (linkEnd.IsMulti)
                    {
                        CodeTypeReference adapterType = new CodeTypeReference(linkEnd.FQLinkAdapterName());
                        CodeMethodReturnStatement returnAdapter = new CodeMethodReturnStatement(new CodeObjectCreateExpression(adapterType, backingProperty));
                        linkRoleProperty.GetStatements.Add(returnAdapter);
                    }
                    else
                    {
                        linkRoleProperty.GetStatements.Add(new CodeMethodReturnStatement(backingProperty));
                    }
                    cls.Members.Insert(insertAt, linkRoleProperty);
                    insertAt++;
                }
            }
            // Public read-only properties for the two ends of the association tied to this class,
            // each returning the matching "_Name" backing property.
            if (this.Association != null)
            {
                for (int side = 0; side < 2; side++)
                {
                    EcoAssociationEnd linkedEnd = this.Association.GetAssociationEnd(1 - side);
                    CodeMemberProperty linkedProperty = new CodeMemberProperty();
                    this.MarkAutoGenerated(linkedProperty);
                    linkedProperty.Attributes = MemberAttributes.Public | MemberAttributes.Final;
                    linkedProperty.Name = linkedEnd.Name;
                    CodeTypeReference linkedType = new CodeTypeReference(linkedEnd.FQLinkSetParameterTypeName());
                    linkedProperty.Type = linkedType;
                    CodePropertyReferenceExpression backingProperty = new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), '_' + linkedEnd.Name);
                    linkedProperty.GetStatements.Add(new CodeMethodReturnStatement(backingProperty));
                    cls.Members.Insert(insertAt, linkedProperty);
                    insertAt++;
                }
            }
            // Initialize and Deinitialize are generated only for root classes; subclasses reach
            // them through the base constructor.
            if (this.IsRootClass)
            {
                this.AddInitialize(insertAt, cls);
                insertAt++;
            }
            if (this.IsRootClass)
            {
                this.AddDeinitialize(insertAt, cls);
                insertAt++;
            }
            if (noMethods)
            {
                switch (this.Model.SciProject.Language)
                {
                    case "csharp":
                        cls.Members.Add(new CodeSnippetTypeMember(EcoSourceModelResources.GetString("sEndECORegion")));
                        break;
                    case "delphi":
                        cls.Members.Add(new CodeSnippetTypeMember(EcoSourceModelResources.GetString("sEndECORegionDelphi")));
                        break;
                    default:
                        break;
                }
            }
            // The service-provider constructor is added only when the class had no methods or a
            // previous auto-maintained one was just stripped. It is appended at the end of the
            // type, outside the insertion point.
            if (noMethods || fValidAutoCode)
            {
                CodeConstructor serviceConstructor = new CodeConstructor();
                serviceConstructor.Attributes = MemberAttributes.Public | MemberAttributes.Overloaded;
                serviceConstructor.Parameters.Add(new CodeParameterDeclarationExpression("IEcoServiceProvider", "serviceProvider"));
                CodeVariableReferenceExpression serviceProvider = new CodeVariableReferenceExpression("serviceProvider");
                CodeExpression[] serviceArgs = new CodeExpression[] { serviceProvider };
                // A root class calls Initialize itself, and a subclass passes the provider to its
                // base constructor, which ends in the root's Initialize.
                if (IsRootClass)
                {
                    serviceConstructor.Statements.Add(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), "Initialize", serviceArgs));
                }
                else
                {
                    serviceConstructor.BaseConstructorArgs.Add(serviceProvider);
                }
                CodeCommentStatement userCodeComment = new CodeCommentStatement(EcoSourceModelResources.GetString("sUserCodeHere"));
                CodeCommentStatement interfaceComment = new CodeCommentStatement(EcoSourceModelResources.GetString("sInterfaceSection"));
                CodeStatement[] tryStatements;
                // The try block holds only placeholder comments from resources; delphi gets an
                // extra interface-section comment.
                if (this.GetSciElement().SciProject.Language == "delphi")
                {
                    tryStatements = new CodeStatement[] { userCodeComment, interfaceComment };
                }
                else
                {
                    tryStatements = new CodeStatement[] { userCodeComment };
                }
                // If the body throws, Deinitialize releases the content that Initialize created,
                // and the exception is rethrown.
                CodeCatchClause catchClause = new CodeCatchClause();
                catchClause.Statements.Add(new CodeExpressionStatement(new CodeMethodInvokeExpression(new CodeThisReferenceExpression(), "Deinitialize", serviceArgs)));
                catchClause.Statements.Add(new CodeThrowExceptionStatement());
                CodeTryCatchFinallyStatement tryCatch = new CodeTryCatchFinallyStatement(tryStatements, new CodeCatchClause[] { catchClause });
                serviceConstructor.Statements.Add(tryCatch);
                // Marked auto-maintained rather than generated, so the next RemoveAutoCode strips
                // it and sets fValidAutoCode.
                this.MarkAutoMaintained(serviceConstructor);
                cls.Members.Add(serviceConstructor);
            }
            // The markers go before the Index arguments are rewritten and the DOM is written, so
            // they never reach the source.
            this.RemoveMarkers(cls);
            this.UpdateMemberIndexes(cls);
            dh.WriteDom();
            // After writing, the generalization is bound to the SCI inheritance that names the
            // superclass; this binds generalizations created by the SuperClass setter with no SCI
            // element, and the last match wins.
            if (this.SuperClass != null)
            {
                foreach (SciElement inheritance in GetSciClass().Inheritances)
                {
                    if (inheritance.Name == this.SuperClass.Name)
                    {
                        this.Generalization.SetSciElement(inheritance);
                    }
                }
            }
            // The list interface may have just been created by EnsureListInterface, so it is
            // looked up again after writing; a deleted one is replaced, and the last match by name
            // wins.
            if (this.fvListClass == null || this.fvListClass.IsDeleted == true)
            {
                foreach (SciClass listClass in GetSciClass().ContainingNamespace.Classes)
                {
                    if (listClass.Name == this.ListName)
                    {
                        this.fvListClass = listClass;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the name of the list interface that contains the instances of this elements type
        /// </summary>
        public string ListName => "I" + Name + "List";

        /// <summary>
        /// Gets the name of the class that 
        /// extends listname i.e. they are collections of this class
        /// </summary>
        public string ListAdapterName => this.Name + "ListAdapter";
        /// <summary>
        /// Gets the name of the const holding the index of the 
        /// first member in the instances of the this class (including super-class members)
        /// </summary>
        public string FirstMemberConstName => this.Name + "FirstMember";
        /// <summary>
        /// Gets the name of the const holding the number of members 
        /// (including super-class members) in the instances of 
        /// this class
        /// </summary>
        public string MemberCountConstName => this.Name + "MemberCount";
        /// <summary>
        /// Gets the name of the class created for the 
        /// list implementation helper class
        /// </summary>
        public string QualifiedListName => this.ListName;

        /// <summary>
        /// Gets the name of the class that 
        /// extends listname i.e. they are collections of this class
        /// </summary>
        public string QualifiedListAdapterName => this.QualifiedName + "." + this.ListAdapterName;

        #endregion
        #region "Construction and destruction"
        /// <summary>
        /// Stores the generalization and regenerates, because base types, FirstMember and the
        /// accessor modifiers all depend on the superclass.
        /// </summary>
        internal void SetGeneralization(EcoGeneralization generalization)
        {
            fvGeneralization = generalization;
            MaintainAutoCode();
        }
        #endregion
        #region "Associations and subclasses"
        /// <summary>
        /// Returns the association end at index 
        /// <paramref name="index">The index of the association end.</paramref>
        /// </summary>
        /// <param name="index">The index of the association end.</param>
        /// <returns>The association end</returns>
        public EcoAssociationEnd GetAssociationEnd(int index)
        {
            // ArrayList indexing throws ArgumentOutOfRangeException for an index outside
            // 0..count-1.
            return (EcoAssociationEnd)fvAssociationEnds[index];
        }

        /// <summary>
        /// Returns the number of association ends originating in this class
        /// </summary>
        public int GetAssociationEndCount()
        {
            return fvAssociationEnds.Count;
        }

        /// <summary>
        /// Sets the association without regenerating, unlike SetAssociation.
        /// </summary>
        internal void InitAssociation(EcoAssociation association)
        {
            fvAssociation = association;
        }

        /// <summary>
        /// Looked up lazily and only once. If the class has several class inheritances, the last
        /// one wins. The flag is set even when none is found, so later changes must go through the
        /// SuperClass setter or the internal SetGeneralization(EcoGeneralization).
        /// </summary>
        public EcoGeneralization Generalization
        {
            get
            {

                if (fvPossiblyHasGeneralization == false)
                {
                    SciClass sciClass = GetSciClass();
                    foreach (SciInheritance inheritance in sciClass.Inheritances)
                    {
                        // Only inheritances that reference a class count; for each one the
                        // superclass wrapper is obtained through the model.
                        if (inheritance.ReferencedElement is SciClass)
                        {
                            SciClass superSciClass = inheritance.ReferencedElement as SciClass;
                            EcoClass superClass = Model.EnsuredEcoClassForSciClass(superSciClass, null);
                            fvGeneralization = new EcoGeneralization(inheritance, superClass, this);
                        }
                    }
                    fvPossiblyHasGeneralization = true;
                }
                return fvGeneralization;
            }
        }

        /// <summary>
        /// Gets/Sets the inherited super class of this class
        /// </summary>
        public EcoClass SuperClass
        {
            get
            {
                // Reading SuperClass triggers the lazy generalization lookup on first use.
                if (Generalization != null)
                {
                    return Generalization.SuperClass;
                }
                return null;
            }
            set
            {
                // The regeneration queued by SetGeneralization runs once, when the transaction
                // ends.
                Model.StartTransaction();
                try
                {
                    // Clearing the superclass deletes the generalization and regenerates the class
                    // as a root class.
                    if (value == null)
                    {
                        if (Generalization != null)
                        {
                            Generalization.Delete();
                            SetGeneralization(Generalization);
                        }
                    }
                    else
                    {
                        if (Generalization != null)
                        {
                            // An existing generalization is retargeted; otherwise one is created
                            // without an SCI element, which MaintainAutoCode binds after writing.
                            Generalization.SuperClass = value;
                        }
                        else
                        {
                            fvGeneralization = new EcoGeneralization(null, value, this);
                        }
                        SetGeneralization(Generalization);
                    }
                }
                finally
                {
                    Model.EndTransaction();
                }
            }
        }

        /// <summary>
        /// Gets an enumerator for the sub-classes of this class
        /// </summary>
        public IEnumerable SubClasses => fvSubClasses;

        /// <summary>
        /// Gets the underlying SCI class
        /// </summary>
        /// <returns></returns>
        public SciClass GetSciClass()
        {
            return (SciClass) GetSciElement();
        }

        /// <summary>
        /// Deletes this class including all attributes, operations and generalizations.
        /// </summary>
        public override void Delete()
        {
            // Everything the class owns is removed inside one transaction, so the regenerations of
            // affected classes are queued and run together.
            Model.StartTransaction();
            try
            {
                // Attributes are deleted from the last to the first, so indexes stay valid if a
                // deletion shrinks the list.
                for (int attrIndex = GetAttributeCount() - 1; attrIndex >= 0; attrIndex--)
                {
                    GetAttribute(attrIndex).Delete();
                }
                for (int endIndex = GetAssociationEndCount() - 1; endIndex >= 0; endIndex--)
                {
                    EcoAssociation association = GetAssociationEnd(endIndex).Association;
                    // An association reached through two ends of this class is deleted only once.
                    if (association.Deleted == false)
                    {
                        association.Delete();
                    }
                }
                // Subclasses lose their generalization to this class before it disappears.
                for (int i = fvSubClasses.Count - 1; i >= 0; i--)
                {
                    ((EcoClass)fvSubClasses[i]).Generalization.Delete();
                }
                if (Generalization != null)
                {
                    Generalization.Delete();
                }
                if (Association != null)
                {
                    Association.LinkClass = null;
                }
                // We head forward to find our list class, if available
                foreach (SciClass listClass in GetSciClass().ContainingNamespace.Classes)
                {
                    if (listClass.Name == this.ListName)
                    {
                        fvListClass = listClass;
                        break;
                    }
                }
                if (fvListClass != null)
                {
                    fvListClass.Delete();
                }
                // The element itself is deleted only after its members and links, and then the
                // package drops the class.
                base.Delete();
                this.fvPackage.RemoveClass(this);
            }
            finally
            {
                Model.EndTransaction();
            }
        }
        /// <summary>
        /// Gets the attribute at index
        /// <paramref name="index">The index of the attribute.
        /// </paramref>
        /// </summary>
        /// <param name="index">The index of the attribute.</param>
        /// <returns> The attribute at index</returns>
        public EcoAttribute GetAttribute(int index)
        {
            return (EcoAttribute) fvAttributes[index];
        }

        /// <summary>
        /// gets the number of attributes in this class
        /// </summary>
        public int GetAttributeCount()
        {
            return fvAttributes.Count;
        }

        /// <summary>
        /// Overload without an element kind, so the UmlElement attribute gets no positional
        /// argument.
        /// </summary>
        internal CodeMemberProperty AddAutoMaintainedProperty(String name, String type, MemberAttributes attributes)
        {
            return this.AddAutoMaintainedProperty(name, type, attributes, null);
        }

        /// <summary>
        /// Appends a public property to the source and writes it immediately. It carries the
        /// auto-maintained mark, a UmlElement attribute with an optional kind argument, and
        /// accessors built by EcoAttribute.AddPropertyGetSet.
        /// </summary>
        internal CodeMemberProperty AddAutoMaintainedProperty(String name, String type, MemberAttributes attributes, String elementKind)
        {
            DomHelper dh = new DomHelper(GetSciClass(), Model.Project);
            CodeMemberProperty property = new CodeMemberProperty();
            MarkAutoMaintained(property);
            property.Name = name;
            CodeAttributeDeclaration umlElement = new CodeAttributeDeclaration("UmlElement");
            if (elementKind != null)
            {
                umlElement.Arguments.Add(new CodeAttributeArgument(new CodePrimitiveExpression(elementKind)));
            }
            property.CustomAttributes.Add(umlElement);
            property.Type = new CodeTypeReference(type);
            property.Attributes = attributes;
            EcoAttribute.AddPropertyGetSet(property, name, false, false, GetSciElement().SciProject.Language);
            dh.GetType().Members.Add(property);
            dh.WriteDom();
            return property;
        }

        internal SciCompoundMember FindCompoundMember(CodeMemberProperty property)
        {
            return this.FindCompoundMember(property.Name);
        }

        internal SciCompoundMember FindCompoundMember(String name)
        {
            return (SciCompoundMember) this.FindMember(name, typeof (SciCompoundMember));
        }

        /// <summary>
        /// Finds a method by name and by the exact text of its parameter list, so "" matches only a
        /// parameterless method. It throws when there is no match instead of returning null.
        /// </summary>
        internal SciMethod FindMethod(String name, String parameters)
        {
            SciMethod found = null;
            foreach (SciObject obj in GetSciClass().Members)
            {
                if (typeof(SciMethod).IsInstanceOfType(obj))
                {
                    // The first method whose name and parameter text both match is returned.
                    if ((((SciElement)obj).Name == name) && ((SciFunction) obj).ParameterList.Text == parameters)
                    {
                        found = (SciMethod) obj;
                        break;
                    }
                }
            }
            if (found == null)
            {
                throw new Exception("Internal: Unable to locate a method with the signature " + name + "(" + parameters + ")");
            }
            return found;
        }

        internal SciMethod FindMethod(String sourceName)
        {
            return (SciMethod) this.FindMember(sourceName, typeof (SciMethod));
        }

        /// <summary>
        /// Returns the first member of the given type with name s. It throws an Exception naming
        /// both when none exists, so callers never get null.
        /// </summary>
        private SciElement FindMember(string s, Type type)
        {
            SciElement found = null;
            foreach (SciObject obj in GetSciClass().Members)
            {
                if (type.IsInstanceOfType(obj))
                {
                    if (((SciElement)obj).Name == s)
                    {
                        found = (SciElement) obj;
                        break;
                    }
                }
            }
            if (found == null)
            {
                throw new Exception("Internal: Unable to locate a " + type.Name + "  with the name " + s);
            }
            return found;
        }

        /// <summary>
        /// Adds a new attribute to this class with the default name
        /// </summary>
        public EcoAttribute AddNewAttribute()
        {
            // The property is written to source first and then found again as a source member. If
            // RebuildMemberLists has already picked it up, the existing attribute is returned
            // instead of a duplicate.
            CodeMemberProperty property = this.AddAutoMaintainedProperty(this.UniqueNameDigits("Attribute"), "System.Int32", MemberAttributes.Public | MemberAttributes.Final);
            SciCompoundMember member = this.FindCompoundMember(property);
            foreach(EcoAttribute ao in fvAttributes)
            {
                if (ao.EffectiveSciElement() == member)
                {
                    return ao;
                }
            }
            // Only a wrapper created here is added to the list, and the class is then regenerated
            // so the new attribute gets its slot and accessors.
            EcoAttribute attribute = new EcoAttribute(member, property, this);
            fvAttributes.Add(attribute);
            MaintainAutoCode();
            return attribute;
        }
        /// <summary>
        /// Adds a new operation to this class with the default operation name
        /// </summary>
        public EcoOperation AddNewOperation()
        {
            // The new operation is written to source with a UmlElement attribute and then found
            // again by name in the SCI model, which sees it only after WriteDom.
            DomHelper dh = new DomHelper(this.GetSciClass(), this.Model.Project);
            String name = this.UniqueNameDigits("Operation");
            CodeMemberMethod method = this.AddMethod(dh.GetType(), -1, name, MemberAttributes.Public | MemberAttributes.Final, false);
            method.CustomAttributes.Add(new CodeAttributeDeclaration("UmlElement"));
            dh.WriteDom();
            SciMethod sciMethod = this.FindMethod(name);
            foreach(EcoOperation ap in fvOperations)
            {
                if (ap.EffectiveSciElement() == sciMethod)
                {
                    return ap;
                }
            }
            EcoOperation operation = new EcoOperation(sciMethod, method, this);
            fvOperations.Add(operation);
            MaintainAutoCode();
            return operation;
        }

        /// <summary>
        /// Adds a new constructor to this class
        /// </summary>
        public EcoOperation AddNewConstructor()
        {
            DomHelper dh = new DomHelper(this.GetSciClass(), this.Model.Project);
            // Constructors are written with an empty parameter list, as public, overloaded and
            // final.
            CodeMemberMethod constructor = AddMethod(dh.GetType(), -1, this.Name, MemberAttributes.Public | MemberAttributes.Overloaded | MemberAttributes.Final, false, true);
            constructor.CustomAttributes.Add(new CodeAttributeDeclaration("UmlElement"));
            dh.WriteDom();
            SciMethod sciMethod = null;
            // A delphi constructor appears in the SCI model as "Create", and a constructor in
            // other languages appears under the class name; both are looked up with an empty
            // parameter list.
            if (this.GetSciClass().Project.Language == "delphi")
            {
                sciMethod = this.FindMethod("Create", "");
            }
            else
            {
                sciMethod = this.FindMethod(this.Name, "");
            }
            // A wrapper RebuildMemberLists already made for this method is returned instead of a
            // second one.
            foreach(EcoOperation op in fvOperations)
            {
                if (op.EffectiveSciElement() == sciMethod)
                {
                    return op;
                }
            }
            EcoOperation operation = new EcoOperation(sciMethod, constructor, this);
            fvOperations.Add(operation);
            MaintainAutoCode();
            return operation;
        }

        /// <summary>
        /// Gets a list of attributes in the class
        /// </summary>
        public IEnumerable Attributes => fvAttributes;

        /// <summary>
        /// Gets a list of association ends owned by this class
        /// </summary>
        public IEnumerable AssociationEnds => fvAssociationEnds;

        /// <summary>
        /// Gets a list of operations defined in this class
        /// </summary>
        public IEnumerable Operations => fvOperations;

        /// <summary>
        /// Gets the operation at index
        /// <paramref name="index">The index of the operation.
        /// </paramref>
        /// </summary>
        /// <param name="index">The index of the operation.</param>
        /// <returns> The operation at index</returns>
        public EcoOperation GetOperation(int index)
        {
            return (EcoOperation)fvOperations[index];
        }

        /// <summary>
        /// gets the number of operations defined in the class
        /// </summary>
        public int GetOperationCount()
        {
            return fvOperations.Count;
        }

        /// <summary>
        ///  Gets the owning association or null if this 
        /// class is not an associated endpoint.
        /// </summary>
        public EcoAssociation Association => fvAssociation;

        /// <summary>
        /// Unlike InitAssociation, this regenerates, because a tied association adds two slots and
        /// four properties.
        /// </summary>
        internal void SetAssociation(EcoAssociation association)
        {
            fvAssociation = association;
            MaintainAutoCode();
        }

        /// <summary>
        /// The first assignment only stores the package. A move to another package regenerates, and
        /// assigning the same package does nothing.
        /// </summary>
        internal void SetPackage(EcoPackage pkg)
        {
            if (fvPackage == null)
            {
                fvPackage = pkg;
                return;
            }
            if (fvPackage != pkg)
            {
                fvPackage = pkg;
                MaintainAutoCode();
                return;
            }
        }

        /// <summary>
        /// Gets the owning package
        /// </summary>
        public EcoPackage Owner => this.fvPackage;

        /// <summary>
        /// Gets the owning package
        /// </summary>
        public override EcoElement SourceParent => fvPackage;

        /// <summary>
        /// Iterator over all children of this element
        /// </summary>
        public override Hashtable GetAllChildren()
        {
            // Children are keyed by name across all three lists; Hashtable.Add throws
            // ArgumentException if two of them share a name.
            Hashtable children = new Hashtable();
            foreach (EcoAttribute attribute in fvAttributes)
            {
                    children.Add(attribute.Name, attribute);
            }
            foreach (EcoAssociationEnd associationEnd in fvAssociationEnds)
            {
                    children.Add(associationEnd.Name, associationEnd);
            }
            foreach (EcoOperation operation in fvOperations)
            {
                    children.Add(operation.Name, operation);
            }
            return children;
        }

        internal override Hashtable GetAllOccupiedNames()
        {
            // The base table is cloned so adding SCI member names does not change the table base
            // returned.
            Hashtable names = base.GetAllOccupiedNames();
            names = (Hashtable) names.Clone();
            foreach (SciObject obj in GetSciClass().Members)
            {
                if (obj is SciMember)
                {
                    String name = ((SciMember) obj).Name;
                    // Names already present keep their first owner; each SCI member name is added
                    // only once.
                    if (names[name] == null)
                    {
                        names.Add(name, obj);
                    }
                }
            }
            return names;
        }

        /// <summary>
        /// Returns true is this class has no super class
        /// </summary>
        public bool IsRootClass => this.SuperClass == null;

        public bool ContainsName(string name)
        {
            return this.FindChildByName(name) != null;
        }

        /// <summary>
        /// Gets the namespace of this class
        /// </summary>
        public string Namespace => GetSciClass().Namespace;

        /// <summary>
        /// Returns true if this class inherits the class <c>c</c> either
        /// directly or indirectly
        /// </summary>
        /// <param name="c">the class to check inheritance from</param>
        public bool InheritsFrom(EcoClass c)
        {
            // A class counts as inheriting from itself; otherwise the check climbs the superclass
            // chain. For Manager → Employee → Person, Manager.InheritsFrom(Person) is true after
            // two steps.
            if (c == this)
                return true;
            else
            {
                if (this.SuperClass == null)
                    return false;
                else
                    return this.SuperClass.InheritsFrom(c);
            }

        }
        /// <summary>
        /// Maps to the SCI final-class property.
        /// </summary>
        public bool Sealed
        {
            get
            {
                return GetSciElement().SciProperties[SciProperty.sp_IsFinalClass];
            }
            set
            {
                // Setting it regenerates, because a sealed root class declares its indexed
                // accessors Final.
                GetSciElement().SciProperties[SciProperty.sp_IsFinalClass] = value;
                this.MaintainAutoCode();
            }
        }
    }
    #endregion
}
