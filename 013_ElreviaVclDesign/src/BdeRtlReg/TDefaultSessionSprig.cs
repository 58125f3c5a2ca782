/*
 * Represents the global Session in the tree under the fixed unique name "<DefaultSession>", which
 * TDatabaseSprig.FigureParent searches for. Its caption pairs the global Session's name with that
 * object's runtime type name minus its first character.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.Design.TreeIntf;

namespace Elrevia.Vcl.Design.BdeRtlReg {
public partial class TDefaultSessionSprig : TTransientSprig
{
	public override string UniqueName()
	{
		return "<DefaultSession>";
	}
	
	public override string Caption()
	{
		return base.CaptionFor(Elrevia.Vcl.DBTables.Unit.Session.get_SessionName(), Elrevia.Vcl.DBTables.Unit.Session.GetType().Name.Substring(1), "");
	}
	
	public override Elrevia.Delphi.System.ClassReference ItemClass()
	{
		return TSession.SessionClass.Instance;
	}
	
	public TDefaultSessionSprig(System.MarshalByRefObject AItem) : base(AItem)
	{
	}
	
	public TDefaultSessionSprig() : base()
	{
	}
}}
