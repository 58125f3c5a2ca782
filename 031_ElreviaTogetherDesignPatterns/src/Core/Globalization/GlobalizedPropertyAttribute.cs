using System;

namespace Elrevia.Together.DesignPatterns.Core.Globalization
{
	/// <summary>Declares a globalized property.</summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class GlobalizedPropertyAttribute: Attribute
	{
		/// <summary>
		/// With an empty Name or Description, the descriptor uses the property's own display name
		/// as the resource key.
		/// </summary>
		private string name = "";
		private string description = "";
		private string table = "";
		
		// Constructors for the object
		public GlobalizedPropertyAttribute(string name)
		{
			this.name = name;
		}
		
		// The property name accessor
		public string Name
		{
			get { return name; }
			set { name = value; }
		}
		
		// The property description accessor
		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		// The property table accessor
		public string Table
		{
			get { return table; }
			set { table = value; }
		}
	}
}
