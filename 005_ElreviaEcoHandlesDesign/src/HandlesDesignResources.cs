/*
 * Returns localized design-time strings by key from one resource manager built in the static
 * constructor.
 */
using Elrevia.Globalization;

namespace Elrevia.Eco.Handles.Design
{
	/// <exclude/>
	public class HandlesDesignResources
	{
		private static ResourceStringManager _resMgr;
		static HandlesDesignResources()
		{
			_resMgr = null;
			_resMgr = new ResourceStringManager("HandlesDesignResources", typeof(HandlesDesignResources).Assembly);
		}
		public static string GetString(string Key)
		{
			try
			{
				return _resMgr.GetString(Key);
			}
			catch
			{
				// Any exception from the lookup is swallowed and replaced by this marker text
				// containing the key.
				return "ResMgr Error: " + Key;
			}
		}
	}
}
