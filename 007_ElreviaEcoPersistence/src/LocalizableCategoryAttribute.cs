/*
 * A Category attribute whose text is a resource key, resolved through PersistenceResources on
 * first use and cached for later reads.
 */
using System;
using System.Resources;
using System.Diagnostics;
using System.ComponentModel;

namespace Elrevia.Eco.Persistence
{
	[AttributeUsageAttribute(AttributeTargets.All)]
	internal class LocalizableCategoryAttribute : CategoryAttribute
	{
		#region Class Constructor
		public LocalizableCategoryAttribute(String key): base()
		{
			resourceKey = key;
		}
		#endregion
		
		#region Class Methods
		[DebuggerStepThrough()]
		protected override String GetLocalizedString(String value)
		{
			// The value argument is ignored; since GetString never returns null, the lookup runs
			// only once.
			if (localizedString == null)
			{
				localizedString = PersistenceResources.GetString(resourceKey);
			}
			return localizedString;
		}
		#endregion

		#region Variables
		private String resourceKey;
		private String localizedString = null;
		#endregion
	}
}
