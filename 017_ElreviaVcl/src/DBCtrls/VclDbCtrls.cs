/*
 * Data-aware navigator buttons and the base lookup control, wired to datasets through small
 * TDataLink subclasses that forward dataset events to their owner. TNavDataLink relays editing,
 * data and active changes to a TDBNavigator, and TNavButton is one of its speed buttons that can
 * repeat clicks while held. TDBLookupControl holds two links: TDataSourceLink watches the edited
 * dataset and re-resolves the data and master fields, and TListSourceLink watches the list dataset
 * and rebuilds the key and display fields. A selected key flows either into the master field
 * through the data link or, with no master field, into the keyValue field alone.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Buttons;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBConsts;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.VDBConsts;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.DBCtrls
{
	public class TNavDataLink : TDataLink
	{
		/// <summary>
		/// Owner that receives the forwarded events; Dispose sets it to null so later callbacks
		/// fall through the null checks.
		/// </summary>
		internal TDBNavigator navigator;

		protected internal override void EditingChanged()
		{
			if (navigator != null)
			{
				navigator.EditingChanged();
			}
		}

		protected internal override void DataSetChanged()
		{
			if (navigator != null)
			{
				navigator.DataChanged();
			}
		}

		protected internal override void ActiveChanged()
		{
			if (navigator != null)
			{
				navigator.ActiveChanged();
			}
		}

		public TNavDataLink(TDBNavigator ANav)
		{
			navigator = ANav;
			// Marks the link as belonging to a visual control so it is treated like other
			// on-screen data controls.
			base.VisualControl = true;
		}

		public override void Dispose()
		{
			// Disposed_ guards against releasing twice; navigator is cleared before the base
			// dispose so events raised during it reach nobody.
			if (!Disposed_)
			{
				navigator = null;
				base.Dispose();
				Disposed_ = true;
			}
		}
	}

	public class TNavButton : TSpeedButton
	{
		internal TNavigateBtn index;

		/// <summary>
		/// Tested against nsAllowTimer on mouse down to decide whether holding the button repeats
		/// its click.
		/// </summary>
		internal TNavButtonStyle navStyle;

		/// <summary>
		/// Created on the first qualifying mouse down and reused afterwards; freed in Destroy.
		/// </summary>
		internal TTimer repeatTimer;

		internal void RepeatTimerFired(object sender)
		{
			// The first firing comes after the 400 ms set in MouseDown; later firings come every
			// 100 ms, so a held button starts slowly and then repeats fast.
			repeatTimer.Interval = 100u;
			// Clicks only while the button is still drawn down and holds the mouse capture, so
			// dragging off the button pauses repeats without stopping the timer.
			if (FState == TButtonState.bsDown && base.MouseCapture)
			{
				try
				{
					Click();
				}
				catch (System.Exception ex)
				{
					object o = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
					Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = o;
					// A failing Click stops the timer before rethrowing, so the same error is not
					// raised again every 100 ms.
					repeatTimer.Enabled = false;
					throw;
				}
			}
		}

		protected internal override void Paint()
		{
			base.Paint();
			// The parent is cast to TDBNavigator; the focus frame is drawn only on the button
			// whose index matches the navigator's focusedButton while the navigator window has
			// focus.
			if (Windows.Unit.GetFocus() == base.Parent.Handle && index == (base.Parent as TDBNavigator).focusedButton)
			{
				TRect t2 = Types.Unit.Bounds(0, 0, base.Width, base.Height);
				// Insets the frame 3 pixels from each edge, so a 25x25 button gets a frame from
				// (3,3) to (22,22).
				Windows.Unit.InflateRect(ref t2, -3, -3);
				if (FState == TButtonState.bsDown)
				{
					// A pressed button shifts the frame by one pixel to follow the sunken face.
					Types.Unit.OffsetRect(ref t2, 1, 1);
				}
				base.Canvas.Brush.Style = TBrushStyle.bsSolid;
				base.Font.Color = Graphics.Unit.clBtnShadow;
				Windows.Unit.DrawFocusRect(base.Canvas.Handle, ref t2);
			}
		}

		protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
		{
			base.MouseDown(Button, Shift, X, Y);
			if ((navStyle & TNavButtonStyle.nsAllowTimer) != 0)
			{
				if (repeatTimer == null)
				{
					repeatTimer = new TTimer(this);
				}
				// The handler and interval are reset on every press, so a timer left at 100 ms
				// from an earlier hold starts again at 400 ms.
				repeatTimer.OnTimer = RepeatTimerFired;
				repeatTimer.Interval = 400u;
				repeatTimer.Enabled = true;
			}
		}

		protected internal override void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
		{
			base.MouseUp(Button, Shift, X, Y);
			if (repeatTimer != null)
			{
				// Releasing the mouse stops repeating; the timer object stays for the next press.
				repeatTimer.Enabled = false;
			}
		}

		public override void Destroy()
		{
			if (!Disposed_)
			{
				if (repeatTimer != null)
				{
					object o = repeatTimer;
					// FreeAndNil works on an object reference, so the timer is passed through a
					// local and the nulled result copied back.
					SysUtils.Unit.FreeAndNil(ref o);
					repeatTimer = o as TTimer;
				}
				base.Destroy();
				Disposed_ = true;
			}
		}

		[Browsable(false)]
		public TNavButtonStyle NavStyle
		{
			get
			{
				return navStyle;
			}
			set
			{
				navStyle = value;
			}
		}

		[Browsable(false)]
		public TNavigateBtn Index
		{
			get
			{
				return index;
			}
			set
			{
				index = value;
			}
		}

		public TNavButton(Component AOwner)
			: base(AOwner)
		{
		}
	}

	public class TDataSourceLink : TDataLink
	{
		internal TDBLookupControl control;

		protected internal override void FocusControl([In] TField Field)
		{
			// Moves focus to the lookup control when the dataset asks to focus the field the
			// control is bound to and the control can take focus.
			if (Field != null && Equals(Field, control.Field) && control != null && ((TWinControl)control).CanFocus())
			{
				((TWinControl)control).SetFocus();
			}
		}

		protected internal override void ActiveChanged()
		{
			if (control != null)
			{
				// ActiveChanged and LayoutChanged both re-resolve the data and master fields,
				// since opening, closing or changing fields can invalidate them.
				control.UpdateDataFields();
			}
		}

		protected internal override void LayoutChanged()
		{
			if (control != null)
			{
				control.UpdateDataFields();
			}
		}

		protected internal override void RecordChanged(TField Field)
		{
			if (control != null)
			{
				// Field is null when the whole record changed, which DataLinkRecordChanged treats
				// like a change of the master field.
				control.DataLinkRecordChanged(Field);
			}
		}

		public TDataSourceLink()
		{
			base.VisualControl = true;
		}
	}

	public partial class TDBLookupControl : TCustomControl, IDataControl
	{
		/// <summary>
		/// Owned data source that points at the lookup field's LookupDataSet while in lookup mode;
		/// the list link uses it instead of a user-set ListSource.
		/// </summary>
		internal TDataSource lookupSource;

		internal TDataSourceLink dataLink;

		internal TListSourceLink listLink;

		internal string dataFieldName;

		internal string keyFieldName;

		internal string listFieldName;

		/// <summary>
		/// Chooses which of listFields becomes listField; an out-of-range value falls back to the
		/// first field.
		/// </summary>
		internal int listFieldIndex;

		internal TField dataField;

		/// <summary>
		/// Field whose value is the selected key: the data field itself, or for a lookup field the
		/// dataset field named by its KeyFields.
		/// </summary>
		internal TField masterField;

		internal TField keyField;

		internal TField listField;

		/// <summary>
		/// Created with ownership off, so Clear and Free do not free the TField objects it lists.
		/// </summary>
		internal TObjectList listFields;

		/// <summary>
		/// Starts as Null in the constructor; LocateKey finds nothing while it is Null.
		/// </summary>
		internal object keyValue;

		/// <summary>
		/// Type-ahead text built by ProcessSearchKey and cleared on focus, backspace, escape or a
		/// pause.
		/// </summary>
		internal string searchText;

		internal bool lookupMode;

		/// <summary>
		/// Set true only at the end of a successful UpdateListFields; CanModify returns false while
		/// it is false.
		/// </summary>
		internal bool listActive;

		internal bool hasFocus;

		internal TShortCut nullValueKey;

		internal void CheckNotCircular()
		{
			// Raises when the list dataset is linked to the control's own data source, where
			// picking a value would feed back into the list.
			if (listLink.Active && listLink.DataSet.IsLinkedTo(DataSource))
			{
				Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SCircularDataLink"), null);
			}
		}

		internal void CheckNotLookup()
		{
			// Setting KeyField or ListSource raises while in lookup mode, because both come from
			// the lookup field, or when the data source is fixed.
			if (lookupMode)
			{
				Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(VDBConsts.Unit), "Elrevia.Vcl.VDBConsts:SPropDefByLookup"), null);
			}
			if (dataLink.DataSourceFixed)
			{
				Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(VDBConsts.Unit), "Elrevia.Vcl.VDBConsts:SDataSourceFixed"), null);
			}
		}

		internal void DataLinkRecordChanged(TField field)
		{
			// A null field stands for a whole-record change; other field changes are ignored
			// unless they are the master field.
			if (field == null || Equals(field, masterField))
			{
				if (masterField != null)
				{
					SetKeyValue(masterField.Value);
				}
				else
				{
					SetKeyValue(Variants.Unit.Null());
				}
			}
		}

		internal TDataSource GetDataSource()
		{
			return dataLink.DataSource;
		}

		internal string GetKeyFieldName()
		{
			if (lookupMode)
			{
				// In lookup mode the key field comes from the data field's LookupKeyFields, so the
				// property reports empty instead of the internal name.
				return "";
			}
			return keyFieldName;
		}

		internal TDataSource GetListSource()
		{
			if (lookupMode)
			{
				return null;
			}
			// Returns null in lookup mode so the internal lookupSource is not exposed as the
			// ListSource.
			return listLink.DataSource;
		}

		internal bool GetReadOnly()
		{
			return dataLink.ReadOnly;
		}

		internal void SetDataFieldName([In] string value)
		{
			if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(dataFieldName, value) != 0)
			{
				dataFieldName = value;
				UpdateDataFields();
			}
		}

		internal void SetDataSource(TDataSource value)
		{
			// Skips the assignment only when the source is fixed and the component is still
			// loading; free notification is still requested so Notification can drop a freed
			// source.
			if (!dataLink.DataSourceFixed || (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
			{
				dataLink.DataSource = value;
			}
			if (value != null)
			{
				value.FreeNotification(this);
			}
		}

		internal void SetKeyFieldName([In] string value)
		{
			CheckNotLookup();
			if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(keyFieldName, value) != 0)
			{
				keyFieldName = value;
				UpdateListFields();
			}
		}

		internal void SetKeyValue([In] [Variant] object value)
		{
			// Assigns and calls KeyValueChanged only when Unit.a(keyValue, value) returns false.
			if (!Unit.a(keyValue, value))
			{
				keyValue = value;
				KeyValueChanged();
			}
		}

		internal void SetListFieldName([In] string value)
		{
			if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(listFieldName, value) != 0)
			{
				listFieldName = value;
				UpdateListFields();
			}
		}

		internal void SetListSource(TDataSource value)
		{
			CheckNotLookup();
			listLink.DataSource = value;
			if (value != null)
			{
				value.FreeNotification(this);
			}
		}

		internal void SetLookupMode(bool value)
		{
			if (lookupMode == value)
			{
				return;
			}
			// lookupMode is set true before the list link gets lookupSource, so list events raised
			// by that assignment rebuild the list with LookupResultField as the display field.
			if (value)
			{
				masterField = Db.Unit.GetFieldProperty(dataField.DataSet, this, dataField.KeyFields);
				lookupSource.DataSet = dataField.LookupDataSet;
				keyFieldName = dataField.LookupKeyFields;
				lookupMode = true;
				listLink.DataSource = lookupSource;
				return;
			}
			// Leaving lookup mode detaches the list link first, then clears the lookup state and
			// makes the data field the master field again.
			listLink.DataSource = null;
			lookupMode = false;
			keyFieldName = "";
			lookupSource.DataSet = null;
			masterField = dataField;
		}

		internal void SetReadOnly(bool value)
		{
			dataLink.ReadOnly = value;
		}

		[MessageMethod(135)]
		public virtual void WMGetDlgCode(ref TWMNoParams Message)
		{
			Message.Result = 129;
		}

		[MessageMethod(256)]
		public virtual void WMKeyDown(ref TWMKey Message)
		{
			// A nonzero NullValueKey that matches the pressed key and shift state puts the dataset
			// in edit and clears the bound field; CharCode is zeroed so the base handler sees no
			// key.
			if (nullValueKey != 0 && CanModify() && nullValueKey == Menus.Unit.ShortCut(Message.CharCode, Forms.Unit.KeyDataToShiftState(Message.KeyData)))
			{
				dataLink.Edit();
				Field.Clear();
				Message.CharCode = 0;
			}
			base.WMKeyDown(ref Message);
		}

		[MessageMethod(8)]
		public virtual void WMKillFocus(ref TWMKillFocus Message)
		{
			// Losing focus repaints so the control can draw itself without its focus state.
			hasFocus = false;
			base.WMKillFocus(ref Message);
			this.Invalidate();
		}

		[MessageMethod(7)]
		public virtual void WMSetFocus(ref TWMSetFocus Message)
		{
			// Gaining focus starts type-ahead from an empty string.
			SearchText = "";
			hasFocus = true;
			base.WMSetFocus(ref Message);
			this.Invalidate();
		}

		[MessageMethod(45068)]
		public virtual void CMEnabledChanged(ref TMessage Message)
		{
			base.CMEnabledChanged(ref Message);
			this.Invalidate();
		}

		protected internal TDataLink GetDataLink()
		{
			return dataLink;
		}

		TDataLink IDataControl.GetDataLink()
		{
			return this.GetDataLink();
		}

		protected internal virtual bool CanModify()
		{
			int result;
			// Needs an active list and a writable link; with no data source any value may be
			// chosen, otherwise a master field must exist and allow changes.
			if (listActive && !ReadOnly && (!(dataLink.DataSource != null) || (masterField != null && masterField.CanModify)))
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return result != 0;
		}

		protected internal virtual int GetBorderSize()
		{
			TCreateParams tCreateParams = default(TCreateParams);
			// Adjusts an empty rectangle by the control's window styles, so its height after
			// adjustment is the combined top and bottom border thickness.
			this.CreateParams(ref tCreateParams);
			Windows.Unit.SetRect(out var lpRect, 0, 0, 0, 0);
			Windows.Unit.AdjustWindowRectEx(ref lpRect, tCreateParams.Style, false, tCreateParams.ExStyle);
			return lpRect.Bottom - lpRect.Top;
		}

		protected internal virtual int GetTextHeight()
		{
			// Measures the font on the screen DC; the previous font is selected back before the DC
			// is released.
			uint dCEx = Windows.Unit.GetDC(0u);
			uint dwValue = Windows.Unit.SelectObject(dCEx, base.Font.Handle);
			Windows.Unit.GetTextMetrics(dCEx, out var tm);
			Windows.Unit.SelectObject(dCEx, dwValue);
			Windows.Unit.ReleaseDC(0u, dCEx);
			return tm.tmHeight;
		}

		protected internal virtual void KeyValueChanged()
		{
		}

		protected internal virtual void ListLinkDataChanged()
		{
		}

		protected internal virtual bool LocateKey()
		{
			bool result = false;
			try
			{
				// Locate moves the list dataset to the record whose key field equals keyValue; on
				// success keyValue is set back to the value read before the call.
				object savedKeyValue = keyValue;
				if (!Variants.Unit.VarIsNull(keyValue) && listLink.DataSet.Active && listLink.DataSet.Locate(keyFieldName, keyValue, default(TLocateOptions)))
				{
					result = true;
					keyValue = savedKeyValue;
				}
			}
			catch (System.Exception ex)
			{
				// Any error during Locate is swallowed and reported as not found.
				object o = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = o;
				Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = null;
			}
			return result;
		}

		protected internal override void Notification(Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			if (Operation == TOperation.opRemove)
			{
				// Drops references to a data or list source being freed, through the property
				// setters so the links are detached too.
				if (dataLink != null && Equals(AComponent, DataSource))
				{
					DataSource = null;
				}
				if (listLink != null && Equals(AComponent, ListSource))
				{
					ListSource = null;
				}
			}
		}

		protected internal virtual void ProcessSearchKey(char Key)
		{
			if (listField != null)
			{
				TFieldKind fieldKind = listField.FieldKind;
				// Type-ahead works only for stored or internally calculated list fields of string
				// or wide string type.
				if (fieldKind == TFieldKind.fkData || fieldKind == TFieldKind.fkInternalCalc)
				{
					TFieldType dataType = listField.DataType;
					if (dataType == TFieldType.ftString || dataType == TFieldType.ftWideString)
					{
						switch (Key)
						{
						case '\b':
						case '\u001b':
							SearchText = "";
							break;
						default:
							{
								// The unsigned subtraction accepts only codes 32 to 255: 'A' (65)
								// gives 33, below 224, but tab (9) wraps to a huge value and is
								// ignored.
								if ((uint)(Key - 32) >= 224u || !CanModify())
								{
									break;
								}
								int tickCount = (int)Windows.Unit.GetTickCount();
								// A pause of more than 2000 ticks since the previous accepted key
								// (the value stored in Unit.lt) restarts the search text.
								if (tickCount - Unit.lt > 2000)
								{
									SearchText = "";
								}
								Unit.lt = tickCount;
								string extent = SearchText;
								int length = 0;
								if ((object)extent != null)
								{
									length = extent.Length;
								}
								// Caps the search text at 32 characters; once it reaches 32,
								// further keys are ignored until it is cleared.
								if (length < 32)
								{
									string text = SearchText + Key;
									try
									{
										// Searches case-insensitively by prefix, so typing "s"
										// then "m" within two seconds looks for a value starting
										// with "sm"; a match moves the list to that record, so
										// keyField.Value gives its key.
										if (listLink.DataSet.Locate(listField.FieldName, text, TLocateOptions.loCaseInsensitive | TLocateOptions.loPartialKey))
										{
											SelectKeyValue(keyField.Value);
											SearchText = text;
										}
									}
									catch (System.Exception ex)
									{
										object o = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
										Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = o;
										// The text is kept even when Locate raises, so later keys
										// extend it.
										SearchText = text;
										Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = null;
									}
								}
								break;
							}
						}
					}
				}
			}
		}

		protected internal virtual void SelectKeyValue([In] [Variant] object Value)
		{
			if (masterField != null)
			{
				// With a master field the value is written only if the dataset could enter edit;
				// otherwise only keyValue changes.
				if (dataLink.Edit())
				{
					masterField.Value = Value;
				}
			}
			else
			{
				SetKeyValue(Value);
			}
			// Repaints and raises Click in both branches, including when Edit failed.
			this.Repaint();
			this.Click();
		}

		protected internal virtual void UpdateDataFields()
		{
			dataField = null;
			masterField = null;
			// Both fields stay null when the link is inactive or no field name is set, which also
			// turns lookup mode off below.
			if (dataLink.Active && Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(dataFieldName, "") != 0)
			{
				CheckNotCircular();
				dataField = Db.Unit.GetFieldProperty(dataLink.DataSet, this, dataFieldName);
				if (dataField.FieldKind == TFieldKind.fkLookup)
				{
					// For a lookup field the selected key belongs in its KeyFields field of the
					// same dataset, not in the lookup field.
					masterField = Db.Unit.GetFieldProperty(dataLink.DataSet, this, dataField.KeyFields);
				}
				else
				{
					masterField = dataField;
				}
			}
			int clear;
			if (dataField != null && dataField.FieldKind == TFieldKind.fkLookup)
			{
				clear = 1;
			}
			else
			{
				clear = 0;
			}
			SetLookupMode(clear != 0);
			// Loads keyValue from the new master field, or Null without one.
			DataLinkRecordChanged(null);
		}

		protected internal virtual void UpdateListFields()
		{
			listActive = false;
			keyField = null;
			listField = null;
			listFields.Clear();
			// With an inactive list or no key field the method returns with listActive false and
			// all list fields cleared.
			if (!listLink.Active || Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(keyFieldName, "") == 0)
			{
				return;
			}
			CheckNotCircular();
			TDataSet dataSet = listLink.DataSet;
			keyField = Db.Unit.GetFieldProperty(dataSet, this, keyFieldName);
			try
			{
				dataSet.GetFieldList(listFields, listFieldName);
			}
			catch (System.Exception ex2)
			{
				object o = ex2 is RuntimeWrappedException ? ((RuntimeWrappedException)ex2).WrappedException : ex2;
				Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = o;
				// A bad ListField name is reported as a field-not-found error naming this control
				// and the list field string.
				Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SFieldNotFound"), new object[2] { base.Name, listFieldName }, null);
				Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = null;
			}
			if (lookupMode)
			{
				TField fieldProperty = Db.Unit.GetFieldProperty(dataSet, this, dataField.LookupResultField);
				if (listFields.IndexOf(fieldProperty) < 0)
				{
					// In lookup mode the lookup result field is forced to the front if absent and
					// is always the displayed field.
					listFields.Insert(0, fieldProperty);
				}
				listField = fieldProperty;
			}
			else
			{
				if (listFields.Count == 0)
				{
					// With no ListField names the key field itself is displayed.
					listFields.Add(keyField);
				}
				// Example: two list fields and ListFieldIndex 5 fall back to index 0;
				// ListFieldIndex 1 picks the second.
				if (listFieldIndex >= 0 && listFieldIndex < listFields.Count)
				{
					listField = listFields.get_Items(listFieldIndex) as TField;
				}
				else
				{
					listField = listFields.get_Items(0) as TField;
				}
			}
			listActive = true;
		}

		protected internal string DataField
		{
			get
			{
				return dataFieldName;
			}
			[param: In]
			set
			{
				SetDataFieldName(value);
			}
		}

		protected internal TDataSourceLink DataLink => dataLink;

		protected internal TDataSource DataSource
		{
			get
			{
				return GetDataSource();
			}
			set
			{
				SetDataSource(value);
			}
		}

		protected internal bool HasFocus => hasFocus;

		protected internal string KeyField
		{
			get
			{
				return GetKeyFieldName();
			}
			[param: In]
			set
			{
				SetKeyFieldName(value);
			}
		}

		protected internal object KeyValue
		{
			[return: Variant]
			get
			{
				return keyValue;
			}
			[param: In]
			[param: Variant]
			set
			{
				SetKeyValue(value);
			}
		}

		protected internal bool ListActive => listActive;

		protected internal string ListField
		{
			get
			{
				return listFieldName;
			}
			[param: In]
			set
			{
				SetListFieldName(value);
			}
		}

		protected internal int ListFieldIndex
		{
			get
			{
				return listFieldIndex;
			}
			set
			{
				listFieldIndex = value;
			}
		}

		protected internal TObjectList ListFields => listFields;

		protected internal TListSourceLink ListLink => listLink;

		protected internal TDataSource ListSource
		{
			get
			{
				return GetListSource();
			}
			set
			{
				SetListSource(value);
			}
		}

		protected internal TShortCut NullValueKey
		{
			get
			{
				return nullValueKey;
			}
			set
			{
				nullValueKey = value;
			}
		}

		protected internal bool ParentColor
		{
			get
			{
				return base.ParentColor;
			}
			set
			{
				base.ParentColor = value;
			}
		}

		protected internal bool ReadOnly
		{
			get
			{
				return GetReadOnly();
			}
			set
			{
				SetReadOnly(value);
			}
		}

		protected internal string SearchText
		{
			get
			{
				return searchText;
			}
			set
			{
				searchText = value;
			}
		}

		protected internal bool TabStop
		{
			get
			{
				return base.TabStop;
			}
			set
			{
				base.TabStop = value;
			}
		}

		public TDBLookupControl(Component AOwner)
			: base(AOwner)
		{
			// Adds csFramed only when NewStyleControls is false.
			base.ControlStyle = (Controls.Unit.NewStyleControls ? (TControlStyle.csOpaque | TControlStyle.csNeedsBorderPaint) : (TControlStyle.csOpaque | TControlStyle.csFramed | TControlStyle.csNeedsBorderPaint));
			ParentColor = false;
			TabStop = true;
			lookupSource = new TDataSource(this);
			dataLink = new TDataSourceLink();
			dataLink.control = this;
			listLink = new TListSourceLink();
			listLink.control = this;
			listFields = new TObjectList(false);
			keyValue = Variants.Unit.Null();
		}

		public override void Destroy()
		{
			if (!Disposed_)
			{
				base.Destroy();
				object o = listFields;
				SysUtils.Unit.FreeAndNil(ref o);
				listFields = o as TObjectList;
				// Each link's back reference is cleared before the link is freed, so events raised
				// while freeing hit the null checks.
				if (listLink != null)
				{
					listLink.control = null;
				}
				object o2 = listLink;
				SysUtils.Unit.FreeAndNil(ref o2);
				listLink = o2 as TListSourceLink;
				if (dataLink != null)
				{
					dataLink.control = null;
				}
				object o3 = dataLink;
				SysUtils.Unit.FreeAndNil(ref o3);
				dataLink = o3 as TDataSourceLink;
				Disposed_ = true;
			}
		}

		public override bool ExecuteAction(TBasicAction Action)
		{
			int result;
			// Tries the base control first, then the data link if it exists; either one handling
			// the action gives true.
			if (!base.ExecuteAction(Action) && (!(dataLink != null) || !dataLink.ExecuteAction(Action)))
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result != 0;
		}

		public override bool UpdateAction(TBasicAction Action)
		{
			int result;
			if (!base.UpdateAction(Action) && (!(dataLink != null) || !dataLink.UpdateAction(Action)))
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result != 0;
		}

		[Browsable(false)]
		public TField Field => dataField;
	}

	public class TListSourceLink : TDataLink
	{
		internal TDBLookupControl control;

		protected internal override void ActiveChanged()
		{
			if (control != null)
			{
				// ActiveChanged and LayoutChanged rebuild keyField, listField and listFields from
				// the list dataset.
				control.UpdateListFields();
			}
		}

		protected internal override void DataSetChanged()
		{
			if (control != null)
			{
				// Forwards list data changes to the virtual hook, which does nothing in
				// TDBLookupControl.
				control.ListLinkDataChanged();
			}
		}

		protected internal override void LayoutChanged()
		{
			if (control != null)
			{
				control.UpdateListFields();
			}
		}

		public TListSourceLink()
		{
			base.VisualControl = true;
		}
	}
}
