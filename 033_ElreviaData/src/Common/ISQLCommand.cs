namespace Elrevia.Data.Common
{
	using System;
	using System.Collections;
	using System.Text;
	using System.Data;


	//interface to interact with the underlying provider.  Provides the following functionality:
	//1.  exec a sql statement.  handles prepare and execute of one or more queries that return	
	//	resultsets or row count.  Essentially does a SQLAlloc 
	//2.  binding of user variables or values.
	//3.  metadata info on result sets or updates.
	//This interface is released when the application or enduser releases it. This object has the same
 // lifetime as a statement handle. If you close a a dataset or a datareader wrapping a cursor the Provider releases resources
	// but not this object
	public interface ISQLCommand 
	{
		//
		// parameter type	db_type	sql type	parameter size		precision	scale 
		//  realsql			  0	  0			  len - for any typemod	typemod
		// (arbitrary)			  5   0/1       len/0
		// decimal/numeric	    21	0/1		  len/8				    8

		//prepare a mulitple steps of a query.  pass individual clauses and
		//reconstruct it.
		//When doing sorted paging, the engine removes bookmark from the select
		//line.  If the bookmark is to be used then it should be RenverelType within the
		//INBDP_BOOKMARK call

		/// <example>
		/// <code>
		///	command.Prepare("SELECT NAME FROM CUSTOMER WHERE STATE = ? AND CITY = ?",2);
		/// command.SetParameter(0,0,ParameterDirection.Input, RenverelType.WChar,RenverelType.WChar,0,0,2,"CA",false);
		/// command.SetParameter(1,0,ParameterDirection.Input, RenverelType.WChar,RenverelType.WChar,0,0,7,"Richmond",false);
		/// </code>
		/// </example>
		/// <include file='ISQLCommand.doc' path='docs/class[@name="ISQLCommand"]/member[@name="M:Elrevia.Data.Common.ISQLCommand.Prepare(System.String,System.Int16)"]/*' />
		[CLSCompliant(false)]
		int Prepare(  string szSQL,				
						short iParamCount);        //parameter meta has 2 meanings.  During Prepare the value is incremented if there are
		
		//parameters in the query passed.  After prepare parameter meta describes the query parameters
		//e.g.[Comparison|Bool|Value] each encoded as OutRenverelParamData structures so the enduser
		//can bind appropriately.

		//prepare a stored procedure call or expression to be evaluated.
		int PrepareProc(	string szSP,
							short iParamCount);				//parameter passed or returned


		//returns the SQL it would evaluate a proc to if it had nothing except for
		//parameters 
		int GetStoredProcedureSQL(	StringBuilder SQL,
										ArrayList ParamList);	//return the fully resolved query with parameters resolved?

		//perform and eval of soluion, cursor is the resultset, row count for an update type 
		[CLSCompliant(false)] //This parameter not considered to be CLS Compliant
		int Execute(out ISQLCursor SQLCur,				//cursor for resultset
					ref short nResultCols
					);

		//returns the number of rows affected by the last query
		[CLSCompliant(false)] //This parameter not considered to be CLS Compliant
		int GetRowsAffected(ref int lRowsAffected);

		//returns query related errors or resultset related errors from the provider
		//to the enduser application.  Though it is instance sepecific (e.g.
		//string) since every vendor has their own way to communicate.
		int GetErrorMessage(ref StringBuilder ErrorMessage);

		//cancel whatever was prepared.
		//this object stays live 
		//will be anulled until it is Reused.
		//If the command was used for update deletes then this does not automatically
		//mean that the inserted and deleted data in the object should be cleared, though
		//definately release the context for inserts, deletes and updates.
		//It will not release the actual cursors since they are separate objects.
		//For DDL the context is released as well.
		//DataContext for Select is released, cursor is released.
		//can be used againg to cache query plans.
		int Close();

		//complete release of this command
		int Release();

		/// <summary>
		/// uParamNumber is the zero-based parameter position, as the Prepare example shows with 0
		/// for STATE and 1 for CITY. Length is the value's length, 2 for "CA" and 7 for "Richmond".
		/// uChildPos is 0 for a plain parameter.
		/// </summary>
		int SetParameter(short uParamNumber, short uChildPos, ParameterDirection eParamDir, RenverelType uLogType, RenverelType uSubType, int lMaxPrecision, int lMaxScale, int Length, Object Value, bool bIsNull);
		/// <summary>
		/// Reads back a parameter by the same number and child position given to SetParameter.
		/// bIsNull tells a database null apart from a real value, so test it before using Value.
		/// </summary>
		int GetParameter(short uParamNumber, short uChildPos, ref Object Value, ref bool bIsNull);
	}		
}
