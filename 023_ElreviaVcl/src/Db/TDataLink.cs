/*
 * Keeps a link's view of a data source and its dataset in step and turns dataset notifications
 * into calls on overridable hooks. DataEvent is the entry point: state events recompute the Active
 * and Editing flags through UpdateEditState, and content and scroll events move the buffer offset
 * iq before calling DataSetChanged, DataSetScrolled or LayoutChanged. The offset iq, the window
 * size ip and the dataset's fs and fr together give ActiveRecord and RecordCount. UpdateRecord
 * raises the flag e around UpdateData so that record-change events arriving meanwhile are dropped.
 * The remaining members forward persistence and class-reference calls to shared helper types.
 */
namespace Elrevia.Vcl.Db
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System.Reflection;
	using Elrevia.Vcl.Windows;
	using Elrevia.Vcl.Messages;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Db;
	using Elrevia.Delphi.System;
	public partial class TDataLink: System.MarshalByRefObject, System.IDisposable, Elrevia.Vcl.Classes.IPersistentHooks
	{
		/// <summary>
		/// Yields null when no data source is attached, so every DataSet caller must allow for
		/// null.
		/// </summary>
		internal TDataSet GetDataSet()
		{
			if (DataSource != null)
				return DataSource.DataSet;
			return null;
		}
		/// <summary>
		/// Does nothing if the flag is unchanged, so ActiveChanged fires only on a real transition.
		/// </summary>
		internal void SetActive(bool Value)
		{
			if (it != Value)
			{
				it = Value;
				// Going active fits the offset to the current dataset; going inactive resets it to
				// zero.
				if (Value)
					UpdateBufferPosition();
				else
					iq = 0;
				ActiveChanged();
			}
		}
		/// <summary>
		/// Only calls RemoveLink on the old source and AddLink on the new one; it writes no field
		/// itself.
		/// </summary>
		internal void SetDataSource(TDataSource Value)
		{
			if (!Object.Equals(im, Value))
			{
				// A fixed source may not be swapped, so this raises an error, naming the current
				// source, before either link call.
				if (f)
					Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SDataSourceChange"), im);
				if (im != null)
					im.RemoveLink(this);
				Value?.AddLink(this);
			}
		}
		internal void SetEditing(bool Value)
		{
			if (d != Value)
			{
				d = Value;
				EditingChanged();
			}
		}
		internal void SetReadOnly(bool Value)
		{
			if (ir != Value)
			{
				ir = Value;
				UpdateEditState();
			}
		}
		/// <summary>
		/// Clamps iq so that fs falls inside the window of ip rows starting at iq. Example: ip=3,
		/// fs=5, fr=10 gives h=3 and g=7, which is cut to fs=5; an iq of 0 rises to 3, and
		/// ActiveRecord is then 5-3=2, the last row.
		/// </summary>
		internal void UpdateBufferPosition()
		{
			int g;
			int h = DataSet.fs - ip + 1;
			if (h < 0) h = 0;
			g = DataSet.fr - ip;
			if (g < 0) g = 0;
			if (g > DataSet.fs) g = DataSet.fs;
			if (iq < h) iq = h;
			if (iq > g) iq = g;
			// Moves the window back one row if fewer than ip-1 rows follow the offset up to fs.
			if (iq != 0 && DataSet.fs - iq < ip - 1) iq--;
		}
		/// <summary>
		/// Active is set before Editing, so ActiveChanged runs before EditingChanged.
		/// </summary>
		internal void UpdateEditState()
		{
			int i;
			if (DataSource == null || DataSource.State == Elrevia.Vcl.Db.TDataSetState.dsInactive)
				i = 0;
			else
				i = 1;
			SetActive(i != 0);
			int k = 0;
			if (DataSource != null)
			{
				Elrevia.Vcl.Db.TDataSetState g = DataSource.State;
				// Editing relies on the enum order: any state from dsEdit up to, but not
				// including, dsCalcFields counts, unless the link is read-only.
				if (g >= TDataSetState.dsEdit && g < TDataSetState.dsCalcFields && ! ir)
					k = 1;
			}
			SetEditing(k != 0);
		}
		protected internal virtual void ActiveChanged()
		{
		}
		protected internal virtual void CheckBrowseMode()
		{
		}
		protected internal virtual void DataEvent(Elrevia.Vcl.Db.TDataEvent Event, object Info)
		{
			// State changes are handled even while inactive, because they are what can make the
			// link active.
			if (Event == TDataEvent.deUpdateState)
				UpdateEditState();
			else
			{
				if (it)
				{
					switch (Event)
					{
						case TDataEvent.deFieldChange:
						case TDataEvent.deRecordChange:
							// Set only inside UpdateRecord, so values written by UpdateData do not
							// call RecordChanged back.
							if (e)
								return;
							RecordChanged((Elrevia.Vcl.Db.TField)(Info));
							return;
						case TDataEvent.deDataSetChange:
						case TDataEvent.deDataSetScroll:
						case TDataEvent.deLayoutChange:
							int g = 0;
							// Info carries a row distance. The window shifts by it, then by g,
							// just enough to keep fs inside. Example: iq=3, ip=3, Info=1, fs=7
							// gives h=4 and j=6; fs>j, so g=1 and iq becomes 5.
							if (DataSource.State != TDataSetState.dsSetKey)
							{
								int h;
								int i = DataSource.DataSet.fs;
								h = iq + (int)(Info);
								int j = h + ip - 1;
								if (i > j)
									g = i - j;
								else
									if (i < h)
										g = i - h;
								iq = h + g;
							}
							// g is passed only to DataSetScrolled and stays 0 in dsSetKey.
							switch (Event)
							{
								case TDataEvent.deDataSetChange:
									DataSetChanged();
									break;
								case TDataEvent.deDataSetScroll:
									DataSetScrolled(g);
									break;
								case TDataEvent.deLayoutChange:
									LayoutChanged();
									break;
							}
							return;
						case TDataEvent.deUpdateRecord:
							UpdateRecord();
							return;
						case TDataEvent.deCheckBrowseMode:
							CheckBrowseMode();
							return;
						case TDataEvent.deFocusControl:
							// Leaves the switch and reaches the FocusControl call below; other
							// unlisted events return.
							break;
						default:
							return;
					}
					FocusControl((Elrevia.Vcl.Db.TField)(Info));
				}
			}
		}
		protected internal virtual void DataSetChanged()
		{
			RecordChanged(null);
		}
		protected internal virtual void DataSetScrolled(int Distance)
		{
			DataSetChanged();
		}
		protected internal virtual void EditingChanged()
		{
		}
		protected internal virtual void FocusControl([System.Runtime.InteropServices.In] Elrevia.Vcl.Db.TField Field)
		{
		}
		/// <summary>
		/// Row index inside the window; always 0 while keys are being edited.
		/// </summary>
		protected internal virtual int GetActiveRecord()
		{
			if (DataSource.State == Elrevia.Vcl.Db.TDataSetState.dsSetKey)
				return 0;
			else
				return DataSource.DataSet.fs - iq;
		}
		protected internal virtual bool GetBOF()
		{
			return DataSet.Bof;
		}
		protected internal virtual int GetBufferCount()
		{
			return ip;
		}
		protected internal virtual bool GetEOF()
		{
			return DataSet.Eof;
		}
		/// <summary>
		/// In dsSetKey a single row is reported; otherwise fr capped at the window size ip.
		/// </summary>
		protected internal virtual int GetRecordCount()
		{
			int g;
			if (DataSource.State == Elrevia.Vcl.Db.TDataSetState.dsSetKey)
				g = 1;
			else
			{
				g = DataSource.DataSet.fr;
				if (g > ip)
					g = ip;
			}
			return g;
		}
		protected internal virtual void LayoutChanged()
		{
			DataSetChanged();
		}
		protected internal virtual int MoveBy(int Distance)
		{
			return DataSet.MoveBy(Distance);
		}
		protected internal virtual void RecordChanged(Elrevia.Vcl.Db.TField Field)
		{
		}
		/// <summary>
		/// Inverse of GetActiveRecord, writing fs back as window index plus offset; ignored in
		/// dsSetKey.
		/// </summary>
		protected internal virtual void SetActiveRecord(int Value)
		{
			if (DataSource.State != Elrevia.Vcl.Db.TDataSetState.dsSetKey)
				DataSource.DataSet.fs = Value + iq;
		}
		/// <summary>
		/// While active, iq is clamped to the new window size before the dataset's
		/// UpdateBufferCount call and again after it, against whatever values that call leaves.
		/// </summary>
		protected internal virtual void SetBufferCount(int Value)
		{
			if (ip != Value)
			{
				ip = Value;
				if (Active)
				{
					UpdateBufferPosition();
					DataSet.UpdateBufferCount();
					UpdateBufferPosition();
				}
			}
		}
		protected internal virtual void UpdateData()
		{
		}
		protected internal bool VisualControl
		{
			get
			{
				return iu;
			}
			set
			{
				iu = value;
			}
		}
		static TDataLink()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
		}
		/// <summary>
		/// The window starts one row tall.
		/// </summary>
		public TDataLink()
		{
			Elrevia.Vcl.Classes.TPersistentHelper.Create((MarshalByRefObject)this);
			ip = 1;
		}
		/// <summary>
		/// Flags are cleared directly, so ActiveChanged and EditingChanged do not fire; f is
		/// cleared before detaching so that SetDataSource(null) does not raise the fixed-source
		/// error.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				it = false;
				d = false;
				f = false;
				SetDataSource(null);
				Disposed_ = true;
			}
		}
		/// <summary>
		/// Asks the source to edit unless read-only; returns the Editing flag as it stands after
		/// that call.
		/// </summary>
		public bool Edit()
		{
			if (!ir && DataSource != null)
				DataSource.Edit();
			return d;
		}
		/// <summary>
		/// The action runs against the data source only if it accepts that target; false lets the
		/// caller try elsewhere.
		/// </summary>
		public virtual bool ExecuteAction(Elrevia.Vcl.Classes.TBasicAction Action)
		{
			if (Action.HandlesTarget(DataSource))
			{
				Action.ExecuteTarget(DataSource);
				return true;
			}
			else
				return false;
		}
		public virtual bool UpdateAction(Elrevia.Vcl.Classes.TBasicAction Action)
		{
			if (Action.HandlesTarget(DataSource))
			{
				Action.UpdateTarget((object)DataSource);
				return true;
			}
			else
				return false;
		}
		/// <summary>
		/// The finally block resets e even when UpdateData throws, so later record events are not
		/// lost.
		/// </summary>
		public void UpdateRecord()
		{
			e = true;
			try
			{
				UpdateData();
			}
			finally
			{
				e = false;
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public bool Active
		{
			get
			{
				return it;
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public int ActiveRecord
		{
			get
			{
				return GetActiveRecord();
			}
			set
			{
				SetActiveRecord(value);
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public bool BOF
		{
			get
			{
				return GetBOF();
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public int BufferCount
		{
			get
			{
				return ip;
			}
			set
			{
				SetBufferCount(value);
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public Elrevia.Vcl.Db.TDataSet DataSet
		{
			get
			{
				return GetDataSet();
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public Elrevia.Vcl.Db.TDataSource DataSource
		{
			get
			{
				return im;
			}
			set
			{
				SetDataSource(value);
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public bool DataSourceFixed
		{
			get
			{
				return f;
			}
			set
			{
				f = value;
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public bool Editing
		{
			get
			{
				return d;
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public bool Eof
		{
			get
			{
				return GetEOF();
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public bool ReadOnly
		{
			get
			{
				return ir;
			}
			set
			{
				SetReadOnly(value);
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public int RecordCount
		{
			get
			{
				return GetRecordCount();
			}
		}
		protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
		{
			Elrevia.Vcl.Classes.TPersistentHelper.AssignTo(this, Dest);
		}
		/// <summary>
		/// The explicit interface members forward to the virtual ones, so overrides are reached
		/// through the interface too.
		/// </summary>
		void Elrevia.Vcl.Classes.IPersistentHooks.AssignTo(System.MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}
		protected internal virtual void DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
		{
			Elrevia.Vcl.Classes.TPersistentHelper.DefineProperties(this, Filer);
		}
		void Elrevia.Vcl.Classes.IPersistentHooks.DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
		{
			this.DefineProperties(Filer);
		}
		protected internal virtual System.MarshalByRefObject GetOwner()
		{
			return Elrevia.Vcl.Classes.TPersistentHelper.GetOwner(this);
		}
		System.MarshalByRefObject Elrevia.Vcl.Classes.IPersistentHooks.GetOwner()
		{return this.GetOwner();}
		public virtual void Assign(System.MarshalByRefObject Source)
		{
			Elrevia.Vcl.Classes.TPersistentHelper.Assign(this, Source);
		}
		public virtual string GetNamePath()
		{
			return Elrevia.Vcl.Classes.TPersistentHelper.GetNamePath(this);
		}
		public virtual Elrevia.Vcl.Classes.IDesignerNotify GetRootDesigner()
		{
			return Elrevia.Vcl.Classes.TPersistentHelper.GetRootDesigner(this);
		}
		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.CLSCompliantAttribute(false)]
		public class DataLinkMetaclass : Elrevia.Delphi.System.ClassReference
		{
			/// <summary>
			/// A class reference whose instance type is TDataLink.
			/// </summary>
			public DataLinkMetaclass()
			{FInstanceTypeHandle = typeof(TDataLink).TypeHandle;}
			public static DataLinkMetaclass nr;
			/// <summary>
			/// Builds the shared nr instance and makes sure TDataLink's own static setup has run.
			/// </summary>
			static DataLinkMetaclass()
			{
				nr = new TDataLink.DataLinkMetaclass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDataLink).TypeHandle);
			}
			
			/// <summary>
			/// Always builds a base TDataLink, not a subclass.
			/// </summary>
			public virtual object CreateInstance()
			{
				return new TDataLink();
			}
		}
		public void Free()
		{
			Elrevia.Delphi.System.TObjectHelper.Free(this);
		}
		[return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
		public Elrevia.Delphi.System.ClassReference ClassType()
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
		}
		/// <summary>
		/// These static class methods forward the class reference to TObjectHelper.
		/// </summary>
		public static string ClassName(TDataLink.DataLinkMetaclass Self)
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
		}
		public static bool ClassNameIs(TDataLink.DataLinkMetaclass Self, [System.Runtime.InteropServices.In] string Name)
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
		}
		[return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
		public static Elrevia.Delphi.System.ClassReference ClassParent(TDataLink.DataLinkMetaclass Self)
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
		}
		public static System.Type ClassInfo(TDataLink.DataLinkMetaclass Self)
		{
			return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
		}
		public static bool InheritsFrom(TDataLink.DataLinkMetaclass Self, Elrevia.Delphi.System.ClassReference AClass)
		{
			return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
		}
		public static System.Reflection.MemberInfo MethodAddress(TDataLink.DataLinkMetaclass Self, [System.Runtime.InteropServices.In] string AName)
		{
			return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
		}
		public static string MethodName(TDataLink.DataLinkMetaclass Self, System.Reflection.MemberInfo ACode)
		{
			return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
		}
		public object FieldAddress([System.Runtime.InteropServices.In] string AName)
		{
			return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
		}
		public void Dispatch(ref object Message)
		{
			Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
		}
	}
}
