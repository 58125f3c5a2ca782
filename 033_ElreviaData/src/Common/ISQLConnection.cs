namespace Elrevia.Data.Common
{
	using System;
	using System.Text;
	using Elrevia.Data.Schema;

	/// <summary>
	///  A SQL Connection object.  Provides meta info on the database, connection management.
	/// </summary>
	public interface ISQLConnection 
	{	
		//---------Meta info class/Utilities-------

		//change database: DDL Resolution. Used by the engine for the connection uri
		int Connect(	string szDatabase, 
						string szUser, 
						string szPasswd, 
						string szHostName 
						);

		/// <summary>
		/// Disconnect and FreeConnect are separate calls. FreeConnect belongs after Disconnect,
		/// when the connection's resources are no longer needed.
		/// </summary>
		int Disconnect();
		int FreeConnect();

        /// <summary>
        /// bConnected tells the provider whether a live session is open, so it knows whether that
        /// session must be switched over or a fresh connect is enough.
        /// </summary>
        int ChangeDatabase(string szDatabase, // database to use
							string szUser,    // user name
							string szPasswd,  // password
							bool bConnected
			);  //if currently connected
		
		//serves as a bridge to query connections
		ISQLCommand GetSQLCommand( 
			);

		//to query the data source/ get meta info
        Elrevia.Data.Schema.ISQLMetaData GetMetaData();

        /// <summary>
        /// The resolver builds the insert, update, delete and select statements used when saving
        /// changed DataSet rows through this connection.
        /// </summary>
        Elrevia.Data.Schema.ISQLResolver GetResolver();
	
		//begin a transaction.  allow for n levels of transactions
		//is a similar to Reset.
		// if this is an explicit transaction with an ID then this ID 
		// is used and the engine remebers this ID, otherwise it uses its ID.
		int BeginTransaction(	int ilTransID,
									int iIsoLevel);
			//ID for the transaction, this could be
			//decideded by the client or by the engine

		//////commit at current save point/clear savepoint
		int Commit(int ilTransID );
			//ID for the transaction should the engine keep track of multiple parallel tranes.

		//////commit to previous savepoint
		int Rollback(int ilTransID);
			//ID for the transaction should the engine keep track of multiple parallel tranes.

	
		//escape commands specific to a data source is in a string, 
		//this call is made immediately before Connect by the engine
		//and the client does not call this directly.
		//SetOptions in the engine section records the passed strings
		//and passes them in Connect.
		int GetErrorMessage(ref StringBuilder ErrorMessage);

        /// <summary>
        /// The engine passes the recorded option strings in here right before Connect, as the note
        /// above describes. Clients don't call it themselves.
        /// </summary>
        int SetOptions(string ConnOptions);
		
		//-----properties-------
		void SetProperty(ConnectionProps eConnProp, Object Value);
		/// <summary>
		/// Value is an out parameter, so it is always assigned, even when the provider has nothing
		/// to report for the property.
		/// </summary>
		void GetProperty(ConnectionProps eConnProp, out Object Value);
	}		
}
