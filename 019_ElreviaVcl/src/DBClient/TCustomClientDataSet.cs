/*
 * Implements the client data set's engine-facing work: reconciling failed updates, keeping
 * aggregates and their per-level group lists, switching indexes and sort orders, moving data
 * packets in and out, loading constraints into the engine, and the provider hooks.
 * UpdateAggregate, RebuildAggregates and CreateGroupAggregates share GroupLists, HighestGroupLevel
 * and GroupingDepth. RebuildAggregates must finish its InUse pass before CreateGroupAggregates
 * reads the level those calls left behind. Aggregates depend on ActiveIndexName, so SelectIndex
 * rebuilds them after any index change. DoApplyUpdates brackets the server call with the before
 * and after hooks, which share one OwnerData value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBCommon;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Midas;
using Elrevia.Vcl.Provider;
using Elrevia.Vcl.Variants;

using SystemUnit = Elrevia.Delphi.System.Unit;

namespace Elrevia.Vcl.DBClient {
	public partial class TCustomClientDataSet : TDataSet {
		/// <summary>
		/// Bit masks tested against the integer ComponentState with a bitwise AND: bit value 1 for
		/// loading and 16 for designing.
		/// </summary>
		const int ComponentStateLoading = 1;
		const int ComponentStateDesigning = 16;

		/// <summary>
		/// Called once for each update the engine could not apply. It maps the engine's action code
		/// to an update kind and picks a default action. It then walks down to the nested data set
		/// that holds the record, offers the error to data links and then to ReconcileErrorHandler,
		/// and returns the chosen action as its ordinal plus one.
		/// </summary>
		internal int HandleReconcileError(int clientData, int previousError, [Elrevia.Vcl.DSIntf.DSAttr] byte updateAction, int defaultAction, int errorCode, string message, string context, IntPtr updateRecord, IntPtr originalRecord, IntPtr currentRecord, int levelCount, IntPtr fieldIds) {
			// Reconciling stays true until the end. The outer catch absorbs every exception, so
			// the normal path below always clears it.
			this.Reconciling = true;
			int result;
			TReconcileAction action;
			try {
				TUpdateKind updateKind;
				// Engine code 2 maps to a delete and 4 to an insert; every other value is treated
				// as a modify.
				if (updateAction == 2) {
					updateKind = TUpdateKind.ukDelete;
				} else {
					if (updateAction == 4) {
						updateKind = TUpdateKind.ukInsert;
					} else {
						updateKind = TUpdateKind.ukModify;
					}
				}
				// A defaultAction of 1 starts as raSkip and any other value as raAbort. Links and
				// the handler may replace it.
				if (defaultAction == 1) {
					action = TReconcileAction.raSkip;
				} else {
					action = TReconcileAction.raAbort;
				}
				// The delta view is moved to its first record before the nesting walk begins.
				this.DeltaDataSet.First();
				EReconcileError error = new EReconcileError(message, context, (ushort)errorCode, (ushort)previousError);
				try {
					TCustomClientDataSet dataSet = this.DeltaDataSet;
					int first = 0;
					// fieldIds holds levelCount 32-bit field numbers, read at byte offset level*4.
					// With levelCount 2, numbers at offsets 0 and 4 take the walk two nested data
					// sets down; with 0 or less the loop is skipped and DeltaDataSet itself is
					// used.
					int count = levelCount - 1;
					int level = first;
					if (count >= level) {
						count++;
						do {
							TField field = dataSet.Fields.FieldByNumber(Marshal.ReadInt32(fieldIds, level * 4));
							// If the field is not a TDataSetField, the cast throws; if the nested
							// set is not a client data set, dataSet becomes null and the next call
							// fails. In both cases the outer catch turns the result into raAbort.
							dataSet = ((TDataSetField)field).NestedDataSet as TCustomClientDataSet;
							level++;
						} while (level != count);
					}
					// For deletes, the update record and the original record swap places in the
					// call, compared with inserts and modifies.
					if (updateKind == TUpdateKind.ukDelete) {
						dataSet.SetAltRecBuffers(updateRecord, originalRecord, currentRecord);
					} else {
						dataSet.SetAltRecBuffers(originalRecord, updateRecord, currentRecord);
					}
					// ActionRef carries the current action into the data event, so any link can
					// change it.
					TReconcileInfo info = new TReconcileInfo();
					info.DataSet = dataSet;
					info.UpdateKind = updateKind;
					info.ReconcileError = error;
					info.ActionRef = action;
					// Links are notified first. The value read back from info then becomes the
					// starting point for the user handler.
					this.DataEvent(TDataEvent.deReconcileError, info);
					// A link answers through the info (024's apply action shows the reconcile dialog).
					action = info.ActionRef;
					// The handler runs last and receives the action by ref, so it has the final
					// say.
					if (this.ReconcileErrorHandler != null) {
						this.ReconcileErrorHandler(dataSet, error, updateKind, ref action);
					}
				} finally {
					// The error object is freed even when a link or the handler throws; the
					// exception then reaches the outer catch.
					error.Free();
				}
			} catch (Exception ex) {
				// Non-Exception throwables arrive wrapped, so the wrapped object is unwrapped
				// before it is stored.
				object e = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				SystemUnit.__n27183e02080b4dd4d85181a9 = e;
				// The application-wide handler, if one is assigned, reports the failure. The
				// action is then forced to raAbort, whatever a handler had already chosen.
				if (Classes.Unit.ApplicationHandleException != null) {
					Classes.Unit.ApplicationHandleException(this);
				}
				action = TReconcileAction.raAbort;
				SystemUnit.__n27183e02080b4dd4d85181a9 = null;
			}
			// The engine expects the enum's ordinal shifted by one, so the first TReconcileAction
			// member is returned as 1.
			result = (int)((sbyte)action + 1);
			this.Reconciling = false;
			return result;
		}

		/// <summary>
		/// Optionally removes the aggregate from its group list, then either registers it for the
		/// active index or deactivates it and releases its engine handle. HighestGroupLevel only
		/// grows here; RebuildAggregates resets it.
		/// </summary>
		internal void UpdateAggregate(TAggregate aggregate, bool removeFromList) {
			if (removeFromList) {
				int count = this.GroupLists.Count - 1;
				int i = 0;
				if (count >= i) {
					count++;
					do {
						// Only the first list that contains the aggregate is changed; the break
						// stops the search there.
						int index = (this.GroupLists[i] as TList).IndexOf(aggregate);
						if (index != -1) {
							TList list = this.GroupLists[i] as TList;
							list.Delete(index);
							// Pack removes any nil slots, and the capacity is then trimmed to the
							// remaining count.
							list.Pack();
							list.Capacity = list.Count;
							break;
						}
						i++;
					} while (i != count);
				}
			}
			// An aggregate is used when it is Active and either its IndexName matches
			// ActiveIndexName, ignoring case, or it is at grouping level 0, which applies to every
			// index.
			if (aggregate.Active && (SysUtils.Unit.AnsiCompareText(aggregate.IndexName, this.ActiveIndexName) == 0 || aggregate.GroupingLevel == 0)) {
				if (aggregate.DataSet == null) {
					aggregate.DataSet = this;
				}
				aggregate.Activate();
				aggregate.InUse = true;
				if (aggregate.GroupingLevel > this.HighestGroupLevel) {
					this.HighestGroupLevel = aggregate.GroupingLevel;
				}
				// Lists are added until index GroupingLevel exists. For example, level 2 with one
				// existing list adds two more.
				while (this.GroupLists.Count <= aggregate.GroupingLevel) {
					this.GroupLists.Add(new TList());
				}
				if (SystemUnit.__n5c13c701d68c16d38d30a747(aggregate.Expression, "") != 0) {
					(this.GroupLists[aggregate.GroupingLevel] as TList).Add(aggregate);
				}
			} else {
				aggregate.InUse = false;
				// The handle is zeroed after it is dropped, so a later call does not drop it a
				// second time.
				if (aggregate.AggHandle != 0) {
					this.DSCursor.DropAggregate(aggregate.AggHandle);
					aggregate.AggHandle = 0;
				}
			}
			// GroupingDepth is raised only when the highest level seen exceeds GroupingLevel; it
			// is never lowered here.
			if (this.HighestGroupLevel > this.GroupingLevel) {
				this.GroupingDepth = this.HighestGroupLevel;
			}
		}

		/// <summary>
		/// Does nothing while the master data set is still loading. Otherwise it clears the child
		/// lists, resets the level counters, builds the aggregates once, and then recomputes InUse
		/// for every aggregate and aggregate field before adding group placeholders and refreshing
		/// values.
		/// </summary>
		internal void RebuildAggregates(bool reactivate) {
			if (this.MasterDataSet == null || ((int)TComponentHelper.get_ComponentState(this.MasterDataSet) & ComponentStateLoading) == 0) {
				this.FreeChildLists();
				if (this.ChangedFields == null) {
					this.ChangedFields = new TBits();
				}
				if ((base.AggFields.Count + this.Aggregates2.Count) != 0) {
					this.GroupingDepth = 0;
					this.HighestGroupLevel = 0;
					if (!this.AggregatesBuilt) {
						// This overload takes the data set and runs only while AggregatesBuilt is
						// false.
						RebuildAggregates(this);
					}
					if (this.DSCursor != null) {
						if (this.AggregatesEnabled) {
							// With reactivate true, each aggregate goes through UpdateAggregate,
							// which can re-register it and raise HighestGroupLevel. With false,
							// each is only marked unused.
							int count = this.Aggregates2.Count - 1;
							int index = 0;
							if (count >= index) {
								count++;
								do {
									TAggregate aggregate = this.Aggregates2.a(index);
									if (reactivate) {
										this.UpdateAggregate(aggregate, false);
									} else {
										aggregate.InUse = false;
									}
									index++;
								} while (index != count);
							}
							int count2 = base.AggFields.Count - 1;
							index = 0;
							if (count2 >= index) {
								count2++;
								do {
									TAggregateField aggregateField = (TAggregateField)(base.AggFields[index]);
									// Fields without a Handle are skipped. Level-0 fields are
									// always in use. Grouped fields depend on the check of their
									// IndexName against ActiveIndexName.
									if (aggregateField.Handle != null) {
										if (aggregateField.GroupingLevel != 0 && SystemUnit.__n5c13c701d68c16d38d30a747(aggregateField.IndexName, this.ActiveIndexName) != 0) {
											(aggregateField.Handle as TAggregate).InUse = false;
										} else {
											(aggregateField.Handle as TAggregate).InUse = true;
										}
									}
									index++;
								} while (index != count2);
							}
							// This runs after the loops above because it reads the
							// HighestGroupLevel that UpdateAggregate left.
							this.CreateGroupAggregates();
							this.UpdateAggregates(false);
						}
					}
				}
			}
		}

		/// <summary>
		/// Ensures that levels 1 through GroupingDepth each have an aggregate. Missing levels get a
		/// new active aggregate bound to the active index. For example, with HighestGroupLevel 1
		/// and MinGroupLevel 3, the depth becomes 3 and levels 1 to 3 are checked. A depth of 0
		/// adds nothing.
		/// </summary>
		internal void CreateGroupAggregates() {
			this.GroupingDepth = this.HighestGroupLevel;
			if (this.MinGroupLevel > this.GroupingDepth) {
				this.GroupingDepth = this.MinGroupLevel;
			}
			int i = this.GroupingDepth;
			int index = 1;
			TAggregate aggregate;
			if (i >= index) {
				i++;
				do {
					if (!HasGroupingLevel(this, index)) {
						aggregate = this.Aggregates2.Add();
						aggregate.GroupingLevel = index;
						aggregate.IndexName = this.ActiveIndexName;
						aggregate.Active = true;
						aggregate.Activate();
					}
					index++;
				} while (index != i);
			}
		}

		/// <summary>
		/// Acts only when the value changes. Enabling on an open data set rebuilds the aggregates
		/// and, if aggregate fields exist, re-reads the cursor position and buffers. Disabling only
		/// stores the flag.
		/// </summary>
		internal void SetGroupingActive(bool value) {
			bool changed = this.AggregatesEnabled != value;
			if (changed) {
				this.AggregatesEnabled = value;
				if (this.AggregatesEnabled) {
					if (this.Active) {
						this.RebuildAggregates(this.AggregatesEnabled);
						if (((TDataSet)this).AggFields.Count > 0) {
							((TDataSet)this).UpdateCursorPos();
							((TDataSet)this).Resync(default(TResyncMode));
						}
					}
				}
			}
		}

		/// <summary>
		/// Unregisters from the previous broker before storing the new one. A new broker registers
		/// this client, is asked for a free notification, and causes RemoteServer to be cleared.
		/// </summary>
		internal void SetConnectionBroker([In] TConnectionBroker value) {
			if (this.ConnectionBroker2 != null) {
				((TCustomRemoteServer)this.ConnectionBroker2).UnRegisterClient(this);
			}
			this.ConnectionBroker2 = value;
			if (value != null) {
				((TCustomRemoteServer)value).RegisterClient(this, (TConnectChangeEvent)null);
				value.FreeNotification(this);
				this.SetRemoteServer(null);
			}
		}

		/// <summary>
		/// Runs only for a top-level data set that has an engine base; nested data sets are
		/// skipped. The stream mode comes from the format table, the old packet buffer is freed,
		/// and Check raises if streaming fails.
		/// </summary>
		internal void FetchDataPacket([DefaultParameterValue(TDataPacketFormat.dfBinary)] TDataPacketFormat format) {
			if (this.DSBase != null) {
				if (this.DataSetField == null) {
					this.DSBase.SetProp(Elrevia.Vcl.DSIntf.DSProp.dspropXML_STREAMMODE, PacketFormatMap.a[(int)format]);
					this.FreePacketBuffer();
					if (this.DataPacket == null) {
						this.DataPacket = new TDataPacketWrapper();
					}
					Check(this.DSBase.StreamDS(out this.DataPacket.DataPacket));
				}
			}
		}

		/// <summary>
		/// Always closes the data set and frees the current packet. A null variant leaves it closed
		/// and empty; any other value is converted into the packet wrapper and opened.
		/// </summary>
		internal void LoadFromVariant([In] [OleVariant] object value) {
			this.CursorOpened = false;
			this.Close();
			this.FreePacketBuffer();
			if (!Variants.Unit.VarIsNull(value)) {
				if (this.DataPacket == null) {
					this.DataPacket = new TDataPacketWrapper();
				}
				this.DataPacket.DataPacket = DSIntf.Unit.VarToDataPacket(value);
				this.Open();
			}
		}

		/// <summary>
		/// A nested data set may not take a master source, and a source that would link back to
		/// this data set is rejected. DatabaseError raises in both cases, before the link changes.
		/// </summary>
		internal void SetMasterSource(TDataSource value) {
			if (value != null) {
				if (this.DataSetField != null) {
					Db.Unit.DatabaseError(SystemUnit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SNoNestedMasterSource"), this);
				}
			}
			if (this.IsLinkedTo(value)) {
				Db.Unit.DatabaseError(SystemUnit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SCircularDataLink"), this);
			}
			this.MasterLink.DataSource = value;
			int state = (int)TComponentHelper.get_ComponentState(this);
			// Only at design time and outside loading, NestedSourceState toggles between -1 and 0
			// as a source is set or removed. Any other value is left alone.
			if ((state & ComponentStateDesigning) != 0 && (state & ComponentStateLoading) == 0) {
				if (value != null) {
					if (this.NestedSourceState == -1) {
						this.NestedSourceState = 0;
					}
				} else {
					if (this.NestedSourceState == 0) {
						this.NestedSourceState = -1;
					}
				}
			}
		}

		/// <summary>
		/// The holder is created lazily. Passing null before a holder exists returns without
		/// allocating; after that, null is stored into the holder.
		/// </summary>
		internal void SetDSBase(Elrevia.Vcl.DSIntf.IDSBase value) {
			if (this.DSBaseHolder == null) {
				if (value == null) {
					return;
				}
				this.DSBaseHolder = new TDSBaseWrapper();
			}
			this.DSBaseHolder.DSBase = value;
		}

		/// <summary>
		/// Same lazy pattern as SetDSBase, applied to the cursor holder.
		/// </summary>
		internal void SetDSCursor(Elrevia.Vcl.DSIntf.IDSCursor value) {
			if (this.CursorHolder == null) {
				if (value == null) {
					return;
				}
				this.CursorHolder = new TCursorWrapper();
			}
			this.CursorHolder.a = value;
		}

		/// <summary>
		/// CheckInactive makes this a closed-state-only setting.
		/// </summary>
		internal void SetPersistOnClose(bool value) {
			this.CheckInactive();
			this.PersistOnClose = value;
		}

		/// <summary>
		/// When the data set is open and the name or the flag differs, it rebuilds the view. With
		/// useFieldNames true, name is a field list sorted through CreateSortedIndex; with false,
		/// it names an existing index. The final assignments also run when the data set is
		/// inactive, so the choice applies on the next open.
		/// </summary>
		internal void SelectIndex([In] string name, bool useFieldNames) {
			uint seqNo = 0;
			if (this.Active) {
				this.CheckBrowseMode();
				this.UpdateCursorPos();
				this.FetchNextPacketIfNeeded();
				if (SystemUnit.__n5c13c701d68c16d38d30a747(this.ActiveIndexName, name) != 0 || this.DescendingOrder != useFieldNames) {
					if (useFieldNames) {
						this.CreateSortedIndex(this.DSCursor, name, false, false);
					} else {
						this.SwitchToIndex(name);
					}
					this.ActiveIndexName = name;
					this.DescendingOrder = useFieldNames;
					if (this.MasterDataSet != null) {
						// The master cursor is moved to BOF and back to its saved sequence number.
						// This keeps its position while it re-reads against the new detail order.
						Elrevia.Vcl.DSIntf.IDSCursor dSCursor = this.MasterDataSet.DSCursor;
						dSCursor.GetSequenceNumber(ref seqNo);
						dSCursor.MoveToBOF();
						dSCursor.MoveToSeqNo(seqNo);
					}
					if (this.AggregatesEnabled) {
						this.AggregatesBuilt = false;
						this.RebuildAggregates(this.AggregatesEnabled);
						// The buffer list is emptied and re-laid out, because rebuilt aggregates
						// can change the record layout. If resizing fails, the data set is marked
						// inactive, its cursor is closed and the exception propagates.
						this.SetBufListSize(0);
						this.InitBufferLayout(true);
						try {
							this.SetBufListSize(base.BufferCount + 1);
						} catch (Exception ex) {
							object e = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
							SystemUnit.__n27183e02080b4dd4d85181a9 = e;
							base.SetState(TDataSetState.dsInactive);
							this.CloseCursor();
							throw;
						}
					}
					this.ResetCursorRange();
					this.RefreshDetailRanges();
					this.Resync(default(TResyncMode));
				}
			}
			this.ActiveIndexName = name;
			this.DescendingOrder = useFieldNames;
		}

		internal void AssignIndexDefs(TIndexDefs value) {
			((TCollection)this.IndexDefs).Assign(value);
		}

		internal void SetProviderFilter([In] string value) {
			this.LoadedFileName = value;
		}

		internal void SelectIndexWithDefault([In] string value) {
			// useFieldNames is the result of the check of value against the empty string.
			this.SelectIndex(value, SystemUnit.__n5c13c701d68c16d38d30a747(value, "") != 0);
		}

		internal void SelectIndexAscending([In] string value) {
			this.SelectIndex(value, false);
		}

		internal void SetLogChanges(bool value) {
			// CheckBrowseMode resolves any pending edit before the engine switches change logging
			// to 1 or 0.
			this.CheckBrowseMode();
			Check(this.DSBase.SetProp(Elrevia.Vcl.DSIntf.DSProp.dspropLOGCHANGES, (uint)(value ? 1 : 0)));
		}

		internal void SetMasterFieldNames([In] string value) {
			this.MasterLink.FieldNames = value;
		}

		internal void RegisterNotifyCallback() {
			// The IsOpen guard registers ResyncCurrentRecord with the cursor only once.
			if (!this.IsOpen) {
				Check(this.DSCursor.SetNotifyCallBack(0u, new Elrevia.Vcl.DSIntf.pfCHANGECallBack(this.ResyncCurrentRecord)));
				this.IsOpen = true;
			}
		}

		internal void AssignParams(TParams value) {
			((TCollection)this.CommandParams).Assign(value);
		}

		internal void SetProviderEndOfFile(bool value) {
			// The flag is mirrored onto the clone's origin, so both report the same provider
			// end-of-file state.
			this.ProviderAtEof = value;
			if (this.CloneOrigin != null) {
				this.CloneOrigin.ProviderEOF = value;
			}
		}

		internal void SetProviderName([In] string value) {
			// Changes are acted on only when the check against LastProviderName returns nonzero.
			// Depending on the second check, the data set must be closed and its packet is freed.
			// The cached AppServerRef is then cleared.
			if (SystemUnit.__n5c13c701d68c16d38d30a747(value, this.LastProviderName) != 0) {
				if (SystemUnit.__n5c13c701d68c16d38d30a747(value, "") != 0) {
					this.CheckInactive();
					this.FreePacketBuffer();
				}
				this.AppServerRef = null;
				this.LastProviderName = value;
			}
		}

		internal void SetRemoteReadOnly(bool value) {
			// IsReadOnly is always stored. The engine property and IsWritable are updated only
			// when an engine base exists.
			this.IsReadOnly = value;
			if (this.DSBase != null) {
				Check(this.DSBase.SetProp(Elrevia.Vcl.DSIntf.DSProp.dspropREADONLY, (uint)(value ? 1 : 0)));
				this.IsWritable = !value;
			}
		}

		internal void RollBackUpdates(int savePoint) {
			// Pending edits are cancelled and the cursor position is synced before rolling back to
			// savePoint. Afterwards the buffers are invalidated and re-read.
			this.Cancel();
			this.CheckBrowseMode();
			this.UpdateCursorPos();
			Check(this.DSBase.RollBack(savePoint));
			base.CursorPosChanged();
			this.Resync(default(TResyncMode));
		}

		/// <summary>
		/// Builds a 32-bit array of field numbers plus descending and case-insensitive flag arrays,
		/// and asks the cursor to sort on them. For example, "Name;City" yields two fields, so an
		/// 8-byte buffer. The field list is created with false, so freeing it leaves the fields
		/// alive. No fields leaves data as IntPtr.Zero and skips the loop.
		/// </summary>
		internal void CreateSortedIndex(Elrevia.Vcl.DSIntf.IDSCursor cursor, [In] string fieldNames, bool caseInsensitive, bool descending) {
			FieldListHolder holder = new FieldListHolder();
			int[] descendingFlags = new int[16];
			int[] caseInsensitiveFlags = new int[16];
			holder.FieldList = new TObjectList(false);
			try {
				this.GetFieldList(holder.FieldList, fieldNames);
				IntPtr pDescending;
				IntPtr pCaseInsensitive;
				IntPtr data = IntPtr.Zero;
				if (holder.FieldList.Count > 0) {
					data = Marshal.AllocHGlobal(holder.FieldList.Count * 4);
				}
				try {
					int count = holder.FieldList.Count - 1;
					int index = 0;
					if (count >= index) {
						count++;
						do {
							// A field with FieldNo 0 or less, such as one the engine does not
							// store, raises instead of being written.
							if ((holder.FieldList[index] as TField).FieldNo > 0) {
								Marshal.WriteInt32(data, index * 4, (holder.FieldList[index] as TField).FieldNo);
							} else {
								Db.Unit.DatabaseError(SystemUnit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SFieldIndexError"), this);
							}
							index++;
						} while (index != count);
					}
					// Each flag buffer is freed in its own finally, in the reverse order of
					// allocation, so a failure part way through releases only what was allocated.
					pDescending = AllocFieldFlags(ref holder, (Elrevia.Delphi.System.LongBool)(-(descending ? 1 : 0)), ref descendingFlags);
					try {
						pCaseInsensitive = AllocFieldFlags(ref holder, (Elrevia.Delphi.System.LongBool)(-(caseInsensitive ? 1 : 0)), ref caseInsensitiveFlags);
						try {
							Check(cursor.SortOnFields((uint)holder.FieldList.Count, data, pDescending, pCaseInsensitive));
						} finally {
							if (pCaseInsensitive != IntPtr.Zero) {
								Marshal.FreeHGlobal(pCaseInsensitive);
							}
						}
					} finally {
						if (pDescending != IntPtr.Zero) {
							Marshal.FreeHGlobal(pDescending);
						}
					}
				} finally {
					if (data != IntPtr.Zero) {
						Marshal.FreeHGlobal(data);
					}
				}
				// Index information is re-read once the sort has taken effect.
				this.GetIndexInfo("");
			} finally {
				holder.FieldList.Free();
			}
		}

		/// <summary>
		/// Loads constraints into the engine through one shared parser. Record-level imported and
		/// custom constraints come first; then, for each field, its default expression and its
		/// imported and custom constraints. Any failure is re-raised as EDSWriter, whose text names
		/// the data set or field.
		/// </summary>
		internal void ValidateConstraints() {
			TExprParser parser = new TExprParser(this, "", default(TFilterOptions), default(TParserOptions), "", null, DSIntf.Unit.FieldTypeMap);
			try {
				int i;
				TCheckConstraint constraint;
				TField field;
				int j;
				if (this.Constraints.Count > 0) {
					try {
						j = this.Constraints.Count - 1;
						i = 0;
						if (j >= i) {
							j++;
							do {
								constraint = this.Constraints[i];
								this.AddExpressionConstraint(this, parser, constraint.ImportedConstraint, constraint.ErrorMessage, "", 0, TConstraintType.ctRecord, false);
								this.AddExpressionConstraint(this, parser, constraint.CustomConstraint, constraint.ErrorMessage, "", 0, TConstraintType.ctRecord, false);
								i++;
							} while (i != j);
						}
					} catch (Exception ex) {
						object e = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
						SystemUnit.__n27183e02080b4dd4d85181a9 = e;
						string s;
						// The prefix is the data set Name when the check passes; otherwise the
						// bare failure text is used.
						if (SystemUnit.__n5c13c701d68c16d38d30a747(base.Name, "") != 0) {
							s = SysUtils.Unit.Format("%s: %s", new object[]
							{
								base.Name,
								SystemUnit.__n1ed976cf218efd4876055e6d(typeof(MidConst.Unit), "Elrevia.Vcl.MidConst:SRecConstFail")
							});
						} else {
							s = SystemUnit.__n1ed976cf218efd4876055e6d(typeof(MidConst.Unit), "Elrevia.Vcl.MidConst:SRecConstFail");
						}
						// The composed text s serves as the format, and the original exception's
						// message, or an empty string, fills it.
						if (SystemUnit.ExceptObject() is Exception) {
							throw EDSWriter.CreateFmt(EDSWriter.EDSWriterFactory.Instance, s, new object[]
							{
								(SystemUnit.ExceptObject() as Exception).Message
							});
						}
						throw EDSWriter.CreateFmt(EDSWriter.EDSWriterFactory.Instance, s, new object[]
							{
								""
							});
					}
				}
				j = base.FieldList.Count - 1;
				i = 0;
				if (j >= i) {
					j++;
					do {
						field = base.FieldList[i];
						try {
							this.AddExpressionConstraint(this, parser, field.DefaultExpression, "", field.FullName, field.FieldNo, TConstraintType.ctDefault, false);
						} catch (Exception ex) {
							object e = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
							SystemUnit.__n27183e02080b4dd4d85181a9 = e;
							string s;
							// The field label prefers the field's Name, then DataSet.Name with
							// FullName, and finally FullName alone.
							if (SystemUnit.__n5c13c701d68c16d38d30a747(field.get_Name(), "") != 0) {
								s = SysUtils.Unit.Format("%s: %s", new object[]
								{
									field.get_Name(),
									SystemUnit.__n1ed976cf218efd4876055e6d(typeof(MidConst.Unit), "Elrevia.Vcl.MidConst:SDefExprFail")
								});
							} else {
								if (SystemUnit.__n5c13c701d68c16d38d30a747(field.DataSet.Name, "") != 0) {
									s = SysUtils.Unit.Format("%s.%s: %s", new object[]
									{
										field.DataSet.Name,
										field.FullName,
										SystemUnit.__n1ed976cf218efd4876055e6d(typeof(MidConst.Unit), "Elrevia.Vcl.MidConst:SDefExprFail")
									});
								} else {
									s = SysUtils.Unit.Format("%s: %s", new object[]
									{
										field.FullName,
										SystemUnit.__n1ed976cf218efd4876055e6d(typeof(MidConst.Unit), "Elrevia.Vcl.MidConst:SDefExprFail")
									});
								}
							}
							if (SystemUnit.ExceptObject() is Exception) {
								throw EDSWriter.CreateFmt(EDSWriter.EDSWriterFactory.Instance, s, new object[]
								{
									(SystemUnit.ExceptObject() as Exception).Message
								});
							}
							throw EDSWriter.CreateFmt(EDSWriter.EDSWriterFactory.Instance, s, new object[]
							{
								""
							});
						}
						try {
							this.AddExpressionConstraint(this, parser, field.ImportedConstraint, field.ConstraintErrorMessage, field.FullName, field.FieldNo, TConstraintType.ctField, false);
							this.AddExpressionConstraint(this, parser, field.CustomConstraint, field.ConstraintErrorMessage, field.FullName, field.FieldNo, TConstraintType.ctField, false);
						} catch (Exception ex) {
							object e = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
							SystemUnit.__n27183e02080b4dd4d85181a9 = e;
							string s;
							if (SystemUnit.__n5c13c701d68c16d38d30a747(field.get_Name(), "") != 0) {
								s = SysUtils.Unit.Format("%s: %s", new object[]
								{
									field.get_Name(),
									SystemUnit.__n1ed976cf218efd4876055e6d(typeof(MidConst.Unit), "Elrevia.Vcl.MidConst:SFieldConstFail")
								});
							} else {
								if (SystemUnit.__n5c13c701d68c16d38d30a747(field.DataSet.Name, "") != 0) {
									s = SysUtils.Unit.Format("%s.%s: %s", new object[]
									{
										field.DataSet.Name,
										field.FullName,
										SystemUnit.__n1ed976cf218efd4876055e6d(typeof(MidConst.Unit), "Elrevia.Vcl.MidConst:SFieldConstFail")
									});
								} else {
									s = SysUtils.Unit.Format("%s: %s", new object[]
									{
										field.FullName,
										SystemUnit.__n1ed976cf218efd4876055e6d(typeof(MidConst.Unit), "Elrevia.Vcl.MidConst:SFieldConstFail")
									});
								}
							}
							if (SystemUnit.ExceptObject() is Exception) {
								throw EDSWriter.CreateFmt(EDSWriter.EDSWriterFactory.Instance, s, new object[]
								{
									(SystemUnit.ExceptObject() as Exception).Message
								});
							}
							throw EDSWriter.CreateFmt(EDSWriter.EDSWriterFactory.Instance, s, new object[]
							{
								""
							});
						}
						i++;
					} while (i != j);
				}
			} finally {
				parser.Free();
			}
		}

		/// <summary>
		/// With register true and persistent fields, each internal calc field is described
		/// (precision for BCD and FMTBcd, otherwise 0), marshalled to unmanaged memory and added to
		/// the engine. Otherwise, if internal calc fields exist, the calculation callback is
		/// cleared and AddField is called with a zero pointer.
		/// </summary>
		internal void RegisterFieldsWithProvider(bool register) {
			Elrevia.Vcl.DSIntf.DSFLDDesc d = default(Elrevia.Vcl.DSIntf.DSFLDDesc);
			if (register && !this.DefaultFields) {
				int count = base.FieldCount - 1;
				int index = 0;
				if (count >= index) {
					count++;
					do {
						if (base.Fields[index].FieldKind == TFieldKind.fkInternalCalc) {
							TField field = base.Fields[index];
							TFieldType dataType = field.DataType;
							int v;
							if (dataType == TFieldType.ftBCD || dataType == TFieldType.ftFMTBcd) {
								v = (base.Fields[index] as TBCDField).Precision;
							} else {
								v = 0;
							}
							this.FillFieldDesc(ref d, field.FieldName, field.DataType, field.Size, v, true, default(TFieldAttributes));
							IntPtr descBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Elrevia.Vcl.DSIntf.DSFLDDesc)));
							try {
								Marshal.StructureToPtr(d, descBuffer, false);
								Check(this.DSBase.AddField(descBuffer));
							} finally {
								// DestroyStructure releases what StructureToPtr wrote, even when
								// AddField fails.
								Marshal.DestroyStructure(descBuffer, typeof(Elrevia.Vcl.DSIntf.DSFLDDesc));
							}
						}
						index++;
					} while (index != count);
				}
			} else {
				if (base.InternalCalcFields) {
					Check(this.DSBase.SetFieldCalculation(0u, null));
					this.DSBaseHolder.fn = false;
					IntPtr value = IntPtr.Zero;
					Check(this.DSBase.AddField(value));
				}
			}
		}

		internal void SaveDataPacket(TStream stream) {
			// Always writes the binary format, passing true as the second argument.
			this.WriteDataPacket(stream, true, TDataPacketFormat.dfBinary);
		}

		internal void SetUpdateStatus([In] TUpdateStatusSet value) {
			this.CheckBrowseMode();
			// Each status adds its record attribute to the change-index view mask: usModified
			// dsRecModified, usInserted dsRecNew, usDeleted dsRecDeleted. Switching the index to
			// CHANGEINDEX shows only matching records.
			if (value != (TUpdateStatusSet)0) {
				// For example, usModified plus usInserted sums to dsRecModified + dsRecNew, so the
				// change index shows only modified and new records.
				int viewMask = 0;
				if ((value & TUpdateStatusSet.usModified) != 0) {
					viewMask = DSIntf.Unit.dsRecModified;
				}
				if ((value & TUpdateStatusSet.usInserted) != 0) {
					viewMask += DSIntf.Unit.dsRecNew;
				}
				if ((value & TUpdateStatusSet.usDeleted) != 0) {
					viewMask += DSIntf.Unit.dsRecDeleted;
				}
				this.IndexName = "CHANGEINDEX";
				Check(this.DSBase.SetProp(Elrevia.Vcl.DSIntf.DSProp.dspropCHANGEINDEX_VIEW, (uint)viewMask));
			} else {
				// An empty set returns to DEFAULT_ORDER only when CHANGEINDEX is current. A
				// user-chosen index is kept, and the view mask is cleared either way.
				if (SystemUnit.__n5c13c701d68c16d38d30a747(this.IndexName, "CHANGEINDEX") == 0) {
					this.IndexName = "DEFAULT_ORDER";
				}
				Check(this.DSBase.SetProp(Elrevia.Vcl.DSIntf.DSProp.dspropCHANGEINDEX_VIEW, 0u));
			}
			this.UpdateStatusFlags = value;
			this.Resync(default(TResyncMode));
		}

		/// <summary>
		/// Returns null when inactive. Otherwise it streams the data set with stream mode 5,
		/// converts the packet to a variant, frees the engine packet and converts the variant array
		/// to a string.
		/// </summary>
		internal string GetDataPacketString() {
			string result;
			if (!this.Active) {
				result = null;
			} else {
				this.CheckBrowseMode();
				this.DSBase.SetProp(Elrevia.Vcl.DSIntf.DSProp.dspropXML_STREAMMODE, 5u);
				IntPtr data;
				Check(this.DSBase.StreamDS(out data));
				object pOleVariant = null;
				DSIntf.Unit.DataPacketToVariant(data, ref pOleVariant);
				DSIntf.Unit.FreeDataPacket(ref data);
				result = DSIntf.Unit.VariantArrayToString(pOleVariant);
			}
			return result;
		}

		internal void LoadFromString([In] string value) {
			// Goes through LoadFromVariant, so the data set is closed and reopened.
			this.LoadFromVariant(DSIntf.Unit.StringToVariantArray(value));
		}

		/// <summary>
		/// Copies the header fields, then KeyFieldCount2 bytes of key data one byte at a time. A
		/// count of 0 or less copies no data.
		/// </summary>
		internal void CopyKeyBuffer(TKeyBuffer source, ref TKeyBuffer dest) {
			dest.Modified = source.Modified;
			dest.Exclusive = source.Exclusive;
			dest.FieldCount = source.FieldCount;
			int index;
			int limit = this.KeyFieldCount2 - 1;
			index = 0;
			if (limit >= index) {
				limit++;
				do {
					Marshal.WriteByte(dest.Data, index, Marshal.ReadByte(source.Data, index));
					index++;
				} while (index != limit);
			}
		}

		protected internal override TIndexDefs PSGetIndexDefs(TIndexOptions IndexTypes) {
			return base.GetIndexDefs(this.IndexDefs, IndexTypes);
		}

		protected internal virtual void DoAfterApplyUpdates([OleVariant] ref object OwnerData) {
			if (this.AfterApplyUpdatesHandler != null) {
				this.AfterApplyUpdatesHandler(this, ref OwnerData);
			}
		}

		protected internal virtual void DoBeforeApplyUpdates([OleVariant] ref object OwnerData) {
			if (this.BeforeApplyUpdatesHandler != null) {
				this.BeforeApplyUpdatesHandler(this, ref OwnerData);
			}
		}

		[return: OleVariant]
		protected internal virtual object DoApplyUpdates([OleVariant] object Delta, int MaxErrors, out int ErrorCount) {
			// OwnerData starts as null and passes through the before hook, the server call and the
			// after hook in that order. If the server call throws, the after hook is not run.
			object OwnerData = null;
			this.DoBeforeApplyUpdates(ref OwnerData);
			object result = this.AppServer.AS_ApplyUpdates(this.ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
			this.DoAfterApplyUpdates(ref OwnerData);
			return result;
		}

		protected internal virtual void DoAfterGetParams([OleVariant] ref object OwnerData) {
			// Each Do hook invokes its handler only when one is assigned and passes OwnerData by
			// ref, so changes reach the next stage.
			if (this.AfterGetParamsHandler != null) {
				this.AfterGetParamsHandler(this, ref OwnerData);
			}
		}

		protected internal virtual void DoBeforeGetParams([OleVariant] ref object OwnerData) {
			if (this.BeforeGetParamsHandler != null) {
				this.BeforeGetParamsHandler(this, ref OwnerData);
			}
		}

		protected internal virtual void DoAfterGetRecords([OleVariant] ref object OwnerData) {
			if (this.AfterGetRecordsHandler != null) {
				this.AfterGetRecordsHandler(this, ref OwnerData);
			}
		}

		protected internal virtual void DoBeforeGetRecords([OleVariant] ref object OwnerData) {
			if (this.BeforeGetRecordsHandler != null) {
				this.BeforeGetRecordsHandler(this, ref OwnerData);
			}
		}
	}
}
