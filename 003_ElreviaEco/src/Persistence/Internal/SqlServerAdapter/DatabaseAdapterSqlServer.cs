/*
 * Supplies the SQL Server database interface by wrapping the SqlConnection set on this adapter in
 * a SqlConnectionAdapter, built together with the SQL configuration on first request. The
 * connection can be replaced only while no wrapper exists, and ReleaseBoldDatabase drops the
 * wrapper.
 */
namespace Elrevia.Eco.Persistence.Internal.SqlServerAdapter
{
	using System;
	using Elrevia.Eco.Internal.BoldAbstractDatabaseAdapter;
	using Elrevia.Eco.Internal.BoldDBInterfaces;
	using Elrevia.Eco.Internal.BoldDefs;
	using Elrevia.Eco.Persistence.Internal.SqlServerInterfaces;
	
	public class DatabaseAdapterSqlServer : Elrevia.Eco.Internal.BoldAbstractDatabaseAdapter.AbstractDatabaseAdapter, System.IDisposable
	{
		internal SqlConnectionAdapter fConnectionAdapter;
		internal System.Data.SqlClient.SqlConnection fConnection;
		protected internal bool Disposed_;
		
		protected internal override void ReleaseBoldDatabase()
		{
			fConnectionAdapter = null;
		}
		
		/// <summary>
		/// Throws EcoException when no connection is set; otherwise returns the cached wrapper,
		/// creating it once.
		/// </summary>
		protected internal override IBoldDataBase GetDataBaseInterface()
		{
			if ((object)fConnection == null)
				throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit), "Elrevia.Eco.Internal.PersistenceConst:sNoConnectionStringSet"), new object[]{GetType().Name, "GetDataBaseInterface"});
			if (fConnectionAdapter == null)
				fConnectionAdapter = new SqlConnectionAdapter(SQLDatabaseConfig, fConnection);
			return fConnectionAdapter;
		}
		
		/// <summary>
		/// Calls Changed only on the first call; later calls do nothing.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				Changed();
				Disposed_ = true;
			}
		}
		
		public System.Data.SqlClient.SqlConnection get_Connection()
		{
			return fConnection;
		}
		
		/// <summary>
		/// Throws a plain Exception while a wrapper exists, since that wrapper was built around the
		/// current connection.
		/// </summary>
		public void set_Connection(System.Data.SqlClient.SqlConnection Value)
		{
			if (fConnectionAdapter != null)
				throw new Exception(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit), "Elrevia.Eco.Internal.PersistenceConst:sCannotChangeWhileAdapterActive"), new object[]{GetType().Name,
				"set_Connection"}));
			fConnection = Value;
		}
		
		static DatabaseAdapterSqlServer()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		
		public DatabaseAdapterSqlServer()
		{
		}
	}
}
