/*
 * Runs SQL text, table names, stored procedures or metadata requests through driver command and
 * cursor handles, and exposes the rows as a forward-only, read-only dataset. Opening goes
 * OpenCursor → SetPrepared(true) → PrepareStatement, which calls CheckStatement to allocate the
 * command handle and GetQueryFromType to build the text to prepare. InternalOpen →
 * ExecuteStatement then binds parameters and obtains FCursor, InternalInitFieldDefs turns column
 * metadata into field definitions, and GetRecord and GetFieldData read rows and columns.
 * FStatement, FCursor, FStatementOpen, FPrepared, FNativeCommand, FParams and FClonedConnection
 * are shared by these steps, and the cursor is always released before the statement. The PS*
 * overrides let a provider read key fields, indexes, parameters and transactions from this
 * dataset.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DBXpress;
using Elrevia.Vcl.DBCommon;

namespace Elrevia.Vcl.SqlExpr
{
	public partial class TCustomSQLDataSet : Elrevia.Vcl.Db.TDataSet
	{
		/// <summary>
		/// Managed blob scratch buffer. SetBufferLength resizes it while keeping its leading bytes,
		/// and AllocBuffers sizes it to MaxBlobSize shifted left by 10, so a MaxBlobSize of 4 gives
		/// 4096 bytes.
		/// </summary>
		internal byte[] FBlobBuffer;
		/// <summary>
		/// Unmanaged block of CalcFieldsSize bytes taken from FBufferList. Each calculated field
		/// owns a flag byte at Field.Offset followed by Field.DataSize data bytes; SetFieldData
		/// writes this layout and GetCalcFieldData reads it.
		/// </summary>
		internal System.IntPtr FCalculatedFields;
		/// <summary>
		/// Set when a statement is prepared, so that unpreparing captures RowsAffected before the
		/// statement handle is released.
		/// </summary>
		internal bool FCheckRowsAffected;
		/// <summary>
		/// Set only when the connection handed out for the statement is a clone. GetConnection
		/// prefers it, and FreeStatement frees it.
		/// </summary>
		internal TSQLConnection FClonedConnection;
		/// <summary>
		/// Left-trimmed text from SetCommandText; it is read as SQL, a table name or a procedure
		/// name depending on FCommandType.
		/// </summary>
		internal string FCommandText;
		internal TSQLCommandType FCommandType;
		/// <summary>
		/// Byte size of the blob being read. Going through the CurrentBlobSize setter also resizes
		/// FBlobBuffer to match.
		/// </summary>
		internal uint FCurrentBlobSize;
		internal Elrevia.Vcl.Db.TDataLink FDataLink;
		internal string FDesignerData;
		/// <summary>
		/// When true, ExecuteStatement fetches the statement's next cursor instead of executing
		/// again and skips parameter binding, and SetPrepared sets FPrepared without freeing the
		/// cursor.
		/// </summary>
		internal bool FGetNextRecordSet;
		internal Elrevia.Vcl.Db.TIndexDefs FIndexDefs;
		/// <summary>
		/// Marks that index definitions were loaded. ClearIndexDefs resets it, and the PS* methods
		/// and GetKeyFieldNames check it before calling AddIndexDefs.
		/// </summary>
		internal bool FIndexDefsExist;
		/// <summary>
		/// Last error text composed by SQLError. CheckStatement clears it, and CheckPrepareError
		/// treats a non-empty value as the error to raise again.
		/// </summary>
		internal string FLastError;
		/// <summary>
		/// Backs MaxBlobSize. Zero means not yet set; SetConnection then reads the connection's
		/// "BlobSize" parameter and stores -1 when that value is missing or not an integer.
		/// </summary>
		internal int FBlobSize;
		/// <summary>
		/// Starts at the column count in InternalInitFieldDefs and grows by the length of each
		/// non-blob column whose length exceeds the running total.
		/// </summary>
		internal uint FRecordSize;
		/// <summary>
		/// Command text after parameter parsing. CheckStatement rebuilds it only when it is empty,
		/// and PropertyChanged and SetFCommandText empty it.
		/// </summary>
		internal string FNativeCommand;
		internal bool FGetMetadata;
		internal bool FNumericMapping;
		internal bool FParamCheck;
		/// <summary>
		/// Cached parameter count; -1 means GetParamCount must compute it. CloseStatement and
		/// FreeStatement reset it to -1.
		/// </summary>
		internal int FParamCount;
		internal Elrevia.Vcl.Db.TParams FParams;
		internal bool FPrepared;
		/// <summary>
		/// SPParamDesc entries for the stored procedure, loaded lazily by GetProcParams and indexed
		/// in step with Params.
		/// </summary>
		internal Elrevia.Vcl.Classes.TList FProcParams;
		/// <summary>
		/// Cached result of GetRecordCount; -1 means it must be counted again. ExecuteStatement and
		/// PropertyChanged reset it.
		/// </summary>
		internal int FRecordCount;
		/// <summary>
		/// Cached affected-row count. A value of 0 or less makes GetRowsAffected ask the driver
		/// again.
		/// </summary>
		internal int FRowsAffected;
		internal TSQLSchemaInfo FSchemaInfo;
		internal string FSortFieldNames;
		/// <summary>
		/// Driver command handle, or IntPtr.Zero when none is allocated. FreeStatement releases it
		/// after releasing FCursor.
		/// </summary>
		internal System.IntPtr FStatement;
		internal TSQLConnection FSQLConnection;
		/// <summary>
		/// Driver cursor handle, or IntPtr.Zero when no result set is open; IsCursorOpen reports
		/// the dataset open exactly when this is non-zero.
		/// </summary>
		internal System.IntPtr FCursor;
		internal bool FStatementOpen;
		/// <summary>
		/// Passed to the command as its transaction id option only when it is greater than zero.
		/// </summary>
		internal short FTransactionLevel;
		internal string FSchemaName;
		internal Elrevia.Vcl.Db.TDBBufferList FBufferList;

		internal bool FieldDefsExist(string FieldDefList)
		{
			bool R = false;
			R = true;
			int I = 1;
			while ((I <= (FieldDefList?.Length ?? 0)))
			{
				R = FindField(Elrevia.Vcl.Db.Unit.ExtractFieldName(FieldDefList, ref I)) != null;
				if (!(R))
					break;
			}
			return R;
		}

		/// <summary>
		/// With a connection, the flag is passed on to it. Without one, only eConnect and
		/// eReconnect report a missing connection; other flags return quietly.
		/// </summary>
		internal void CheckConnection(EConnectFlag Flag)
		{
			if ((FSQLConnection != null))
				FSQLConnection.CheckConnection(Flag);
			else
			{
				if (Flag == EConnectFlag.eConnect || Flag == EConnectFlag.eReconnect)
					Elrevia.Vcl.Db.Unit.DatabaseError(((Elrevia.Vcl.SqlConst.Unit.SMissingSQLConnection)), null);
			}
		}

		/// <summary>
		/// Changes text only when it contains no "?" and contains "select" in any letter case; then
		/// AddParamSQLForDetail appends conditions built from Params. "select * from T" is
		/// rewritten, while "select * from T where id = ?" comes back unchanged.
		/// </summary>
		internal string ParamCommand(string ASQL)
		{
			if ((Elrevia.Delphi.System.Unit.Pos(("?"), ASQL) == 0) && (Elrevia.Delphi.System.Unit.Pos(("select"), Elrevia.Vcl.SysUtils.Unit.LowerCase(ASQL)) > 0))
				return Elrevia.Vcl.DBCommon.Unit.AddParamSQLForDetail(Params, ASQL, true, "");
			else
				return ASQL;
		}

		/// <summary>
		/// Allocates a fresh command handle. It clears FLastError, requires a connection, takes the
		/// statement connection (keeping it when it is a clone), frees any older statement and
		/// requires an open connection handle. With ForSchema true it stops there, because
		/// OpenSchema works through metadata instead of a command.
		/// </summary>
		internal void CheckStatement([DefaultParameterValue((false))] bool ForSchema)
		{
			FLastError = "";
			TSQLConnection TempConnection = null;
			// Default rowset size, used when the connection has no "RowsetSize" parameter or its
			// value does not parse.
			int I = 20;
			if ((FSQLConnection == null))
				Elrevia.Vcl.Db.Unit.DatabaseError(((Elrevia.Vcl.SqlConst.Unit.SMissingSQLConnection)), null);
			TempConnection = FSQLConnection.GetConnectionForStatement();
			if ((TempConnection.isClone))
				FClonedConnection = TempConnection;
			if ((TempConnection.LoadParamsOnConnect))
				TempConnection.LoadParamsFromIniFile("");
			// The old handle is released first, so that getSQLCommand below does not overwrite a
			// live handle.
			if ((FStatement != System.IntPtr.Zero))
				FreeStatement();
			if ((TempConnection.Connection == System.IntPtr.Zero))
				Elrevia.Vcl.Db.Unit.DatabaseError(((Elrevia.Vcl.SqlConst.Unit.SDatabaseOpen)), this);
			if (!(ForSchema))
			{
				if ((FCommandText?.Length ?? 0) == 0)
					Elrevia.Vcl.Db.Unit.DatabaseError(((Elrevia.Vcl.SqlConst.Unit.SEmptySQLStatement)), this);
				Check(Elrevia.Vcl.DBXpress.Unit.ISQLConnection_getSQLCommand(TempConnection.Connection, out FStatement), TSQLExceptionType.exceptCommand);
				// A value such as " 50 " is trimmed and parsed to 50, while "abc" fails to parse
				// and falls back to 20.
				if (((FSQLConnection.Params.get_Values(("RowsetSize"))?.Length ?? 0) != 0))
				{
					try
					{
						I = Elrevia.Vcl.SysUtils.Unit.StrToInt(Elrevia.Vcl.SysUtils.Unit.Trim(FSQLConnection.Params.get_Values(("RowsetSize"))));
					}
					catch (Exception)
					{
						I = 20;
					}
				}
				Elrevia.Vcl.DBXpress.Unit.ISQLCommand_SetOption(FStatement, TSQLCommandOption.eCommRowsetSize, I);
				FStatementOpen = true;
				if (FTransactionLevel > ((short)(0)))
					Elrevia.Vcl.DBXpress.Unit.ISQLCommand_SetOption(FStatement, TSQLCommandOption.eCommTransactionID, (int)FTransactionLevel);
				// Native text is built once per command text. With parameters, ReplaceParams
				// rewrites it using the parameter count and the connection's quote character.
				if (((FNativeCommand?.Length ?? 0) == 0))
				{
					if ((FParams.Count > 0))
						FNativeCommand = Unit.ReplaceParams(CommandText, FParams.Count, TempConnection.GetQuoteChar());
					else
						FNativeCommand = CommandText;
				}
			}
		}

		/// <summary>
		/// Handles calculated fields only, meaning FieldNo below 1. It reads the flag byte at
		/// Field.Offset and, when that byte is non-zero, copies the DataSize bytes after it into
		/// Dest. With Offset 10 and DataSize 4, bytes 11 to 14 are copied. It returns false for a
		/// zero flag or a data field.
		/// </summary>
		internal bool GetCalcFieldData(Elrevia.Vcl.Db.TField Field, ref IntPtr Dest)
		{
			int J = 0, L = 0;
			bool Result = false;
			IntPtr Source = FCalculatedFields;
			if (Field.FieldNo < 1)
			{
				Source = (System.IntPtr)(((long)(Source)) + Field.Offset);
				if ((Marshal.ReadByte(Source) != 0))
				{
					L = 1;
					for (J = L; J <= Field.DataSize; J++)
						Marshal.WriteByte(Dest, J - 1, Marshal.ReadByte(Source, J));
					Result = true;
				}
			}
			return Result;
		}

		/// <summary>
		/// Builds a separate dataset whose query returns no rows ("where 0 = 1"), so that its
		/// fields reveal the table's column types. With no name given, the table is taken from
		/// CommandText with its first seven characters replaced by " select * from ". It returns
		/// null when no name results or opening fails, and the caller must free the returned
		/// dataset.
		/// </summary>
		internal TCustomSQLDataSet CreateCheckQuery(string TableName)
		{
			TCustomSQLDataSet Query = null;
			string QuoteChar = null;
			if ((TableName?.Length ?? 0) == 0)
				TableName = Elrevia.Vcl.DBCommon.Unit.GetTableNameFromSQL(" select * from " + CopyString(CommandText, 8, (CommandText?.Length ?? 0) - 7));
			if ((TableName?.Length ?? 0) == 0)
				Query = null;
			else
			{
				Query = new TCustomSQLDataSet(null);
				try
				{
					Query.SetConnection(SQLConnection);
					QuoteChar = FSQLConnection.GetQuoteChar();
					Query.CommandText = " select * from " + QuoteChar + TableName + QuoteChar + " where " + " 0 = 1";
					Query.Active = true;
				}
				catch (Exception)
				{
					// The failed query is freed and Query ends up null, so callers see failure as
					// a null result rather than an exception.
					object TempQuery = Query;
					Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref TempQuery);
					Query = TempQuery as TCustomSQLDataSet;
				}
			}
			return Query;
		}

		/// <summary>
		/// Loads the descriptions only while connected and only once. When disconnected and nothing
		/// is cached, it returns null.
		/// </summary>
		internal TList GetProcParams()
		{
			if ((FSQLConnection.Connected) && (FProcParams == null))
			{
				FProcParams = new TList();
				FSQLConnection.GetProcedureParams(CommandText, FSchemaInfo.PackageName, FSchemaName, FProcParams);
			}
			return FProcParams;
		}

		internal TSQLConnection GetConnection()
		{
			if (FClonedConnection != null)
				return FClonedConnection;
			else
				return FSQLConnection;
		}

		/// <summary>
		/// Counts changes of iParamNum from one entry to the next, starting from 0, so entries that
		/// share a number count once. Numbers 1,1,1,2 give 2. ProcParams is indexed with the range
		/// of Params, so it must hold at least Params.Count entries.
		/// </summary>
		internal virtual int GetObjectProcParamCount()
		{
			GetProcParams();
			SPParamDesc FieldSPDesc = null;
			int FieldParam = 0;
			int result = 0;
			FieldParam = 0;
			result = 0;
			for (int i = 0; i < Params.Count; i++)
			{
				FieldSPDesc = ProcParams.get_Items(i) as SPParamDesc;
				if ((FieldSPDesc.iParamNum != FieldParam))
					result++;
				FieldParam = FieldSPDesc.iParamNum;
			}
			return result;
		}

		/// <summary>
		/// Returns the cached count unless it is -1. For a stored procedure with any parameter
		/// typed from ftADT up to but not including ftReference, it counts through
		/// GetObjectProcParamCount. Otherwise, or if that count is 0, it uses FParams.Count. The
		/// computed value is not written back to FParamCount.
		/// </summary>
		internal virtual int GetParamCount()
		{
			int R = 0;
			R = FParamCount;
			if ((R == -1))
			{
				R = 0;
				if ((FParams != null))
				{
					if ((FCommandType == TSQLCommandType.ctStoredProc))
						for (int J = 0; J < Params.Count; J++)
						{
							Elrevia.Vcl.Db.TFieldType DataType = Params.get_Items(J).DataType;
							if (DataType >= TFieldType.ftADT && DataType < TFieldType.ftReference)
							{
								R = GetObjectProcParamCount();
								break;
							}
						}
					if ((R == 0))
						R = FParams.Count;
				}
			}
			return R;
		}

		/// <summary>
		/// Builds the text that PrepareStatement prepares. With schema "S", table "Orders" and
		/// SortFieldNames "Id", it yields " select * from " + the quoted form of "S.Orders" + "
		/// order by Id". A stored procedure yields "S.name". Any other type yields FNativeCommand,
		/// plus an order by clause if CommandText has none.
		/// </summary>
		internal virtual string GetQueryFromType()
		{
			System.Text.StringBuilder Query = null;
			string Result = null;
			Query = new System.Text.StringBuilder(2 * (FCommandText?.Length ?? 0));
			switch (CommandType)
			{
				case TSQLCommandType.ctTable:
					if ((FSchemaName?.Length ?? 0) != 0)
					{
						Query.Append(FSchemaName);
						Query.Append(".");
						// When sorting, or when no native text exists yet, the raw command text is
						// qualified; otherwise the parsed native text is.
						if (((FSortFieldNames?.Length ?? 0) != 0) || ((FNativeCommand?.Length ?? 0) == 0))
							Query.Append(FCommandText);
						else
							Query.Append(FNativeCommand);
						Result = Unit.AddQuoteCharToObjectName(this, Query.ToString(), FSQLConnection.QuoteChar);
					}
					else
						Result = Unit.AddQuoteCharToObjectName(this, FCommandText, FSQLConnection.QuoteChar);
					if ((FSortFieldNames?.Length ?? 0) != 0)
					{
						// The builder is emptied so it can be reused for the sorted select, after
						// Result has already captured the quoted name.
						Query.Remove(0, Query.Length);
						Query.Append(" select * from ");
						Query.Append(Result);
						Query.Append(" order by ");
						Query.Append(FSortFieldNames);
						return Query.ToString();
					}
					else
						return ((" select * from ") + (Result));
				case TSQLCommandType.ctStoredProc:
					if ((FSchemaName?.Length ?? 0) != 0)
					{
						Query.Append(FSchemaName);
						Query.Append(".");
					}
					Query.Append(FCommandText);
					return Query.ToString();
			}
			Query.Append(FNativeCommand);
			if ((FSortFieldNames?.Length ?? 0) > 0)
			{
				// The check reads FCommandText, so an existing " order by " written in any letter
				// case stops a second one from being appended.
				if ((Elrevia.Delphi.System.Unit.Pos((" order by "), Elrevia.Vcl.SysUtils.Unit.LowerCase(FCommandText)) == 0))
				{
					Query.Append(" order by ");
					Query.Append(FSortFieldNames);
				}
			}
			return Query.ToString();
		}

		/// <summary>
		/// A positive cached count is returned as is. Otherwise it asks the driver when a statement
		/// exists, or uses 0 without one, and caches the value.
		/// </summary>
		internal int GetRowsAffected()
		{
			uint Temp = 0;
			if ((FRowsAffected > 0))
				return FRowsAffected;
			else
			{
				if ((FStatement != System.IntPtr.Zero))
					Check(Elrevia.Vcl.DBXpress.Unit.ISQLCommand_getRowsAffected(FStatement, ref Temp), TSQLExceptionType.exceptCommand);
				else
					Temp = 0;
				FRowsAffected = (int)(Temp);
				return (int)(Temp);
			}
		}

		internal void AllocBuffers()
		{
			if ((MaxBlobSize > 0))
				FBlobBuffer = SetBufferLength(FBlobBuffer, MaxBlobSize << 10);
			if ((CalcFieldsSize > 0))
				FCalculatedFields = FBufferList.AllocHGlobal(CalcFieldsSize);
		}

		/// <summary>
		/// Fills the descriptor from the cursor's metadata for a 1-based column number. The name is
		/// read into a builder with capacity 32, and any non-zero read-only answer sets
		/// fldrREADONLY.
		/// </summary>
		internal void GetFieldDesc(ushort FieldNo, ref Elrevia.Vcl.DBXpress.FLDDesc FieldDesc)
		{
			FieldDesc.iFldNum = FieldNo;
			System.Text.StringBuilder ColumnName = new System.Text.StringBuilder(32);
			Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getColumnName(FCursor, FieldNo, ColumnName);
			FieldDesc.szName = ColumnName.ToString();
			Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getColumnType(FCursor, FieldNo, ref FieldDesc.iFldType, ref FieldDesc.iSubType);
			Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getColumnLength(FCursor, FieldNo, ref FieldDesc.iLen);
			Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getColumnPrecision(FCursor, FieldNo, ref FieldDesc.iUnits1);
			Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getColumnScale(FCursor, FieldNo, ref FieldDesc.iUnits2);
			Elrevia.Delphi.System.LongBool ReadOnly = default(Elrevia.Delphi.System.LongBool);
			Elrevia.Vcl.DBXpress.Unit.ISQLCursor_isReadOnly(FCursor, FieldNo, ref ReadOnly);
			if (ReadOnly != (Elrevia.Delphi.System.LongBool)0)
				FieldDesc.efldrRights = Elrevia.Vcl.DBXpress.FLDRights.fldrREADONLY;
		}

		internal void ReadDesignerData(Elrevia.Vcl.Classes.TReader Reader)
		{
			FDesignerData = Reader.ReadString();
		}

		/// <summary>
		/// Reopens this detail dataset to pick up new master values. It does so only when the
		/// master is active and not in dsSetKey, and display controls stay disabled around the
		/// reopen.
		/// </summary>
		internal void RefreshParams()
		{
			DisableControls();
			try
			{
				if ((FDataLink.DataSource != null))
				{
					Elrevia.Vcl.Db.TDataSet DataSet = FDataLink.DataSource.DataSet;
					if (DataSet?.Active == true && DataSet.State != TDataSetState.dsSetKey)
					{
						Close();
						Open();
					}
				}
			}
			finally
			{
				EnableControls();
			}
		}

		/// <summary>
		/// Requires the dataset to be inactive. It unregisters from the old connection and
		/// registers with the new one. BlobSize is read from the connection only while FBlobSize is
		/// still 0, so a MaxBlobSize set earlier, or an earlier -1, survives a connection change.
		/// </summary>
		internal virtual void SetConnection(TSQLConnection Value)
		{
			CheckInactive();
			if ((FSQLConnection != null))
				FSQLConnection.UnRegisterClient(this);
			FSQLConnection = Value;
			if ((FSQLConnection != null))
			{
				FSQLConnection.RegisterClient(this, (Elrevia.Vcl.Db.TConnectChangeEvent)null);
				if ((FBlobSize == 0))
				{
					if (((FSQLConnection.Params.get_Values(("BlobSize"))?.Length ?? 0) != 0))
					{
						try
						{
							FBlobSize = Elrevia.Vcl.SysUtils.Unit.StrToInt(Elrevia.Vcl.SysUtils.Unit.Trim(FSQLConnection.Params.get_Values(("BlobSize"))));
						}
						catch (Exception)
						{
							FBlobSize = -1;
						}
					}
					else
						FBlobSize = -1;
				}
			}
		}

		internal void SetCurrentBlobSize(uint Value)
		{
			FCurrentBlobSize = Value;
			// The buffer is resized along with the size; existing bytes up to the new length are
			// kept by SetBufferLength.
			FBlobBuffer = SetBufferLength(FBlobBuffer, (int)FCurrentBlobSize);
		}

		/// <summary>
		/// Reports an error if the source already links back to this dataset, and assigns the link
		/// only when the source actually changes.
		/// </summary>
		internal void SetDataSource(Elrevia.Vcl.Db.TDataSource Value)
		{
			if (IsLinkedTo(Value))
				Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.DBConsts.Unit.SCircularDataLink, this);
			if (!object.Equals(FDataLink.DataSource, Value))
				FDataLink.DataSource = Value;
		}

		internal void SetParamsList(Elrevia.Vcl.Db.TParams Value)
		{
			// Copies parameter values into the existing list instead of replacing the list object.
			FParams.AssignValues(Value);
		}

		/// <summary>
		/// Rebuilds Params from the procedure's parameter descriptions. The current values are
		/// first copied into List, the descriptions are reloaded and loaded into List, and Params
		/// is replaced only when List ended up non-empty. A failure while loading frees the
		/// descriptions and leaves Params untouched.
		/// </summary>
		internal void SetParamsFromProcedure()
		{
			Elrevia.Vcl.Db.TParams List = new Elrevia.Vcl.Db.TParams();
			try
			{
				try
				{
					List.AssignValues(Params);
					if ((FProcParams != null))
						Unit.FreeProcParams(ref FProcParams);
					// The setter stores the new list in FProcParams. Because FProcParams is then
					// non-null, the ProcParams getter on the next line returns this same list
					// without loading again.
					ProcParams = new Elrevia.Vcl.Classes.TList();
					FSQLConnection.GetProcedureParams(CommandText, FSchemaInfo.PackageName, FSchemaName, ProcParams);
					Unit.LoadParamListItems(List, FProcParams);
				}
				catch (Exception)
				{
					Unit.FreeProcParams(ref FProcParams);
				}
				if ((List.Count > 0))
					Params.Assign(List);
			}
			finally
			{
				List.Free();
			}
		}

		/// <summary>
		/// Copies CommandText into FNativeCommand, and List.Parse rewrites it and returns the table
		/// name. Parameter types come from the fields of a master dataset or, at design time, from
		/// a check query. Every parameter is forced to ptInput. Without a connection or parameters,
		/// Params is cleared.
		/// </summary>
		internal void SetParamsFromSQL(Elrevia.Vcl.Db.TDataSet DataSet, bool RefreshParams)
		{
			TSQLParams List = null;
			int I = 0;
			Elrevia.Vcl.Db.TField Field = null;
			bool WasDataSetActive = false;
			string TableName = null;
			bool TempDataSet = false;
			FNativeCommand = CopyString(CommandText, 1, CommandText?.Length ?? 0);
			if ((CommandType == TSQLCommandType.ctStoredProc))
				SetParamsFromProcedure();
			else
			{
				List = new TSQLParams(this);
				try
				{
					TableName = List.Parse(ref FNativeCommand, true);
					List.AssignValues(Params);
					if ((SQLConnection != null) && (List.Count > 0))
					{
						// Starts true so that a check query created here is not deactivated below;
						// it is freed in the finally block instead.
						WasDataSetActive = true;
						if ((DataSet == null))
						{
							// The check query is built only at design time and only when parsing
							// found a table name.
							if (((TableName?.Length ?? 0) != 0) && (Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) != 0)
							{
								DataSet = CreateCheckQuery(TableName);
								if ((DataSet != null))
									TempDataSet = true;
							}
						}
						else
						{
							WasDataSetActive = DataSet.Active;
							if (!DataSet.Active)
								DataSet.Active = true;
						}
						for (I = 0; I < List.Count; I++)
							List.get_Items(I).ParamType = Elrevia.Vcl.Db.TParamType.ptInput;
						// Positional binding, where parameter i takes field i, needs the parameter
						// count to equal the field count; name binding has no such limit.
						if ((DataSet != null) && (!List.BindAllFields || List.Count == DataSet.FieldCount))
						{
							try
							{
								for (I = 0; I < List.Count; I++)
								{
									if (List.BindAllFields)
										Field = DataSet.Fields.get_Fields(I);
									else if (List.FFieldNames.Count > I)
									{
										// When RefreshParams is true, the field name recorded
										// during parsing is looked up; otherwise the parameter's
										// own name is used.
										if (RefreshParams)
											Field = DataSet.FieldByName(List.GetFieldName(I));
										else
											Field = DataSet.FieldByName(List.get_Items(I).Name);
									}
									else
										Field = null;
									if ((Field != null))
									{
										// A string field becomes ftFixedChar when its FixedChar
										// flag is set and ftString otherwise; other field types
										// are copied as they are.
										if (Field.DataType != TFieldType.ftString)
											List.get_Items(I).DataType = Field.DataType;
										else if ((Field as Elrevia.Vcl.Db.TStringField).FixedChar)
											List.get_Items(I).DataType = TFieldType.ftFixedChar;
										else
											List.get_Items(I).DataType = TFieldType.ftString;
									}
								}
							}
							catch (Exception)
							{
							}
						}
						if ((List.Count > 0))
							Params.Assign(List);
						// A dataset that was opened only for this lookup is closed again, so its
						// prior state is kept.
						if ((DataSet != null) && !WasDataSetActive)
							DataSet.Active = false;
					}
					else
						Params.Clear();
				}
				finally
				{
					List.Free();
					if (TempDataSet)
						DataSet.Free();
				}
			}
		}

		/// <summary>
		/// True connects first. In schema mode, preparing means CheckStatement(true) and
		/// unpreparing means FreeStatement. Otherwise only a real change acts: preparing needs no
		/// live statement and calls PrepareStatement, while unpreparing saves the row count, frees
		/// the statement and lets the connection disconnect if it can. Exceptions are caught here,
		/// the statement is freed and FPrepared is cleared, so callers detect failure through
		/// CheckPrepareError.
		/// </summary>
		internal void SetPrepared(bool Value)
		{
			if (Value)
				CheckConnection(EConnectFlag.eConnect);
			if (FGetNextRecordSet)
				FPrepared = Value;
			else
				FreeCursor();
			if (SchemaInfo.FType != TSchemaType.stNoSchema)
			{
				if (Value)
					CheckStatement(true);
				else
					FreeStatement();
			}
			else if (Value != Prepared)
			{
				try
				{
					if (Value)
					{
						if ((FStatement != System.IntPtr.Zero))
							Elrevia.Vcl.Db.Unit.DatabaseError(((Elrevia.Vcl.SqlConst.Unit.SSQLDataSetOpen)), this);
						// -1 makes the next RowsAffected read ask the driver instead of returning
						// a stale count.
						FRowsAffected = -1;
						FCheckRowsAffected = true;
						PrepareStatement();
					}
					else
					{
						if (FCheckRowsAffected)
							FRowsAffected = RowsAffected;
						FreeStatement();
						if ((FSQLConnection != null))
							FSQLConnection.CheckDisconnect();
					}
					FPrepared = Value;
				}
				catch (Exception)
				{
					if ((FStatement != System.IntPtr.Zero))
						FreeStatement();
					FPrepared = false;
				}
			}
		}

		/// <summary>
		/// Requires the dataset to be inactive. PropertyChanged runs after the new type is stored,
		/// so it also clears the command text, sort fields and parameters.
		/// </summary>
		internal virtual void SetCommandType(TSQLCommandType Value)
		{
			if (FCommandType != Value)
			{
				CheckInactive();
				FCommandType = Value;
				PropertyChanged();
				DataEvent(Elrevia.Vcl.Db.TDataEvent.dePropertyChange, null);
			}
		}

		internal void WriteDesignerData(Elrevia.Vcl.Classes.TWriter Writer)
		{
			Writer.WriteString(FDesignerData);
		}

		internal void SetSchemaName(string Value)
		{
			FSchemaName = Value;
		}

		/// <summary>
		/// With an object name, sends it to the driver as a qualified name and reads back the
		/// catalog, schema and object name through a 256-byte buffer that is zeroed before each
		/// read. The catalog then falls back to the "Database" parameter, and the schema to
		/// SchemaName and then to "USER_NAME". Non-empty values are set on the metadata handle.
		/// </summary>
		internal void SetSchemaOption()
		{
			ushort Status = 0;
			short Length = 0;
			IntPtr Buffer = IntPtr.Zero;
			string Schema = null;
			string ObjectName = FSchemaInfo.ObjectName;
			string Catalog = null;
			if ((ObjectName?.Length ?? 0) != 0)
			{
				Status = Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(GetConnection().SQLConnection, TSQLConnectionOption.eConnQualifiedName, ObjectName);
				if (Status != 0)
					SQLError(Status, TSQLExceptionType.exceptConnection);
				try
				{
					Buffer = Marshal.AllocHGlobal(256);
					Elrevia.Vcl.DBCommon.Unit.InitializeBuffer(Buffer, 256, 0);
					Status = Elrevia.Vcl.DBXpress.Unit.ISQLConnection_GetOption(GetConnection().SQLConnection, TSQLConnectionOption.eConnCatalogName, Buffer, 256, out Length);
					if (Status != 0)
						SQLError(Status, TSQLExceptionType.exceptConnection);
					// Length is the byte count the driver reported, so only that many characters
					// are converted.
					Catalog = Marshal.PtrToStringAnsi(Buffer, Length);
					Elrevia.Vcl.DBCommon.Unit.InitializeBuffer(Buffer, 256, 0);
					Status = Elrevia.Vcl.DBXpress.Unit.ISQLConnection_GetOption(GetConnection().SQLConnection, TSQLConnectionOption.eConnSchemaName, Buffer, 256, out Length);
					if (Status != 0)
						SQLError(Status, TSQLExceptionType.exceptConnection);
					Schema = Marshal.PtrToStringAnsi(Buffer, Length);
					Elrevia.Vcl.DBCommon.Unit.InitializeBuffer(Buffer, 256, 0);
					Status = Elrevia.Vcl.DBXpress.Unit.ISQLConnection_GetOption(GetConnection().SQLConnection, TSQLConnectionOption.eConnObjectName, Buffer, 256, out Length);
					if (Status != 0)
						SQLError(Status, TSQLExceptionType.exceptConnection);
					FSchemaInfo.ObjectName = Marshal.PtrToStringAnsi(Buffer, Length);
				}
				finally
				{
					Marshal.FreeHGlobal(Buffer);
				}
			}
			if ((Catalog?.Length ?? 0) == 0)
				Catalog = GetConnection().Params.get_Values("Database");
			if ((Catalog?.Length ?? 0) > 0)
				Status = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_SetOption(GetConnection().MetaData, TSQLMetaDataOption.eMetaCatalogName, Catalog);
			if (Status != 0)
				SQLError(Status, TSQLExceptionType.exceptMetaData);
			if ((Schema?.Length ?? 0) == 0)
				Schema = SchemaName;
			if ((Schema?.Length ?? 0) == 0)
				Schema = GetConnection().Params.get_Values("USER_NAME");
			if ((Schema?.Length ?? 0) > 0)
				Status = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_SetOption(GetConnection().MetaData, TSQLMetaDataOption.eMetaSchemaName, Schema);
			if (Status != 0)
				SQLError(Status, TSQLExceptionType.exceptMetaData);
		}

		/// <summary>
		/// Uses transaction id 1, the same as PSStartTransaction, so commit or rollback applies to
		/// the transaction started there, at the connection's isolation level.
		/// </summary>
		protected internal override void PSEndTransaction(bool Commit)
		{
			Elrevia.Vcl.DBXpress.TTransactionDesc TransDesc = default(Elrevia.Vcl.DBXpress.TTransactionDesc);
			TransDesc.TransactionID = 1;
			TransDesc.GlobalID = 0;
			TransDesc.IsolationLevel = FSQLConnection.transIsolationLevel;
			TransDesc.CustomIsolation = 0;
			if (Commit)
				FSQLConnection.Commit(TransDesc);
			else
				FSQLConnection.Rollback(TransDesc);
		}

		protected internal override void PSExecute()
		{
			InternalExecSQL(false);
		}

		protected internal override int PSExecuteStatement(string ASQL, Elrevia.Vcl.Db.TParams AParams, ref object ResultSet)
		{
			return FSQLConnection.Execute(ASQL, AParams, ref ResultSet);
		}

		/// <summary>
		/// Adds the connection's LocaleCode as an "LCID" attribute, marked not to be included in
		/// delta packets.
		/// </summary>
		protected internal override void PSGetAttributes(Elrevia.Vcl.Classes.TList List)
		{
			base.PSGetAttributes(List);
			Elrevia.Vcl.Db.TPacketAttribute Attribute = default(Elrevia.Vcl.Db.TPacketAttribute);
			Attribute.Name = "LCID";
			Attribute.Value = (object)Elrevia.Vcl.Variants.OleVariantHelper.op_Implicit(FSQLConnection.LocaleCode);
			Attribute.IncludeInDelta = false;
			List.Add(Attribute);
		}

		/// <summary>
		/// Tries the base order first, then an index derived from the ORDER BY of the generated
		/// query, then the first primary index whose fields all exist here. A matching primary
		/// index is copied into a TIndexDef with no owning collection.
		/// </summary>
		protected internal override Elrevia.Vcl.Db.TIndexDef PSGetDefaultOrder()
		{
			Elrevia.Vcl.Db.TIndexDef Result = base.PSGetDefaultOrder();
			if ((Result == null))
				Result = Elrevia.Vcl.DBCommon.Unit.GetIndexForOrderBy(GetQueryFromType(), this);
			if ((Result == null) && CommandType != TSQLCommandType.ctStoredProc)
			{
				if (SchemaInfo.FType == TSchemaType.stNoSchema)
				{
					if (!FIndexDefsExist)
						AddIndexDefs(this, "");
					for (int I = 0; I < IndexDefs.Count; I++)
					{
						if ((IndexDefs.get_Items(I).Options & Elrevia.Vcl.Db.TIndexOptions.ixPrimary) != 0 && IndexFieldsExist(this, IndexDefs.get_Items(I).Fields))
						{
							Result = new Elrevia.Vcl.Db.TIndexDef((Elrevia.Vcl.Classes.TCollection)null);
							Result.Assign(IndexDefs.get_Items(I));
							break;
						}
					}
				}
			}
			return Result;
		}

		/// <summary>
		/// Stored procedures and schema datasets return null. Otherwise, when the base finds
		/// nothing, it takes the first unique index whose fields all exist in the dataset. With no
		/// fields defined, any unique index qualifies. If none matches it returns "".
		/// </summary>
		protected internal override string PSGetKeyFields()
		{
			bool Found = false;
			int Position = 0;
			string Result = null;
			if (CommandType != TSQLCommandType.ctStoredProc)
			{
				if (SchemaInfo.FType == TSchemaType.stNoSchema)
				{
					Result = base.PSGetKeyFields();
					Found = false;
					if ((Result?.Length ?? 0) == 0)
					{
						if (!FIndexDefsExist)
							AddIndexDefs(this, "");
						for (int I = 0; I < IndexDefs.Count; I++)
						{
							if ((IndexDefs.get_Items(I).Options & Elrevia.Vcl.Db.TIndexOptions.ixUnique) != 0)
							{
								Result = IndexDefs.get_Items(I).Fields;
								Found = FieldCount == 0;
								if (!Found)
								{
									Position = 1;
									while (Position <= (Result?.Length ?? 0))
									{
										Found = FindField(Elrevia.Vcl.Db.Unit.ExtractFieldName(Result, ref Position)) != null;
										if (!Found)
											break;
									}
								}
								if (Found)
									break;
							}
						}
						if (!Found)
							Result = "";
					}
				}
			}
			return Result;
		}

		protected internal override Elrevia.Vcl.Db.TIndexDefs PSGetIndexDefs(Elrevia.Vcl.Db.TIndexOptions IndexTypes)
		{
			// Index definitions are loaded on first use, but never for stored procedures or schema
			// datasets.
			if (!FIndexDefsExist && CommandType != TSQLCommandType.ctStoredProc && SchemaInfo.FType == TSchemaType.stNoSchema)
				AddIndexDefs(this, "");
			return GetIndexDefs(IndexDefs, IndexTypes);
		}

		protected internal override Elrevia.Vcl.Db.TParams PSGetParams()
		{
			return Params;
		}

		protected internal override string PSGetQuoteChar()
		{
			string Result = "";
			// Returns "" when the connection's QuoteChar is null or empty.
			if ((FSQLConnection.QuoteChar?.Length ?? 0) != 0)
				Result = FSQLConnection.QuoteChar;
			return Result;
		}

		protected internal override string PSGetTableName()
		{
			if (CommandType == TSQLCommandType.ctTable)
				return CommandText;
			else
				return Elrevia.Vcl.DBCommon.Unit.GetTableNameFromSQL(CommandText);
		}

		/// <summary>
		/// A null exception is replaced with a mapping-error database exception before the base
		/// builds the update error.
		/// </summary>
		protected internal override Elrevia.Vcl.Db.EUpdateError PSGetUpdateException(Exception E, Elrevia.Vcl.Db.EUpdateError Prev)
		{
			if ((E == null))
				E = new Elrevia.Vcl.Db.EDatabaseError((Elrevia.Vcl.SqlConst.Unit.SErrorMappingError));
			return base.PSGetUpdateException(E, Prev);
		}

		protected internal override bool PSInTransaction()
		{
			return (FSQLConnection != null) && FSQLConnection.InTransaction;
		}

		protected internal override bool PSIsSQLBased()
		{
			return true;
		}

		protected internal override bool PSIsSQLSupported()
		{
			return true;
		}

		protected internal override void PSReset()
		{
			// After the base reset, an open dataset is moved back to its first record unless it is
			// already at the beginning.
			base.PSReset();
			if (Active && !Bof)
				First();
		}

		protected internal override void PSSetCommandText(string ACommandText)
		{
			if ((ACommandText?.Length ?? 0) != 0)
				CommandText = ACommandText;
		}

		/// <summary>
		/// An empty list leaves Params as they are. When the prepared native text has no "?"
		/// placeholder, the prepared SQL came from ParamCommand's rewrite for the old parameters,
		/// so the statement is unprepared. The dataset is always closed.
		/// </summary>
		protected internal override void PSSetParams(Elrevia.Vcl.Db.TParams AParams)
		{
			if (AParams.Count != 0)
			{
				Params.Assign(AParams);
				if (Prepared && Elrevia.Delphi.System.Unit.Pos("?", FNativeCommand) == 0)
					SetPrepared(false);
			}
			Close();
		}

		protected internal override void PSStartTransaction()
		{
			Elrevia.Vcl.DBXpress.TTransactionDesc TransDesc = default(Elrevia.Vcl.DBXpress.TTransactionDesc);
			TransDesc.TransactionID = 1;
			TransDesc.GlobalID = 0;
			TransDesc.IsolationLevel = FSQLConnection.transIsolationLevel;
			TransDesc.CustomIsolation = 0;
			FSQLConnection.StartTransaction(TransDesc);
		}

		protected internal override bool PSUpdateRecord(Elrevia.Vcl.Db.TUpdateKind UpdateKind, Elrevia.Vcl.Db.TDataSet Delta)
		{
			// Returns false, meaning this dataset applied no update itself.
			return false;
		}

		/// <summary>
		/// Unbinds fields, destroys default fields, frees buffers, and then closes and unprepares
		/// every detail dataset of this class. If the connection keeps its link or serves more than
		/// one dataset, only the cursor is freed and the statement stays prepared. Otherwise a full
		/// unprepare follows, which may disconnect.
		/// </summary>
		protected internal override void InternalClose()
		{
			BindFields(false);
			if ((DefaultFields))
				DestroyFields();
			FreeBuffers();
			TObjectList TempList = new TObjectList(false);
			try
			{
				GetDetailDataSets(TempList);
				for (int Iterator = 0; Iterator < TempList.Count; Iterator++)
				{
					if (TempList.get_Items(Iterator) is TCustomSQLDataSet)
					{
						(TempList.get_Items(Iterator) as TCustomSQLDataSet).Close();
						(TempList.get_Items(Iterator) as TCustomSQLDataSet).SetPrepared(false);
					}
				}
			}
			finally
			{
				TempList.Free();
			}
			if ((FSQLConnection != null))
			{
				if ((FSQLConnection.KeepConnection) || FSQLConnection.DataSetCount > 1)
				{
					FreeCursor();
					return;
				}
			}
			SetPrepared(false);
		}

		protected internal override void InternalHandleException()
		{
		}

		/// <summary>
		/// Requires an open cursor. Each column's nullability is stored in RequiredFields, indexed
		/// by the 1-based column number, which is why Size is count+1. Slot 0 of FieldDescs holds
		/// the current top-level column.
		/// </summary>
		protected internal override void InternalInitFieldDefs()
		{
			Elrevia.Vcl.Classes.TBits RequiredFields = null;
			int FieldID = 0;
			Elrevia.Vcl.DBXpress.FLDDesc[] FieldDescs = null;
			Elrevia.Delphi.System.LongBool Nullable = default(Elrevia.Delphi.System.LongBool);
			ushort ColumnCount = 0;
			if ((FCursor != System.IntPtr.Zero))
			{
				RequiredFields = new Elrevia.Vcl.Classes.TBits();
				try
				{
					Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getColumnCount(FCursor, ref ColumnCount);
					FieldDescs = new Elrevia.Vcl.DBXpress.FLDDesc[ColumnCount];
					for (int I = 0; I < ColumnCount; I++)
						FieldDescs[I].__Initialize__();
					RequiredFields.Size = ColumnCount + 1;
					FieldDefs.Clear();
					FieldID = 1;
					FRecordSize = ColumnCount;
					// Only AddFieldDesc advances FieldID, and it also steps past the child columns
					// of ADT and array fields, so the loop never reads them as top-level columns.
					while (FieldID <= ColumnCount)
					{
						Elrevia.Vcl.DBXpress.Unit.ISQLCursor_isNullable(FCursor, (ushort)FieldID, ref Nullable);
						RequiredFields.set_Bits(FieldID, Nullable == (Elrevia.Delphi.System.LongBool)0);
						GetFieldDesc((ushort)FieldID, ref FieldDescs[0]);
						// Blob columns, type code 3, are left out of the record size estimate.
						if (FieldDescs[0].iLen > FRecordSize && FieldDescs[0].iFldType != 3)
							FRecordSize += FieldDescs[0].iLen;
						AddFieldDesc(FieldDescs, 0, ref FieldID, RequiredFields, FieldDefs);
					}
				}
				finally
				{
					RequiredFields.Free();
				}
			}
			else
				Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.DBConsts.Unit.SDataSetClosed, this);
		}

		/// <summary>
		/// Executes the prepared statement. If no cursor comes back, the command is closed and
		/// unregistered before the no-cursor error is reported. Field definitions, fields, object
		/// type names and buffers are then set up in that order.
		/// </summary>
		protected internal override void InternalOpen()
		{
			ExecuteStatement();
			if ((FCursor == System.IntPtr.Zero))
			{
				Elrevia.Vcl.DBXpress.Unit.ISQLCommand_close(FStatement);
				Unit.SQLResourceMgr.RemoveCommand(FStatement);
				FStatementOpen = false;
				Elrevia.Vcl.Db.Unit.DatabaseError(((Elrevia.Vcl.SqlConst.Unit.SNoCursor)), this);
			}
			FieldDefs.Update();
			if (DefaultFields)
				CreateFields();
			BindFields(true);
			if (ObjectView)
				GetObjectTypeNames(Fields);
			AllocBuffers();
		}

		protected internal override bool IsCursorOpen()
		{
			return FCursor != System.IntPtr.Zero;
		}

		/// <summary>
		/// Adds one field definition and advances FieldID. A duplicate name gets a suffix, so a
		/// third "ID" becomes "ID_2". Codes 8 and 25 take the absolute scale and raise precision to
		/// at least the scale. Precision above 14, scale above 4 or NumericMapping switches the
		/// field to ftFMTBcd with precision capped at 32, and 38 with scale 0 or 38 becomes 32 with
		/// scale 8. ADT and array fields then add one child per iUnits1.
		/// </summary>
		protected internal void AddFieldDesc(Elrevia.Vcl.DBXpress.FLDDesc[] FieldDescs, int DescNo, ref int FieldID, Elrevia.Vcl.Classes.TBits RequiredFields, Elrevia.Vcl.Db.TFieldDefs FieldDefs)
		{
			Elrevia.Vcl.Db.TFieldDef FieldDef = null;
			int I = 0;
			Elrevia.Vcl.Db.TFieldType DataType = default(Elrevia.Vcl.Db.TFieldType);
			int J = 0;
			uint Size = 0;
			bool Required = false;
			int Precision = 0;
			string Base = null;
			string FieldName = null;
			FLDDesc FD = default(FLDDesc);
			// FLDDesc is a struct, so FD is a copy and the adjustments below do not change
			// FieldDescs.
			FD = FieldDescs[DescNo];
			FD.CloneArrays();
			Base = FD.szName;
			FieldName = Base;
			I = 0;
			while ((FieldDefs.IndexOf(FieldName) >= 0))
			{
				I = I + 1;
				FieldName = Elrevia.Vcl.SysUtils.Unit.Format("%s_%d", new object[] { Base, I });
			}
			// Codes 0 to 25 index DataTypeMap; any other code maps to ftUnknown.
			if (FD.iFldType < 26)
				DataType = Unit.DataTypeMap[FD.iFldType];
			else
				DataType = Elrevia.Vcl.Db.TFieldType.ftUnknown;
			switch (FD.iFldType)
			{
				case 8:
				case 25:
					FD.iUnits2 = (short)(System.Math.Abs(FD.iUnits2));
					if ((FD.iUnits1 < FD.iUnits2))
						FD.iUnits1 = FD.iUnits2;
					// Precision 10 with scale 2 keeps the mapped type unless NumericMapping is on,
					// while precision 18 with scale 2 becomes ftFMTBcd with code 25.
					if (FD.iUnits1 > 14 || FD.iUnits2 > 4 || FNumericMapping)
					{
						DataType = Elrevia.Vcl.Db.TFieldType.ftFMTBcd;
						FD.iFldType = 25;
						if ((FD.iUnits1 == 38))
						{
							switch (FD.iUnits2)
							{
								case 0:
								case 38:
									FD.iUnits1 = 32;
									FD.iUnits2 = 8;
									break;
							}
						}
						if ((FD.iUnits1 > 32))
							FD.iUnits1 = 32;
					}
					break;
			}
			Size = 0;
			Precision = 0;
			// Columns beyond the bit set, such as children numbered past the top-level count, are
			// treated as not required.
			if (RequiredFields.Size > FieldID)
				Required = RequiredFields.get_Bits(FieldID);
			else
				Required = false;
			switch (FD.iFldType)
			{
				case 1:
				case 9:
				case 15:
				case 22:
					// These codes take their size from iUnits1, and a size of 0 marks the field as
					// ftUnknown.
					if (FD.iUnits1 == 0)
						DataType = Elrevia.Vcl.Db.TFieldType.ftUnknown;
					else
						Size = (uint)(FD.iUnits1);
					break;
				case 5:
				case 12:
					// Codes 5 and 12 are accepted only with a length of 2 bytes; any other length
					// gives ftUnknown.
					if (FD.iLen != 2)
						DataType = Elrevia.Vcl.Db.TFieldType.ftUnknown;
					break;
				case 6:
					// Subtype 29 makes the field ftAutoInc and clears its required flag.
					if (FD.iSubType == 29)
					{
						DataType = Elrevia.Vcl.Db.TFieldType.ftAutoInc;
						Required = false;
					}
					break;
				case 7:
					if ((FD.iSubType == 21))
						DataType = Elrevia.Vcl.Db.TFieldType.ftCurrency;
					break;
				case 8:
				case 25:
					Size = (uint)(System.Math.Abs(FD.iUnits2));
					Precision = FD.iUnits1;
					break;
				case 20:
				case 21:
					Size = (uint)(FD.iUnits2);
					Precision = FD.iUnits1;
					break;
				case 3:
					Size = (uint)(FD.iUnits1);
					// Blob subtypes 22 to 36 are looked up in BlobTypeMap at the subtype minus 22.
					if ((FD.iSubType >= 22 && FD.iSubType <= 36))
						DataType = Unit.BlobTypeMap[FD.iSubType - 22];
					break;
				case 0:
					break;
			}
			FieldDef = FieldDefs.AddFieldDef();
			FieldDef.FieldNo = FieldID;
			FieldID = FieldID + 1;
			FieldDef.Name = FieldName;
			FieldDef.DataType = DataType;
			FieldDef.Size = (int)(Size);
			FieldDef.Precision = Precision;
			// Attributes is assigned here and the later flags are OR-ed onto it, so read-only and
			// fixed are kept alongside required.
			if ((Required))
				FieldDef.Attributes = Elrevia.Vcl.Db.TFieldAttributes.faRequired;
			if ((FD.efldrRights == Elrevia.Vcl.DBXpress.FLDRights.fldrREADONLY))
				FieldDef.Attributes = FieldDef.Attributes | ((Elrevia.Vcl.Db.TFieldAttributes.faReadonly));
			if ((FD.iSubType == 31))
				FieldDef.Attributes = FieldDef.Attributes | ((Elrevia.Vcl.Db.TFieldAttributes.faFixed));
			FieldDef.InternalCalcField = FD.bCalcField;
			switch (DataType)
			{
				case Elrevia.Vcl.Db.TFieldType.ftADT:
					if ((FD.iSubType == 35))
						FieldDef.Attributes = FieldDef.Attributes | ((Elrevia.Vcl.Db.TFieldAttributes.faUnNamed));
					for (J = 1; J <= FD.iUnits1; J++)
					{
						// Children occupy the column numbers right after the parent and use
						// descriptor slot 1, so the parent's slot 0 descriptor is not overwritten.
						GetFieldDesc((ushort)(FieldDef.FieldNo + J), ref FieldDescs[1]);
						AddFieldDesc(FieldDescs, 1, ref FieldID, RequiredFields, FieldDef.ChildDefs);
					}
					break;
				case Elrevia.Vcl.Db.TFieldType.ftArray:
					for (J = 1; J <= FD.iUnits1; J++)
					{
						GetFieldDesc((ushort)(FieldDef.FieldNo + J), ref FieldDescs[1]);
						// Array children are named from the first 29 characters of the parent's
						// name followed by "[0]".
						FieldDescs[1].szName = CopyString(FD.szName, 1, 29) + "[0]";
						AddFieldDesc(FieldDescs, 1, ref FieldID, RequiredFields, FieldDef.ChildDefs);
					}
					break;
			}
		}

		/// <summary>
		/// A zero status is returned unchanged; any other status goes to SQLError with the given
		/// source.
		/// </summary>
		protected internal ushort Check(ushort status, TSQLExceptionType eType)
		{
			if (status != 0)
				SQLError(status, eType);
			return status;
		}

		/// <summary>
		/// Acts only when no statement exists after a prepare attempt, and does nothing in schema
		/// mode. A stored error is raised again through exceptUseLast. A query, or a table with
		/// sort fields, gets a generic prepare error; a plain table or procedure gets an
		/// object-name error.
		/// </summary>
		protected internal void CheckPrepareError()
		{
			if ((FStatement == System.IntPtr.Zero))
			{
				if ((SchemaInfo.FType == TSchemaType.stNoSchema))
				{
					if ((FLastError?.Length ?? 0) != 0)
						SQLError(0, TSQLExceptionType.exceptUseLast);
					else if ((CommandType == TSQLCommandType.ctQuery) || ((SortFieldNames?.Length ?? 0) != 0))
						Elrevia.Vcl.Db.Unit.DatabaseError(((Elrevia.Vcl.SqlConst.Unit.SPrepareError)), null);
					else
						Elrevia.Vcl.Db.Unit.DatabaseError(((Elrevia.Vcl.SqlConst.Unit.SObjectNameError)), null);
				}
			}
		}

		protected internal void ClearIndexDefs()
		{
			FIndexDefs.Clear();
			FIndexDefsExist = false;
		}

		protected internal override void CloseCursor()
		{
			base.CloseCursor();
		}

		/// <summary>
		/// Closes the open command and removes it from the resource manager but keeps the handle,
		/// so a prepared statement can run again. FParamCount is reset whether or not a command is
		/// open.
		/// </summary>
		protected internal void CloseStatement()
		{
			FParamCount = -1;
			if ((FStatement != System.IntPtr.Zero) && FStatementOpen)
			{
				Elrevia.Vcl.DBXpress.Unit.ISQLCommand_close(FStatement);
				Unit.SQLResourceMgr.RemoveCommand(FStatement);
			}
		}

		protected internal override void DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
		{
			base.DefineProperties(Filer);
			// DesignerData is streamed only when DesignerDataStored reports that it differs from
			// the ancestor or is non-empty.
			Filer.DefineProperty("DesignerData", new Elrevia.Vcl.Classes.TReaderProc(ReadDesignerData), new Elrevia.Vcl.Classes.TWriterProc(WriteDesignerData), DesignerDataStored(this, Filer));
		}

		/// <summary>
		/// Runs the command without opening the dataset. Normally it prepares, checks the prepare,
		/// and executes; with ExecDirect it allocates a statement and calls executeImmediate on
		/// CommandText. RowsAffected is read before the finally block. When a cursor came back,
		/// both cursor and statement are released; otherwise the direct path frees the statement
		/// and the prepared path only closes it, so it stays prepared for reuse.
		/// </summary>
		protected internal virtual int InternalExecSQL([DefaultParameterValue((false))] bool ExecDirect)
		{
			CheckInactive();
			CheckConnection(EConnectFlag.eConnect);
			try
			{
				// Zero makes RowsAffected ask the driver after execution; a new prepare replaces
				// it with -1.
				FRowsAffected = 0;
				if ((!ExecDirect))
				{
					SetPrepared(true);
					CheckPrepareError();
					ExecuteStatement();
				}
				else
				{
					CheckStatement(false);
					Check(Elrevia.Vcl.DBXpress.Unit.ISQLCommand_executeImmediate(FStatement, CommandText, ref FCursor), TSQLExceptionType.exceptCommand);
				}
				if ((FCursor != System.IntPtr.Zero))
					SetParamsFromCursor();
				return RowsAffected;
			}
			finally
			{
				if ((FCursor != System.IntPtr.Zero))
				{
					FreeCursor();
					FreeStatement();
				}
				else
				{
					if ((ExecDirect))
						FreeStatement();
					else
						CloseStatement();
				}
			}
		}

		/// <summary>
		/// Outside schema mode, parameters are bound unless the next record set is being fetched.
		/// Stored procedures bind through ProcParams, and queries bind only when parameters exist.
		/// Stored procedures read output parameters after executing. Schema mode opens metadata
		/// through OpenSchema instead. Record count is reset each time.
		/// </summary>
		protected internal void ExecuteStatement()
		{
			ushort RetCode = 0;
			if ((SchemaInfo.FType == TSchemaType.stNoSchema))
			{
				if ((FParams != null) && (!FGetNextRecordSet))
				{
					if ((CommandType == TSQLCommandType.ctStoredProc))
						Unit.SetParamsFromCursor(FSQLConnection, FStatement, Params, ProcParams);
					else if ((FParams.Count > 0))
						Unit.SetSQLParamsFromDataSet(FSQLConnection, FStatement, Params);
				}
				if ((FGetNextRecordSet))
				{
					RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCommand_getNextCursor(FStatement, ref FCursor);
					// Code 100 means there is no further result set, which closes the dataset;
					// codes other than 0 and 100 go to Check.
					switch (RetCode)
					{
						case 0:
						case 100:
							break;
						default:
							Check(RetCode, TSQLExceptionType.exceptCommand);
							break;
					}
					if ((RetCode != 0))
						Active = false;
					else
					{
						if ((Params.Count > 0))
							GetOutputParams(FProcParams);
					}
				}
				else
				{
					Check(Elrevia.Vcl.DBXpress.Unit.ISQLCommand_execute(FStatement, ref FCursor), TSQLExceptionType.exceptCommand);
					if ((CommandType == TSQLCommandType.ctStoredProc) && (Params.Count > 0))
						GetOutputParams(FProcParams);
				}
			}
			else
				OpenSchema();
			FStatementOpen = true;
			FRecordCount = -1;
		}

		protected internal void FreeCursor()
		{
			// Clears FStatementOpen together with the handle, so CloseStatement will not close a
			// command whose cursor is already gone.
			if ((FCursor != System.IntPtr.Zero))
			{
				Elrevia.Vcl.DBXpress.Unit.ISQLCursor_release(FCursor);
				FCursor = System.IntPtr.Zero;
				FStatementOpen = false;
			}
		}

		protected internal void FreeBuffers()
		{
			if ((FBlobBuffer != null))
				FBlobBuffer = SetBufferLength(FBlobBuffer, 0);
			if ((FCalculatedFields != System.IntPtr.Zero))
			{
				FBufferList.FreeHGlobal(FCalculatedFields);
				FCalculatedFields = System.IntPtr.Zero;
			}
		}

		/// <summary>
		/// Releases in a fixed order: cursor, command close, resource manager entry, then the
		/// handle itself, followed by any cloned connection. FieldDefs are marked stale and index
		/// definitions cleared in every case, so the next open reads metadata again.
		/// </summary>
		protected internal void FreeStatement()
		{
			if ((FStatement != System.IntPtr.Zero))
			{
				FreeCursor();
				CloseStatement();
				Unit.SQLResourceMgr.RemoveCommand(FStatement);
				Elrevia.Vcl.DBXpress.Unit.ISQLCommand_release(FStatement);
				FStatement = System.IntPtr.Zero;
				if ((FSQLConnection != null) && (FClonedConnection != null))
				{
					object TempConnection = FClonedConnection;
					Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref TempConnection);
					FClonedConnection = TempConnection as TSQLConnection;
				}
				FPrepared = false;
				FParamCount = -1;
			}
			else if ((FSchemaInfo.FType != TSchemaType.stNoSchema) && (FClonedConnection != null))
			{
				object TempConnection = FClonedConnection;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref TempConnection);
				FClonedConnection = TempConnection as TSQLConnection;
			}
			if ((FieldDefs != null))
				FieldDefs.Updated = false;
			ClearIndexDefs();
		}

		protected internal override bool GetCanModify()
		{
			// Always false: rows are only read, never edited through this dataset.
			return false;
		}

		protected internal override Elrevia.Vcl.Db.TDataSource GetDataSource()
		{
			return FDataLink.DataSource;
		}

		/// <summary>
		/// For each object field, passes a type descriptor holding the field number through an
		/// unmanaged buffer and stores the returned type name. It then recurses into child fields.
		/// For a sparse array of ADTs it goes into the fields of the array's first element.
		/// </summary>
		protected internal void GetObjectTypeNames(Elrevia.Vcl.Db.TFields Fields)
		{
			Elrevia.Vcl.Db.TObjectField ObjectField = null;
			int Size = 0;
			short Length = 0;
			Elrevia.Vcl.DBXpress.ObjTypeDesc TypeDesc = default(Elrevia.Vcl.DBXpress.ObjTypeDesc);
			for (int I = 0; I < Fields.Count; I++)
			{
				if (Fields.get_Fields(I) is Elrevia.Vcl.Db.TObjectField)
				{
					ObjectField = Fields.get_Fields(I) as Elrevia.Vcl.Db.TObjectField;
					TypeDesc.iFldNum = (ushort)ObjectField.FieldNo;
					Size = Marshal.SizeOf(typeof(Elrevia.Vcl.DBXpress.ObjTypeDesc));
					IntPtr Buffer = Marshal.AllocHGlobal(Size);
					try
					{
						Marshal.StructureToPtr(TypeDesc, Buffer, false);
						if (Elrevia.Vcl.DBXpress.Unit.ISQLCursor_GetOption(FCursor, TSQLCursorOption.eCurObjectTypeName, Buffer, (short)Size, out Length) == 0)
						{
							TypeDesc = (Elrevia.Vcl.DBXpress.ObjTypeDesc)Marshal.PtrToStructure(Buffer, typeof(Elrevia.Vcl.DBXpress.ObjTypeDesc));
							ObjectField.ObjectType = TypeDesc.szTypeName;
						}
					}
					finally
					{
						Marshal.FreeHGlobal(Buffer);
					}
					if (ObjectField.DataType >= TFieldType.ftADT && ObjectField.DataType < TFieldType.ftReference)
					{
						if (ObjectField.DataType == TFieldType.ftArray && SparseArrays && ObjectField.Fields.get_Fields(0).DataType == TFieldType.ftADT)
							GetObjectTypeNames((ObjectField.Fields.get_Fields(0) as Elrevia.Vcl.Db.TObjectField).Fields);
						else
							GetObjectTypeNames(ObjectField.Fields);
					}
				}
			}
		}

		protected internal void GetOutputParams(Elrevia.Vcl.Classes.TList AProcParams)
		{
			for (int I = 0; I < Params.Count; I++)
			{
				SPParamDesc ParamDesc = null;
				IntPtr Buffer;
				int IsNull = 0;
				ParamDesc = AProcParams.get_Items(I) as SPParamDesc;
				Elrevia.Vcl.Db.TParamType ParamType = Params.get_Items(I).ParamType;
				if (ParamType >= TParamType.ptOutput && ParamType <= TParamType.ptResult && ParamDesc.iDataType != TFieldType.ftCursor)
				{
					Buffer = Marshal.AllocHGlobal(Params.get_Items(I).Size + 1);
					try
					{
						Check(Elrevia.Vcl.DBXpress.Unit.ISQLCommand_getParameter(FStatement, (ushort)(I + 1), 0, Buffer, Params.get_Items(I).Size, ref IsNull), TSQLExceptionType.exceptCommand);
						if (IsNull == 1)
							Params.get_Items(I).Value = Elrevia.Vcl.Variants.Unit.Null();
						else
							Params.get_Items(I).SetData(Buffer);
					}
					finally
					{
						Marshal.FreeHGlobal(Buffer);
					}
				}
			}
		}

		/// <summary>
		/// Always moves the cursor forward, ignoring the buffer and GetMode. Code 0 yields a row
		/// and computes calculated fields into FCalculatedFields; codes 10 and 100 yield EOF; any
		/// other code goes to Check.
		/// </summary>
		protected internal override Elrevia.Vcl.Db.TGetResult GetRecord(System.IntPtr Buffer, Elrevia.Vcl.Db.TGetMode GetMode, bool DoCheck)
		{
			ushort RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCursor_next(FCursor);
			switch (RetCode)
			{
				case 0:
				case 10:
				case 100:
					break;
				default:
					Check(RetCode, TSQLExceptionType.exceptCursor);
					break;
			}
			if ((RetCode == 0))
			{
				GetCalcFields(FCalculatedFields);
				return Elrevia.Vcl.Db.TGetResult.grOK;
			}
			else
				return Elrevia.Vcl.Db.TGetResult.grEOF;
		}

		protected internal string GetSortFieldNames()
		{
			return FSortFieldNames;
		}

		protected internal override void InitRecord(System.IntPtr Buffer)
		{
		}

		/// <summary>
		/// Because the cursor only moves forward, refresh closes and reopens it, which runs the
		/// statement again.
		/// </summary>
		protected internal override void InternalRefresh()
		{
			SetState(TDataSetState.dsInactive);
			CloseCursor();
			OpenCursor(false);
			SetState(TDataSetState.dsBrowse);
		}

		protected internal override void Loaded()
		{
			base.Loaded();
		}

		/// <summary>
		/// KeyFields such as "A;B" become the comma list "A,B", and a single key value is wrapped
		/// in a one-element array. Values of the current record are saved first, then the data is
		/// scanned from First. On a miss, a second scan looks for the saved values so that the
		/// cursor returns to the starting record.
		/// </summary>
		protected internal bool LocateRecord(string KeyFields, [Elrevia.Vcl.Variants.Variant] object KeyValues, TLocateOptions Options, bool SyncCursor)
		{
			CheckBrowseMode();
			CursorPosChanged();
			int I = 0;
			TStrings ResultsList = null;
			object VarValues = null;
			TStrings FieldsList = new TStringList();
			ResultsList = new TStringList();
			try
			{
				FieldsList.CommaText = Elrevia.Vcl.SysUtils.Unit.StringReplace(KeyFields, ";", ",", (TReplaceFlags.rfReplaceAll));
				bool PartialKey = (Options & TLocateOptions.loPartialKey) != 0;
				bool CaseInsensitive = (Options & TLocateOptions.loCaseInsensitive) != 0;
				object KeyValueArray = null;
				if ((Elrevia.Vcl.Variants.Unit.VarIsArray(KeyValues)))
					KeyValueArray = KeyValues;
				else
					KeyValueArray = Elrevia.Vcl.Variants.Unit.VarArrayOf(new object[] { KeyValues });
				// The array is created with bounds 0 to FieldCount, one slot per field plus one
				// extra.
				VarValues = Elrevia.Vcl.Variants.Unit.VarArrayCreate(new int[] { 0, FieldCount }, 12);
				for (I = 0; I < FieldCount; I++)
				{
					Elrevia.Vcl.Variants.VariantHelper.set_Items(VarValues, new int[] { I }, Fields.get_Fields(I).Value);
					ResultsList.Add(Fields.get_Fields(I).FieldName);
				}
				First();
				while ((!Eof))
				{
					if (CompareRecord(this, FieldsList, KeyValueArray, CaseInsensitive, PartialKey))
						break;
					Next();
				}
				if ((Eof))
				{
					First();
					while ((!Eof))
					{
						if (CompareRecord(this, ResultsList, VarValues, false, false))
							break;
						Next();
					}
					// Back on the record it started from, nothing was found.
					return false;
				}
				return !Eof;
			}
			finally
			{
				FieldsList.Free();
				ResultsList.Free();
			}
		}

		/// <summary>
		/// Requires command text outside schema mode. It connects, prepares, checks the prepare and
		/// copies master field values into parameters before the base opens the cursor. The base
		/// always receives false, whatever InfoQuery was.
		/// </summary>
		protected internal override void OpenCursor(bool InfoQuery)
		{
			if ((SchemaInfo.FType == TSchemaType.stNoSchema) && ((FCommandText?.Length ?? 0) == 0))
				Elrevia.Vcl.Db.Unit.DatabaseError(((Elrevia.Vcl.SqlConst.Unit.SNoSqlStatement)), null);
			CheckConnection(EConnectFlag.eConnect);
			SetPrepared(true);
			CheckPrepareError();
			if ((FDataLink.DataSource != null))
				SetParamsFromCursor();
			base.OpenCursor(false);
		}

		/// <summary>
		/// Sets catalog and schema options, then asks the metadata handle for a cursor of the
		/// requested kind. An empty pattern is sent as a null pointer. OpStatus starts at 100, so
		/// stNoSchema and any type without a case end in an error.
		/// </summary>
		protected internal virtual void OpenSchema()
		{
			ushort OpStatus = 100;
			if ((FSQLConnection == null))
				Elrevia.Vcl.Db.Unit.DatabaseError(((Elrevia.Vcl.SqlConst.Unit.SConnectionNameMissing)), null);
			SetSchemaOption();
			switch (FSchemaInfo.FType)
			{
				case TSchemaType.stTables:
					uint TableScope = Unit.GetSchemaScopes(GetConnection().TableScope);
					if ((FSchemaInfo.Pattern?.Length ?? 0) == 0)
						OpStatus = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_getTables(GetConnection().MetaData, System.IntPtr.Zero, TableScope, out FCursor);
					else
						OpStatus = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_getTables(GetConnection().MetaData, FSchemaInfo.Pattern, TableScope, out FCursor);
					break;
				case TSchemaType.stSysTables:
					if ((FSchemaInfo.Pattern?.Length ?? 0) == 0)
						OpStatus = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_getTables(GetConnection().MetaData, System.IntPtr.Zero, 4u, out FCursor);
					else
						OpStatus = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_getTables(GetConnection().MetaData, FSchemaInfo.Pattern, 4u, out FCursor);
					break;
				case TSchemaType.stColumns:
					OpStatus = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_getColumns(GetConnection().MetaData, FSchemaInfo.ObjectName, FSchemaInfo.Pattern, 0u, out FCursor);
					break;
				case TSchemaType.stProcedures:
					// Procedure lists first set the package name, and the listing runs only if
					// that succeeds.
					OpStatus = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_SetOption(GetConnection().MetaData, TSQLMetaDataOption.eMetaPackageName, FSchemaInfo.PackageName);
					if ((OpStatus == 0))
					{
						if ((FSchemaInfo.Pattern?.Length ?? 0) == 0)
							OpStatus = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_getProcedures(GetConnection().MetaData, System.IntPtr.Zero, 1u, out FCursor);
						else
							OpStatus = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_getProcedures(GetConnection().MetaData, FSchemaInfo.Pattern, 1u, out FCursor);
					}
					break;
				case TSchemaType.stPackages:
					OpStatus = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_getObjectList(GetConnection().MetaData, TSQLObjectType.eObjTypePackage, out FCursor);
					break;
				case TSchemaType.stProcedureParams:
					OpStatus = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_SetOption(GetConnection().MetaData, TSQLMetaDataOption.eMetaPackageName, FSchemaInfo.PackageName);
					if ((OpStatus == 0))
					{
						if ((FSchemaInfo.Pattern?.Length ?? 0) == 0)
							OpStatus = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_getProcedureParams(GetConnection().MetaData, FSchemaInfo.ObjectName, System.IntPtr.Zero, out FCursor);
						else
							OpStatus = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_getProcedureParams(GetConnection().MetaData, FSchemaInfo.ObjectName, FSchemaInfo.Pattern, out FCursor);
					}
					break;
				case TSchemaType.stIndexes:
					OpStatus = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_getIndices(GetConnection().MetaData, FSchemaInfo.ObjectName, 0u, out FCursor);
					break;
				case TSchemaType.stNoSchema:
					break;
			}
			if ((OpStatus != 0))
				GetConnection().SQLError(OpStatus, TSQLExceptionType.exceptMetaData, System.IntPtr.Zero);
		}

		/// <summary>
		/// Ignored while the component is loading from a stream. Otherwise it unprepares, frees the
		/// statement and clears native text, record count, sort fields, command text and
		/// parameters. SetCommandText stores its new text after this runs.
		/// </summary>
		protected internal void PropertyChanged()
		{
			if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csLoading) == 0)
			{
				SetPrepared(false);
				FNativeCommand = "";
				FRecordCount = -1;
				FreeStatement();
				if ((SortFieldNames?.Length ?? 0) != 0)
					FSortFieldNames = "";
				if ((FCommandText?.Length ?? 0) != 0)
					FCommandText = "";
				FParams.Clear();
			}
		}

		protected internal override void SetBufListSize(int Value)
		{
		}

		/// <summary>
		/// Compares with null treated as "". On a change it requires the dataset to be inactive,
		/// resets state, stores the left-trimmed text and parses parameters when a connection
		/// exists, the text is non-empty, ParamCheck is on and the type is not ctTable. A master of
		/// this class is passed in with RefreshParams false; otherwise no dataset is passed and
		/// RefreshParams is true.
		/// </summary>
		protected internal virtual void SetCommandText(string Value)
		{
			if ((FCommandText ?? "") != (Value ?? ""))
			{
				CheckInactive();
				PropertyChanged();
				FCommandText = Elrevia.Vcl.SysUtils.Unit.TrimLeft(Value);
				if ((SQLConnection != null) && (Value?.Length ?? 0) != 0 && FParamCheck && FCommandType != TSQLCommandType.ctTable)
				{
					bool IsSQLDataSetMaster = (FDataLink.DataSource != null) && (FDataLink.DataSource.DataSet is TCustomSQLDataSet);
					TDataSet MasterDataSet = null;
					if (IsSQLDataSetMaster)
						MasterDataSet = FDataLink.DataSource.DataSet;
					SetParamsFromSQL(MasterDataSet, !IsSQLDataSetMaster);
				}
				DataEvent((Elrevia.Vcl.Db.TDataEvent.dePropertyChange), null);
			}
		}

		/// <summary>
		/// Writes calculated fields only. A non-null buffer sets the flag byte at Offset to 1 and
		/// copies DataSize bytes after it; a null buffer sets the flag to 0, which GetCalcFieldData
		/// reads as no value.
		/// </summary>
		protected internal override void SetFieldData(Elrevia.Vcl.Db.TField Field, System.IntPtr Buffer)
		{
			int I = 0, J = 0;
			IntPtr Dest = FCalculatedFields;
			if (Field.FieldNo < 1)
			{
				Dest = (System.IntPtr)(((long)(Dest)) + Field.Offset);
				if ((Buffer != System.IntPtr.Zero))
				{
					Marshal.WriteByte(Dest, (byte)(1));
					J = 1;
					for (I = J; I <= Field.DataSize; I++)
						Marshal.WriteByte(Dest, I, Marshal.ReadByte(Buffer, I - 1));
				}
				else
					Marshal.WriteByte(Dest, (byte)(0));
			}
		}

		/// <summary>
		/// Copies the value of the master field with the same name into each unbound parameter;
		/// FieldByName is used, so every parameter needs a matching master field. Bound is set back
		/// to false so that the next open copies fresh master values.
		/// </summary>
		protected internal void SetParamsFromCursor()
		{
			TParam Param = null;
			if ((FDataLink.DataSource != null) && (FParams.Count > 0))
			{
				var DataSet = FDataLink.DataSource.DataSet;
				if ((DataSet != null))
				{
					for (int i = 0; i < FParams.Count; i++)
					{
						Param = FParams.get_Items(i);
						if (!Param.Bound)
						{
							Param.AssignField(DataSet.FieldByName(Param.Name));
							Param.Bound = false;
						}
					}
				}
			}
		}

		protected internal void SetSortFieldNames(string Value)
		{
			FSortFieldNames = Value;
		}

		/// <summary>
		/// Builds a message from two sources. Statuses 1 to 100 give a driver text, with 64 and 65
		/// fixed and the rest taken from SQLErrorMsgs. A server message comes from the cursor or
		/// command, depending on eType. They are joined with CRLF, with fallbacks to LastError and
		/// then an unknown-error text holding the status number. The result is stored in FLastError
		/// before DatabaseError runs.
		/// </summary>
		protected internal void SQLError(ushort OpStatus, TSQLExceptionType eType)
		{
			short StrLen = 0;
			ushort RetCode = 100;
			StringBuilder Msg = null;
			string DBXError = "", ServerError = "", ErrorText = "";
			if ((OpStatus > ((ushort)(0))) && (OpStatus <= 100))
			{
				if ((OpStatus == 64))
					DBXError = Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Vcl.SqlConst.Unit.SDBXError, new object[] { Elrevia.Vcl.SqlConst.Unit.SNODATA });
				else if ((OpStatus == 65))
					DBXError = Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Vcl.SqlConst.Unit.SDBXError, new object[] { Elrevia.Vcl.SqlConst.Unit.SSQLERROR });
				else
					DBXError = Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Vcl.SqlConst.Unit.SDBXError, new object[] { Unit.SQLErrorMsgs[OpStatus] });
			}
			switch (eType)
			{
				case TSQLExceptionType.exceptCursor:
					RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getErrorMessageLen(FCursor, out StrLen);
					if (RetCode == 0 && StrLen > 0)
					{
						Msg = new System.Text.StringBuilder(StrLen + 1);
						RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getErrorMessage(FCursor, Msg);
					}
					break;
				case TSQLExceptionType.exceptCommand:
					RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCommand_getErrorMessageLen(FStatement, out StrLen);
					if (RetCode == 0 && StrLen > 0)
					{
						Msg = new System.Text.StringBuilder(StrLen + 1);
						RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCommand_getErrorMessage(FStatement, Msg);
					}
					break;
				case TSQLExceptionType.exceptUseLast:
					// 8 stands in as a non-zero return code, so no server message is added and,
					// with status 0, the stored LastError becomes the text.
					RetCode = 8;
					break;
			}
			if (RetCode == 0 && StrLen > 0)
				ServerError = Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Vcl.SqlConst.Unit.SSQLServerError, new object[] { Msg.ToString() });
			if ((DBXError.Length > 0))
				ErrorText = DBXError;
			if ((ServerError.Length > 0))
			{
				if (ErrorText.Length > 0)
					ErrorText = ErrorText + "\r" + "\n";
				ErrorText += ServerError;
			}
			if (ErrorText.Length == 0 && (LastError?.Length ?? 0) != 0)
				ErrorText = LastError;
			if (ErrorText.Length == 0)
				ErrorText = Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Vcl.SqlConst.Unit.SDBXUNKNOWNERROR, new object[] { Elrevia.Vcl.SysUtils.Unit.IntToStr(OpStatus) });
			FLastError = ErrorText;
			Elrevia.Vcl.Db.Unit.DatabaseError(ErrorText, null);
		}

		protected internal override void UpdateIndexDefs()
		{
			AddIndexDefs(this, "");
		}

		protected internal byte[] BlobBuffer
		{
			get
			{
				return FBlobBuffer;
			}
			set
			{
				FBlobBuffer = value;
			}
		}

		/// <summary>
		/// Setting goes through SetCurrentBlobSize, so FBlobBuffer always matches the blob size.
		/// </summary>
		protected internal uint CurrentBlobSize
		{
			get
			{
				return FCurrentBlobSize;
			}
			set
			{
				SetCurrentBlobSize(value);
			}
		}

		protected internal Elrevia.Vcl.Db.TDataLink DataLink
		{
			get
			{
				return FDataLink;
			}
		}

		protected internal TSQLConnection InternalConnection
		{
			get
			{
				return GetConnection();
			}
		}

		protected internal string LastError
		{
			get
			{
				return FLastError;
			}
			set
			{
				FLastError = value;
			}
		}

		protected internal string NativeCommand
		{
			get
			{
				return FNativeCommand;
			}
			set
			{
				FNativeCommand = value;
			}
		}

		/// <summary>
		/// Reading loads procedure descriptions on first use while connected; setting stores the
		/// list without freeing the previous one.
		/// </summary>
		protected internal TList ProcParams
		{
			get
			{
				return GetProcParams();
			}
			set
			{
				FProcParams = value;
			}
		}

		protected internal int RowsAffected
		{
			get
			{
				return GetRowsAffected();
			}
		}

		/// <summary>
		/// Stores the limit and, if a statement exists, also sends it to the statement as its blob
		/// size option.
		/// </summary>
		protected internal void SetMaxBlobSize(int MaxSize)
		{
			FBlobSize = MaxSize;
			if ((FStatement != System.IntPtr.Zero))
				Elrevia.Vcl.DBXpress.Unit.ISQLCommand_SetOption(FStatement, TSQLCommandOption.eCommBlobSize, MaxSize);
		}

		/// <summary>
		/// Sets the text directly, with no trimming, PropertyChanged or parameter parsing, and
		/// clears only the native text.
		/// </summary>
		protected internal void SetFCommandText(string Value)
		{
			CheckInactive();
			FCommandText = Value;
			FNativeCommand = "";
		}

		protected internal int ParamCount
		{
			get
			{
				return GetParamCount();
			}
		}

		protected internal TSQLSchemaInfo SchemaInfo
		{
			get
			{
				return FSchemaInfo;
			}
			set
			{
				FSchemaInfo = value;
			}
		}

		protected internal TSQLCommandType CommandType
		{
			get
			{
				return FCommandType;
			}
			set
			{
				SetCommandType(value);
			}
		}

		protected internal Elrevia.Vcl.Db.TDataSource DataSource
		{
			get
			{
				return GetDataSource();
			}
			set
			{
				SetDataSource(value);
			}
		}

		protected internal int MaxBlobSize
		{
			get
			{
				return FBlobSize;
			}
			set
			{
				SetMaxBlobSize(value);
			}
		}

		/// <summary>
		/// Returns the cached count unless it is -1. A table is counted through the driver's quoted
		/// object name. A query must name one table and have no parameters and no " distinct "; its
		/// WHERE clause is kept and any ORDER BY cut off. "select a from T where b=1 order by a"
		/// with quote '"' becomes select count(*) from "T" where b=1. Stored procedures are not
		/// supported.
		/// </summary>
		protected internal override int GetRecordCount()
		{
			string SQLCountQuery = null;
			ushort RetCode = 0;
			int IntPos = 0;
			string TableName = null;
			IntPtr Temp = IntPtr.Zero;
			short StrLen = 0;
			if ((FRecordCount != -1))
				return FRecordCount;
			CheckConnection(EConnectFlag.eConnect);
			if ((CommandText?.Length ?? 0) == 0)
				Elrevia.Vcl.Db.Unit.DatabaseError(((Elrevia.Vcl.SqlConst.Unit.SNoSqlStatement)), null);
			switch (CommandType)
			{
				case TSQLCommandType.ctTable:
					// This quoted text is replaced by the driver's quoted object name below once
					// the qualified name has been set.
					SQLCountQuery = ("select count(*) from ") + GetQuoteChar() + FCommandText + GetQuoteChar();
					RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(GetConnection().SQLConnection, TSQLConnectionOption.eConnQualifiedName, CommandText);
					if (RetCode != 0)
						SQLError(RetCode, TSQLExceptionType.exceptConnection);
					Temp = Marshal.AllocHGlobal(256);
					try
					{
						Elrevia.Vcl.DBCommon.Unit.InitializeBuffer(Temp, 256, 0);
						RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLConnection_GetOption(GetConnection().SQLConnection, TSQLConnectionOption.eConnQuotedObjectName, Temp, 256, out StrLen);
						if (RetCode != 0)
							SQLError(RetCode, TSQLExceptionType.exceptConnection);
						SQLCountQuery = ("select count(*) from ") + Marshal.PtrToStringAnsi(Temp);
					}
					finally
					{
						Marshal.FreeHGlobal(Temp);
					}
					break;
				case TSQLCommandType.ctQuery:
					TableName = Elrevia.Vcl.DBCommon.Unit.GetTableNameFromSQL(FCommandText);
					if ((TableName?.Length ?? 0) == 0 || (Params.Count > 0))
						Elrevia.Vcl.Db.Unit.DatabaseError(((Elrevia.Vcl.SqlConst.Unit.SNOTSUPPORTED)), null);
					if ((Elrevia.Delphi.System.Unit.Pos((" distinct "), Elrevia.Vcl.SysUtils.Unit.LowerCase(FCommandText)) == 0))
						SQLCountQuery = "select count(*) from ";
					else
						Elrevia.Vcl.Db.Unit.DatabaseError(((Elrevia.Vcl.SqlConst.Unit.SNOTSUPPORTED)), null);
					IntPos = Elrevia.Delphi.System.Unit.Pos((" where "), Elrevia.Vcl.SysUtils.Unit.LowerCase(FCommandText));
					if ((IntPos == 0))
						SQLCountQuery = ((((SQLCountQuery) + (GetQuoteChar())) + (TableName)) + (GetQuoteChar()));
					else
					{
						// IntPos points at the space before "where", so the copy keeps " where
						// ..." through to the end of the text.
						SQLCountQuery = SQLCountQuery + GetQuoteChar() + TableName + GetQuoteChar() + CopyString(FCommandText, IntPos, (FCommandText?.Length ?? 0) - (IntPos - 1));
						IntPos = Elrevia.Delphi.System.Unit.Pos((" order by "), Elrevia.Vcl.SysUtils.Unit.LowerCase(SQLCountQuery));
						if (IntPos > 0)
							SQLCountQuery = CopyString(SQLCountQuery, 1, IntPos - 1);
					}
					break;
				case TSQLCommandType.ctStoredProc:
					Elrevia.Vcl.Db.Unit.DatabaseError(((Elrevia.Vcl.SqlConst.Unit.SNOTSUPPORTED)), null);
					break;
			}
			FRecordCount = Unit.GetDefaultSchemaInt(SQLCountQuery, FSQLConnection);
			return FRecordCount;
		}

		protected internal Elrevia.Vcl.Db.TParams Params
		{
			get
			{
				return FParams;
			}
			set
			{
				SetParamsList(value);
			}
		}

		protected internal bool ParamCheck
		{
			get
			{
				return FParamCheck;
			}
			set
			{
				FParamCheck = value;
			}
		}

		protected internal string SortFieldNames
		{
			get
			{
				return GetSortFieldNames();
			}
			set
			{
				SetSortFieldNames(value);
			}
		}

		/// <summary>
		/// Starts with empty command text, parameter checking on, both caches at -1 and no schema.
		/// The dataset is made unidirectional, which matches GetRecord only moving the cursor
		/// forward.
		/// </summary>
		public TCustomSQLDataSet(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			FParams = new TParams((System.MarshalByRefObject)this);
			FDataLink = new TSQLDataLink(this);
			FIndexDefs = new TIndexDefs(this);
			FCommandText = "";
			FParamCheck = true;
			FRecordCount = -1;
			FParamCount = -1;
			FSchemaInfo.FType = TSchemaType.stNoSchema;
			FBufferList = new TDBBufferList();
			base.SetUniDirectional(true);
			ObjectView = false;
		}

		/// <summary>
		/// Runs once. It closes, releases cursor and statement, and frees the parameters, index
		/// definitions and buffer list. It then detaches from the connection so it is unregistered,
		/// and frees the procedure descriptions before the base disposes.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				Close();
				if ((FCursor != System.IntPtr.Zero))
					FreeCursor();
				if ((FStatement != System.IntPtr.Zero))
					FreeStatement();
				object TmpParams = FParams;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref TmpParams);
				FParams = TmpParams as TParams;
				object TmpIndexDefsObject = FIndexDefs;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref TmpIndexDefsObject);
				FIndexDefs = TmpIndexDefsObject as TIndexDefs;
				object TmpBufferList = FBufferList;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref TmpBufferList);
				FBufferList = TmpBufferList as TDBBufferList;
				SetConnection(null);
				Unit.FreeProcParams(ref FProcParams);
				base.Dispose();
				FDataLink.Free();
				FreeBuffers();
				Disposed_ = true;
			}
		}

		[Browsable(false)]
		public string CommandText
		{
			get
			{
				return FCommandText;
			}
			set
			{
				SetCommandText(value);
			}
		}

		/// <summary>
		/// Blob reads go through a TSQLBlobStream over the field; Field must be a TBlobField.
		/// </summary>
		public override Elrevia.Vcl.Classes.TStream CreateBlobStream(Elrevia.Vcl.Db.TField Field, Elrevia.Vcl.Db.TBlobStreamMode Mode)
		{
			return new TSQLBlobStream((TBlobField)(Field), Mode);
		}

		/// <summary>
		/// GetBlobSize runs first, and CurrentBlobSize is then used as the size. The blob is read
		/// into a temporary unmanaged buffer and copied into Buffer, which grows if it is shorter
		/// than the blob. The return is the blob size for a non-null value and 0 for null; an empty
		/// blob also returns 0.
		/// </summary>
		public override int GetBlobFieldData(int FieldNo, ref byte[] Buffer)
		{
			int Result = 0;
			Unit.GetBlobSize(this, FieldNo);
			if ((FCursor == System.IntPtr.Zero))
				Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.DBConsts.Unit.SDataSetClosed, this);
			Elrevia.Delphi.System.LongBool Null = default(Elrevia.Delphi.System.LongBool);
			ushort DataType = default(ushort), Subtype = default(ushort);
			System.IntPtr TempBlobBuffer = default(System.IntPtr);
			if ((FCurrentBlobSize > 0))
			{
				Check(Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getColumnType(FCursor, (ushort)FieldNo, ref DataType, ref Subtype), TSQLExceptionType.exceptCursor);
				if ((FCurrentBlobSize == 0))
					Result = 0;
				else
				{
					TempBlobBuffer = Marshal.AllocHGlobal((int)(CurrentBlobSize));
					try
					{
						Check(Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getBlob(FCursor, (ushort)FieldNo, TempBlobBuffer, ref Null, FCurrentBlobSize), TSQLExceptionType.exceptCursor);
						if ((Null == (Elrevia.Delphi.System.LongBool)0))
						{
							if ((((uint)((Buffer?.Length ?? 0)))) < CurrentBlobSize)
								Buffer = SetBufferLength(Buffer, (int)CurrentBlobSize);
							Marshal.Copy(TempBlobBuffer, Buffer, 0, (int)(CurrentBlobSize));
						}
					}
					finally
					{
						Marshal.FreeHGlobal(TempBlobBuffer);
					}
				}
			}
			if ((Null == (Elrevia.Delphi.System.LongBool)0))
				Result = (int)(CurrentBlobSize);
			return Result;
		}

		/// <summary>
		/// For each parameter name, adds the master field to MasterFields and, only when that
		/// succeeds, a field of the same name here to DetailFields.
		/// </summary>
		public override void GetDetailLinkFields(TObjectList MasterFields, TObjectList DetailFields)
		{
			MasterFields.Clear();
			DetailFields.Clear();
			if ((DataSource != null) && (DataSource.DataSet != null))
				for (int I = 0; I < Params.Count; I++)
				{
					if (AddFieldToList(Params.get_Items(I).Name, DataSource.DataSet, MasterFields))
						AddFieldToList(Params.get_Items(I).Name, this, DetailFields);
				}
		}

		/// <summary>
		/// Null starts as true, so column type 0 and any code without a case report no data. Each
		/// type code reads through its matching cursor getter into Buffer. BCD values are then
		/// normalized to the field's precision and Size, and a field that is neither BCD kind
		/// reports a bad field type. The result is true when the value is not null.
		/// </summary>
		public override bool GetFieldData(int FieldNo, nint Buffer)
		{
			ushort BCDScale = 0;
			ushort BCDPrecision = 0;
			ushort DataType = 0, SubType = 0;
			if ((FCursor == System.IntPtr.Zero))
				Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.DBConsts.Unit.SDataSetClosed, this);
			if ((Eof))
				return false;
			Elrevia.Delphi.System.LongBool Null = unchecked((Elrevia.Delphi.System.LongBool)(-1));
			ushort RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getColumnType(FCursor, (ushort)(FieldNo), ref DataType, ref SubType);
			if ((RetCode == 0))
			{
				switch (DataType)
				{
					case 0:
						break;
					case 1:
						RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getString(FCursor, (ushort)(FieldNo), Buffer, ref Null);
						break;
					case 5:
					case 12:
						RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getShort(FCursor, (ushort)(FieldNo), Buffer, ref Null);
						break;
					case 6:
					case 13:
					case 18:
						RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getLong(FCursor, (ushort)(FieldNo), Buffer, ref Null);
						break;
					case 7:
						RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getDouble(FCursor, (ushort)(FieldNo), Buffer, ref Null);
						break;
					case 8:
					case 25:
						RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getBcd(FCursor, (ushort)(FieldNo), Buffer, ref Null);
						var DataField = FieldByNumber(FieldNo);
						if (Null != (Elrevia.Delphi.System.LongBool)0 || RetCode != 0 || DataField == null)
						{
							break;
						}
						else if (DataField is TBCDField)
						{
							BCDPrecision = (ushort)((DataField as TBCDField).Precision);
							BCDScale = (ushort)((DataField as TBCDField).Size);
						}
						else if (DataField is TFMTBCDField)
						{
							BCDPrecision = (ushort)((DataField as TFMTBCDField).Precision);
							BCDScale = (ushort)((DataField as TFMTBCDField).Size);
						}
						else
							Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.DBConsts.Unit.SBadFieldType, new object[] { DataField.FieldName }, null);
						Unit.NormalizeBcdData(Buffer, BCDPrecision, BCDScale);
						break;
					case 2:
						RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getDate(FCursor, (ushort)(FieldNo), Buffer, ref Null);
						break;
					case 10:
						RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getTime(FCursor, (ushort)(FieldNo), Buffer, ref Null);
						break;
					case 24:
						RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getTimeStamp(FCursor, (ushort)(FieldNo), Buffer, ref Null);
						break;
					case 4:
						RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getShort(FCursor, (ushort)(FieldNo), Buffer, ref Null);
						break;
					case 9:
					case 15:
						RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getBytes(FCursor, (ushort)(FieldNo), Buffer, ref Null);
						break;
					case 3:
						// An empty blob is reported as null without asking the cursor for data.
						Unit.GetBlobSize(this, FieldNo);
						if ((CurrentBlobSize == 0))
							Null = unchecked((Elrevia.Delphi.System.LongBool)(-1));
						else
							RetCode = Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getBlob(FCursor, (ushort)(FieldNo), Buffer, ref Null, CurrentBlobSize);
						break;
				}
			}
			Check(RetCode, TSQLExceptionType.exceptCursor);
			return (Null == (Elrevia.Delphi.System.LongBool)0);
		}

		/// <summary>
		/// With a null buffer only the null state is wanted. A blob checks its size, and other
		/// fields read into a temporary buffer of the larger of Size and DataSize, freed
		/// afterwards. Calculated fields, FieldNo below 1, are read from FCalculatedFields instead
		/// of the cursor.
		/// </summary>
		public override bool GetFieldData(Elrevia.Vcl.Db.TField Field, System.IntPtr Buffer)
		{
			if (!Active)
				Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.DBConsts.Unit.SDataSetClosed, null);
			ushort I = (ushort)(Field.FieldNo);
			IntPtr Temp = default(IntPtr), InternalBuffer = default(IntPtr);
			uint LBlobSize = 0;
			Elrevia.Delphi.System.LongBool Null = default(Elrevia.Delphi.System.LongBool);
			if ((Buffer == System.IntPtr.Zero))
			{
				if ((Field is TBlobField))
				{
					if ((Eof))
						Null = unchecked((Elrevia.Delphi.System.LongBool)(-1));
					else
						Elrevia.Vcl.DBXpress.Unit.ISQLCursor_getBlobSize(FCursor, I, ref LBlobSize, ref Null);
					return (Null == (Elrevia.Delphi.System.LongBool)0);
				}
				if ((Field.Size > Field.DataSize))
					Temp = Marshal.AllocHGlobal(Field.Size);
				else
					Temp = Marshal.AllocHGlobal(Field.DataSize);
				InternalBuffer = Temp;
			}
			else
			{
				InternalBuffer = Buffer;
				Temp = System.IntPtr.Zero;
			}
			try
			{
				if ((Field.FieldNo < 1))
					return GetCalcFieldData(Field, ref InternalBuffer);
				else
					return GetFieldData((int)I, InternalBuffer);
			}
			finally
			{
				if ((Temp != System.IntPtr.Zero))
					Marshal.FreeHGlobal(Temp);
			}
		}

		/// <summary>
		/// Loads index definitions if needed, fills List with the field list of every index in
		/// order and returns the number of indexes.
		/// </summary>
		public int GetKeyFieldNames(TStrings List)
		{
			if (!FIndexDefsExist)
				AddIndexDefs(this, "");
			int result = IndexDefs.Count;
			List.BeginUpdate();
			try
			{
				List.Clear();
				for (int J = 0; J < result; J++)
					List.Add(IndexDefs.get_Items(J).Fields);
			}
			finally
			{
				List.EndUpdate();
			}
			return result;
		}

		public virtual string GetQuoteChar()
		{
			return PSGetQuoteChar();
		}

		public TParam ParamByName(string Value)
		{
			return FParams.ParamByName(Value);
		}

		/// <summary>
		/// Requires command text. FSelectStatements on the connection is incremented once for each
		/// of the raw and the generated text whose first token is select. After CheckStatement
		/// allocates the command, the generated text gets ParamCommand's rewrite when parameters
		/// exist. The stored-procedure flag is set to 1 or 0, the text is prepared with ParamCount,
		/// and the command is registered with the resource manager.
		/// </summary>
		public virtual void PrepareStatement()
		{
			TSQLToken SQLToken = default(TSQLToken);
			string QuotedIdentifier = null;
			string ModifiedSQL = null;
			int P = 0;
			if ((CommandText?.Length ?? 0) == 0)
				Elrevia.Vcl.Db.Unit.DatabaseError(((Elrevia.Vcl.SqlConst.Unit.SEmptySQLStatement)), this);
			P = 1;
			SQLToken = Elrevia.Vcl.DBCommon.Unit.NextSQLToken(CommandText, ref P, out QuotedIdentifier, SQLToken);
			if ((SQLToken == TSQLToken.stSelect))
				FSQLConnection.FSelectStatements += 1;
			CheckStatement(false);
			ModifiedSQL = GetQueryFromType();
			P = 1;
			SQLToken = Elrevia.Vcl.DBCommon.Unit.NextSQLToken(ModifiedSQL, ref P, out QuotedIdentifier, SQLToken);
			if ((SQLToken == TSQLToken.stSelect))
				FSQLConnection.FSelectStatements += 1;
			if ((Params.Count > 0))
				ModifiedSQL = ParamCommand(ModifiedSQL);
			if ((CommandType == TSQLCommandType.ctStoredProc))
				Check(Elrevia.Vcl.DBXpress.Unit.ISQLCommand_SetOption(FStatement, TSQLCommandOption.eCommStoredProc, 1), TSQLExceptionType.exceptCommand);
			else
				Check(Elrevia.Vcl.DBXpress.Unit.ISQLCommand_SetOption(FStatement, TSQLCommandOption.eCommStoredProc, 0), TSQLExceptionType.exceptCommand);
			Check(Elrevia.Vcl.DBXpress.Unit.ISQLCommand_prepare(FStatement, ModifiedSQL, (ushort)ParamCount), TSQLExceptionType.exceptCommand);
			Unit.SQLResourceMgr.AddCommand(FStatement);
		}

		[Browsable(false)]
		public Elrevia.Vcl.Db.TIndexDefs IndexDefs
		{
			get
			{
				return FIndexDefs;
			}
			set
			{
				FIndexDefs = value;
			}
		}

		public override bool IsSequenced()
		{
			return false;
		}

		/// <summary>
		/// BeforeScroll always fires; resync and AfterScroll happen only when a record was found.
		/// </summary>
		public override bool Locate(string KeyFields, [Elrevia.Vcl.Variants.Variant] object KeyValues, TLocateOptions Options)
		{
			bool Result = false;
			DoBeforeScroll();
			Result = LocateRecord(KeyFields, KeyValues, Options, true);
			if ((Result))
			{
				Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
				DoAfterScroll();
			}
			return Result;
		}

		/// <summary>
		/// Uses default options, so matching is exact and case-sensitive. When a record is found,
		/// fields are calculated in dsCalcFields state and ResultFields are read; otherwise Null is
		/// returned.
		/// </summary>
		[return: Elrevia.Vcl.Variants.Variant]
		public override object Lookup(string KeyFields, [Elrevia.Vcl.Variants.Variant] object KeyValues, string ResultFields)
		{
			object Result = Elrevia.Vcl.Variants.Unit.Null();
			if (LocateRecord(KeyFields, KeyValues, default(TLocateOptions), false))
			{
				SetTempState(TDataSetState.dsCalcFields);
				try
				{
					CalculateFields(IntPtr.Zero);
					Result = get_FieldValues(ResultFields);
				}
				finally
				{
					RestoreState(TDataSetState.dsBrowse);
				}
			}
			return Result;
		}

		/// <summary>
		/// Frees the current statement before changing the schema request, so the next prepare uses
		/// the new type. A null object name is stored as "".
		/// </summary>
		public void SetSchemaInfo(TSchemaType SchemaType, string SchemaObjectName, string SchemaPattern, [DefaultParameterValue("")] string PackageName)
		{
			FreeStatement();
			FSchemaInfo.FType = SchemaType;
			FSchemaInfo.ObjectName = "";
			if ((SchemaObjectName != null))
				FSchemaInfo.ObjectName = SchemaObjectName;
			FSchemaInfo.Pattern = SchemaPattern;
			FSchemaInfo.PackageName = PackageName;
		}

		[Browsable(false)]
		public bool Prepared
		{
			get
			{
				return FPrepared;
			}
			set
			{
				SetPrepared(value);
			}
		}

		[Browsable(false)]
		public string DesignerData
		{
			get
			{
				return FDesignerData;
			}
			set
			{
				FDesignerData = value;
			}
		}

		[Browsable(false)]
		public int RecordCount
		{
			get
			{
				return GetRecordCount();
			}
		}

		[Browsable(false)]
		public TSQLConnection SQLConnection
		{
			get
			{
				return FSQLConnection;
			}
			set
			{
				SetConnection(value);
			}
		}

		[Browsable(false)]
		public short TransactionLevel
		{
			get
			{
				return FTransactionLevel;
			}
			set
			{
				FTransactionLevel = value;
			}
		}

		[Browsable(true)]
		public string SchemaName
		{
			get
			{
				return FSchemaName;
			}
			set
			{
				SetSchemaName(value);
			}
		}

		[Browsable(true), DefaultValue((short)(-1))]
		public bool GetMetadata
		{
			get
			{
				return FGetMetadata;
			}
			set
			{
				FGetMetadata = value;
			}
		}

		[Browsable(true), DefaultValue((short)0)]
		public bool NumericMapping
		{
			get
			{
				return FNumericMapping;
			}
			set
			{
				FNumericMapping = value;
			}
		}

		[DefaultValue((short)0), Browsable(true)]
		public bool ObjectView
		{
			get
			{
				return base.ObjectView;
			}
			set
			{
				base.ObjectView = value;
			}
		}

		/// <summary>
		/// The Synchronized accessors lock on this instance, so event handler reads and writes from
		/// different threads are serialized.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeOpen()
		{
			return base.get_BeforeOpen();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeOpen(TDataSetNotifyEvent Value)
		{
			base.set_BeforeOpen(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterOpen()
		{
			return base.get_AfterOpen();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterOpen(TDataSetNotifyEvent Value)
		{
			base.set_AfterOpen(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeClose()
		{
			return base.get_BeforeClose();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeClose(TDataSetNotifyEvent Value)
		{
			base.set_BeforeClose(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterClose()
		{
			return base.get_AfterClose();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterClose(TDataSetNotifyEvent Value)
		{
			base.set_AfterClose(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeScroll()
		{
			return base.get_BeforeScroll();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeScroll(TDataSetNotifyEvent Value)
		{
			base.set_BeforeScroll(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterScroll()
		{
			return base.get_AfterScroll();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterScroll(TDataSetNotifyEvent Value)
		{
			base.set_AfterScroll(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_BeforeRefresh()
		{
			return base.get_BeforeRefresh();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeRefresh(TDataSetNotifyEvent Value)
		{
			base.set_BeforeRefresh(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_AfterRefresh()
		{
			return base.get_AfterRefresh();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterRefresh(TDataSetNotifyEvent Value)
		{
			base.set_AfterRefresh(Value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataSetNotifyEvent get_OnCalcFields()
		{
			return base.get_OnCalcFields();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnCalcFields(TDataSetNotifyEvent Value)
		{
			base.set_OnCalcFields(Value);
		}

		[DefaultValue((short)0), Browsable(true)]
		public bool Active
		{
			get
			{
				return base.Active;
			}
			set
			{
				base.Active = value;
			}
		}

		static TCustomSQLDataSet()
		{
			// Forces the static initializer of Unit to run, so that its tables such as DataTypeMap
			// and SQLErrorMsgs are ready before any instance uses them.
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		private static bool AddFieldToList(string FieldName, Elrevia.Vcl.Db.TDataSet DataSet, Elrevia.Vcl.Classes.TList List)
		{
			Elrevia.Vcl.Db.TField Field = DataSet.FindField(FieldName);
			if ((Field != null))
				List.Add(Field);
			return Field != null;
		}

		/// <summary>
		/// With an ancestor, stores only when the two DesignerData values differ, treating null as
		/// ""; without one, stores only when the value is non-empty.
		/// </summary>
		private static bool DesignerDataStored(TCustomSQLDataSet DataSet, Elrevia.Vcl.Classes.TFiler Filer)
		{
			if ((Filer.Ancestor != null))
				return ((Filer.Ancestor as TCustomSQLDataSet).DesignerData ?? "") != (DataSet.DesignerData ?? "");
			else
				return (DataSet.DesignerData?.Length ?? 0) != 0;
		}

		/// <summary>
		/// True for stored procedures and multi-table queries. It also sets FIndexDefsExist, so
		/// loading index definitions for them is not attempted.
		/// </summary>
		private static bool SkipIndexDefs(TCustomSQLDataSet DataSet)
		{
			bool Result = DataSet.CommandType == TSQLCommandType.ctQuery || DataSet.CommandType == TSQLCommandType.ctStoredProc;
			if (Result && DataSet.CommandType == TSQLCommandType.ctQuery)
				Result = Elrevia.Vcl.DBCommon.Unit.IsMultiTableQuery(DataSet.CommandText);
			if (Result)
				DataSet.FIndexDefsExist = true;
			return Result;
		}

		/// <summary>
		/// Splits the index field list on commas and checks each name with Pos against the
		/// comma-joined list of dataset field names; the first miss returns false.
		/// </summary>
		private static bool IndexFieldsExist(TCustomSQLDataSet DataSet, string IndexFields)
		{
			bool Result = true;
			Elrevia.Vcl.Classes.TStrings IndexFieldList = new Elrevia.Vcl.Classes.TStringList();
			try
			{
				IndexFieldList.CommaText = IndexFields;
				Elrevia.Vcl.Classes.TStrings FieldNames = new Elrevia.Vcl.Classes.TStringList();
				try
				{
					DataSet.Fields.GetFieldNames(FieldNames);
					string FieldList = FieldNames.CommaText;
					for (int I = 0; I < IndexFieldList.Count; I++)
					{
						if (Elrevia.Delphi.System.Unit.Pos(IndexFieldList.get_Strings(I), FieldList) == 0)
						{
							Result = false;
							break;
						}
					}
				}
				finally
				{
					FieldNames.Free();
				}
			}
			finally
			{
				IndexFieldList.Free();
			}
			return Result;
		}

		/// <summary>
		/// Compares fields and key values by position: name i goes with element i of KeyValues.
		/// String and fixed-char fields are compared with the case and partial-key options, and the
		/// first mismatch returns false.
		/// </summary>
		private static bool CompareRecord(TCustomSQLDataSet DataSet, Elrevia.Vcl.Classes.TStrings FieldNames, [Elrevia.Vcl.Variants.Variant] object KeyValues, bool CaseInsensitive, bool PartialKey)
		{
			bool Result = true;
			for (int I = 0; I < FieldNames.Count; I++)
			{
				Elrevia.Vcl.Db.TField Field = DataSet.FieldByName(FieldNames.get_Strings(I));
				object FieldValue = Field.Value;
				object KeyValue = Elrevia.Vcl.Variants.VariantHelper.get_Items(KeyValues, new int[] { I });
				bool IsString = Field.DataType == TFieldType.ftString || Field.DataType == TFieldType.ftFixedChar;
				if (!CompareValues(FieldValue, KeyValue, IsString, CaseInsensitive, PartialKey))
				{
					Result = false;
					break;
				}
			}
			return Result;
		}

		/// <summary>
		/// Takes a 1-based substring with clamping: ("abcdef", 3, 10) gives "cdef", an Index below
		/// 1 becomes 1, and a Count of 0 or less or an Index past the end gives "".
		/// </summary>
		private static string CopyString(string S, int Index, int Count)
		{
			int Length = S?.Length ?? 0;
			if (Index < 1)
				Index = 1;
			if (Count <= 0 || Index > Length)
				return "";
			if (Count > Length - Index + 1)
				Count = Length - Index + 1;
			return S.Substring(Index - 1, Count);
		}

		/// <summary>
		/// Always returns a new array of the requested length, never negative, holding as many
		/// leading bytes of the old buffer as fit. Shrinking four bytes to two keeps the first two.
		/// </summary>
		private static byte[] SetBufferLength(byte[] Buffer, int Length)
		{
			if (Length < 0)
				Length = 0;
			byte[] Result = new byte[Length];
			if (Buffer != null)
			{
				int CopyLength = Buffer.Length;
				if (CopyLength > Length)
					CopyLength = Length;
				if (CopyLength > 0)
					Array.Copy(Buffer, Result, CopyLength);
			}
			return Result;
		}
	}
}
