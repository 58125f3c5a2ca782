using System;
using System.ComponentModel;
using System.Windows.Forms;
using Elrevia.Together.DesignPatterns.InternalAPI;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.Core;
using Elrevia.Together.DesignPatterns.Core.Globalization;

namespace Elrevia.Together.DesignPatterns.UI
{
	/// <summary>
	/// This class defines data for a Catergory.
	/// </summary>
	internal class CategoryItem
	{
		string text;
		PatternCategory category;

		/// <summary>
		/// Constructs a new instance of CategoryItem.
		/// </summary>
		/// <param name="text">Category display text.</param>
		/// <param name="category">Category.</param>
		internal CategoryItem(string text, PatternCategory category)
		{
			this.text = text;
			this.category = category;
		}

		/// <summary>
		/// Converts to string this instance of CategoryItem.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current 
		/// <see cref="System.Object"/>.</returns>
		public override string ToString()
		{
			// The list control shows whatever ToString returns, so the display text is what
			// appears, not the category.
			return this.text;
		}

		internal PatternCategory Category
		{
			get { return this.category;} 
		}
	}

	/// <summary>
	/// GlobalizedObject wrapper for the Registry item.
	/// </summary>
	internal class ItemWrapper : GlobalizedObject
	{
		private IPatternRegistryItem item;

		/// <summary>
		/// Construct GlobalizedObject wrapper for the specified Registry item.
		/// </summary>
		/// <param name="item">The Registry item.</param>
		public ItemWrapper(IPatternRegistryItem item)
		{
			this.item = item;
		}

		public override string GetPrefix()
		{
			// Resource prefix GlobalizedObject uses to find localized labels for this wrapper's
			// properties.
			return "$pattern_registry_item_"; //NOI18N
		}

		[Category("General")] //NOI18N
		public string Name
		{
			get { return item.Name; }
		}

		[Category("General")] //NOI18N
		public string Goal
		{
			// The raw registry value is appended to a fixed prefix to form the resource key, so
			// each goal value needs a matching "$pattern_goal_" entry. Type and Category follow
			// the same rule with their own prefixes.
			get { return DPResources.GetString("$pattern_goal_" + item.Goal); } //NOI18N
		}

		[Category("General")] //NOI18N
		public string Type
		{
			get { return DPResources.GetString("$pattern_type_" + item.Type); } //NOI18N
		}

		[Category("General")] //NOI18N
		public string Category
		{
			get { return DPResources.GetString("$pattern_category_" + item.Category); } //NOI18N
		}

		[Category("General")] //NOI18N
		public string Language
		{
			get { return item.Language; }
		}

		[Category("General")] //NOI18N
		public string UPID
		{
			get { return item.UPID; }
		}

		[Category("General")] //NOI18N
		public string Parent
		{
			get { return item.Parent; }
		}

		[Description("File name")]
		public string Path
		{
			get { return item.Path; }
		}

		public string IsLanguageSpecific
		{
			get
			{
				// The flag is shown as a localized text rather than a bool, with "_1" for true and
				// "_0" for false. IsDefault and Enabled use the same suffix rule.
				if (item.IsLanguageSpecific)
					return DPResources.GetString("$pattern_isLanguageSpecific_1"); //NOI18N
				else
					return DPResources.GetString("$pattern_isLanguageSpecific_0"); //NOI18N
			}
		}

		public string IsDefault
		{
			get
			{
				if (item.IsDefault)
					return DPResources.GetString("$pattern_isDefault_1"); //NOI18N
				else
					return DPResources.GetString("$pattern_isDefault_0"); //NOI18N
			}
		}

		public string Enabled
		{
			get
			{
				if (item.Enabled)
					return DPResources.GetString("$pattern_enabled_1"); //NOI18N
				else
					return DPResources.GetString("$pattern_enabled_0"); //NOI18N
			}
		}

		[Description("Diagram Metaclasses")]
		public string Diagram
		{
			get
			{
				// Both ',' and ';' count as separators and each part is trimmed, so "A; B" and
				// "A,B" resolve to the same resource keys. Two adjacent separators give an empty
				// part, which looks up the bare prefix key.
				string[] parts = item.Diagram.Split(new char[] { ',', ';' }); //NOI18N
				System.Text.StringBuilder buffer = new System.Text.StringBuilder();
				for (int i = 0; i < parts.Length; i++)
				{
					string meta = parts[i].Trim();
					// Localized names are rejoined with ',' only, whatever separator the source
					// used, so "A;B" displays as "<A>,<B>".
					if (i > 0)
						buffer.Append(","); //NOI18N
					buffer.Append(DPResources.GetString("$pattern_diagram_" + meta)); //NOI18N
				}
				return buffer.ToString();
			}
		}

		[Description("Shape Types")]
		public string ShapeType
		{
			get
			{
				// Same splitting rule as Diagram: ',' or ';' with trimming, one resource lookup
				// per part, rejoined with ','.
				string[] parts = item.ShapeType.Split(new char[] { ',', ';' }); //NOI18N
				System.Text.StringBuilder buffer = new System.Text.StringBuilder();
				for (int i = 0; i < parts.Length; i++)
				{
					string type = parts[i].Trim();
					if (i > 0)
						buffer.Append(","); //NOI18N
					buffer.Append(DPResources.GetString("$pattern_shapetype_" + type)); //NOI18N
				}
				return buffer.ToString();
			}
		}


	}
}
