/*
 * Runs SQL text or a stored procedure through a driver ISQLCommand taken from the open connection.
 * Every execution goes through Run. Run prepares on first use or after CommandText or CommandType
 * change, binds each parameter by its position in Parameters, executes, and copies back the values
 * of parameters that aren't plain input. ExecuteReader wraps the driver cursor and column count in
 * a RenverelDataReader; ExecuteNonQuery releases the cursor after reading the affected row count.
 */
namespace Elrevia.Data.Provider
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Data;
	using System.Text;
	using Elrevia.Data.Common;

	/// <summary>
	/// The provider's command. It prepares its text (or a stored procedure call the driver
	/// writes) on a driver ISQLCommand, binds the parameters by position, executes, and hands the
	/// driver's cursor out in a RenverelDataReader.
	/// </summary>
	public class RenverelCommand : Component, IDbCommand, ICloneable
	{
		private string commandText = "";
		private CommandType commandType = CommandType.Text;
		private RenverelConnection connection;
		private IDbTransaction transaction;
		private RenverelParameterCollection parameters = new RenverelParameterCollection();
		private short parameterCount;
		private UpdateRowSource updatedRowSource = UpdateRowSource.Both;
		private ISQLCommand sqlCommand;
		private bool prepared;
		private int commandTimeout;

		public RenverelCommand() {}

		public RenverelCommand(string commandText)
		{
			this.commandText = commandText;
		}

		public RenverelCommand(string commandText, RenverelConnection connection)
		{
			this.commandText = commandText;
			this.connection = connection;
		}

		public string CommandText
		{
			get { return commandText; }
			// Only marks the command unprepared; the old driver command stays allocated until the
			// next Prepare releases it.
			set { commandText = value; prepared = false; }
		}

		public CommandType CommandType
		{
			get { return commandType; }
			set { commandType = value; prepared = false; }
		}

		public int CommandTimeout
		{
			get { return commandTimeout; }
			set { commandTimeout = value; }
		}

		public RenverelConnection Connection
		{
			get { return connection; }
			// The driver command belongs to the old connection's driver, so it is released before
			// the switch.
			set { Close(); connection = value; }
		}

		IDbConnection IDbCommand.Connection
		{
			get { return connection; }
			set { Connection = (RenverelConnection)value; }
		}

		public IDbTransaction Transaction
		{
			get { return transaction; }
			set { transaction = value; }
		}

		public RenverelParameterCollection Parameters
		{
			get { return parameters; }
		}

		IDataParameterCollection IDbCommand.Parameters
		{
			get { return parameters; }
		}

		/// <summary>
		/// The number of parameter markers the statement has; 0 takes the count of Parameters.
		/// </summary>
		public short ParameterCount
		{
			get { return parameterCount; }
			set { parameterCount = value; }
		}

		public UpdateRowSource UpdatedRowSource
		{
			get { return updatedRowSource; }
			set { updatedRowSource = value; }
		}

		public RenverelParameter CreateParameter()
		{
			return new RenverelParameter();
		}

		IDbDataParameter IDbCommand.CreateParameter()
		{
			return CreateParameter();
		}

		public void Cancel() {}

		/// <summary>
		/// Releases the driver command; the next execute prepares again.
		/// </summary>
		public void Close()
		{
			if (sqlCommand != null)
			{
				sqlCommand.Release();
				sqlCommand = null;
			}
			prepared = false;
		}

		public void Prepare()
		{
			Close();
			sqlCommand = connection.SQLConnection.GetSQLCommand();
			// With ParameterCount 0 and three parameters in the list, the driver is told 3
			// markers; that count includes any ReturnValue parameter.
			short count = parameterCount != 0 ? parameterCount : (short)parameters.Count;
			int status;
			if (commandType == CommandType.StoredProcedure)
			{
				ArrayList list = new ArrayList();
				foreach (RenverelParameter p in parameters)
					if (p.Direction != ParameterDirection.ReturnValue)
						list.Add(new RenverelSPParam(p.ParameterName, p.Direction));
				// The builder starts with the procedure name, and the driver receives it along
				// with the parameters that aren't ReturnValue; whatever text the driver leaves in
				// it is what PrepareProc prepares.
				StringBuilder sql = new StringBuilder(commandText);
				sqlCommand.GetStoredProcedureSQL(sql, list);
				status = sqlCommand.PrepareProc(sql.ToString(), count);
			}
			else
				status = sqlCommand.Prepare(commandText, count);
			RenverelErrorCode.RenverelCheck(sqlCommand, status);
			// Reached only on success, because RenverelCheck throws for any other status; after a
			// failure the command stays unprepared and the next Run prepares again.
			prepared = true;
		}

		private static RenverelType TypeOf(object value)
		{
			// Called only for non-null values; Byte widens to Int16, while types without a case
			// here, such as SByte, the unsigned integers or TimeSpan, end as Unknown unless the
			// checks below match.
			switch (Type.GetTypeCode(value.GetType()))
			{
				case TypeCode.String: return RenverelType.String;
				case TypeCode.Byte:
				case TypeCode.Int16: return RenverelType.Int16;
				case TypeCode.Int32: return RenverelType.Int32;
				case TypeCode.Int64: return RenverelType.Int64;
				case TypeCode.Single: return RenverelType.Single;
				case TypeCode.Double: return RenverelType.Double;
				case TypeCode.Decimal: return RenverelType.Decimal;
				case TypeCode.Boolean: return RenverelType.Boolean;
				case TypeCode.DateTime: return RenverelType.DateTime;
			}
			if (value is byte[] || value is char[]) return RenverelType.Blob;
			if (value is Guid) return RenverelType.Guid;
			return RenverelType.Unknown;
		}

		private void Bind()
		{
			for (short i = 0; i < parameters.Count; i++)
			{
				RenverelParameter p = parameters[i];
				bool isNull = p.Value == null || p.Value == DBNull.Value;
				RenverelType type = p.RenverelType;
				RenverelType subType = p.RenverelSubType;
				// an untyped null goes as a null string, which the server converts to any type
				if (type == RenverelType.Unknown)
					type = isNull ? RenverelType.String : TypeOf(p.Value);
				// A blob without a subtype takes one from the value: a byte array gives stBinary,
				// and anything else, such as a char array, gives BlobText.
				if (type == RenverelType.Blob && subType == RenverelType.Unknown)
					subType = p.Value is byte[] ? RenverelType.stBinary : RenverelType.BlobText;
				// length counts characters for strings and char arrays and bytes for byte arrays;
				// "abc" gives 3, and any other value gives 0.
				int length = 0;
				if (p.Value is string) length = ((string)p.Value).Length;
				else if (p.Value is byte[]) length = ((byte[])p.Value).Length;
				else if (p.Value is char[]) length = ((char[])p.Value).Length;
				// Size takes precedence: Size 20 with Precision 10 sends 20, and Size 0 with
				// Precision 10 sends 10.
				int precision = p.Size != 0 ? p.Size : p.Precision;
				// Each parameter, output ones included, is bound at its index in the collection; a
				// null goes as a null value with the null flag set.
				RenverelErrorCode.RenverelCheck(sqlCommand, sqlCommand.SetParameter(i, 0, p.Direction, type, subType,
					precision, p.Scale, length, isNull ? null : p.Value, isNull));
			}
		}

		private ISQLCursor Run(out short columns)
		{
			if (!prepared) Prepare();
			Bind();
			ISQLCursor cursor;
			columns = 0;
			RenverelErrorCode.RenverelCheck(sqlCommand, sqlCommand.Execute(out cursor, ref columns));
			// Output, InputOutput and ReturnValue parameters are read back at the index they were
			// bound at, right after Execute and before any rows are read.
			for (short i = 0; i < parameters.Count; i++)
			{
				RenverelParameter p = parameters[i];
				if (p.Direction == ParameterDirection.Input) continue;
				object value = null;
				bool isNull = false;
				RenverelErrorCode.RenverelCheck(sqlCommand, sqlCommand.GetParameter(i, 0, ref value, ref isNull));
				p.Value = isNull ? DBNull.Value : value;
			}
			return cursor;
		}

		public RenverelDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		public RenverelDataReader ExecuteReader(CommandBehavior behavior)
		{
			short columns;
			ISQLCursor cursor = Run(out columns);
			return new RenverelDataReader(this, cursor, columns, behavior);
		}

		IDataReader IDbCommand.ExecuteReader()
		{
			return ExecuteReader();
		}

		IDataReader IDbCommand.ExecuteReader(CommandBehavior behavior)
		{
			return ExecuteReader(behavior);
		}

		public int ExecuteNonQuery()
		{
			short columns;
			ISQLCursor cursor = Run(out columns);
			int rows = 0;
			RenverelErrorCode.RenverelCheck(sqlCommand, sqlCommand.GetRowsAffected(ref rows));
			cursor.Release();
			return rows;
		}

		public object ExecuteScalar()
		{
			using (RenverelDataReader reader = ExecuteReader())
			{
				// A result without rows gives null rather than DBNull; the using block disposes
				// the reader in both cases.
				return reader.Read() ? reader.GetValue(0) : null;
			}
		}

		internal ISQLCommand SQLCommand
		{
			get { return sqlCommand; }
		}

		public object Clone()
		{
			// The copy shares the connection and transaction, gets its own cloned parameters, and
			// starts unprepared with no driver command; ParameterCount, CommandTimeout and
			// UpdatedRowSource keep their defaults.
			RenverelCommand c = new RenverelCommand(commandText, connection);
			c.commandType = commandType;
			c.transaction = transaction;
			foreach (RenverelParameter p in parameters)
				c.parameters.Add((RenverelParameter)p.Clone());
			return c;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) Close();
			base.Dispose(disposing);
		}
	}
}
