/*
 * Builds a property-grid page that shows and edits those options of one level whose Category
 * matches the page code. On construction it maps the code to a category name, subscribes to the
 * grid's save event and adds an item for each browsable option in that category. When the grid
 * saves, changed items are written into their options through SetValue. The level is then saved to
 * its file once, and one notification carrying the changed options is sent.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Notify;
using Elrevia.Together.Core.UI.TgControls.TgPropertyGrid;
using Elrevia.Together.Core.UI.PropertyGrid;
using System.Windows.Forms;
using Elrevia.Together.Core.UI.PropertySheet;

namespace Elrevia.Together.Config.UI
{
	class OptionsPage
	{

		private IConfigLevel _objConfigLevel = null;
		private uint _nPageCode;
		private string _strPageCategory;
        private Elrevia.Together.Core.UI.PropertySheet.PropertySheet _objTgPropertyGrid = null;

		/// <summary>
		/// Returns a new page on every call.
		/// </summary>
		public static OptionsPage CreateInstance(uint nPageCode, IConfigLevel objConfigLevel)
		{
			return new OptionsPage(nPageCode, objConfigLevel);
		}

		public Control Control
		{
			get
			{
				// The hosting control is the property grid control inside the sheet.
				return _objTgPropertyGrid.TgPropertyGrid.PropertyGridControl;
			}
		}

		private OptionsPage(uint nPageCode, IConfigLevel objConfigLevel)
		{
			_nPageCode = nPageCode;
			_objConfigLevel = objConfigLevel;
            _objTgPropertyGrid = new Elrevia.Together.Core.UI.PropertySheet.PropertySheet();

			_objTgPropertyGrid.TgPropertyGrid.OnSaveData += new SaveEventHandler( OnSaveData );
			
			_strPageCategory = GetPageCategoryString();

			InsertProperties();
		}

		private void InsertProperties()
		{
			StringEnumerator optionNames = _objConfigLevel.getOptionNames();
			while (optionNames.MoveNext())
			{
				IConfigOption objConfigOption = _objConfigLevel.getOption(optionNames.Current);
				
				if (null == objConfigOption)
				{
					continue;
				}

				InsertProperty(objConfigOption);
			}
		}

		/// <summary>
		/// Hidden options and options of another category are skipped; the item starts with the
		/// option's resolved value, which may be inherited.
		/// </summary>
		private void InsertProperty(IConfigOption configOption)
		{
			if (false == configOption.IsBrowsable)
			{
				return;
			}

			// An unknown page code gives an empty category, which matches no option unless its
			// Category is empty.
			if (!_strPageCategory.Equals(configOption.Category))
			{
				return;
			}

			PropertySheetItem objProperty = new PropertySheetItem(configOption.Name, configOption.Type, configOption.Value, configOption.DisplayName, configOption.SubCategory, configOption.Description, configOption.IsReadOnly, configOption.DefaultValue);
			_objTgPropertyGrid.TgPropertyGrid.Items.Add(objProperty);
		}

		/// <summary>
		/// Only items the grid reports as changed and whose new value is not null are passed to
		/// SetValue.
		/// </summary>
		private void OnSaveData(ITgPropertyGrid objSender, IPropertySheetItems objItems)
		{
			ArrayList objChangedConfigOptions = new ArrayList();

			for (int i = 0; i < objItems.Count; ++i )
			{
				IPropertySheetItem propertyItem = objItems[i];
				if (propertyItem.IsValueChanged()) 
				{
					IConfigOption configOption = _objConfigLevel.getOption(propertyItem.Name);
					if ((null != configOption) && (null != propertyItem.Value))
					{
						configOption.SetValue(propertyItem.Value);
						objChangedConfigOptions.Add(configOption);
					}
				}
			}

			// Saving and notifying happen once per save event, and only when at least one option
			// was collected.
			if (objChangedConfigOptions.Count > 0)
			{
				_objConfigLevel.Save();
                NotifyConfigOptionChange(objChangedConfigOptions);
			}
		}

        private void NotifyConfigOptionChange(ArrayList changedOptionItems)
		{
			INotificationController2 objApi2Controller = NotificationControllerAccess.GetInstance();
			if (null != objApi2Controller)
			{
                // The event carries an enumerator over the changed options.
                TgEvent objEvent = new TgEvent(11, 2, changedOptionItems.GetEnumerator(), this.GetType().FullName);
				objApi2Controller.SendNotification(objEvent);
			}
		}

		/// <summary>
		/// Gets the page category string.
		/// </summary>
		private string GetPageCategoryString()
		{
			// Maps page codes 1 to 8 onto the category names used in the config files; any other
			// code yields an empty string.
			string strCategory;

			switch (this._nPageCode)
			{
                case 1:
					strCategory = "General";
					break;
                case 2:
					strCategory = "Diagram";
					break;
                case 3:
					strCategory = "UML Specific";
					break;
                case 4:
					strCategory = "View Management";
					break;
                case 5:
					strCategory = "Source Code";
					break;
                case 6:
					strCategory = "Model View";
					break;
                case 7:
					strCategory = "Print";
					break;
				case 8:
					strCategory = "Generate Documentation";
					break;
				default:
					strCategory = "";
					break;
			}

			return strCategory;
		}
	} // class OptionsPage
} // namespace
