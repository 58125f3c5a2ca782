/*
 * Hands out stable string IDs of the form prefix.count and remembers each one in the hashtable
 * that this class extends, so a repeated key gets the same ID back.
 */
using System;
namespace Elrevia.Together.XMIExchange.util
{
	using System.Collections;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	
	public class IDManager : java.util.Hashtable
	{
		private int count;
		private System.String str;
		
		public IDManager(System.String str) : base()
		{
			this.str = str;
			count = 0;
		}
		
		public virtual System.String getID(System.Object element)
		{
			if (element == null)
			{
				return "";
			}
			System.Object key = element;
			
			// Model elements are keyed by their unique name, so two different objects with equal
			// unique names share one ID.
			if (element is Elrevia.Together.OpenAPI3.Model.Elements.Element)
			{
				key = ((Elrevia.Together.OpenAPI3.Model.Elements.Element) element).getUniqueName();
			}
			if (containsKey(key))
			{
				return (System.String) this.get(key);
			}
			else
			{
				// With the prefix "S", the first new key gets "S.0" and the next gets "S.1". A
				// null element returns "" and uses up no number.
				System.String id = str + '.' + count;
				//保证id不重复
				this.put(key, id);
				count++;
				return id;
			}
		}
	}
}
