namespace Elrevia.Vcl.DBXpress
{
    /// <summary>
    /// Three cursor options numbered 0 to 2 over uint.
    /// </summary>
    public enum TSQLCursorOption : uint
    {
        eCurObjectAttrName = 0,
        eCurObjectTypeName = 1,
        eCurParentFieldID = 2
    }
}
