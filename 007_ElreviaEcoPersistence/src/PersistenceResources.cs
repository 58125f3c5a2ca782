/*
 * Looks up localized strings in the executing assembly's PersistenceResources resources, returning
 * a missing key as the key in brackets.
 */
using System;
using System.Diagnostics;
using System.Resources;

namespace Elrevia.Eco.Persistence
{
	public class PersistenceResources
	{
		#region Class Constructor
		[DebuggerNonUserCode()]
		static PersistenceResources()
		{
			resources = new System.Resources.ResourceManager("PersistenceResources", System.Reflection.Assembly.GetExecutingAssembly());
		}
		#endregion

		#region Global Static Methods
		public static String GetString(String key)
		{
			String str = resources.GetString(key);
			if (str == null)
			{
				// For example, a missing sPropertyFileName returns "[sPropertyFileName]" rather
				// than null.
				str = "[" + key + "]";
			}
			return str;
		}
		#endregion

		#region Variables
		private static ResourceManager resources = null;
		#endregion
	}
}
