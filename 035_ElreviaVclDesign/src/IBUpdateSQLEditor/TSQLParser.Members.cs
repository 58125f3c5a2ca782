using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Design.IBUpdateSQLEditor
{
  /// <summary>
  /// Reads an update editor's statements token by token: the tables a SELECT reads from, and the table, the set
  /// fields and the where fields of an UPDATE. A token is a name (quoted names keep their case), a prefix
  /// "alias." before a name, a number, a comma, "=", a parenthesis or anything else.
  /// </summary>
  public partial class TSQLParser
  {
    readonly string FText;
    int FPos;
    string FTokenString = "";
    TSQLToken FToken;
    bool FSymbolQuoted;

    public TSQLParser(string Text)
    {
      FText = Text ?? "";
      NextToken();
    }

    public void Free() { }

    /// <summary>Back to the start of the text, for the next Get method.</summary>
    public void ResetIndex()
    {
      FPos = 0;
      NextToken();
    }

    bool SymbolIs(string Value) => FToken == TSQLToken.stSymbol && string.Equals(FTokenString, Value, System.StringComparison.OrdinalIgnoreCase);

    /// <summary>Reads the next token; at the end of the text an exception ends the scans that run past it.</summary>
    TSQLToken NextToken()
    {
      while (FPos < FText.Length && char.IsWhiteSpace(FText[FPos])) FPos++;
      FSymbolQuoted = false;
      if (FPos >= FText.Length) { FTokenString = ""; return FToken = TSQLToken.stEnd; }
      char c = FText[FPos];
      int start = FPos;
      if (c == '"' || c == '[')
      {
        char close = c == '"' ? '"' : ']';
        int end = FText.IndexOf(close, FPos + 1);
        if (end < 0) end = FText.Length;
        FTokenString = FText.Substring(FPos + 1, end - FPos - 1);
        FPos = System.Math.Min(end + 1, FText.Length);
        FSymbolQuoted = true;
        FToken = TSQLToken.stSymbol;
      }
      else if (char.IsLetter(c) || c == '_' || c == '$')
      {
        while (FPos < FText.Length && (char.IsLetterOrDigit(FText[FPos]) || FText[FPos] == '_' || FText[FPos] == '$')) FPos++;
        FTokenString = FText.Substring(start, FPos - start);
        FToken = TSQLToken.stSymbol;
      }
      else if (char.IsDigit(c))
      {
        while (FPos < FText.Length && (char.IsDigit(FText[FPos]) || FText[FPos] == '.')) FPos++;
        FTokenString = FText.Substring(start, FPos - start);
        return FToken = TSQLToken.stNumber;
      }
      else
      {
        FPos++;
        FTokenString = c.ToString();
        return FToken = c == ',' ? TSQLToken.stComma : c == '=' ? TSQLToken.stEQ : c == '(' ? TSQLToken.stLParen : c == ')' ? TSQLToken.stRParen : TSQLToken.stOther;
      }
      // A name followed by a dot is the alias of the name after it.
      if (FPos < FText.Length && FText[FPos] == '.') { FPos++; FToken = TSQLToken.stAlias; }
      return FToken;
    }

    TSQLToken Next()
    {
      if (FToken == TSQLToken.stEnd) throw new System.InvalidOperationException("End of SQL");
      return NextToken();
    }

    /// <summary>The tables after FROM, each with whether its name was quoted.</summary>
    public void GetSelectTableNames(TStrings List)
    {
      List.BeginUpdate();
      try
      {
        List.Clear();
        if (!SymbolIs("SELECT")) return;
        try
        {
          while (!SymbolIs("FROM")) Next();
          Next();
          while (FToken == TSQLToken.stSymbol)
          {
            List.AddObject(FTokenString, FSymbolQuoted);
            if (Next() == TSQLToken.stSymbol) Next();
            if (FToken != TSQLToken.stComma) break;
            Next();
          }
        }
        catch (System.InvalidOperationException) { }
      }
      finally { List.EndUpdate(); }
    }

    public void GetUpdateTableName(ref string TableName) =>
      TableName = SymbolIs("UPDATE") && Next() == TSQLToken.stSymbol ? FTokenString : "";

    public void GetUpdateFields(TStrings List)
    {
      List.BeginUpdate();
      try
      {
        List.Clear();
        if (!SymbolIs("UPDATE")) return;
        try
        {
          while (!SymbolIs("SET")) Next();
          Next();
          while (true)
          {
            if (FToken == TSQLToken.stAlias) Next();
            if (FToken != TSQLToken.stSymbol) break;
            List.Add(FTokenString);
            if (Next() != TSQLToken.stEQ) break;
            while (Next() != TSQLToken.stComma) if (SymbolIs("WHERE")) return;
            Next();
          }
        }
        catch (System.InvalidOperationException) { }
      }
      finally { List.EndUpdate(); }
    }

    public void GetWhereFields(TStrings List)
    {
      List.BeginUpdate();
      try
      {
        List.Clear();
        if (!SymbolIs("UPDATE")) return;
        try
        {
          while (!SymbolIs("WHERE")) Next();
          Next();
          while (true)
          {
            while (FToken == TSQLToken.stAlias || FToken == TSQLToken.stLParen) Next();
            if (FToken != TSQLToken.stSymbol) break;
            List.Add(FTokenString);
            if (Next() != TSQLToken.stEQ) break;
            do
            {
              Next();
              if (FToken == TSQLToken.stEnd) return;
            }
            while (!SymbolIs("AND"));
            Next();
          }
        }
        catch (System.InvalidOperationException) { }
      }
      finally { List.EndUpdate(); }
    }
  }
}
