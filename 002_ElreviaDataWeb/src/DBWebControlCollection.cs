using System;
using System.Collections;
using System.Web.UI.WebControls;

namespace Elrevia.Data.Web
{
	/// <summary>
	/// A list of web controls.
	/// </summary>
	public class DBWebControlCollection : ArrayList
	{
		public DBWebControlCollection() : base ()
		{}
	
		// these are made HIDDEN because the method arguments are less specific
		// the method arguments are now of type Object, but this will do type checking
		public int Add(WebControl o)
		{
			return base.Add(o);
		}

		public new WebControl this[int index]
		{
			get
			{
				// Items that are not WebControls come back as null, not as an exception.
				return base[index] as WebControl;
			}

			set
			{
				base[index] = value;
			}
		}
	}
}
