namespace Elrevia.Vcl.IBExtract
{
    /// <summary>A privilege's bit and its name in a GRANT.</summary>
    public struct TPrivTypes
    {
        public byte PrivFlag;
        public string PrivString;
    }

    /// <summary>A column type code of RDB$FIELDS and its name in DDL.</summary>
    public struct TSQLType
    {
        public short SqlType;
        public string TypeName;
    }
}
