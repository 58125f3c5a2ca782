/*
 * Represents a TDatabase component as a node in a design-time tree of sprigs. The node is named by
 * the component's DatabaseName and is flagged as a problem when that name is empty. FigureParent
 * places the node under a session node found by name in Root. When no such node exists, it creates
 * a default-session or implied-session node. DragOverTo and DragDropTo let the node be dropped
 * onto session nodes, which rewrites the database's SessionName to match the target.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.Design.TreeIntf;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Vcl.Design.BdeRtlReg {
public partial class TDatabaseSprig : TComponentSprig
{
	public override string Name()
	{
		return ((base.Item as TDatabase)).DatabaseName;
	}
	
	public override string Caption()
	{
		// When an alias is set, the caption text becomes name:alias. For example, DatabaseName
		// "Sales" with AliasName "Main" gives "Sales:Main". With no alias, only the name is used.
		string ItemName = this.Name();
		string AliasName = ((base.Item as TDatabase)).AliasName;
		if (AliasName != null && AliasName.Length != 0)
		{
			ItemName = Elrevia.Vcl.SysUtils.Unit.Format("%s:%s", new object[]{ItemName, AliasName});
		}
		
		return base.CaptionFor(ItemName, this.UniqueName(), "");
	}
	
	public override bool AnyProblems()
	{
		string DatabaseName = ((base.Item as TDatabase)).DatabaseName;
		return DatabaseName == null || DatabaseName.Length == 0;
	}
	
	public override void FigureParent()
	{
		TSprig Session = null;
		TDatabase D = (base.Item as TDatabase);
		string SName = Unit.ConvertDefaultSessionAbbreviation(D.SessionName);
		// SName is compared with "<DefaultSession>", the same string TDefaultSessionSprig returns
		// from UniqueName, so a missing default-session node is created here the first time a
		// database needs it.
		Session = base.Root.Find(SName, false);
		if (Session == null && SName == "<DefaultSession>")
			Session = base.Root.Add(new TDefaultSessionSprig((System.MarshalByRefObject)(null)));
		// If nothing matched yet, the name is looked up in the implied-session form that
		// TImpliedSessionSprig.UniqueName also produces. A new implied node is given the raw
		// SessionName, so later databases naming the same session find that node.
		if (Session == null)
		{
			Session = base.Root.Find(Unit.ConvertToImpliedSessionSprig(D.SessionName), false);
			if (Session == null)
			{
				Session = base.Root.Add(new TImpliedSessionSprig((System.MarshalByRefObject)(null)));
				(Session as TImpliedSessionSprig).sessionName = D.SessionName;
			}
			
		}
		
		Session.Add(this);
	}
	
	public override bool DragDropTo(TSprig AItem)
	{
		bool Changed;
		if (AItem is TSessionSprig)
		{
			Changed = !Elrevia.Vcl.SysUtils.Unit.SameText(((AItem.Item as TSession)).get_SessionName(), ((base.Item as TDatabase)).SessionName);
			if (Changed) ((base.Item as TDatabase)).SessionName = ((AItem.Item as TSession)).get_SessionName();
		}
		else if (AItem is TImpliedSessionSprig)
		{
			Changed = !Elrevia.Vcl.SysUtils.Unit.SameText((AItem as TImpliedSessionSprig).sessionName, ((base.Item as TDatabase)).SessionName);
			if (Changed) ((base.Item as TDatabase)).SessionName = (AItem as TImpliedSessionSprig).sessionName;
		}
		else if (AItem is TDefaultSessionSprig)
		{
			string SessionName = ((base.Item as TDatabase)).SessionName;
			// Dropping onto the default session counts as a change unless SessionName is already
			// empty and matches the global Session's name. Whenever it is a change, the name is
			// cleared to empty.
			Changed = !(Elrevia.Vcl.SysUtils.Unit.SameText(SessionName, Elrevia.Vcl.DBTables.Unit.Session.get_SessionName()) && (SessionName == null || SessionName.Length == 0));
			if (Changed) ((base.Item as TDatabase)).SessionName = "";
		}
		else
			Changed = false;
		
		// Children are reparented after every drop, including drops that change nothing.
		base.ReparentChildren();
		return Changed;
	}
	
	public override bool DragOverTo(TSprig AItem)
	{
		// A session node with an empty SessionName is refused as a drop target, while implied and
		// default session nodes are always accepted.
		return ((AItem is TSessionSprig) && ((AItem.Item as TSession)).get_SessionName() != null && ((AItem.Item as TSession)).get_SessionName().Length != 0) || (AItem is TImpliedSessionSprig) || (AItem is TDefaultSessionSprig);
	}
	
	public TDatabaseSprig(System.MarshalByRefObject AItem) : base(AItem)
	{
	}
	
	public TDatabaseSprig(System.MarshalByRefObject AItem, TSprig AOwner) : base(AItem, AOwner)
	{
	}
	
	public TDatabaseSprig() : base()
	{
	}
}}
