/*
 * Checks a UMLModel (a TMoldModel) for modelling and persistence-mapping problems and records each
 * one through the base class's AddError, AddWarning and AddHint. Validate is the entry point. It
 * clears earlier results, checks model-wide settings and clashes between class names, then calls
 * ValidateClass for each class and ValidateAssociation for each association; those in turn reach
 * ValidateAttribute, ValidateRole, ValidateMember and ValidateElementNames. Checks on table names,
 * column names, timestamps and persistence mappers only run when an SqlDatabaseConfig was
 * supplied. Clashes between member names are found last, by a recursive walk down the inheritance
 * tree from the root class that shares three string lists and trims them back after each subtree.
 */
namespace Elrevia.Eco.ModelValidator
{
  using System;

  using Elrevia.Delphi;
  using Elrevia.Delphi.System;

  using Elrevia.Vcl;
  using Elrevia.Vcl.Classes;

  using Elrevia.Eco.AbstractModelValidator;
  using Elrevia.Eco.Persistence.Configuration;
  using Elrevia.Eco.Internal;
  using Elrevia.Eco.Internal.BoldDefs;
  using Elrevia.Eco.Internal.BoldLogHandler;
  using Elrevia.Eco.Internal.BoldMeta;
  using Elrevia.Eco.Internal.BoldMoldConsts;
  using Elrevia.Eco.Internal.BoldNameExpander;
  using Elrevia.Eco.Internal.BoldPMapperLists;
  using Elrevia.Eco.Internal.BoldTaggedValueSupport;
  using Elrevia.Eco.Internal.BoldUMLTypes;
  using Elrevia.Eco.Internal.BoldUtils;
  using Elrevia.Eco.Internal.BoldDefaultTaggedValues;

  /// <summary>
  /// The only state of its own is the lazily built SQL reserved-word list. UMLModel,
  /// SQLDataBaseConfig and the ClearViolations, AddError, AddWarning and AddHint calls come from
  /// AbstractModelValidator.
  /// </summary>
  public class ModelValidator : Elrevia.Eco.AbstractModelValidator.AbstractModelValidator
  {
    /// <summary>
    /// Bundles the three lists that CheckClassMemberNames passes by ref through its recursion. They
    /// hold the plain member names, expanded expression names and SQL column names seen so far on
    /// the path from the root class down to the class being visited.
    /// </summary>
    private struct NameLists
    {
      /// <summary>
      /// Plain member names; each entry carries the attribute or role that added it as its object.
      /// </summary>
      public Elrevia.Vcl.Classes.TStringList Names;
      /// <summary>
      /// Expanded expression names of attributes and roles, checked separately from the plain names
      /// because the two can differ.
      /// </summary>
      public Elrevia.Vcl.Classes.TStringList ExpressionNames;
      /// <summary>
      /// SQL column names, filled only for persistent members when a SQL configuration exists.
      /// </summary>
      public Elrevia.Vcl.Classes.TStringList DatabaseNames;
    }

    /// <summary>
    /// Per-class state for the member-name walk, shared by ref with CheckRoleNames. The reported
    /// flag is reset for each attribute or role and set by the first plain-name clash. The
    /// expression-name and column-name checks for the same member then skip reporting.
    /// </summary>
    private struct ClassContext
    {
      /// <summary>
      /// The class whose own attributes, roles and link-class ends are being added to the name
      /// lists.
      /// </summary>
      public Elrevia.Eco.Internal.BoldMeta.TMoldClass aClass;
      public bool reported;
    }

    /// <summary>
    /// Holds the name under test so QualifiedMemberName can prefix it with the owning class.
    /// Depending on the list, that name is a plain name, an expression name or a SQL name.
    /// </summary>
    private struct NameContext
    {
      public string Name;
    }

    /// <summary>
    /// Both arguments go straight to the base class. When SQLDataBaseConfig is null, HasSqlConfig
    /// returns false and every check guarded by it is skipped, leaving only the modelling rules.
    /// </summary>
    public ModelValidator(Elrevia.Eco.Internal.BoldMeta.TMoldModel UMLModel, [System.Runtime.InteropServices.DefaultParameterValueAttribute(null)] Elrevia.Eco.Persistence.Configuration.SqlDatabaseConfig SQLDataBaseConfig) : base(UMLModel, SQLDataBaseConfig)
    {
    }

    /// <summary>
    /// Stays null until GetSqlReservedWords first runs; read it through SqlReservedWords instead of
    /// directly.
    /// </summary>
    internal Elrevia.Vcl.Classes.TStringList sqlReservedWords;
    /// <summary>
    /// Created on the first call from the SQL reserved words and kept in the field, so later calls
    /// reuse the same list.
    /// </summary>
    internal Elrevia.Vcl.Classes.TStringList GetSqlReservedWords()
    {
      // The null test is the only guard, so the list is parsed once per validator instance and
      // then shared by all IsSqlReservedWord calls.
      if (sqlReservedWords == null)
      {
        sqlReservedWords = new Elrevia.Vcl.Classes.TStringList();
        // CommaText splits Unit.SQL_RESERVED_WORDS into one entry per word.
        sqlReservedWords.CommaText = Unit.SQL_RESERVED_WORDS;
        // Each entry is trimmed in place so that stray spaces around a word in the source text
        // cannot stop IsSqlReservedWord from matching it.
        for (int index = 0, last = sqlReservedWords.Count - 1; index <= last; index++)
          sqlReservedWords.set_Strings(index, Elrevia.Eco.Internal.BoldUtils.Unit.Trim(sqlReservedWords.get_Strings(index)));
      }
      return sqlReservedWords;
    }

    /// <summary>
    /// Simply mirrors HasSqlConfig, so SQL identifier syntax and reserved-word checks run exactly
    /// when a database configuration is present.
    /// </summary>
    internal bool CheckSqlIdentifiers() =>
      HasSqlConfig();

    internal bool HasSqlConfig() =>
      SQLDataBaseConfig != null;

    /// <summary>
    /// Reads SQLDataBaseConfig.SystemTablePrefix without a null test, so it must only be called
    /// when HasSqlConfig is true. Every caller in this class checks that first, directly or by
    /// using a list filled only under that condition.
    /// </summary>
    internal string GetSqlName(Elrevia.Eco.Internal.BoldMeta.TMoldElement element)
    {
      string sqlName;
      // A class takes its SQL name from the table-name tag; attributes, roles and any other
      // element take it from the column-name tag.
      if (element as Elrevia.Eco.Internal.BoldMeta.TMoldClass != null)
        sqlName = element[Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_TABLENAME];
      else
        sqlName = element[Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_COLUMNNAME];
      // The tag value, the element's own name and the configured SystemTablePrefix go to
      // BoldExpandPrefix. Its result is the name used in all table and column checks and in the
      // duplicate table and column lists.
      return Elrevia.Eco.Internal.BoldNameExpander.Unit.BoldExpandPrefix(sqlName, element.name, SQLDataBaseConfig.SystemTablePrefix, -1);
    }

    /// <summary>
    /// Expression-name checks use the expanded form, not element.name, so two elements with
    /// different model names can still clash here.
    /// </summary>
    internal string GetExpressionName(Elrevia.Eco.Internal.BoldMeta.TMoldElement element) =>
      element.ExpandedExpressionName;

    /// <summary>
    /// Applies the association rules in sequence without stopping at the first failure, so one
    /// association can collect several errors and hints. Role checks via ValidateRole run only
    /// after all association-level checks, and only when the association has exactly two ends.
    /// </summary>
    internal void ValidateAssociation(Elrevia.Eco.Internal.BoldMeta.TMoldAssociation association)
    {
      Elrevia.Eco.Internal.BoldMeta.TMoldRole firstRole, secondRole;
      // Any end count other than two yields a single error and returns. None of the later checks
      // run, which all index Roles[0] and Roles[1], and ValidateRole is not called for these ends.
      if (association.Roles.Count != 2)
      {
        string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationNeedsTwoRoles");
        object[] args = new object[1] {
          association.name
        };
        AddError(message, args, association);
      }
      else
      {
        firstRole = association.Roles[0];
        secondRole = association.Roles[1];
        // A stored many-to-many association (both ends multi, not derived) needs a link class.
        // Derived associations are exempt.
        if (!association.Derived && firstRole.Multi && secondRole.Multi && association.LinkClass == null)
        {
          string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationM2MNeedsClass");
          object[] args = new object[1] {
            association.name
          };
          AddError(message, args, association);
        }
        // The link class and the association must agree on Persistent; a persistent association
        // with a transient link class, or the reverse, is an error.
        if (association.LinkClass != null && association.LinkClass.Persistent != association.Persistent)
        {
          string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationAndClassNotEquallyPersistent");
          object[] args = new object[1] {
            association.name
          };
          AddError(message, args, association);
        }
        // Derived associations may not have a link class, regardless of persistence or
        // multiplicity.
        if (association.Derived && association.LinkClass != null)
        {
          string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVDerivedAssociationCanNotHaveClass");
          object[] args = new object[1] {
            association.name
          };
          AddError(message, args, association);
        }
        // When neither end is embedded and there is no link class, a non-derived association has
        // nowhere to store its links. TVIsFalse is used, so an end whose embed tag is neither
        // clearly true nor clearly false does not trigger this.
        if (!association.Derived && Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TVIsFalse(firstRole[
          Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_EMBED
        ]) && Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TVIsFalse(secondRole[
          Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_EMBED
        ]) && association.LinkClass == null)
        {
          string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationRolesNeedClass");
          object[] args = new object[2] {
            firstRole.name,
            secondRole.name
          };
          AddError(message, args, association);
        }
        // The link class may not itself be the type at either end. Object equality is used, so
        // only the identical class object matches, not a subclass.
        if (association.LinkClass != null)
          if (object.Equals(firstRole.MoldClass, association.LinkClass) || object.Equals(secondRole.MoldClass, association.LinkClass))
          {
            string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationClassCannotBePart");
            object[] args = new object[1] {
              association.name
            };
            AddError(message, args, association);
          }
        // Only a hint, and only with a SQL configuration: a derived association that is still
        // effectively persistent.
        if (HasSqlConfig() && association.Derived && association.EffectivePersistent)
        {
          string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationDerivedAndPersistent");
          object[] args = new object[1] {
            association.name
          };
          AddHint(message, args, association);
        }
        // At most one end may carry aggregation; any value other than akNone counts, so
        // shared-plus-composite is reported as well as two composites.
        if (firstRole.Aggregation != Elrevia.Eco.Internal.BoldUMLTypes.TAggregationKind.akNone && secondRole.Aggregation != Elrevia.Eco.Internal.BoldUMLTypes.TAggregationKind.akNone)
        {
          string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationWithTwoAggregatedEnds");
          object[] args = new object[1] {
            association.name
          };
          AddError(message, args, association);
        }
        // The two ends' names are checked against each other; a result of 0 reports a duplicate
        // end name, with the association and the first role's name as arguments.
        if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(firstRole.name, secondRole.name) == 0)
        {
          string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVDuplicateAssociationEndName");
          object[] args = new object[2] {
            association.name,
            firstRole.name
          };
          AddError(message, args, association);
        }
        // Hint for a one-to-one association embedded at both ends under a SQL configuration; both
        // ends must be single and both embed tags true.
        if (HasSqlConfig() && !firstRole.Multi && !secondRole.Multi && Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TVIsTrue(firstRole[
          Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_EMBED
        ]) && Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TVIsTrue(secondRole[
          Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_EMBED
        ]))
        {
          string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVSingleAssociationEndsEmbeddedInBothEnds");
          object[] args = new object[1] {
            association.name
          };
          AddHint(message, args, association);
        }
        // Each end is validated separately. For a two-ended association this runs ValidateRole
        // twice, once from each side.
        for (int roleIndex = 0, lastRole = association.Roles.Count - 1; roleIndex <= lastRole; roleIndex++)
          ValidateRole(association.Roles[roleIndex]);
      }
    }

    /// <summary>
    /// Validates one association end. A missing type on the other end stops all further role
    /// checks; otherwise qualifiers, then the named-end rules, are checked. Errors and hints are
    /// attached to the role, except illegal-qualifier errors, which go to the qualifier itself.
    /// </summary>
    internal void ValidateRole(Elrevia.Eco.Internal.BoldMeta.TMoldRole role)
    {
      // The display name is "Association.role". For example, end "owner" of association
      // "Ownership" is reported as "Ownership.owner".
      ValidateElementNames(role, role.Association.name + "." + role.name);
      // The rest of the checks read role.OtherEnd.MoldClass (its members for qualifiers), so a
      // missing class ends validation of this role here.
      if (role.OtherEnd.MoldClass == null)
      {
        string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationEndNeedsType");
        object[] args = new object[1] {
          role.name
        };
        AddError(message, args, role);
      }
      else
      {
        // A qualified end must have an upper multiplicity of at most 1. For example, a
        // multiplicity with upper limit 1 passes; an upper limit of 2 or more is an error when any
        // qualifier exists.
        if (role.Qualifiers.Count > 0 && Elrevia.Eco.Internal.BoldUtils.Unit.GetUpperLimitForMultiplicity(role.Multiplicity) > 1)
        {
          string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationEndQualifiedAndMulti");
          object[] args = new object[1] {
            role.name
          };
          AddError(message, args, role);
        }
        // Every qualifier name must match some member of the class at the other end, searched in
        // AllBoldMembers and compared with AnsiSameText. One error is raised per unmatched
        // qualifier.
        for (int qualifierIndex = 0, lastQualifier = role.Qualifiers.Count - 1; qualifierIndex <= lastQualifier; qualifierIndex++)
        {
          bool found = false;
          for (int memberIndex = 0, lastMember = role.OtherEnd.MoldClass.AllBoldMembers.Count - 1; memberIndex <= lastMember; memberIndex++)
          {
            // Once a match is found, later members are skipped rather than breaking out, so the
            // loop still runs to the end of the member list.
            if (!found)
            {
              Elrevia.Delphi.System.AnsiString qualifierName; qualifierName.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(role.Qualifiers[qualifierIndex].name);
              Elrevia.Delphi.System.AnsiString memberName; memberName.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(
                role.OtherEnd.MoldClass.AllBoldMembers[memberIndex].name);
              found = Elrevia.Eco.Internal.BoldUtils.Unit.AnsiSameText(qualifierName, memberName);
            }
          }
          // found is false when no member matched, and also when the other end's class has no
          // members at all.
          if (!found)
          {
            string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationEndIllegalQualifier");
            object[] args = new object[2] {
              role.Qualifiers[qualifierIndex].name,
              role.name
            };
            AddError(message, args, role.Qualifiers[qualifierIndex]);
          }
        }
        // The rules below apply only when the call with role.name and an empty string returns
        // nonzero. Unnamed ends skip them.
        if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(role.name, "") != 0)
        {
          // A navigable multi end whose opposite end is a composite is an error; the akComposite
          // value is read from the other end, not this one.
          if (role.Navigable && role.Multi && role.OtherEnd.Aggregation == 
            Elrevia.Eco.Internal.BoldUMLTypes.TAggregationKind.akComposite)
          {
            string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationEndIsMultiWithOtherEndComposite");
            object[] args = new object[1] {
              role.name
            };
            AddError(message, args, role);
          }
          // A single end that is not navigable only gets a hint.
          if (!role.Multi && !role.Navigable)
          {
            string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAssociationEndIsSingleAndNotNAvigable");
            object[] args = new object[1] {
              role.name
            };
            AddHint(message, args, role);
          }
          // Ordered has meaning only for multi ends, so an ordered single end gets a hint naming
          // both the role and its association.
          if (!role.Multi && role.Ordered)
          {
            string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVInvalidAssociationEndOrderedandSingle");
            object[] args = new object[2] {
              role.name,
              role.Association.name
            };
            AddHint(message, args, role);
          }
          // Embedding hints apply only to stored associations; derived ones are skipped.
          if (!role.Association.Derived)
          {
            // Embed is read through StringToBoolean here, not TVIsTrue as elsewhere. A link-class
            // association with an embedded end gets a hint.
            if (role.Association.LinkClass != null && Elrevia.Eco.Internal.BoldTaggedValueSupport.TBoldTaggedValueSupport.StringToBoolean(Elrevia.Eco.Internal.BoldTaggedValueSupport.TBoldTaggedValueSupport.el.bgx, role[
              Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_EMBED
            ]))
            {
              string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVInvalidAssociationEndIndirectAndEmbed");
              object[] args = new object[2] {
                role.name,
                role.Association.name
              };
              AddHint(message, args, role);
            }
            // A multi end marked for embedding gets a hint.
            if (role.Multi && Elrevia.Eco.Internal.BoldTaggedValueSupport.TBoldTaggedValueSupport.StringToBoolean(Elrevia.Eco.Internal.BoldTaggedValueSupport.TBoldTaggedValueSupport.el.bgx, role[
              Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_EMBED
            ]))
            {
              string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVInvalidAssociationEndMultiAndEmbed");
              object[] args = new object[2] {
                role.name,
                role.Association.name
              };
              AddHint(message, args, role);
            }
          }
        }
      }
    }

    /// <summary>
    /// The general member checks from ValidateMember run first, so an empty attribute name is
    /// reported before any mapper check.
    /// </summary>
    internal void ValidateAttribute(Elrevia.Eco.Internal.BoldMeta.TMoldAttribute attribute)
    {
      ValidateMember(attribute);
      // The mapper check needs a named, effectively persistent attribute and a SQL configuration.
      if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(attribute.name, "") != 0 && 
        attribute.EffectivePersistent && HasSqlConfig())
      {
        // The mapper name comes from the attribute's mapper tag. The value named by DEFAULTNAME is
        // accepted without lookup; any other value must be found in
        // SQLDataBaseConfig.PersistenceMappers by FindByName.
        string mapperName = attribute[Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_PMAPPERNAME];
        Elrevia.Delphi.System.AnsiString mapper; mapper.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(mapperName);
        Elrevia.Delphi.System.AnsiString defaultName; defaultName.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(
          Elrevia.Eco.Internal.BoldDefs.Unit.DEFAULTNAME);
        // Unlike the class and model checks, attribute mappers are looked up in the
        // configuration's own mapper list rather than in BoldObjectPersistenceMappers or
        // BoldSystemPersistenceMappers.
        if (!Elrevia.Eco.Internal.BoldUtils.Unit.AnsiSameText(mapper, defaultName) && 
          SQLDataBaseConfig.PersistenceMappers.FindByName(mapperName) == null)
        {
          string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVAttributeUnknownMapper");
          object[] args = new object[2] {
            mapperName,
            attribute.name
          };
          AddError(message, args, attribute);
        }
      }
    }

    /// <summary>
    /// Validates one class. An empty name is reported alone, with nothing else checked. Otherwise
    /// the element names are checked, then table-mapping, mapper and locking rules when the class
    /// is persistent and SQL is configured. The versioning rule, each attribute and any link-class
    /// ends are checked in all cases.
    /// </summary>
    internal void ValidateClass(Elrevia.Eco.Internal.BoldMeta.TMoldClass moldClass)
    {
      Elrevia.Eco.Internal.BoldMeta.TMoldClass ancestor;
      string mapperName;
      // With an empty name nothing else is checked for this class, including its attributes.
      if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(moldClass.name, "") == 0)
      {
        string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVClassNameEmpty");
        object[] args = new object[0];
        AddError(message, args, moldClass);
      }
      else
      {
        ValidateElementNames(moldClass, moldClass.name);
        // Everything in this block concerns the database mapping and runs only for persistent
        // classes when a SQL configuration exists.
        if (moldClass.Persistent && HasSqlConfig())
        {
          // A class whose table-mapping tag selects children mapping has no table of its own, so
          // it must be abstract; a concrete class mapped this way is an error.
          if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(moldClass[
            Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_TABLEMAPPING
          ], Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TV_TABLEMAPPING_CHILDREN) == 0 && !moldClass.IsAbstract)
          {
            string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVChildrenMappedClass");
            object[] args = new object[1] {
              moldClass.name
            };
            AddError(message, args, moldClass);
          }
          // A root class (no superclass) cannot be mapped into its parent's table, since it has no
          // parent.
          if (moldClass.SuperClass == null && Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(moldClass[
            Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_TABLEMAPPING
          ], Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TV_TABLEMAPPING_PARENT) == 0)
          {
            string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVParentMappedClass");
            object[] args = new object[1] {
              moldClass.name
            };
            AddError(message, args, moldClass);
          }
          // Only a warning: parent mapping combined with at least one attribute among
          // AllBoldMembers whose allow-null tag is false, as found by HasNonNullableAttribute.
          if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(moldClass[
            Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_TABLEMAPPING
          ], Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TV_TABLEMAPPING_PARENT) == 0 && HasNonNullableAttribute(moldClass))
          {
            string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVParentMappedWithNotNullAttribute");
            object[] args = new object[1] {
              moldClass.name
            };
            AddWarning(message, args, moldClass);
          }
          // A persistent class may not inherit from a transient superclass.
          if (moldClass.SuperClass != null && !moldClass.SuperClass.Persistent)
          {
            string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVPersistenceSubClass");
            object[] args = new object[1] {
              moldClass.name
            };
            AddError(message, args, moldClass);
          }
          // A class mapped into its parent while that parent is itself mapped to its children
          // would leave neither with a table. The error names both the class and its superclass.
          if (moldClass.SuperClass != null && moldClass.SuperClass.Persistent && Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(moldClass[
            Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_TABLEMAPPING
          ], Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TV_TABLEMAPPING_PARENT) == 0 && Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(moldClass.SuperClass[
            Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_TABLEMAPPING
          ], Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TV_TABLEMAPPING_CHILDREN) == 0)
          {
            string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVRecursiveMapping");
            object[] args = new object[2] {
              moldClass.name,
              moldClass.SuperClass.name
            };
            AddError(message, args, moldClass);
          }
          // Class mappers are looked up in the global BoldObjectPersistenceMappers list by name;
          // the value named by DEFAULTNAME is exempt from the lookup.
          mapperName = moldClass[Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_PMAPPERNAME];
          Elrevia.Delphi.System.AnsiString mapper; mapper.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(mapperName);
          Elrevia.Delphi.System.AnsiString defaultName; defaultName.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(
            Elrevia.Eco.Internal.BoldDefs.Unit.DEFAULTNAME);
          if (!Elrevia.Eco.Internal.BoldUtils.Unit.AnsiSameText(mapper, defaultName) && 
            Elrevia.Eco.Internal.BoldPMapperLists.Unit.BoldObjectPersistenceMappers()[mapperName] == null)
          {
            string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVClassUnknownMapper");
            object[] args = new object[2] {
              mapperName,
              moldClass.name
            };
            AddError(message, args, moldClass);
          }
          // Timestamp optimistic locking needs the database configuration's UseTimestamp flag. The
          // effective mode is used, so it may come from an ancestor or the model rather than this
          // class's own tag.
          if (moldClass.EffectiveOptimisticLocking == Elrevia.Eco.Internal.BoldTaggedValueSupport.TBoldOptimisticLockingMode.bolmTimeStamp && 
            !SQLDataBaseConfig.UseTimestamp)
          {
            string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVInvalidMappingModeTimeStamp");
            object[] args = new object[1] {
              moldClass.name
            };
            AddError(message, args, moldClass);
          }
        }
        // A versioned class needs a versioned direct superclass; this is checked even without a
        // SQL configuration. Only the direct superclass is tested here, but each superclass is
        // validated in turn, so the whole chain is covered.
        if (moldClass.SuperClass != null && Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TVIsTrue(moldClass[
          Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_VERSIONED
        ]) && !Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TVIsTrue(moldClass.SuperClass[
          Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_VERSIONED
        ]))
        {
          string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVVersionedClassWithNonVersionedSuperClass");
          object[] args = new object[1] {
            moldClass.name
          };
          AddError(message, args, moldClass);
        }
        // Each attribute is validated through ValidateAttribute; inherited attributes are left to
        // their own classes.
        for (int attributeIndex = 0, lastAttribute = moldClass.Attributes.Count - 1; attributeIndex <= lastAttribute; attributeIndex++)
          ValidateAttribute(moldClass.Attributes[attributeIndex]);
        // Association is non-null when this class is the link class of an association.
        if (moldClass.Association != null)
        {
          // For every end of that association, the walk climbs from the link class through each
          // superclass. It reports an error whenever the link class or any ancestor is the type at
          // the other end. For example, a link class L with superclass S, where one end is typed
          // S, gives one error naming L and S.
          for (int roleIndex = 0, lastRole = moldClass.Association.Roles.Count - 1; roleIndex <= lastRole; roleIndex++)
          {
            ancestor = moldClass;
            while (ancestor != null)
            {
              if (object.Equals(ancestor, moldClass.Association.Roles[roleIndex].OtherEnd.MoldClass))
              {
                string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVLinkClassWithSuperClassAsEnd");
                object[] args = new object[2] {
                  moldClass.name,
                  ancestor.name
                };
                AddError(message, args, moldClass);
              }
              ancestor = ancestor.SuperClass;
            }
          }
        }
      }
    }

    /// <summary>
    /// Entry to the recursive member-name walk. The three lists start empty and are freed here once
    /// the walk from the root class returns. Classes not reachable from RootClass through
    /// SubClasses are never visited.
    /// </summary>
    internal void ValidateMemberNameUniqueness(Elrevia.Eco.Internal.BoldMeta.TMoldModel model)
    {
      NameLists lists;
      lists.Names = new Elrevia.Vcl.Classes.TStringList(); lists.ExpressionNames = new Elrevia.Vcl.Classes.TStringList(); 
        lists.DatabaseNames = new Elrevia.Vcl.Classes.TStringList();
      // Without a root class there is no tree to walk, so only an error is recorded and the lists
      // are freed unused.
      if (model.RootClass == null)
      {
        string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVRootClassMissing");
        object[] args = new object[0];
        AddError(message, args, model);
      }
      else
        CheckClassMemberNames(ref lists, this, model.RootClass);
      lists.Names.Free();
      lists.ExpressionNames.Free();
      lists.DatabaseNames.Free();
    }

    /// <summary>
    /// An empty member name is reported with the owning class's name as the argument. Otherwise the
    /// element-name checks run with the display name "Class.member".
    /// </summary>
    internal void ValidateMember(Elrevia.Eco.Internal.BoldMeta.TMoldMember member)
    {
      if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(member.name, "") == 0)
      {
        string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVMemberNameEmpty");
        object[] args = new object[1] {
          member.MoldClass.name
        };
        AddError(message, args, member);
      }
      else
        ValidateElementNames(member, member.MoldClass.name + "." + member.name);
    }

    /// <summary>
    /// Checks one element's names. The expanded expression name is checked first, for empty or OCL
    /// reserved. Then, only for elements that get a database name and have a SQL configuration, the
    /// SQL name is checked. At most one of the four SQL problems is reported per element, tested in
    /// the order empty, invalid syntax, SQL reserved, Bold reserved.
    /// </summary>
    internal void ValidateElementNames(Elrevia.Eco.Internal.BoldMeta.TMoldElement element, string displayName)
    {
      bool checkSqlName;
      Elrevia.Eco.Internal.BoldMeta.TMoldRole role;
      string name = GetExpressionName(element);
      string emptyMessage, invalidMessage, sqlReservedMessage, reservedMessage;
      // An empty expression name is reported, and the OCL reserved-word test is skipped because of
      // the else.
      if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(name, "") == 0)
      {
        string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVExpressionNameEmpty");
        object[] args = new object[1] {
          displayName
        };
        AddError(message, args, element);
      }
      else
        if (Unit.IsOclReservedWord(name))
        {
          string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVExpressionNameOCLReserved");
          object[] args = new object[2] {
            name,
            displayName
          };
          AddError(message, args, element);
        }
      // checkSqlName decides whether the element has its own table or column. Classes use
      // Persistent and attributes use EffectivePersistent. Any other element type, such as the
      // model itself, is never SQL-checked.
      checkSqlName = false;
      if (element as Elrevia.Eco.Internal.BoldMeta.TMoldClass != null)
        checkSqlName = ((Elrevia.Eco.Internal.BoldMeta.TMoldClass)element).Persistent;
      else
        if (element as Elrevia.Eco.Internal.BoldMeta.TMoldAttribute != null)
          checkSqlName = ((Elrevia.Eco.Internal.BoldMeta.TMoldAttribute)element).EffectivePersistent;
        else
          if (element as Elrevia.Eco.Internal.BoldMeta.TMoldRole != null)
          {
            // A role has a column only when its association is effectively persistent, the role is
            // single, and its embed tag is true. Multi or non-embedded ends are stored elsewhere,
            // so they are not checked here.
            role = (Elrevia.Eco.Internal.BoldMeta.TMoldRole)element;
            int embedded;
            if (role.Association.EffectivePersistent && !role.Multi && Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TVIsTrue(role[
              Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_EMBED
            ]))
              embedded = 1;
            else
              embedded = 0;
            checkSqlName = embedded != 0;
          }
      int internalStorage;
      // Elements whose storage tag checks as TV_STORAGE_EXTERNAL (the call returns 0) are dropped
      // from the SQL checks. This also requires checkSqlName to be set already, so the result
      // replaces rather than widens it.
      if (checkSqlName && Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(element[
        Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_STORAGE
      ], Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TV_STORAGE_EXTERNAL) != 0)
        internalStorage = 1;
      else
        internalStorage = 0;
      checkSqlName = internalStorage != 0;
      if (checkSqlName && HasSqlConfig())
      {
        // The message set follows the element kind: table messages for classes, column messages
        // for attributes and embedded roles. The arguments are the same in both cases.
        if (element as Elrevia.Eco.Internal.BoldMeta.TMoldClass != null)
        {
          emptyMessage = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVSQLTableNameEmpty");
          invalidMessage = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVTableNameInvalid");
          sqlReservedMessage = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVTableNameSQLReserved");
          reservedMessage = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVBoldTableReservedWord");
        }
        else
        {
          emptyMessage = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVSQLColumnNameEmpty");
          invalidMessage = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVColumnNameInvalid");
          sqlReservedMessage = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVColumnNameSQLReserved");
          reservedMessage = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVBoldColumnReservedWord");
        }
        // From here on name holds the SQL name rather than the expression name, so every later
        // message reports the database identifier.
        name = GetSqlName(element);
        if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(name, "") == 0)
        {
          object[] args = new object[1] {
            displayName
          };
          AddError(emptyMessage, args, element);
        }
        else
        {
          // The else chain means an identifier that fails the syntax check is not also tested
          // against the reserved-word lists.
          if (CheckSqlIdentifiers() && !Unit.IsValidSqlIdentifier(name))
          {
            object[] args = new object[2] {
              name,
              displayName
            };
            AddError(invalidMessage, args, element);
          }
          else
          {
            if (CheckSqlIdentifiers() && IsSqlReservedWord(name))
            {
              object[] args = new object[2] {
                name,
                displayName
              };
              AddError(sqlReservedMessage, args, element);
            }
            else
            {
              // The Bold reserved-word test runs whether or not CheckSqlIdentifiers is true, but
              // only after the syntax and SQL reserved checks pass.
              if (Unit.IsBoldReservedWord(name))
              {
                object[] args = new object[2] {
                  name,
                  displayName
                };
                AddError(reservedMessage, args, element);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Model-level warning: a model with any versioned class needs UseTimestamp in the database
    /// configuration. It is skipped when either the configuration or the model is missing.
    /// </summary>
    internal void ValidateTimestampSetting()
    {
      if (SQLDataBaseConfig != null && UMLModel != null && UMLModel.HasVersionedClass && !SQLDataBaseConfig.UseTimestamp)
      {
        string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVUseTimeStampRequired");
        object[] args = new object[0];
        AddWarning(message, args, UMLModel);
      }
    }

    /// <summary>
    /// Returns false at once for a null or empty word. Otherwise it scans SqlReservedWords in order
    /// and stops at the first entry for which AnsiSameText succeeds, so the cost grows with the
    /// list length.
    /// </summary>
    internal bool IsSqlReservedWord([System.Runtime.InteropServices.InAttribute]string word)
    {
      bool result = false;
      if ((word?.Length ?? 0) != 0)
      {
        for (int index = 0, last = SqlReservedWords.Count - 1; index <= last; index++)
        {
          // The word is converted again on each pass of the loop, because it is rebuilt alongside
          // each reserved word.
          Elrevia.Delphi.System.AnsiString wordText; wordText.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(
            word);
          Elrevia.Delphi.System.AnsiString reservedWord; reservedWord.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(
            SqlReservedWords.get_Strings(index));
          if (Elrevia.Eco.Internal.BoldUtils.Unit.AnsiSameText(wordText, reservedWord))
          {
            result = true;
            break;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Access path to the lazily built list; each read goes through GetSqlReservedWords, which
    /// builds the list only on the first call.
    /// </summary>
    internal Elrevia.Vcl.Classes.TStringList SqlReservedWords =>
      GetSqlReservedWords();

    /// <summary>
    /// Runs a full validation from a clean state. The log is started before any check and ended
    /// after all of them, including when UMLModel is null, in which case only the timestamp setting
    /// is checked.
    /// </summary>
    public void Validate()
    {
      // Results from any earlier call are cleared first, so calling Validate twice does not
      // accumulate duplicates.
      ClearViolations();
      Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().StartLog(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sLogValidatingModel"));
      ValidateTimestampSetting();
      if (UMLModel != null)
      {
        Elrevia.Eco.Internal.BoldMeta.TMoldModel model = UMLModel;
        Elrevia.Vcl.Classes.TStringList tableNames, expressionNames, classNames;
        string mapperName;
        object[] emptyNameArgs;
        if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(model.name, "") == 0)
        {
          string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVModelNameEmpty");
          emptyNameArgs = new object[0];
          AddError(message, emptyNameArgs, UMLModel);
        }
        // The model's own names go through ValidateElementNames; the model is neither class,
        // attribute nor role, so no SQL name check applies to it.
        ValidateElementNames(UMLModel, UMLModel.name);
        mapperName = model[Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_PMAPPERNAME];
        Elrevia.Delphi.System.AnsiString mapper; mapper.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(mapperName);
        Elrevia.Delphi.System.AnsiString defaultName; defaultName.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(
          Elrevia.Eco.Internal.BoldDefs.Unit.DEFAULTNAME);
        // The model-level mapper is looked up in BoldSystemPersistenceMappers, and only with a SQL
        // configuration; the value named by DEFAULTNAME passes unchecked.
        if (!Elrevia.Eco.Internal.BoldUtils.Unit.AnsiSameText(mapper, defaultName) && HasSqlConfig() && 
          Elrevia.Eco.Internal.BoldPMapperLists.Unit.BoldSystemPersistenceMappers()[mapperName] == null)
        {
          string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVModelUnknownMapper");
          object[] args = new object[2] {
            mapperName,
            model.name
          };
          AddError(message, args, UMLModel);
        }
        // Three parallel lists find clashes between classes. Each entry is the upper-cased name
        // with the class as its object. tableNames only receives persistent classes under a SQL
        // configuration, so it can be shorter than the other two.
        classNames = new Elrevia.Vcl.Classes.TStringList();
        expressionNames = new Elrevia.Vcl.Classes.TStringList();
        tableNames = new Elrevia.Vcl.Classes.TStringList();
        for (int classIndex = 0, lastClass = model.Classes.Count - 1; classIndex <= lastClass; classIndex++)
        {
          classNames.AddObject(Elrevia.Eco.Internal.BoldUtils.Unit.AnsiUpperCase(model.Classes[classIndex].name), model.Classes[classIndex]);
          expressionNames.AddObject(Elrevia.Eco.Internal.BoldUtils.Unit.AnsiUpperCase(model.Classes[classIndex].ExpandedExpressionName), model.Classes[classIndex]);
          if (HasSqlConfig() && model.Classes[classIndex].Persistent)
            tableNames.AddObject(Elrevia.Eco.Internal.BoldUtils.Unit.AnsiUpperCase(GetSqlName(model.Classes[classIndex])), model.Classes[classIndex]);
        }
        // After sorting, equal keys sit next to each other, so comparing each entry with the next
        // finds every clash. For example, "ITEM", "ITEM", "ITEM" gives two errors, at index 0 and
        // index 1.
        classNames.Sort();
        expressionNames.Sort();
        tableNames.Sort();
        // The pair loop runs to Count - 2, covering every adjacent pair of the two full lists.
        // With one class or none it does not run at all.
        for (int index = 0, lastPair = model.Classes.Count - 2; index <= lastPair; index++)
        {
          // Only the first class of each equal adjacent pair is reported, with its own name as the
          // argument.
          if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(classNames.get_Strings(index), classNames.get_Strings(
            index + 1)) == 0)
          {
            string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVClassNameExists");
            object[] args = new object[1] {
              ((Elrevia.Eco.Internal.BoldMeta.TMoldClass)classNames.get_Objects(index)).name
            };
            AddError(message, args, (Elrevia.Eco.Internal.BoldMeta.TMoldClass)classNames.get_Objects(index));
          }
          if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(expressionNames.get_Strings(index), expressionNames.get_Strings(
            index + 1)) == 0)
          {
            string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVExpressionNameExists");
            object[] args = new object[2] {
              ((Elrevia.Eco.Internal.BoldMeta.TMoldClass)expressionNames.get_Objects(index)).ExpandedExpressionName,
              ((Elrevia.Eco.Internal.BoldMeta.TMoldClass)expressionNames.get_Objects(index)).name
            };
            AddError(message, args, (Elrevia.Eco.Internal.BoldMeta.TMoldClass)expressionNames.get_Objects(index));
          }
          // The extra bound keeps the table comparison inside the shorter tableNames list. For
          // example, with three classes of which two are persistent, index runs 0 to 1 but only
          // index 0 is compared for tables.
          if (index < tableNames.Count - 1 && Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(
            tableNames.get_Strings(index), tableNames.get_Strings(index + 1)) == 0 && HasSqlConfig())
          {
            string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVTableNameExists");
            // The table error names the SQL name and both clashing classes, taken from the
            // adjacent entries index and index + 1.
            object[] args = new object[3] {
              GetSqlName((Elrevia.Eco.Internal.BoldMeta.TMoldClass)tableNames.get_Objects(index)),
              ((Elrevia.Eco.Internal.BoldMeta.TMoldClass)tableNames.get_Objects(index)).name,
              ((Elrevia.Eco.Internal.BoldMeta.TMoldClass)tableNames.get_Objects(index + 1)).name
            };
            AddError(message, args, (Elrevia.Eco.Internal.BoldMeta.TMoldClass)tableNames.get_Objects(index));
          }
        }
        classNames.Free();
        expressionNames.Free();
        tableNames.Free();
        // Progress counts one step per class plus one per association, matching the two loops
        // below; the name-uniqueness walk adds no steps.
        Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().ProgressMax = model.Classes.Count + model.Associations.Count;
        Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().Progress = 0;
        for (int index = 0, lastClass = model.Classes.Count - 1; index <= lastClass; index++)
        {
          ValidateClass(model.Classes[index]);
          Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().ProgressStep();
        }
        for (int index = 0, lastAssociation = model.Associations.Count - 1; index <= lastAssociation; index++)
        {
          ValidateAssociation(model.Associations[index]);
          Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().ProgressStep();
        }
        // Member-name clashes are checked last, after every class and association has been
        // validated individually.
        ValidateMemberNameUniqueness(model);
      }
      Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().EndLog();
    }

    /// <summary>
    /// Returns true when any attribute among AllBoldMembers, inherited ones included, has an
    /// allow-null tag that TVIsFalse accepts. Non-attribute members are ignored.
    /// </summary>
    private static bool HasNonNullableAttribute(Elrevia.Eco.Internal.BoldMeta.TMoldClass moldClass)
    {
      bool result = false;
      for (int index = 0, last = moldClass.AllBoldMembers.Count - 1; index <= last; index++)
      {
        if (moldClass.AllBoldMembers[index] as Elrevia.Eco.Internal.BoldMeta.TMoldAttribute != null)
        {
          int notNull;
          // Once result is true the condition always sets notNull to 1, so the loop keeps the true
          // value through the remaining members. For example, attributes with allow-null tags
          // true, false, true give false, true, true.
          if (!result && !Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TVIsFalse(((Elrevia.Eco.Internal.BoldMeta.TMoldAttribute)moldClass.AllBoldMembers[index])[
            Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_ALLOWNULL
          ]))
            notNull = 0;
          else
            notNull = 1;
          result = notNull != 0;
        }
      }
      return result;
    }

    /// <summary>
    /// Looks up name in the list. On a clash not yet reported, it records two mirrored errors, one
    /// on the new element and one on the element already in the list. Then it always appends the
    /// name with the element, even after a clash, so later lookups can still hit it.
    /// </summary>
    private static void CheckDuplicateName([System.Runtime.InteropServices.InAttribute]ModelValidator validator, Elrevia.Vcl.Classes.TStringList names, string className, string name, Elrevia.Eco.Internal.BoldMeta.TMoldElement element, string message, ref bool reported, bool markReported)
    {
      NameContext context;
      context.Name = name;
      int existing = names.IndexOf(context.Name);
      // IndexOf returns -1 when the name is absent; the reported flag suppresses any error once an
      // earlier check on this member has already been reported.
      if (existing != -1 && !reported)
        if (!(names.get_Objects(existing) is Elrevia.Eco.Internal.BoldMeta.TMoldMethod) || !(element is Elrevia.Eco.Internal.BoldMeta.TMoldMethod))
        {
          // The arguments are the name, the class being walked, and both members qualified with
          // their own owning class. For example, "Title" in Book clashing with "Title" inherited
          // from Item reports "Book.Title" against "Item.Title".
          object[] args = new object[4] {
            context.Name,
            className,
            QualifiedMemberName(ref context, element),
            QualifiedMemberName(ref context, (Elrevia.Eco.Internal.BoldMeta.TMoldElement)names.get_Objects(existing))
          };
          validator.AddError(message, args, element);
          object[] otherArgs = new object[4] {
            context.Name,
            className,
            QualifiedMemberName(ref context, (Elrevia.Eco.Internal.BoldMeta.TMoldElement)names.get_Objects(existing)),
            QualifiedMemberName(ref context, element)
          };
          validator.AddError(message, otherArgs, (Elrevia.Eco.Internal.BoldMeta.TMoldElement)names.get_Objects(existing));
          // Only the plain-name check passes true here, so a member-name clash suppresses the
          // expression-name and column-name reports for the same member, while those two never
          // suppress each other.
          if (markReported)
            reported = true;
        }
      names.AddObject(context.Name, element);
    }

    /// <summary>
    /// Builds "OwningClass.checkedName" for members and returns an empty string for any other
    /// element. The checked name comes from context rather than element.name, so for the column
    /// list it is the SQL name, for example "Book.TITLE_COL".
    /// </summary>
    private static string QualifiedMemberName([System.Runtime.InteropServices.InAttribute]ref NameContext context, Elrevia.Eco.Internal.BoldMeta.TMoldElement element)
    {
      if (element as Elrevia.Eco.Internal.BoldMeta.TMoldMember != null)
        return ((Elrevia.Eco.Internal.BoldMeta.TMoldMember)element).MoldClass.name + "." + context.Name;
      else
        return "";
    }

    /// <summary>
    /// Depth-first walk of the class tree. It saves the three list lengths, adds this class's
    /// attributes, stored roles and link-class ends, and recurses into each subclass so subclasses
    /// are checked against every inherited name. It then truncates the lists back to the saved
    /// lengths so sibling subtrees never see each other's names.
    /// </summary>
    private static void CheckClassMemberNames([System.Runtime.InteropServices.InAttribute]ref NameLists lists, [System.Runtime.InteropServices.InAttribute]ModelValidator validator, Elrevia.Eco.Internal.BoldMeta.TMoldClass moldClass)
    {
      ClassContext context = default(ClassContext);
      context.aClass = moldClass;
      // These counts mark where this class's entries begin; the while loops at the end delete from
      // these positions until the lists are back to the state they had on entry.
      int databaseNameCount = lists.DatabaseNames.Count; int nameCount = lists.Names.Count; int expressionNameCount = lists.ExpressionNames.Count;
      // For each attribute, the plain name, the expanded expression name and, where the attribute
      // is stored in a database column, the SQL name are checked in that order. The reported flag
      // is reset so each attribute is reported independently.
      for (int index = 0, last = context.aClass.Attributes.Count - 1; index <= last; index++)
      {
        context.reported = false;
        CheckDuplicateName(validator, lists.Names, context.aClass.name, context.aClass.Attributes[index].name, context.aClass.Attributes[index], 
          Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVMemberNameExists"), 
                  ref context.reported, true);
        CheckDuplicateName(validator, lists.ExpressionNames, context.aClass.name, context.aClass.Attributes[index].ExpandedExpressionName, 
          context.aClass.Attributes[index], Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
            typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), 
          "Elrevia.Eco.Internal.BoldMoldConsts:sUMVExpressionNameExists2"), ref context.reported, 
          false);
        // Column names are only tracked for effectively persistent attributes under a SQL
        // configuration whose storage tag does not check as TV_STORAGE_EXTERNAL (the call returns
        // nonzero), since external storage has no column here.
        if (context.aClass.Attributes[index].EffectivePersistent && validator.HasSqlConfig() && Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(
          context.aClass.Attributes[index][Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_STORAGE], 
            Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TV_STORAGE_EXTERNAL) != 0)
          CheckDuplicateName(validator, lists.DatabaseNames, context.aClass.name, validator.GetSqlName(context.aClass.Attributes[index]), context.aClass.Attributes[index], 
            Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), 
            "Elrevia.Eco.Internal.BoldMoldConsts:sUMVColumnNameExists"), ref context.reported, false);
      }
      // Roles of this class are added unless their association's storage tag checks as
      // TV_STORAGE_EXTERNAL (the call returns 0).
      for (int index = 0, last = context.aClass.Roles.Count - 1; index <= last; index++)
      {
        if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(context.aClass.Roles[index].Association[
          Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_STORAGE], Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TV_STORAGE_EXTERNAL) != 0)
          CheckRoleNames(ref lists, validator, ref context, context.aClass.Roles[index]);
      }
      // A link class also takes on both ends of its association as members. Roles[0] and Roles[1]
      // are used directly, which assumes the association has two ends.
      if (context.aClass.Association != null)
      {
        CheckRoleNames(ref lists, validator, ref context, context.aClass.Association.Roles[0]);
        CheckRoleNames(ref lists, validator, ref context, context.aClass.Association.Roles[1]);
      }
      // Subclasses are visited while this class's names are still in the lists; that is how
      // inherited clashes are found.
      for (int index = 0, last = context.aClass.SubClasses.Count - 1; index <= last; index++)
        CheckClassMemberNames(ref lists, validator, context.aClass.SubClasses[index]);
      // Truncation restores the lists to their length on entry. For example, root "Name" with
      // subclasses A and B each adding "Code": A sees [Name, Code]; after A returns the list is
      // [Name] again, so B adds its "Code" without an error.
      while (lists.DatabaseNames.Count > databaseNameCount)
        lists.DatabaseNames.Delete(databaseNameCount);
      while (lists.Names.Count > nameCount)
        lists.Names.Delete(nameCount);
      while (lists.ExpressionNames.Count > expressionNameCount)
        lists.ExpressionNames.Delete(expressionNameCount);
    }

    /// <summary>
    /// Adds one role to the lists for the class being walked, using the same three-step order as
    /// for attributes. Roles that are not navigable and belong to a derived association are skipped
    /// entirely.
    /// </summary>
    private static void CheckRoleNames([System.Runtime.InteropServices.InAttribute]ref NameLists lists, [System.Runtime.InteropServices.InAttribute]ModelValidator validator, [System.Runtime.InteropServices.InAttribute]ref ClassContext context, Elrevia.Eco.Internal.BoldMeta.TMoldRole role)
    {
      if (role.Navigable || !role.Association.Derived)
      {
        // Resetting the shared flag makes each role's checks independent of the previous attribute
        // or role.
        context.reported = false;
        CheckDuplicateName(validator, lists.Names, context.aClass.name, role.name, role, Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
          typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVMemberNameExists"),
                ref context.reported, true);
        CheckDuplicateName(validator, lists.ExpressionNames, context.aClass.name, role.ExpandedExpressionName, role, Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
          typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVExpressionNameExists2"), 
          ref context.reported, false);
        // A role's SQL name is tracked whenever its association is effectively persistent under a
        // SQL configuration. Unlike ValidateElementNames, this does not require the role to be
        // single or embedded.
        if (role.Association.EffectivePersistent && validator.HasSqlConfig())
          CheckDuplicateName(validator, lists.DatabaseNames, context.aClass.name, validator.GetSqlName(role), role, Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
            typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), "Elrevia.Eco.Internal.BoldMoldConsts:sUMVColumnNameExists"), 
            ref context.reported, false);
      }
    }

    /// <summary>
    /// Forces the static initializer of Unit to run before any ModelValidator member is used. Unit
    /// supplies SQL_RESERVED_WORDS and the identifier and reserved-word tests used above.
    /// </summary>
    static ModelValidator()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
  }
}
