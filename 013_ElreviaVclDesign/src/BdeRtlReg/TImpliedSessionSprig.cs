using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.Design.TreeIntf;

namespace Elrevia.Vcl.Design.BdeRtlReg {
/// <summary>
/// Tree node for a session name used by databases but with no session component on the form.
/// </summary>
public class TImpliedSessionSprig : TTransientSprig
{
	internal string sessionName;
	
	public override string UniqueName()
	{
		// Keyed by sessionName so databases naming the same session find the same node.
		return Unit.c(this.sessionName);
	}
	
	public override string Caption()
	{
		return base.CaptionFor(this.sessionName, "Implied Session", "");
	}
	
	public override Elrevia.Delphi.System.__na21253d601aa31a4612b438b ItemClass()
	{
		return TSession.__n695f556ac32560d2fbf66897.__nb235c1e93c71e7796b98d39c;
	}
	
	public TImpliedSessionSprig(System.MarshalByRefObject AItem) : base(AItem)
	{
	}
	
	public TImpliedSessionSprig() : base()
	{
	}
}}
