/*
 * Applies a provider's pending changes directly to its source dataset by locating, editing,
 * appending or deleting records. The base resolver drives the sequence: BeginUpdate prepares the
 * dataset, the DoUpdate, DoInsert and DoDelete hooks run per change, and EndUpdate restores it.
 * The opened and bookmark fields carry state from BeginUpdate to EndUpdate, so the two must be
 * paired. Field values reach the source through CopyDeltaToSource, which recurses into object
 * fields through AssignField and AssignObjectField.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Db;
namespace Elrevia.Vcl.Provider {
public class TDataSetResolver : TCustomResolver
{
	[CLSCompliant(false), ComVisible(false)]
	public class ResolverFactory : TCustomResolver.ResolverMetaClass {
		public ResolverFactory() {
			FInstanceTypeHandle = typeof(TDataSetResolver).TypeHandle;
			FClassParent = TCustomResolver.ResolverMetaClass.ik;
		}
		static ResolverFactory(){
			ir = new TDataSetResolver.ResolverFactory();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDataSetResolver).TypeHandle);
		}
		/// <summary>
		/// Gives each created resolver the provider passed in, so one factory can serve many
		/// providers.
		/// </summary>
		public override Object CreateResolver(TDataSetProvider AProvider)
		{
			return new TDataSetResolver(AProvider);
		}
	}
	private bool opened;
	private string bookmark;
	static TDataSetResolver(){
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
	}
	/// <summary>
	/// Uses an as-cast, so this yields null when the base provider is not a TDataSetProvider.
	/// </summary>
	internal TDataSetProvider AsProvider()
	{
		return base.Provider as TDataSetProvider;
	}
	/// <summary>
	/// Expects the source to already be in Edit or Append state; it copies matching fields, then
	/// posts the record.
	/// </summary>
	internal void CopyDeltaToSource(TUpdateTree tree)
	{
		try { 
			int first = 0;
			int index;
			TField sourceField;
			int limit = tree.Delta.FieldCount - 1;
			index = first;
			// The limit is raised by one so the loop visits 0 to FieldCount-1. For example, with 3
			// fields the limit goes from 2 to 3, giving indices 0, 1 and 2. With no fields the
			// limit is -1 and the loop is skipped.
			if (limit >= index){
				limit++;
				do { 
					sourceField = tree.Source.FindField(tree.Delta.Fields.get_Fields(index).FieldName);
					// Delta fields with no same-named source field are ignored, and nested dataset
					// fields are never copied.
					if (((Object) sourceField != null) && (tree.Delta.Fields.get_Fields(index).DataType != TFieldType.ftDataSet))
						AssignField(tree.Delta.Fields.get_Fields(index), sourceField);
					index++;
				} while(!(index == limit));
			}
			tree.Source.Post();
		}
		catch(Exception caught){
			// Unwraps non-Exception throwables before storing the object, then cancels the pending
			// edit or insert and rethrows the original.
			Object wrapped = caught is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) caught).WrappedException : caught;
			Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = wrapped;
			tree.Source.Cancel();
			throw;
		}
	}
	protected internal TDataSetProvider Provider
	{
		get
		{
			return this.AsProvider();
		}
	}
	protected internal override void BeginUpdate()
	{
		// Remembers whether this resolver opened the dataset, so EndUpdate closes it only in that
		// case; otherwise the cursor position is saved for restoring.
		opened = !Provider.DataSet.Active;
		if (opened) { 
			Provider.DataSet.Open();
			bookmark = null;
		}
		else { 
			bookmark = Provider.DataSet.Bookmark;
		}
	}
	protected internal override void DoUpdate(TUpdateTree Tree)
	{
		// If the record can't be matched under the provider's update mode, an SRecordChanged
		// database error is raised before any edit begins.
		if (!Provider.LocateMatchingRecord(Tree.Source, (TDataSet) Tree.Delta, Provider.UpdateMode))
			Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SRecordChanged"), (System.ComponentModel.Component) null);
		Tree.Source.Edit();
		CopyDeltaToSource(Tree);
	}
	protected internal override void DoDelete(TUpdateTree Tree)
	{
		if (Provider.LocateMatchingRecord(Tree.Source, (TDataSet) Tree.Delta, Provider.UpdateMode))
			Tree.Source.Delete();
		else { 
			Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SRecordChanged"), (System.ComponentModel.Component) null);
		}
	}
	protected internal override void DoInsert(TUpdateTree Tree)
	{
		// The appended record is posted inside CopyDeltaToSource, or cancelled there if copying
		// fails.
		Tree.Source.Append();
		CopyDeltaToSource(Tree);
	}
	protected internal override void EndUpdate()
	{
		IntPtr buffer = IntPtr.Zero;
		if (opened) { 
			Provider.DataSet.Close();
			opened = false;
		}
		else { 
			String saved = bookmark;
			// Restores position only for a non-empty bookmark that the dataset still accepts. The
			// native buffer from StrToBookmark is released in finally even when the check throws.
			if ((saved == null ? 0 : saved.Length) > 0) { 
				try { 
					buffer = TDataSet.StrToBookmark(bookmark);
					if (Provider.DataSet.BookmarkValid(buffer))
						Provider.DataSet.Bookmark = bookmark;
				}
				finally { 
					Marshal.FreeHGlobal(buffer);
				}
			}	
		}
	}
	protected internal override void InternalBeforeResolve(TUpdateTree Tree)
	{
		// Only positions the source cursor; a failed match is not reported here.
		Provider.LocateMatchingRecord(Tree.Source, (TDataSet) Tree.Delta, Provider.UpdateMode);
	}
	protected internal override void InitializeConflictBuffer(TUpdateTree Tree)
	{
		// Matches on key fields alone, so current values can be loaded even when other columns
		// differ.
		if (Provider.LocateMatchingRecord(Tree.Source, (TDataSet) Tree.Delta, TUpdateMode.upWhereKeyOnly))
			Tree.Delta.AssignCurValues(Tree.Source);
	}
	static void AssignObjectField(TObjectField source, TObjectField target)
	{
		// A null or empty-array value clears the whole target object field instead of copying
		// subfields.
		if (Variants.Unit.VarIsNull(((TField) source).NewValue) || (Variants.Unit.VarIsArray(((TField) source).NewValue) && ((((TField) source).NewValue as Array).Length == 0)))
			((TField) target).Clear();
		else { 
			int index;
			int limit = source.FieldCount - 1;
			index = 0;
			if (limit >= index){
				limit++;
				do {
					// Copies a subfield only when its new value is set and it is flagged
					// pfInUpdate.
					if ((!(Variants.Unit.VarIsClear(source.Fields.get_Fields(index).NewValue))) && ((source.Fields.get_Fields(index).ProviderFlags & TProviderFlags.pfInUpdate) != 0))
						AssignField(source.Fields.get_Fields(index), target.Fields.get_Fields(index));
					index++;
				} while(!(index == limit));
			}
		}
	}

	static void AssignField(TField source, TField target)
	{
		TFieldType sourceType = source.DataType;
		// The enum is compared by its byte order. Types from ftADT up to, but not including,
		// ftReference are handled as object fields. Types from ftReference through ftDataSet raise
		// SNoDataSets.
		if ((((byte) sourceType >= (byte) TFieldType.ftADT)) && (((byte) sourceType < (byte) TFieldType.ftReference)))
			AssignObjectField(source as TObjectField, target as TObjectField);
		else { 
			TFieldType referenceType = source.DataType;
			if ((((byte) referenceType >= (byte) TFieldType.ftReference)) && (((byte) referenceType <= (byte) TFieldType.ftDataSet)))
				throw new Exception(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(MidConst.Unit), "Elrevia.Vcl.MidConst:SNoDataSets"));
			// Scalar fields follow the same rule: copy only when a new value is set and pfInUpdate
			// is present.
			if ((!(Variants.Unit.VarIsClear(source.NewValue))) && ((source.ProviderFlags & TProviderFlags.pfInUpdate) != 0))
				target.Assign((MarshalByRefObject) source);
		}
	}

	public TDataSetResolver(TDataSetProvider AProvider) : base(AProvider)
	{
		opened = false;
	}
}
}
