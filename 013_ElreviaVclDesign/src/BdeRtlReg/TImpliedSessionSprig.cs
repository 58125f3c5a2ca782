/*
 * Tree node for a session name used by databases that no session node matches. FigureParent
 * creates it and fills sessionName. UniqueName converts sessionName into the implied-session key
 * that FigureParent looks up, so databases naming the same session share one node.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.Design.TreeIntf;

namespace Elrevia.Vcl.Design.BdeRtlReg {
public partial class TImpliedSessionSprig : TTransientSprig
{
	internal string sessionName;
	
	public override string UniqueName()
	{
		return Unit.ConvertToImpliedSessionSprig(this.sessionName);
	}
	
	public override string Caption()
	{
		return base.CaptionFor(this.sessionName, "Implied Session", "");
	}
	
	public override Elrevia.Delphi.System.ClassReference ItemClass()
	{
		return TSession.SessionClass.Instance;
	}
	
	public TImpliedSessionSprig(System.MarshalByRefObject AItem) : base(AItem)
	{
	}
	
	public TImpliedSessionSprig() : base()
	{
	}
}}
