/*
 * Describes one index in a collection: its name, options, field list or expression, and extra
 * field lists for descending and case-insensitive order. Expression and Fields share one stored
 * string, and the ixExpression option decides which of the two exposes it. The Options and Source
 * setters call Changed(false) only when the value differs. Assign copies every property inside a
 * BeginUpdate/EndUpdate pair on the owning collection.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Db {
  public partial class TIndexDef : TNamedItem {
    internal string sourceText;
    internal string expressionText;
    internal string descendingFields;
    internal string caseInsensitiveFields;
    internal TIndexOptions optionFlags;
    internal int groupingLevelValue;

    /// <summary>
    /// Example: with expressionText set to "UPPER(NAME)" and ixExpression on, Expression returns
    /// that text and Fields returns "". Clearing the flag swaps the two.
    /// </summary>
    internal string GetExpression() {
      if ((Options & TIndexOptions.ixExpression) != 0) return expressionText; else return "";
    }

    internal string GetFields() {
      if ((Options & TIndexOptions.ixExpression) != 0) return ""; else return expressionText;
    }

    internal void SetOptions(TIndexOptions value) {
      if (value != optionFlags) {
        optionFlags = value;
        base.Changed(false);
      }
    }
    
    internal void SetSource([In] string value) {
      // Change notification fires only when the helper returns nonzero for the new and old text.
      if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(value, sourceText) != 0) {
        sourceText = value;
        base.Changed(false);
      }
    }

    protected internal override string GetDisplayName() {
      string displayName = base.GetDisplayName();
      // The name becomes "<Primary>" only when the helper returns 0 for the base display name
      // against "" and ixPrimary is among the flags. Otherwise the base name is returned.
      if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(displayName, "") == 0 && (optionFlags & TIndexOptions.ixPrimary) != 0) displayName = "<Primary>";
      return displayName;
    }

    /// <summary>
    /// Fields and Options are stored directly rather than through the setters, so construction
    /// raises no Changed call.
    /// </summary>
    public TIndexDef(TIndexDefs Owner, [In] string Name, [In] string Fields, TIndexOptions Options)
      : base(Owner) {
      base.a = Name;
      expressionText = Fields;
      optionFlags = Options;
    }

    public override void Assign(MarshalByRefObject ASource) {
      if (ASource is TIndexDef) {
        if (base.Collection != null) base.Collection.BeginUpdate();
        try {
          TIndexDef source = ASource as TIndexDef;
          // Options is copied first so that the target's ixExpression flag already matches the
          // source when Expression and Fields are set. The source returns "" for whichever of
          // those two its flag does not select.
          Options = source.Options;
          Name = source.Name;
          Source = source.Source;
          Expression = source.Expression;
          Fields = source.Fields;
          DescFields = source.DescFields;
          CaseInsFields = source.CaseInsFields;
          GroupingLevel = source.GroupingLevel;
        } finally {
          if (base.Collection != null) base.Collection.EndUpdate();
        }
      } else base.Assign(ASource);
    }

    [Browsable(false)]
    public string FieldExpression { get { return expressionText; } }

    [Browsable(true)]
    public string CaseInsFields { get { return caseInsensitiveFields; } [param: In] set { SetCaseInsFields(value); } }

    [Browsable(true)]
    public string DescFields { get { return descendingFields; } [param: In] set { SetDescFields(value); } }

    [Browsable(true)]
    public string Expression { get { return GetExpression(); } [param: In] set { SetExpression(value); } }

    [Browsable(true)]
    public string Fields { get { return GetFields(); } [param: In] set { SetFields(value); } }

    [DefaultValue((short) (0))]
    [Browsable(true)]
    public TIndexOptions Options { get { return optionFlags; } set { SetOptions(value); } }

    [Browsable(true)]
    public string Source { get { return sourceText; } [param: In] set { SetSource(value); } }

    [DefaultValue(0)]
    [Browsable(true)]
    public int GroupingLevel { get { return groupingLevelValue; } set { groupingLevelValue = value; } }

    static TIndexDef() {
      RuntimeHelpers.RunClassConstructor(typeof (Unit).TypeHandle);
    }

    public TIndexDef(TCollection Collection) : base(Collection) {
    }
  }
}
