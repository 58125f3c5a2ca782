namespace Elrevia.Together.DesignPatterns.Core.Code
{
	using System;
	using Elrevia.Together.OpenAPI3.Model.Elements;

	/// <summary>
	/// A property of members of some metaclasses that is read from and written to their source
	/// code rather than the model; PropertyFactory keys each by "Metaclass-Property".
	/// </summary>
	public abstract class PropertyProvider
	{
		public abstract string[] Metaclasses { get; }

		public abstract string PropertyName { get; }

		/// <summary>
		/// A provider that only writes its property reads the model's value.
		/// </summary>
		public virtual string GetProperty(Entity entity)
		{
			return entity.getPropertyValue(PropertyName);
		}

		/// <summary>
		/// A provider that only reads its property refuses every value.
		/// </summary>
		public virtual bool SetProperty(Entity entity, string propertyValue)
		{
			return false;
		}
	}
}
