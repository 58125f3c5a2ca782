using System;

namespace Elrevia.Eco.UmlCodeAttributes
{
	#region UmlMetaAttribute 
	/// <summary>
	/// An attribute that may be attached to any part of
	/// a design in UML.  The name is mapped onto an attribute of the underlying
	/// meta-object, and the argument is mapped onto a value in the meta model.
	/// 
	/// Note that AllowMultiple is set to true.
	/// </summary>
	[AttributeUsageAttribute(AttributeTargets.All, AllowMultiple=true)]
	public sealed class UmlMetaAttributeAttribute : Attribute
	{
		private string name;
    private object val;
    /// <summary>
    /// -1 when Index has never been set.
    /// </summary>
    private int idx = -1;

		/// <summary>
		/// Construction from name and value
		/// </summary>
    /// <param name="name">name of the meta attribute</param>
		/// <param name="value">value of the meta attribute</param>
		public UmlMetaAttributeAttribute(string name, object value)
		{
			this.name = name;
			this.val = value;
		}

		/// <summary>
		/// The name of the meta attribute
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// The value of the meta attribute
		/// </summary>
		public object Value
		{
			get { return val; }
		}
        /// <summary>
        /// Index of the meta item.
        /// </summary>
        public int Index
        {
            get { return idx; }
            set { idx = value; }
        }
	}

    #endregion

    #region UmlElementAttribute

	/// <summary>
	/// Attribute that describes an element as having a meta equivalent, defaults
	/// to the type of the annotated element.
	/// </summary>
	[AttributeUsageAttribute(AttributeTargets.All)]
	public sealed class UmlElementAttribute : Attribute
	{
		private string metaType;
		/// <summary>
		/// Defaults to 0 when not set, unlike the -1 default in UmlMetaAttributeAttribute.
		/// </summary>
		private int index;


		/// <summary>
		/// Empty constructor, use type of annotated element as metatype
		/// </summary>
		public UmlElementAttribute()
		{
		}

		/// <summary>
		/// This metatype represents the type of the annotated object.
		/// </summary>
		/// <param name="metaType">type of the meta entity representing the annotated 
		/// element.</param>
		public UmlElementAttribute(string metaType)
		{
			this.metaType = metaType;
		}


		/// <summary>
		/// The name of the type of the meta item.
		/// </summary>
		public string MetaType
		{
			get { return metaType; }
		}

        /// <summary>
        /// Index of the meta item.
        /// </summary>
        public int Index
        {
            get { return index; }
            set { index = value; }
        }
	}
	#endregion

	#region UmlTaggedValueAttribute

	/// <summary>
	/// An attribute that may be attached to any part of
	/// a meta c design.  The tag and value are mapped onto tagged values in 
	/// the underlying meta design.
	/// 
	/// Note that AllowMultiple is set to true.
	/// </summary>
	[AttributeUsageAttribute(AttributeTargets.All,AllowMultiple=true, Inherited=false)]
	public sealed class UmlTaggedValueAttribute : Attribute
	{
		private string tag;
		private string val;


		/// <summary>
		/// Construction from tag and value
		/// </summary>
		/// <param name="tag">Name of tagged value.</param>
		/// <param name="value">The value itself</param>
		public UmlTaggedValueAttribute(string tag, string value)
		{
			this.tag = tag;
			this.val = value;
		}

		/// <summary>
		/// Tagged value name
		/// </summary>
		public string Tag
		{
			get { return tag; }
		}

		/// <summary>
		/// Tagged value value
		/// </summary>
		public string Value
		{
			get { return val; }
		}
	}
	#endregion



	#region UmlCollectionAttribute
	/// <summary>
	/// Element type attribute for collection properties, and for the list interfaces 011 writes.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Interface)]
	public sealed class UmlCollectionAttribute : Attribute
	{
		private Type elementType;

		/// <summary>
		/// The type of the elements in the collection.
		/// </summary>
		/// <param name="elementType">type of the elements.</param>
		public UmlCollectionAttribute(Type elementType)
		{
			this.elementType = elementType;
		}

		/// <summary>
		/// The element type of the collection.
		/// </summary>
		public Type ElementType
		{
			get {return elementType;}
		}
	}
	#endregion

	#region EcoSpaceAttribute

	/// <summary>
	/// An attribute that tells the model compiler to create a given EcoSpace
	/// with the name provided in the class it is attached to together with
	/// EcoPackages and EcoObjects.
	/// </summary>
	[AttributeUsageAttribute(AttributeTargets.All)]
	public sealed class EcoSpaceAttribute : Attribute
	{
		private string name;

		/// <summary>
		/// The name of the EcoSpace that should be genearted.
		/// </summary>
		public EcoSpaceAttribute(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// A default name is used if no name is supplied.
		/// </summary>
		public EcoSpaceAttribute()
		{
			// When no name is given, the EcoSpace is named "ECOModel".
			name = "ECOModel";
		}


		public string Name
		{
			get { return name;}
		}
	}
	#endregion

	#region EcoSpacePackageAttribute

	/// <summary>
	/// An attribute that tells the model compiler which package belongs
	/// to the EcoSpace it is attached to.
	/// </summary>
	[AttributeUsageAttribute(AttributeTargets.All, AllowMultiple=true)]
	public sealed class EcoSpacePackageAttribute : Attribute
	{
		private Type package;

		
		public EcoSpacePackageAttribute(Type package)
		{
			this.package = package;
		}

		public Type Package
		{
			get { return package; }
		}

	}
	#endregion

  
  #region EcoAutoGeneratedAttribute

  /// <summary>
  /// An attribute that can be used to denote that a data member
  /// should be automatically synthesized by the model compiler.
  /// The programmer needs only add the custom C# attribute to the
  /// member also labelled with an UmlReference* attribute.
  /// </summary>
  [AttributeUsage(AttributeTargets.All)]
  public sealed class EcoAutoGeneratedAttribute : Attribute
  {
    public EcoAutoGeneratedAttribute()
    {
    }
  }
  #endregion

  #region EcoAutoMaintainedAttribute

  /// <summary>
  /// An attribute that can be used to denote that a getter should be automatically 
  /// maintained by the model compiler.
  /// </summary>
  [AttributeUsage(AttributeTargets.All)]
  public sealed class EcoAutoMaintainedAttribute : Attribute
  {
    public EcoAutoMaintainedAttribute()
    {
    }
  }
	#endregion

}
