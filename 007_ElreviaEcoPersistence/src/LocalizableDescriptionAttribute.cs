/*
 * A Description attribute whose constructor argument is a resource key; the first read of
 * Description swaps it for the looked-up text.
 */
using System;
using System.Resources;
using System.Diagnostics;
using System.ComponentModel;

namespace Elrevia.Eco.Persistence
{
	[AttributeUsageAttribute(AttributeTargets.All)]
	internal class LocalizableDescriptionAttribute : DescriptionAttribute
	{
		#region Class Constructor
		public LocalizableDescriptionAttribute(String description) : base(description)
		{
		}
		#endregion

		#region Class Properties

		public override String Description 
		{
			[DebuggerStepThrough()]
			get
			{
				// lookedUp stops the already translated text from being looked up again as if it
				// were a key.
				if (!lookedUp)
				{
					base.DescriptionValue = PersistenceResources.GetString(base.DescriptionValue);
					lookedUp = true;
				}
				return base.DescriptionValue;
			}
		}
		#endregion

		#region Variables
		private Boolean lookedUp = false;
		#endregion
	}
}
