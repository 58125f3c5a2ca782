/*
 * Provides a dialog for building SQL text. It lists tables from a supplied callback and fields for
 * the chosen table, then inserts the selected names into a memo at the caret, quoting them when
 * required. FormShow sets up a canvas over the memo and creates a worker thread that runs
 * PopulateTableList. Choosing a table, either by the user or from that method, fills the field
 * list. Every insertion goes through InsertSQL, which adds a separator and redraws a caret image
 * with DrawCaret. FormDestroy terminates the thread and waits for it before freeing it and the
 * canvas.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl;

namespace Elrevia.Vcl.Design.IBSqlEdit
{
	public partial class TPopulateThread : Elrevia.Vcl.Classes.TThread
	{
		
		/// <summary>
		/// Set only by the constructor; Execute calls it once on the worker thread.
		/// </summary>
		internal TExecuteEvent FExecuteEvent;
		
		protected override void Execute()
		{
			FExecuteEvent();
		}

		/// <summary>
		/// Exposes the base flag so PopulateTableList can stop early after FormDestroy calls
		/// Terminate.
		/// </summary>
		protected internal bool Terminated
		{
			get
			{
				return base.Terminated;
			}
		}
		
		public TPopulateThread(TExecuteEvent ExecuteEvent) : base(false)
		{
			FExecuteEvent = ExecuteEvent;
		}
	}
	
	public partial class TIBSQLEditForm : Elrevia.Vcl.Forms.TForm
	{
		public Elrevia.Vcl.StdCtrls.TButton OkButton;
		public Elrevia.Vcl.StdCtrls.TButton HelpButton;
		public Elrevia.Vcl.StdCtrls.TButton CancelButton;
		public Elrevia.Vcl.StdCtrls.TButton AddFieldButton;
		public Elrevia.Vcl.StdCtrls.TButton AddTableButton;
		public Elrevia.Vcl.StdCtrls.TLabel SQLLabel;
		public Elrevia.Vcl.StdCtrls.TLabel FieldListLabel;
		public Elrevia.Vcl.StdCtrls.TLabel TableListLabel;
		public Elrevia.Vcl.ExtCtrls.TPanel TopPanel;
		public Elrevia.Vcl.ExtCtrls.TPanel ButtonPanel;
		public Elrevia.Vcl.ExtCtrls.TPanel FieldsPanel;
		public Elrevia.Vcl.ExtCtrls.TPanel MetaInfoPanel;
		public Elrevia.Vcl.ExtCtrls.TPanel TableListPanel;
		public Elrevia.Vcl.ExtCtrls.TSplitter TableFieldsSplitter;
		public Elrevia.Vcl.ExtCtrls.TSplitter MetaInfoSQLSplitter;
		public Elrevia.Vcl.StdCtrls.TMemo SQLMemo;
		public Elrevia.Vcl.ExtCtrls.TImage Image1;
		public Elrevia.Vcl.StdCtrls.TListBox TableList;
		public Elrevia.Vcl.StdCtrls.TListBox FieldList;
		/// <summary>
		/// Height in pixels of "0" in the memo's font, measured in FormShow; DrawCaret uses it as
		/// the line height.
		/// </summary>
		internal int FCharHeight;
		internal string FQuoteChar;
		internal TPopulateThread FPopulateThread;
		internal string FStartTable;
		internal TGetTableNamesProc FGetTableNames;
		internal TGetFieldNamesProc FGetFieldNames;
		internal Elrevia.Vcl.Controls.TControlCanvas FMemoCanvas;
		
		/// <summary>
		/// Optional test for whether a name needs quoting; when it is null,
		/// Unit.DefaultReqQuoteChar is used instead.
		/// </summary>
		protected internal TRequiresQuoteCharProc NameRequiresQuoteChar;
		
		public void FormShow(object Sender)
		{
			TableList.Sorted = true;
			HelpContext = 27271;
			FMemoCanvas = new Elrevia.Vcl.Controls.TControlCanvas();
			FMemoCanvas.Control = SQLMemo;
			FCharHeight = FMemoCanvas.TextHeight("0");
			// The worker runs PopulateTableList, which fills the table list and may select a
			// table.
			FPopulateThread = new TPopulateThread(new TExecuteEvent(PopulateTableList));
		}
		
		public void HelpButtonClick(object Sender)
		{
		}
		
		public void TableFieldsSplitterCanResize(object Sender, ref int NewSize, ref bool Accept)
		{
			// The upper pane must stay above 44 pixels and leave more than 65 below it; with a
			// MetaInfoPanel height of 300, sizes 45 to 234 are accepted.
			Accept = NewSize > 44 && NewSize < MetaInfoPanel.Height - 65;
		}
		
		public void MetaInfoSQLSplitterCanResize(object Sender, ref int NewSize, ref bool Accept)
		{
			// Keeps more than 100 pixels on each side of the splitter.
			Accept = NewSize > 100 && NewSize < ClientWidth - 100;
		}
		
		public void MetaInfoSQLSplitterMoved(object Sender)
		{
			SQLLabel.Left = SQLMemo.Left;
		}
		
		public void TableListClick(object Sender)
		{
			PopulateFieldList();
		}
		
		public void AddTableButtonClick(object Sender)
		{
			if (TableList.ItemIndex > -1)
			{
				string SQL;
				string TableName;
				SQL = ((Elrevia.Vcl.StdCtrls.TCustomEdit) SQLMemo).Text;
				TableName = TableList.Items.get_Strings(TableList.ItemIndex);
				// No quoting takes place when QuoteChar is empty or a single space.
				if (!string.IsNullOrEmpty(QuoteChar) && (QuoteChar != @" "))
				{
					if (NameRequiresQuoteChar != null)
					{
						if (NameRequiresQuoteChar(TableName))
							TableName = QuoteChar + TableName + QuoteChar;
					}
					else
					{
						if (Unit.DefaultReqQuoteChar(TableName))
							TableName = QuoteChar + TableName + QuoteChar;
					}
				}
				// The "select" prefix test is case-sensitive. For "select a" with the caret at the
				// end, " from T" starts with a space, so no separator is added, giving "select a
				// from T".
				if (string.IsNullOrEmpty(SQL) || (CopyFromStart(SQL, 6) == @"select"))
					InsertSQL(Elrevia.Vcl.SysUtils.Unit.Format(@" %s %s", new Object[]{@"from", TableName}), false);
				else
					InsertSQL(TableName, false);
				// For an empty memo, " from T" is inserted first; the caret then moves to 0 and
				// "select " goes in front, giving "select  from T" with the caret just after
				// "select ".
				if (string.IsNullOrEmpty(SQL))
				{
					((Elrevia.Vcl.StdCtrls.TCustomEdit) SQLMemo).SelStart = 0;
					SQLMemo.Update();
					InsertSQL(@"select ", false);
				}
			}
		}
		
		public void AddFieldButtonClick(object Sender)
		{
			if (FieldList.ItemIndex > -1)
			{
				int idx;
				string Field;
				// Seeding the memo with "select" and putting the caret at the end makes the first
				// field follow it.
				if (string.IsNullOrEmpty(SQLMemo.Text))
				{
					((Elrevia.Vcl.StdCtrls.TCustomEdit) SQLMemo).Text = @"select";
					((Elrevia.Vcl.StdCtrls.TCustomEdit) SQLMemo).SelStart = ((Elrevia.Vcl.StdCtrls.TCustomEdit) SQLMemo).Text.Length;
				}
				var LastIndex = FieldList.Items.Count - 1;
				// Inserts every selected item, in list order.
				for (idx = 0; idx <= LastIndex; ++idx)
				{
					if (FieldList.get_Selected(idx))
					{
						Field = FieldList.Items.get_Strings(idx);
						// "*" is never quoted.
						if (Field != @"*")
						{
							if (!string.IsNullOrEmpty(QuoteChar) && (QuoteChar != @" "))
							{
								if (NameRequiresQuoteChar != null)
								{
									if (NameRequiresQuoteChar(Field))
										Field = QuoteChar + Field + QuoteChar;
								}
								else
								{
									if (Unit.DefaultReqQuoteChar(Field))
										Field = QuoteChar + Field + QuoteChar;
								}
							}
						}
						// The comma check is off when the memo is exactly "select" or the field is
						// "*". So "select" plus ID gives "select ID", and NAME then gives "select
						// ID, NAME".
						InsertSQL(Field, !(((Elrevia.Vcl.StdCtrls.TCustomEdit) SQLMemo).Text == @"select" || Field == @"*"));
					}
				}
			}
		}
		
		public void SQLMemoExit(object Sender)
		{
			// Draws the caret image so a marker stays where the next insertion will go.
			DrawCaret();
		}
		
		public void FormDestroy(object Sender)
		{
			// Terminate followed by WaitFor makes the thread finish before it is freed.
			if (FPopulateThread != null)
			{
				FPopulateThread.Terminate();
				FPopulateThread.WaitFor();
				FPopulateThread.Free();
			}
			FMemoCanvas.Free();
		}
		
		public void SQLMemoEnter(object Sender)
		{
			// Repainting clears the caret image drawn on exit.
			SQLMemo.Invalidate();
		}
		
		/// <summary>
		/// Returns the first Count characters, the whole string if it is shorter, or "" for null or
		/// a non-positive Count; ("selection", 6) gives "select".
		/// </summary>
		private static string CopyFromStart(string S, int Count)
		{
			if (S == null || Count <= 0)
				return @"";
			return S.Length > Count ? S.Substring(0, Count) : S;
		}
		
		internal void InsertSQL(string Value, bool DoFieldCheck = true)
		{
			int start;
			string lsNewSQL;
			lsNewSQL = ((Elrevia.Vcl.StdCtrls.TCustomEdit) SQLMemo).Text;
			start = ((Elrevia.Vcl.StdCtrls.TCustomEdit) SQLMemo).SelStart;
			// The character before the caret decides the prefix. A space or "(" gets none.
			// Otherwise, a value not starting with a space gets ", " when DoFieldCheck is set and
			// that character is not a comma, and " " in all other cases.
			if (!string.IsNullOrEmpty(lsNewSQL) && (start > 0))
			{
				switch (lsNewSQL[start - 1])
				{
					case ' ':
					case '(':
						break;
					default:
						if (Value[0] != ' ')
						{
							if (DoFieldCheck && lsNewSQL[start - 1] != ',')
								Value = @", " + Value;
							else
								Value = @" " + Value;
						}
						break;
				}
			}
			if (lsNewSQL == null)
				lsNewSQL = @"";
			// Clamps the caret to the text length so Insert cannot go out of range.
			lsNewSQL = lsNewSQL.Insert(System.Math.Min(start, lsNewSQL.Length), Value);
			((Elrevia.Vcl.StdCtrls.TCustomEdit) SQLMemo).Text = lsNewSQL;
			((Elrevia.Vcl.StdCtrls.TCustomEdit) SQLMemo).SelStart = start + Value.Length;
			SQLMemo.Update();
			DrawCaret();
		}
		
		internal void DrawCaret()
		{
			int X;
			int Y;
			Elrevia.Vcl.Types.TPoint ps;
			ps = ((Elrevia.Vcl.StdCtrls.TCustomMemo) SQLMemo).CaretPos;
			Y = (ps.Y + 1) * FCharHeight;
			X = FMemoCanvas.TextWidth(CopyFromStart(SQLMemo.Lines.get_Strings(ps.Y), ps.X)) - 3;
			FMemoCanvas.Draw(X, Y, Image1.Picture.Graphic);
		}
		
		internal void PopulateTableList()
		{
			int idx;
			if (!(FGetTableNames == null))
			{
				// Any exception from the callbacks or list updates is caught and ignored, leaving
				// the lists as filled so far.
				try
				{
					// TableList is sorted, so the indices used below refer to the sorted order.
					FGetTableNames(TableList.Items, @"", false);
					if (!string.IsNullOrEmpty(FStartTable))
					{
						var LastIndex = TableList.Items.Count - 1;
						for (idx = 0; idx <= LastIndex; ++idx)
						{
							// Matches StartTable with a case-sensitive comparison and selects the
							// first exact match, which also loads its fields.
							if (Elrevia.Vcl.SysUtils.Unit.AnsiCompareStr(FStartTable, TableList.Items.get_Strings(idx)) == 0)
							{
								TableList.ItemIndex = idx;
								TableListClick(null);
								break;
							}
						}
					}
					// Stops before the fallback selection once the thread has been asked to
					// terminate.
					if (FPopulateThread.Terminated)
					{
						return ;
					}
					// If no start table matched, the first table is selected.
					if (TableList.Items.Count > 0 && TableList.ItemIndex == -1)
					{
						TableList.ItemIndex = 0;
						TableListClick(null);
					}
				}
				catch (Exception)
				{
				}
			}
		}
		
		internal void PopulateFieldList()
		{
			if (!(FGetFieldNames == null))
			{
				try
				{
					// Needs a selected table; after the callback fills the fields, "*" is put at
					// index 0.
					FGetFieldNames(TableList.Items.get_Strings(TableList.ItemIndex), FieldList.Items);
					FieldList.Items.Insert(0, @"*");
				}
				catch (Exception)
				{
				}
			}
		}
		
		protected internal string QuoteChar
		{
			get
			{
				return FQuoteChar;
			}
			set
			{
				FQuoteChar = value;
			}
		}

		/// <summary>
		/// Table name that PopulateTableList tries to preselect after loading.
		/// </summary>
		protected internal string StartTable
		{
			get
			{
				return FStartTable;
			}
			set
			{
				FStartTable = value;
			}
		}

		public TIBSQLEditForm(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}
		
		public TIBSQLEditForm(System.ComponentModel.Component AOwner, int Dummy = 0, [In] Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d d = default(Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d)) : base(AOwner, Dummy, d)
		{
		}
	}
}
