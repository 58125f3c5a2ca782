/*
 * Describes one named, typed option and its value within one level. A null own value means the
 * option inherits: reading Value goes to the same-named option of the parent level, and that can
 * repeat up the chain until a level holds a value or the root is reached. SetValue writes only
 * when the option's Level is at least the owning level's depth, and then sends a change
 * notification. The typed ValueAs accessors cast the resolved value and fall back to a fixed
 * result when the cast fails. Clone copies the metadata into another level without the value.
 */
using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.Core.UI.PropertySheet;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Notify;

namespace Elrevia.Together.Config
{
	class ConfigOption : IConfigOption
	{
		private string _strName;
		private string _strCategory;
		private string _strSubCategory;
		private string _strSubCategoryNotTranslated;
		private string _strDisplayName;
		private Type _type;
		private string _strDescription;
		private bool _bIsReadOnly;
		private bool _bIsBrowsable;
		private object _objDefaultValue;
		
		/// <summary>
		/// value of option (can be null)
		/// </summary>
		private object _objValue = null;

		/// <summary>
		/// level to change the value of this config option
		/// </summary>
		private int _nLevel;

		/// <summary>
		/// level which is the owner of this config option
		/// </summary>
		private ConfigLevel _objOwnLevel;

		public ConfigOption(string sName, Type type, ConfigLevel objOwnLevel)
		{
			_strName = sName;
			_type = type;
			_objOwnLevel = objOwnLevel;

			_strDisplayName = _strName;
			_bIsReadOnly = false;
			_bIsBrowsable = true;
			_objDefaultValue = null;

			_objValue = null;
			// Level 0 lets SetValue succeed only on the default level: on a project level (depth
			// 1) the check 0 >= 1 fails and the call does nothing.
			_nLevel = 0;
		}

		#region IConfigOption Members

		public string Name
		{
			get
			{
				return _strName;
			}
		}

		public string Category
		{
			get
			{
				return _strCategory;
			}
			set
			{
				_strCategory = value;
			}
		}

		public string SubCategory
		{
			get
			{
				return _strSubCategory;
			}
			set
			{
				_strSubCategory = value;
			}
		}

		public string SubCategoryNotTranslated
		{
			get
			{
				return _strSubCategoryNotTranslated;
			}
			set
			{
				_strSubCategoryNotTranslated = value;
			}
		}

		public string DisplayName
		{
			get
			{
				return _strDisplayName;
			}
			set
			{
				_strDisplayName = value;
			}
		}

		public Type Type
		{
			get
			{
				return _type;
			}
		}

		public string Description
		{
			get
			{
				return _strDescription;
			}
			set
			{
				_strDescription = value;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return _bIsReadOnly;
			}
			set
			{
				_bIsReadOnly = value;
			}
		}

		public bool IsBrowsable
		{
			get
			{
				return _bIsBrowsable;
			}
			set
			{
				_bIsBrowsable = value;
			}
		}

		public object DefaultValue
		{
			get
			{
				return _objDefaultValue;
			}
			set
			{
				_objDefaultValue = value;
			}
		}

		/// <summary>
		/// Sets the option value.
		/// </summary>
		/// <param name="objNewValue">The new value.</param>
		public void SetValue(object objNewValue)
		{
			// Null is ignored, so SetValue cannot turn an own value back into an inherited one.
			// Example: an option with Level 1 can be set on the default (0) and project (1)
			// levels, but on a diagram level (2) 1 >= 2 is false and nothing changes.
			if (null != objNewValue)
			{
				if (_nLevel >= _objOwnLevel.Level)
				{
					// The value is stored before the notification, so listeners that read Value
					// see the new value.
					this.Value = objNewValue;
                    NotifyConfigurationChanged();
				}
			}
		}

		public object Value
		{
			get
			{
				// With no own value, the same-named option of the parent level is asked, and it
				// may in turn ask its own parent.
				if (null == _objValue)
				{
					if (null != _objOwnLevel.ParentLevel)
					{
						return _objOwnLevel.ParentLevel.getOption(Name).Value;
					}
				}

				return _objValue;
			}
			set
			{
				// Null assignments are dropped, so once a value has been set it stays non-null.
				if (null != value)
				{
					_objValue = value;
				}
			}
		}

		/// <summary>
		/// Unboxing cast: null, or a boxed value of another type such as a long, throws, and the
		/// result is 0.
		/// </summary>
		public int ValueAsInteger
		{
			get
			{
				int nValue = 0;
				try
				{
					nValue = (int)this.Value;
				}
				catch(Exception)
				{
				}
				return nValue;
			}
		}

		/// <summary>
		/// Null is returned when no value resolves or the value is not a string.
		/// </summary>
		public string ValueAsString
		{
			get
			{
				string strValue = null;
				try
				{
					strValue = (string)this.Value;
				}
				catch(Exception)
				{
				}
				return strValue;
			}
		}

		/// <summary>
		/// Returns false when the value is null or not a boxed bool.
		/// </summary>
		public bool ValueAsBoolean
		{
			get
			{
				bool bValue = false;
				try
				{
					bValue = (bool)this.Value;
				}
				catch(Exception)
				{
				}
				return bValue;
			}
		}

		/// <summary>
		/// Only a boxed float casts; a boxed double or int yields 0.
		/// </summary>
		public float ValueAsFloat
		{
			get
			{
				float fValue = 0;
				try
				{
					fValue = (float)this.Value;
				}
				catch(Exception)
				{
				}
				return fValue;
			}
		}

		/// <summary>
		/// Returns Color.Empty when the value is unset or not a Color.
		/// </summary>
		public Color ValueAsColor
		{
			get
			{
				Color objValue = Color.Empty;
				try
				{
					objValue = (Color)this.Value;
				}
				catch(Exception)
				{
				}
				return objValue;
			}
		}

		/// <summary>
		/// Returns null when the value is unset or not a Font.
		/// </summary>
		public Font ValueAsFont
		{
			get
			{
				Font objValue = null;
				try
				{
					objValue = (Font)this.Value;
				}
				catch(Exception)
				{
				}
				return objValue;
			}
		}

		/// <summary>
		/// Goes through SetValue, so a reset obeys the same level check and sends the same
		/// notification; a null default leaves the value as it is.
		/// </summary>
		public void ResetValue()
		{
			if (null != DefaultValue)
			{
				SetValue(DefaultValue);
			}
		}
		#endregion 

		/// <summary>
		/// Copies the metadata, Level included, into an option owned by objOwnLevel; its value
		/// stays null, so it inherits through the new owner's parent.
		/// </summary>
		public ConfigOption Clone(ConfigLevel objOwnLevel)
		{
			ConfigOption objNewOption = new ConfigOption(Name, Type, objOwnLevel);
			objNewOption.Category = Category;
			objNewOption.DefaultValue = DefaultValue;
			objNewOption.Description = Description;
			objNewOption.DisplayName = DisplayName;
			objNewOption.IsBrowsable = IsBrowsable;
			objNewOption.IsReadOnly = IsReadOnly;
			objNewOption.SubCategory = SubCategory;
			objNewOption.SubCategoryNotTranslated = SubCategoryNotTranslated;
			objNewOption.Level = Level;
			objNewOption.Value = null; // init value
			
			return objNewOption;
		}

		/// <summary>
		/// Unlike Value, returns only the value held at this level, or null when the option
		/// inherits; the saver uses it to skip inherited options.
		/// </summary>
		public object getOwnValue()
		{
			return _objValue;
		}
		
		/// <summary>
		/// the level of this option
		/// defines the level which has to be used to change the value of this option
		/// </summary>
		public int Level
		{
			get
			{
				return _nLevel;
			}
			set
			{
				_nLevel = value;
			}
		}

        /// <summary>
        /// The event is sent only when a notification controller is available.
        /// </summary>
        private void NotifyConfigurationChanged()
        {
            INotificationController2 objApi2Controller = NotificationControllerAccess.GetInstance();
            if (null != objApi2Controller)
            {
                TgEvent objEvent = new TgEvent(11, 1, this, this.GetType().FullName);
                objApi2Controller.SendNotification(objEvent);
            }
        }
	} // class ConfigOption
}
