using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.Design.TreeIntf;

namespace Elrevia.Vcl.Design.BdeRtlReg {
/// <summary>
/// Tree node standing for the global default session, which has no component on the form.
/// </summary>
public class TDefaultSessionSprig : TTransientSprig
{
	public override string UniqueName()
	{
		return "<DefaultSession>";
	}
	
	public override string Caption()
	{
		// Substring(1) drops the first character of the session's type name for the caption.
		return base.CaptionFor(Elrevia.Vcl.DBTables.Unit.Session.SessionName, Elrevia.Vcl.DBTables.Unit.Session.GetType().Name.Substring(1), "");
	}
	
	public override Elrevia.Delphi.System.__na21253d601aa31a4612b438b ItemClass()
	{
		return TSession.__n695f556ac32560d2fbf66897.__nb235c1e93c71e7796b98d39c;
	}
	
	public TDefaultSessionSprig(System.MarshalByRefObject AItem) : base(AItem)
	{
	}
	
	public TDefaultSessionSprig() : base()
	{
	}
}}
