/*
 * Wraps an ADO.NET IDbCommand so it can act as a query, an executed statement, a parameter holder
 * and a forward-only data set. SQL text is only stored by AssignSQLText or AssignSQL. It reaches
 * the command when Open or ExecSQL runs, after the connection adapter rewrites it with
 * HandleCommandParameters. Open may start an implicit transaction from the connection adapter,
 * creates a data reader and reads the first row; Next advances and Eof reports the end. Close
 * closes the reader, clears the command text and parameters, and ends any implicit transaction.
 * Fields of the current row are handed out as DataRecordAdapter objects, and the connection
 * adapter's opened, closed and executed counters are raised along the way.
 */
namespace Elrevia.Eco.Persistence.Internal.ADONETInterfaces
{
	using System;
	using System.Text;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Configuration;
	using System.ComponentModel.Design.Serialization;
	using System.Runtime.InteropServices;
	using Elrevia.Data.Common;
	using Elrevia.Data.Provider;
	using global::Elrevia.Eco.Internal.BoldCoreConsts;
	using global::Elrevia.Eco.Internal.BoldBase;
	using global::Elrevia.Eco.Internal.BoldPersistenceHandle;
	using global::Elrevia.Eco.Persistence.Configuration;
	using global::Elrevia.Eco.Exceptions;
	using global::Elrevia.Vcl.SysUtils;
	using global::Elrevia.Vcl.Classes;
	using global::Elrevia.Vcl.Forms;
	using global::Elrevia.Vcl.Controls;
	using global::Elrevia.Vcl.Graphics;
	using global::Elrevia.Delphi.System;
	using BoldDBInterfaces = global::Elrevia.Eco.Internal.BoldDBInterfaces;
	using BoldDefs = global::Elrevia.Eco.Internal.BoldDefs;
	using BoldPMDefs = global::Elrevia.Eco.Internal.BoldPMDefs;
	using PersistenceConst = global::Elrevia.Eco.Internal.PersistenceConst.Unit;
	using BoldDBConst = global::Elrevia.Eco.Internal.BoldDBConst.Unit;
	using BoldCommonConst = global::Elrevia.Eco.Internal.BoldCommonConst.Unit;
	using SysUtilsUnit = global::Elrevia.Vcl.SysUtils.Unit;

	public partial class AbstractDbCommandAdapter : BoldDBInterfaces.IBoldQuery, BoldDBInterfaces.IBoldExecQuery, BoldDBInterfaces.IBoldParameterized, BoldDBInterfaces.IBoldDataSet
	{
		/// <summary>
		/// Set only by ExecSQL from ExecuteNonQuery; reading rows does not change it.
		/// </summary>
		internal int rowsAffected;
		/// <summary>
		/// True once DataReader.Read returns false. Open calls Next once, so an empty result is
		/// already at Eof right after Open.
		/// </summary>
		internal bool eof;
		internal IDbCommand dbCommand;
		internal IDataReader dataReader;
		internal IDataRecord dataRecord;
		internal  AbstractDbConnectionAdapter connectionAdapter;
		/// <summary>
		/// Non-null only between an Open that started an implicit transaction and the Close or
		/// failed Open that ends it.
		/// </summary>
		internal IDbTransaction implicitTransaction;
		/// <summary>
		/// The SQL exactly as assigned. The command's CommandText holds the rewritten form only
		/// while a reader is open or a statement executes.
		/// </summary>
		internal  string sqlText;

		/// <summary>
		/// Clears the field after handing the transaction back, so later Close calls see null and
		/// skip this step.
		/// </summary>
		internal void FinishImplicitTransaction()
		{
			connectionAdapter.EndImplicitTransaction(implicitTransaction);
			implicitTransaction = null;
		}
		public object get_Implementor(){return this;}
		/// <summary>
		/// Must follow a successful Open, since it calls Close on DataReader directly. The counter
		/// rises first, the reader reference is dropped after closing, and the command text and
		/// parameters are reset so the command can be reused with fresh parameters. Any implicit
		/// transaction ends last, after the reader is closed.
		/// </summary>
		public virtual void Close()
		{
			connectionAdapter.ClosedQueryCount++;
			DataReader.Close();
			ReleaseReader();
			// Reset params
			DbCommand.CommandText = "";
			((IList)DbCommand.Parameters).Clear();
			if (implicitTransaction != null) FinishImplicitTransaction();
		}
	
		public bool get_Eof(){return eof;}
		
		public void Next()
		{
			// Read returns false past the last row, which sets eof to true.
			eof = !DataReader.Read();
		}
		
		public void First()
		{
			// Always throws: the data reader is forward-only, so moving back to the first row is
			// not offered.
			throw new System.Exception(PersistenceConst.sNeverCallFirst);
		}
		
		public void Open()
		{
			// An implicit transaction starts only when neither an explicit nor an implicit
			// transaction is running and the connection adapter asks for reads inside
			// transactions. The command is given that transaction so the reader runs within it.
			if (!connectionAdapter.InTransaction && !connectionAdapter.InImplicitTransaction && connectionAdapter.AlwaysReadInTransactions())
			{
				implicitTransaction = connectionAdapter.StartImplicitTransaction();
				dbCommand.Transaction = implicitTransaction;
			}
			// On any failure the partly created reader is closed and released and the implicit
			// transaction is ended before rethrowing. A failed Open therefore leaves nothing open
			// and does not raise the opened counter.
			try
	        {
			CreateReader();
			Next();
			// Counted only after the reader exists and the first row has been read.
			connectionAdapter.OpenedQueryCount++;
	        }
	        catch (System.Exception)
	        {
	            if (dataReader != null) { dataReader.Close(); ReleaseReader(); }
	            if (implicitTransaction != null) FinishImplicitTransaction();
	            throw;
	        }
		}
		
		/// <summary>
		/// Negative distances throw. Each step calls Next and counts before checking Eof, so the
		/// step that runs off the end is counted. For example, from the last row MoveBy(3) calls
		/// Next once, reaches Eof and returns 1. MoveBy(0) returns 0 without moving.
		/// </summary>
		public int MoveBy(int Distance)
		{
			if (Distance < 0)
	          throw new BoldDefs.EcoException(BoldDBConst.sMoveByNegativeParameter);
	        int Result;
	        int I;
	
	        Result = 0;
	        for (I = 0; I < Distance; I++)
	        {
	            Next();
	            Result++;
	            if (get_Eof())
	              {
	                break;
	              }
	        }
	        return Result;	
		}
		
		public string get_SQLText(){return sqlText;}

		public int get_RecordCount()
		{
			// Always throws with the runtime class name, because a data reader gives no row count
			// up front.
			throw new System.Exception(SysUtilsUnit.Format(BoldCommonConst.sOperationNotSupported, new object[]{TObjectHelper.ClassName(TObjectHelper.ClassType(this)), "get_RecordCount"}));
		}

		/// <summary>
		/// Only stores the text; it is applied to the command at Open or ExecSQL.
		/// </summary>
		public void AssignSQLText(string SQL)
		{
			sqlText = SQL;
		}
		
		void BoldDBInterfaces.IBoldExecQuery.AssignSQLText(string SQL)
		{
			this.AssignSQLText(SQL);
		}
		
		void BoldDBInterfaces.IBoldQuery.AssignSQLText(string SQL)
		{
			this.AssignSQLText(SQL);
		}
		
		/// <summary>
		/// Appends a space after every line, so the lines "SELECT *" and "FROM T" give "SELECT *
		/// FROM T " with a trailing space. An empty collection gives an empty string.
		/// </summary>
		public void AssignSQL(StringCollection SQL)
		{
			StringBuilder Builder;
	        int I;
	
	        Builder = new StringBuilder();
	        for (I = 0; I < SQL.Count; I++)
	        {
	              Builder.Append(SQL[I]);
	              Builder.Append(' ');
	        }
	
	        AssignSQLText(Builder.ToString());
		}
		
		/// <summary>
		/// Does nothing. Parameters leave the command through Close and a successful ExecSQL.
		/// </summary>
		public void ClearParams()
		{
			
		}
		
		void BoldDBInterfaces.IBoldExecQuery.ClearParams()
		{
			this.ClearParams();
		}
		
		void BoldDBInterfaces.IBoldQuery.ClearParams()
		{
			this.ClearParams();
		}
		
		void BoldDBInterfaces.IBoldParameterized.ClearParams()
		{
			this.ClearParams();
		}
		
		/// <summary>
		/// If the command already holds a parameter with this name, that parameter is wrapped as it
		/// stands and FieldType is ignored. Otherwise a new input parameter of FieldType is created
		/// and added, so a second call with the same name finds the first one.
		/// </summary>
		public System.Data.IDataParameter ParamByName([In] string Name, DbType FieldType)
		{
			System.Data.IDataParameter Result;
	
			// Already an explicit IDataParameter?
			if (DbCommand.Parameters.IndexOf(Name) != -1)
	        {
	            IDataParameter DataParameter;
	
	            DataParameter = DbCommand.Parameters[Name] as IDataParameter;
	            Result = new DataParameterAdapter(DataParameter, this, connectionAdapter);
	        }
	        else
	        {
	            Result = Createparam(FieldType, Name, BoldPMDefs.TParamType.ptInput, 0);
	        }
	
	        return Result;
		}
		
		System.Data.IDataParameter BoldDBInterfaces.IBoldExecQuery.ParamByName(string Name, DbType FieldType)
		{
			return this.ParamByName(Name, FieldType);
		}
		
		System.Data.IDataParameter BoldDBInterfaces.IBoldQuery.ParamByName(string Name, DbType FieldType)
		{
			return this.ParamByName(Name, FieldType);
		}
		
		System.Data.IDataParameter BoldDBInterfaces.IBoldParameterized.ParamByName(string Name, DbType FieldType)
		{
			return this.ParamByName(Name, FieldType);
		}
		
		/// <summary>
		/// Report zero and null whatever the command holds; parameters are reached through
		/// ParamByName.
		/// </summary>
		public int get_ParamCount(){return 0;}
		
		public System.Data.IDataParameter get_Params(int i)
		{
			return null;
		}
		
		/// <summary>
		/// Only the name and DbType are set on the new parameter. It is added to the command's
		/// collection, then wrapped in a DataParameterAdapter tied to this command and the
		/// connection adapter.
		/// </summary>
		public virtual System.Data.IDataParameter Createparam(DbType FldType, [In] string ParamName, BoldPMDefs.TParamType ParamType, int Size)
		{
			IDataParameter DataParameter;
	
	        DataParameter = DbCommand.CreateParameter() as IDataParameter;
	        DataParameter.ParameterName = ParamName;
	        ((IList)DbCommand.Parameters).Add(DataParameter);
	
	        DataParameter.DbType = FldType;
	        return new DataParameterAdapter(DataParameter, this, connectionAdapter);
		}
		
		public int get_RowsAffected(){return rowsAffected;}
		
		[BrowsableAttribute(false)]
		public IDbCommand DbCommand
		{
			get {return dbCommand;}
		}
		
		/// <summary>
		/// Builds the message from the exception's class name and text, the command text and the
		/// parameter count. One line is added per parameter with its index and name; values are not
		/// included.
		/// </summary>
		public string GetErrorString(System.Exception e, IDbCommand DbCommand)
		{
			IList Parameters;
	        string Result;
	        int I;
	        IDataParameter DataParameter;
	
	        Parameters = (IList)DbCommand.Parameters;
	        Result = SysUtilsUnit.Format(BoldDBConst.sErrorStringMain, new object[]{TObjectHelper.ClassName(TObjectHelper.ClassType(e)), e.Message, "\r\n", DbCommand.CommandText, "\r\n", Parameters.Count, "\r\n"});
	        for (I = 0; I < Parameters.Count; I++)
	        {
	              DataParameter = Parameters[I] as IDataParameter;
	              Result = Result + SysUtilsUnit.Format(BoldDBConst.sParameterNo, new object[]{I, DataParameter.ParameterName}) + "\r\n";
	        }
	
	        return Result;
		}
		
		/// <summary>
		/// Rewriting and execution are wrapped separately. A rewrite failure reports the raw
		/// sqlText, and an execution failure reports the rewritten CommandText. Both rethrow as a
		/// plain Exception whose text carries the original class name and message.
		/// </summary>
		protected internal virtual void CreateReader()
		{
			System.Exception E;
	        try
	        {
	            DbCommand.CommandText = connectionAdapter.HandleCommandParameters(sqlText, DbCommand.Parameters);
	        }
	        catch (System.Exception E_12)
	        {
	            E = E_12;
	            throw new System.Exception(SysUtilsUnit.Format(PersistenceConst.sSQLError, new object[]{TObjectHelper.ClassName(TObjectHelper.ClassType(E)), E.Message, "\r\n", sqlText}));
	
	        }
	
	
	        try  
	        {
	            dataReader = DbCommand.ExecuteReader();
	            // The same reader seen as IDataRecord, so field adapters read whichever row the
	            // reader is on.
	            dataRecord = dataReader as IDataRecord;
	        }
	        catch (System.Exception E_1)
	        {
	            E = E_1;               
	            throw new System.Exception(SysUtilsUnit.Format(PersistenceConst.sSQLError, new object[]{TObjectHelper.ClassName(TObjectHelper.ClassType(E)), E.Message, "\r\n", DbCommand.CommandText}));
	        }
		}
		
		/// <summary>
		/// Only drops the references; callers close the reader before this.
		/// </summary>
		protected internal virtual void ReleaseReader()
		{
			dataReader = null;
			dataRecord = null;
		}
		
		/// <summary>
		/// Empty so subclasses can override it; the explicit interface members for the batch hooks
		/// just forward.
		/// </summary>
		protected internal virtual void StartSQLBatch()
		{
			
		}
		
		void BoldDBInterfaces.IBoldExecQuery.StartSQLBatch()
		{
			this.StartSQLBatch();
		}
		
		protected internal virtual void EndSQLBatch()
		{
			
		}
		
		void BoldDBInterfaces.IBoldExecQuery.EndSQLBatch()
		{
			this.EndSQLBatch();
		}
		
		protected internal virtual void FailSQLBatch()
		{
			
		}
		
		void BoldDBInterfaces.IBoldExecQuery.FailSQLBatch()
		{
			this.FailSQLBatch();
		}
		
		protected internal virtual void ExecSQL()
		{
			// Text and parameters are reset only after a successful execution. On failure they
			// stay in place so GetErrorString can list them, and the error is rethrown as
			// EcoException with the original as inner exception. The executed counter rises only
			// on success.
			try
	        {
	            DbCommand.CommandText = connectionAdapter.HandleCommandParameters(sqlText, DbCommand.Parameters);
	            rowsAffected = DbCommand.ExecuteNonQuery();
				// Reset params
				DbCommand.CommandText = "";
				((IList)DbCommand.Parameters).Clear();
	        }
	        catch (System.Exception E)
	        {
	            throw new EcoException(GetErrorString(E, DbCommand), E);
	
	        }
	        connectionAdapter.ExecutedQueryCount++;
		}
		
		void BoldDBInterfaces.IBoldExecQuery.ExecSQL()
		{
			this.ExecSQL();
		}
		
		/// <summary>
		/// Each call makes a new adapter over the current record. This one checks DataReader while
		/// the others check DataRecord; CreateReader sets both together.
		/// </summary>
		protected internal virtual BoldDBInterfaces.IBoldField get_Fields(int Index)
		{
			if (DataReader == null) throw new System.Exception("Assertion failure");
	        return new DataRecordAdapter(Index, DataRecord);
		}
		
		protected internal virtual int get_FieldCount()
		{
			if (DataRecord == null) throw new System.Exception("Assertion failure");
	        return DataRecord.FieldCount;
		}
		
		protected internal virtual BoldDBInterfaces.IBoldField FieldByName([In] string FieldName)
		{
			if (DataRecord == null) throw new System.Exception("Assertion failure");
	        // GetOrdinal resolves the name once, and the adapter keeps that column index as the
	        // reader moves to later rows.
	        return new DataRecordAdapter(DataRecord.GetOrdinal(FieldName), DataRecord);
		}
		
		BoldDBInterfaces.IBoldField BoldDBInterfaces.IBoldDataSet.FieldByName(string FieldName)
		{
			return this.FieldByName(FieldName);
		}
		
		/// <summary>
		/// Delegates to FieldByName, so an unknown name fails the same way, in GetOrdinal.
		/// </summary>
		protected internal virtual BoldDBInterfaces.IBoldField FindField([In] string FieldName)
		{
			return FieldByName(FieldName);
		}
		
		BoldDBInterfaces.IBoldField BoldDBInterfaces.IBoldDataSet.FindField(string FieldName)
		{
			return this.FindField(FieldName);
		}
		
		/// <summary>
		/// True from a successful CreateReader until ReleaseReader runs.
		/// </summary>
		protected internal bool IsOpen()
		{
			return dataReader != null;
		}
		/// <summary>
		/// Stores the command and its connection adapter; no reader exists until Open.
		/// </summary>
		public AbstractDbCommandAdapter(IDbCommand DbCommand, AbstractDbConnectionAdapter ConnectionAdapter)
		{
			dbCommand = DbCommand;
	      connectionAdapter = ConnectionAdapter;
		}
	
		[BrowsableAttribute(false)]
		public IDataReader DataReader
		{
			get {return dataReader;}
		}
		
		[BrowsableAttribute(false)]
		public IDataRecord DataRecord
		{
			get {return dataRecord;}
		}
		
		/// <summary>
		/// Forwards to TObjectHelper, as do the introspection and dispatch members below.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		
		[return: TAliasTypeAttribute(typeof(TClass))]
		public TypeObject ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		
		public static string ClassName(MetaClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		
		public static bool ClassNameIs(MetaClass Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[return: TAliasTypeAttribute(typeof(TClass))]
		public static TypeObject ClassParent(MetaClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		
		public static Type ClassInfo(MetaClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		
		public static bool InheritsFrom(MetaClass Self, TypeObject AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		public static System.Reflection.MemberInfo MethodAddress(MetaClass Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		public static string MethodName(MetaClass Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		
		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
	}
}
