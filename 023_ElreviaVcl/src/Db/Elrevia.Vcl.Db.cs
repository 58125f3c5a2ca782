/*
 * Declares delegate types and two small enums for the data-access layer. The login and credentials
 * handlers take the user name and password as ref parameters that the handler may change and
 * return a Boolean. Other delegates report an index change and receive a session.
 */
using System;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.DBCommon;
using Elrevia.Vcl.FMTBcd;
using static Elrevia.Vcl.DBCommon.Unit;

namespace Elrevia.Vcl.Db
{
	public delegate System.Boolean DatabaseLoginHandler(System.String ADatabaseName, 
	ref System.String AUserName, 
	ref System.String APassword);

	public enum RecordStatus : byte
	{
		rtModified,
		rtInserted,
		rtDeleted,
		rtUnmodified,
	}

	public enum LocateMode : byte
	{
		rmExact,
		rmCenter,
	}

	public delegate System.Boolean ReadOnlyLoginHandler(System.String ADatabaseName, 
	ref System.String AUserName, 
	ref System.String APassword, 
	System.Boolean NameReadOnly);

	public delegate System.Boolean CredentialsHandler(ref 
	System.String AUserName, 
	ref System.String APassword);

	public delegate void IndexChangedHandler(System.Int32 CurIndex);

	public delegate System.Boolean SessionHandler(Elrevia.Vcl.Db.IDBSession ASession);

}
