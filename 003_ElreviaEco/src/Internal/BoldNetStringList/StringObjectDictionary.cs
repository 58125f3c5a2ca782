/*
 * Keeps names and values in two parallel lists that share indices, so the value at position i
 * belongs to the name at position i. Add, Delete, Clear and Move each change both lists at the
 * same positions to keep them aligned. Lookups go by position, or by name through IndexOfName,
 * which then gives a position for ValueAt. The Names indexer setter renames an entry and leaves
 * its value in place.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Elrevia.Eco.Internal.BoldNetStringList
{
	public class StringObjectDictionary
	{
		/// <summary>
		/// Stays the same length as ValueList, because every method that adds or removes entries
		/// touches both lists.
		/// </summary>
		internal StringCollection NameList;
		internal ArrayList ValueList;

		public StringObjectDictionary()
		{
			this.NameList = new StringCollection();
			this.ValueList = new ArrayList();
		}

		public Object ValueAt(int index)
		{
			return this.ValueList[(int)(index)];
		}

		/// <summary>
		/// Swaps the two entries rather than shifting the ones in between: Move(0, 2) on names a,
		/// b, c gives c, b, a, and the values follow their names.
		/// </summary>
		public void Move(int FromIx, int ToIx)
		{
			string name;
			Object value;

			name = this[(int)(FromIx)];
			value = this.ValueList[FromIx];
			this.NameList[(int)(FromIx)] = this[ToIx];
			this.ValueList[FromIx] = this.ValueList[(int)(ToIx)];
			this.NameList[(int)(ToIx)] = name;
			this.ValueList[ToIx] = value;
		}

		/// <summary>
		/// Duplicate names are not checked, so the same name can appear more than once.
		/// </summary>
		public void Add([System.Runtime.InteropServices.InAttribute()] string Name, 
						Object Value)
		{
			this.NameList.Add(Name);
			this.ValueList.Add(Value);
		}

		/// <summary>
		/// Returns -1 when no entry has the name; when names repeat, returns the lowest index.
		/// </summary>
		public int IndexOfName([System.Runtime.InteropServices.InAttribute()] string Name)
		{
			return this.NameList.IndexOf(Name);
		}

		public void Clear()
		{
			this.NameList.Clear();
			this.ValueList.Clear();
		}

		public void Delete(int Index)
		{
			this.NameList.RemoveAt(Index);
			this.ValueList.RemoveAt(Index);
		}

		/// <summary>
		/// Reads only NameList, which is enough because the two lists always have equal length.
		/// </summary>
		[Browsable(false)]
		public int Count
		{
			get
			{
				return this.NameList.Count;
			}
		}

		[System.Runtime.CompilerServices.IndexerName("Names")]
		[Browsable(false)]
		public string this[int index]
		{
			get
			{
				return this.NameList[(int)(index)];
			}
			[param: System.Runtime.InteropServices.InAttribute()]
			set
			{
				// Only the name changes; the value stored at this index stays.
				this.NameList[index] = value;
			}
		}

		public void Free()
		{
			Elrevia.Delphi.System.TObjectHelper.Free(this);
		}

		public Object FieldAddress([System.Runtime.InteropServices.InAttribute()] string AName)
		{
			return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref Object Message)
		{
			Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
		}

		/// <summary>
		/// Forces the static initialization of Unit before any member of this class is used.
		/// </summary>
		static StringObjectDictionary()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
