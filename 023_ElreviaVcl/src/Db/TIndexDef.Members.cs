/*
 * Index-definition setters compare the new text with the stored text through CompareStrings and
 * call Changed(false) only when they differ; TIndexDefs gains an FDataSet property that reads and
 * writes its field a.
 */
namespace Elrevia.Vcl.Db
{
    public partial class TIndexDef
    {
        /// <summary>A non-empty expression makes this an expression index.</summary>
        internal void SetExpression(string value)
        {
            // An empty value leaves the index unchanged, even when it currently holds an
            // expression.
            if (!string.IsNullOrEmpty(value) && Elrevia.Delphi.System.Unit.CompareStrings(value, Expression) != 0)
            {
                optionFlags |= TIndexOptions.ixExpression;
                expressionText = value;
                Changed(false);
            }
        }

        /// <summary>Setting the fields makes this a field index again.</summary>
        internal void SetFields(string value)
        {
            if (Elrevia.Delphi.System.Unit.CompareStrings(value, Fields) != 0)
            {
                optionFlags &= ~TIndexOptions.ixExpression;
                // SetFields and SetExpression both store into expressionText; in this code only
                // ixExpression tells the two uses apart.
                expressionText = value;
                Changed(false);
            }
        }

        internal void SetCaseInsFields(string value)
        {
            if (Elrevia.Delphi.System.Unit.CompareStrings(value, caseInsensitiveFields) != 0)
            {
                caseInsensitiveFields = value;
                Changed(false);
            }
        }

        internal void SetDescFields(string value)
        {
            if (Elrevia.Delphi.System.Unit.CompareStrings(value, descendingFields) != 0)
            {
                descendingFields = value;
                Changed(false);
            }
        }
    }

    public partial class TIndexDefs
    {
        internal TDataSet FDataSet { get => a; set => a = value; }
    }
}
