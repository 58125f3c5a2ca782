/*
 * Shows a TSession component in the design-time tree under its SessionName, captioned with that
 * name and the node's unique name. It reports a problem when the name is empty. TDatabaseSprig
 * accepts drops onto these nodes only when the name is non-empty, and then copies that name into
 * the database.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.Design.TreeIntf;

namespace Elrevia.Vcl.Design.BdeRtlReg {
public partial class TSessionSprig : TComponentSprig
{
	public override string Name()
	{
		return ((base.Item as TSession)).get_SessionName();
	}
	
	public override string Caption()
	{
		return base.CaptionFor(this.Name(), this.UniqueName(), "");
	}
	
	public override bool AnyProblems()
	{
		string SessionName = ((base.Item as TSession)).get_SessionName();
		return SessionName == null || SessionName.Length == 0;
	}
	
	public TSessionSprig(System.MarshalByRefObject AItem) : base(AItem)
	{
	}
	
	public TSessionSprig(System.MarshalByRefObject AItem, TSprig AOwner) : base(AItem, AOwner)
	{
	}
	
	public TSessionSprig() : base()
	{
	}
}}
