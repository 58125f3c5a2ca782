/*
 * Extracts names from SQL text: table names after FROM in a SELECT, plus the table, SET fields and
 * WHERE comparison fields of an UPDATE. Parsing state lives in token, tokenString and
 * symbolQuoted, which are checked after each call to a. Reset sets source back to text and token
 * to stSymbol before calling a again. The list methods clear the list, walk the tokens, and
 * swallow any exception, so names added before a failure remain.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Vcl.Design.Updsqled {
public partial class TSQLParser
{
	internal string text;
	
	internal string source;
	
	internal string tokenSource;
	
	internal string tokenString;
	
	internal TSQLToken token;
	
	internal bool symbolQuoted;
	
	internal bool SymbolIs(string Value)
	{
		// Keyword matching ignores case, so select and SELECT both match, but only on symbol
		// tokens.
		return this.token == TSQLToken.stSymbol && Elrevia.Vcl.SysUtils.Unit.CompareText(this.tokenString, Value) == 0;
	}
	
	internal void Reset()
	{
		this.source = this.text;
		this.token = TSQLToken.stSymbol;
		this.a();
	}
	
	public TSQLParser(string Text) : base()
	{
		this.text = Text;
		this.source = Text;
		this.a();
	}
	
	public void GetSelectTableNames(TStrings List)
	{
		List.BeginUpdate();
		try
		{
			List.Clear();
			if (this.SymbolIs("SELECT"))
			{
				try
				{
					while (!this.SymbolIs("FROM")) this.a();
					this.a();
					while (this.token == TSQLToken.stSymbol)
					{
						// Each name is stored with its symbolQuoted flag as the list object. A
						// second symbol right after the name, as in FROM Orders O, is passed over
						// before the check for a comma.
						List.AddObject(this.tokenString, this.symbolQuoted);
						if (this.a() == TSQLToken.stSymbol) this.a();
						if (this.token != TSQLToken.stComma)
						{
							break;
						}
						this.a();
					}
				}
				catch
				{
				}
			}
		}
		finally
		{
			List.EndUpdate();
		}
		
	}
	
	public void GetUpdateTableName(ref string TableName)
	{
		// The result is empty unless the text starts with UPDATE and the token returned by a right
		// after it is a symbol.
		TableName = (this.SymbolIs("UPDATE") && this.a() == TSQLToken.stSymbol) ? (this.tokenString) : ("");
	}
	
	public void GetUpdateFields(TStrings List)
	{
		List.BeginUpdate();
		try
		{
			List.Clear();
			if (this.SymbolIs("UPDATE"))
			{
				try
				{
					while (!this.SymbolIs("SET")) this.a();
					this.a();
					while (true)
					{
						// An alias token before a field is skipped, and collection stops at the
						// first name not followed by stEQ.
						if (this.token == TSQLToken.stAlias) this.a();
						if (this.token != TSQLToken.stSymbol)
						{
							break;
						}
						List.Add(this.tokenString);
						if (this.a() != TSQLToken.stEQ)
						{
							break;
						}
						while (this.a() != TSQLToken.stComma) if (this.SymbolIs("WHERE")) return;
						this.a();
					}
				}
				catch
				{
				}
			}
		}
		finally
		{
			List.EndUpdate();
		}
		
	}
	
	public void GetWhereFields(TStrings List)
	{
		List.BeginUpdate();
		try
		{
			List.Clear();
			if (this.SymbolIs("UPDATE"))
			{
				try
				{
					while (!this.SymbolIs("WHERE")) this.a();
					this.a();
					while (true)
					{
						while (this.token == TSQLToken.stAlias || this.token == TSQLToken.stLParen) this.a();
						if (this.token != TSQLToken.stSymbol)
						{
							break;
						}
						List.Add(this.tokenString);
						if (this.a() != TSQLToken.stEQ)
						{
							break;
						}
						do
						{
							this.a();
							// Hitting stEnd while looking for AND returns normally, so the field
							// of a last condition without a following AND is kept.
							if (this.token == TSQLToken.stEnd) return;
						}
						while (!this.SymbolIs("AND"));
						this.a();
					}
				}
				catch
				{
				}
			}
		}
		finally
		{
			List.EndUpdate();
		}
		
	}
}}
