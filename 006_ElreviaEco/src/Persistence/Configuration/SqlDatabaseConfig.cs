using System;
using System.ComponentModel;
using Elrevia.Eco.ObjectImplementation;
using System.Collections;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

namespace Elrevia.Eco.Persistence.Configuration
{
  #region SqlDatabaseConfigConverter

	/// <summary>
	/// Provides a value converter to display the <see cref="SqlDatabaseConfig"/> object
	/// in a more suitable way in the VS.Net designer.
	/// </summary>
	public class SqlDatabaseConfigConverter : System.ComponentModel.ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			//we're converting to string so return true if we're not converting to anything
			if (destinationType == typeof(string))
        return true;
			//otherwise defer to base class implementation
      return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
		{
      //converting to a string so return a string object
      if (destinationType == typeof(string))
      {
        // Assumes value is a SqlDatabaseConfig; any other object throws NullReferenceException
        // here.
        if ((value as SqlDatabaseConfig).PersistenceMappers.Count == 0)
          return "<<EMPTY PERSISTENCE MAPPER CONFIG>>";
        else
          return "SqlDatabaseConfig";
      }
			
      //otherwise defer to base class implementation
      return base.ConvertTo(context, culture, value, destinationType);
		}
	}
  #endregion

  #region SqlDatabaseConfig
	
	/// <summary>
	/// Without this attribute the designer would not show the config as an expandable node with a
	/// summary text.
	/// </summary>
	[TypeConverterAttribute(typeof(Elrevia.Eco.Persistence.Configuration.SqlDatabaseConfigConverter))]
  public class SqlDatabaseConfig
  {
    #region Private vars

    private bool useSQL92Joins = false;

    private bool allowMetadataChangesInTransaction = true;
    private int fetchBlockSize = 250;
    private int defaultStringLength = 255;
    private string dropColumnTemplate = "ALTER TABLE <TableName> DROP <ColumnName>";
    private string dropIndexTemplate = "DROP INDEX <IndexName>";
    private string dropTableTemplate = "DROP TABLE <TableName>";
    private string sqlForNotNull = "NOT NULL";
    private bool supportsConstraintsInCreateTable = true;
    private int maxParamsInIdList = 20;
    private int maxIndexNameLength = 18;
    /// <summary>
    /// -1 is the default, and it is declared as such through DefaultValue on the property.
    /// </summary>
    private int maxDbIdentifierLength = -1;
    private string systemTablePrefix = "ECO";
    private bool useXFiles = false;
    private bool useTimestamp = false;
    private bool useGlobalId = false;
    private bool useReadOnly = false;
    private bool useClockLog = false;
    /// <summary>
    /// Created lazily by the PersistenceMappers getter, so it stays null until first read.
    /// </summary>
    private PersistenceMapperDefinitionCollection persistenceMappers;

    #endregion 

    #region Public properties 

    [LocalizableDescription("sPropertyUseSQL92Joins"), 
      LocalizableCategory("sCategorySQLTweaks")]
    public bool UseSQL92Joins
    {
      set { this.useSQL92Joins = value; }
      get { return this.useSQL92Joins; }
    }

    [LocalizableDescription("sPropertyFetchBlockSize"), 
      LocalizableCategory("sCategoryPersistenceTuning")]
    public int FetchBlockSize
    {
      set { this.fetchBlockSize = value; }
      get { return this.fetchBlockSize; }
    }

    [LocalizableDescription("sPropertyDefaultStringLength"), 
     LocalizableCategory("sCategorySQLTweaks")]
    public int DefaultStringLength
    {
      set { this.defaultStringLength = value; }
      get { return this.defaultStringLength; }
    }

    [LocalizableDescription("sPropertyMaxParamsInIdList"), 
     LocalizableCategory("sCategoryPersistenceTuning")]
    public int MaxParamsInIdList
    {
      set { this.maxParamsInIdList = value; }
      get { return this.maxParamsInIdList; }
    }

    [LocalizableDescription("sPropertyDropColumnTemplate"), 
     LocalizableCategory("sCategorySQLTweaks")]
    public string DropColumnTemplate
    {
      set { this.dropColumnTemplate = value; }
      get { return this.dropColumnTemplate; }
    }

    [LocalizableDescription("sPropertyDropTableTemplate"), 
     LocalizableCategory("sCategorySQLTweaks")]
    public string DropTableTemplate
    {
      set { this.dropTableTemplate = value; }
      get { return this.dropTableTemplate; }
    }

    [LocalizableDescription("sPropertyDropIndexTemplate"), 
      LocalizableCategory("sCategorySQLTweaks")]
    public string DropIndexTemplate
    {
      set { this.dropIndexTemplate = value; }
      get { return this.dropIndexTemplate; }
    }

    [LocalizableDescription("sPropertyMaxDbIdentifierLength"),
     DefaultValue(-1),
     LocalizableCategory("sCategorySQLTweaks")]
    public int MaxDbIdentifierLength
    {
      set { this.maxDbIdentifierLength = value; }
      get { return this.maxDbIdentifierLength; }
    }

    [LocalizableDescription("sPropertyMaxIndexNameLength"), 
      DefaultValue(18),
      LocalizableCategory("sCategorySQLTweaks")]
    public int MaxIndexNameLength
    {
      set { this.maxIndexNameLength = value; }
      get { return this.maxIndexNameLength; }
    }

    [LocalizableDescription("sPropertySQLForNotNull"), 
     LocalizableCategory("sCategorySQLTweaks")]
    public string SQLforNotNull
    {
      set 
      {
        // An empty value is stored as this marker so it can be told apart from an unset value.
        // EffectiveSQLForNotNull turns the marker back into an empty string.
        if (value == null || value.Length == 0)
    			this.sqlForNotNull = "[.[E.m.p.t.y].]";
        else
          this.sqlForNotNull = value;
      }
      get 
      { 
        return this.sqlForNotNull; 
      }
    }

    [LocalizableDescription("sPropertySupportsConstraintsInCreateTable"),
    LocalizableCategory("sCategorySQLTweaks")]
    public bool SupportsConstraintsInCreateTable
    {
      set { this.supportsConstraintsInCreateTable = value; }
      get { return this.supportsConstraintsInCreateTable; }
    }

    [LocalizableDescription("sPropertyAllowMetadataChangesInTransaction"),
    LocalizableCategory("sCategorySQLTweaks"),
    DefaultValue(true)]
    public bool AllowMetadataChangesInTransaction
    {
      set { this.allowMetadataChangesInTransaction = value; }
      get { return this.allowMetadataChangesInTransaction; }
    }

    [LocalizableDescription("sPropertySystemTablePrefix"), 
      LocalizableCategory("sCategoryPersistenceTuning")]
    public string SystemTablePrefix
    {
      set
      {
        // A null or empty prefix falls back to "ECO", so the prefix is never empty.
        if (value == null || value.Length == 0)
          this.systemTablePrefix = "ECO";
        else
          this.systemTablePrefix = value;
      }
      get { return this.systemTablePrefix; }
    }

    [LocalizableDescription("sPropertyPersistenceMappers"),
    LocalizableCategory("sCategoryPersistence"),
    Editor("CollectionEditor", "ITypeEditor"),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public PersistenceMapperDefinitionCollection PersistenceMappers
    {
      get
      {
        // Created on first access, so the getter never returns null.
        if (persistenceMappers == null)
          persistenceMappers = new PersistenceMapperDefinitionCollection();
        return persistenceMappers;
      }
    }

    [LocalizableDescription("sPropertyUseXFiles"),
    LocalizableCategory("sCategoryPersistence"),
    DefaultValue(false)]
    public bool UseXFiles
    {
      set { this.useXFiles = value; }
      get { return this.useXFiles; }
    }

    [LocalizableDescription("sPropertyUseTimestamp"),
    LocalizableCategory("sCategoryPersistence"),
    DefaultValue(false)]
    public bool UseTimestamp
    {
      set { this.useTimestamp = value; }
      get { return this.useTimestamp; }
    }

    [LocalizableDescription("sPropertyUseGlobalId"),
    LocalizableCategory("sCategoryPersistence"),
    DefaultValue(false)]
    public bool UseGlobalId
    {
      set { this.useGlobalId = value; }
      get { return this.useGlobalId; }
    }

    [LocalizableDescription("sPropertyUseReadOnly"),
    LocalizableCategory("sCategoryPersistence"),
    DefaultValue(false)]
    public bool UseReadOnly
    {
      set { this.useReadOnly = value; }
      get { return this.useReadOnly; }
    }

    [LocalizableDescription("sPropertyUseClockLog"),
    LocalizableCategory("sCategoryPersistence"),
    DefaultValue(false)]
    public bool UseClockLog
    {
      set { this.useClockLog = value; }
      get { return this.useClockLog; }
    }

    #endregion

    #region Constructor

    public SqlDatabaseConfig()
    {
      // Define initial values instead of using DefaultValueAttributes. 
      // It seems that you get strange side-effects from having default values
      // for some subproperties...
      SetInitialValuesForBasicProperties();
    }

    /// <summary>
    /// Sets the initial (default) property values.
    /// </summary>
    public void SetInitialValuesForBasicProperties() 
    {
      this.defaultStringLength = 255;
      this.maxParamsInIdList = 20;
      this.maxIndexNameLength = 18;
      this.maxDbIdentifierLength = -1;
      this.systemTablePrefix = "ECO";
      this.allowMetadataChangesInTransaction = true;
      this.dropColumnTemplate = "ALTER TABLE <TableName> DROP <ColumnName>";
      this.dropTableTemplate = "DROP TABLE <TableName>";
      this.dropIndexTemplate = "DROP INDEX <IndexName>";
      this.sqlForNotNull = "NOT NULL";
      this.supportsConstraintsInCreateTable = true;
      this.fetchBlockSize = 250;
    }

    /// <summary>
    /// Assigns from source 
    /// </summary>
    /// <param name="source">SqlDatabaseConfig to assign from</param>
    public void AssignConfig(SqlDatabaseConfig source)
    {
      // Assigns through the setters, so an empty SQLforNotNull or SystemTablePrefix gets the same
      // substitution as a direct assignment.
      UseSQL92Joins = source.UseSQL92Joins;
      FetchBlockSize = source.FetchBlockSize;
      DefaultStringLength = source.DefaultStringLength;
      DropColumnTemplate = source.DropColumnTemplate;
      DropIndexTemplate = source.DropIndexTemplate;
      DropTableTemplate = source.DropTableTemplate;
      SQLforNotNull = source.SQLforNotNull;
      SupportsConstraintsInCreateTable = source.SupportsConstraintsInCreateTable;
      MaxParamsInIdList = source.MaxParamsInIdList;
      MaxIndexNameLength = source.MaxIndexNameLength;
      MaxDbIdentifierLength = source.MaxDbIdentifierLength;
      AllowMetadataChangesInTransaction = source.AllowMetadataChangesInTransaction;
      SystemTablePrefix = source.SystemTablePrefix;
      UseXFiles = source.UseXFiles;
      UseTimestamp = source.UseTimestamp;
      UseGlobalId = source.UseGlobalId;
      UseReadOnly = source.UseReadOnly;
      UseClockLog = source.UseClockLog;
      // Copies the definitions into new objects instead of sharing them with source.
      PersistenceMappers.Assign(source.PersistenceMappers);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Test if the current configuration still is a valid configuration,
    /// i.e. that persistence mappers are specified.
    /// </summary>
    [Browsable(false)]
    public bool ConfigValid
    {
      get
      {
        // A config with no mapper definitions is reported as invalid.
        return this.PersistenceMappers.Count > 0;
      }
    }

    /// <summary>
    /// Returns a string with the platform-specific drop statement for the supplied 
    /// columnname and tablename according to the property "DropColumnTemplate".
    /// </summary>
    /// <param name="tableName">name of needed table</param>
    /// <param name="columnName">name of needed column</param>
    /// <returns>Returns a string with the platform-specific drop statement for the supplied 
    /// columnname and tablename</returns>
    public string GetDropColumnQuery(string tableName, string columnName)
    {
      string query = this.DropColumnTemplate;
      // Plain text substitution, so names are inserted without quoting. For example, table T and
      // column C give "ALTER TABLE T DROP C".
      query = query.Replace("<TableName>", tableName);
      query = query.Replace("<ColumnName>", columnName);
      return query;
    }

    /// <summary>
    /// Returns a string with the platform-specific drop statement for the supplied 
    /// indexname and tablename according to the property "DropIndexTemplate".
    /// </summary>
    /// <param name="tableName">name of needed table</param>
    /// <param name="indexName">name of needed index</param>
    /// <returns>Returns a string with the platform-specific drop statement for the supplied 
    /// indexname and tablename</returns>
    public string GetDropIndexQuery(string tableName, string indexName)
    {
      string query = this.DropIndexTemplate;
      query = query.Replace("<TableName>", tableName);
      // The default drop-index template has no <TableName>, so tableName is used only if a custom
      // template contains that placeholder.
      query = query.Replace("<IndexName>", indexName);
      return query;
    }

    /// <summary>
    /// Returns a string with the platform-specific drop statement for the  
    /// tablename according to the property "DropTableTemplate".
    /// </summary>
    /// <param name="tableName">name of needed table</param>
    /// <returns>Returns a string with the platform-specific drop statement for the supplied 
    /// tablename</returns>
    public string GetDropTableQuery(string tableName)
    {
      string query = this.DropTableTemplate;
      query = query.Replace("<TableName>", tableName);
      return query;
    }

    public void SetPMapper(string name, Type mapper)
    {
      // Updates the definition with this name if it exists, and otherwise adds a new one, so each
      // name appears at most once.
      PersistenceMapperDefinition mapDef = PersistenceMappers.FindByName(name);
      if (mapDef == null)
      {
        mapDef = new PersistenceMapperDefinition();
        mapDef.Name = name;
        PersistenceMappers.Add(mapDef);
      }
      mapDef.Mapper = mapper;
    }

    [Browsable(false)]
    public string EffectiveSQLForNotNull
    {
      // Turns the empty marker set by SQLforNotNull back into an empty string for use in generated
      // SQL.
      get
      { return SQLforNotNull == "[.[E.m.p.t.y].]" ? "" : SQLforNotNull; }
    }
    #endregion
  }
  #endregion
 
  /// <summary>
  /// The converter type for PersistenceMapperDefinition.
  /// </summary>
  public class PMapperDefinitionConverter : ExpandableObjectConverter
  {

    #region Constructors

    public PMapperDefinitionConverter()
    {
    }
    #endregion

    #region Methods

    /// <summary>
    /// Test if it is possible to convert to destinationType. Currently only supports
    /// InstanceDescriptor. 
    /// </summary>
    public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType) 
    {
      if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
        return true;
      else
        return base.CanConvertTo (context, destinationType);
    }
    /// <summary>
    /// Converts the given value object to the specified destination type.
    /// The only destinationType supported is InstanceDescriptor type 
    /// since this allows dynamic serialization of the value for a 
    /// designer that uses "CodeDom" style serialization.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context, 
      CultureInfo culture, object value, Type destinationType) 
    {
      // The descriptor uses the parameterless constructor, so the designer code creates an empty
      // definition and then sets its properties one by one.
      if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value != null)
      {
        ConstructorInfo ci = typeof(PersistenceMapperDefinition).GetConstructor(Type.EmptyTypes);
        return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    #endregion
  }

  #region PersistenceMapperDefinition

  /// <summary>
  /// Contains a translation between a mapper name and a Mapper type. 
  /// </summary>
  [TypeConverterAttribute(typeof(Elrevia.Eco.Persistence.Configuration.PMapperDefinitionConverter))]
  public class PersistenceMapperDefinition 
  {
    #region private variables

    private string name;
    private Type mapperType;
    private PersistenceMapperDefinitionCollection parent;

    #endregion

    #region Public properties

	[LocalizableDescription("sPropertyName"),
	LocalizableCategory("sCategoryPersistenceTuning")]
    public string Name
    {
      set 
      { 
        // A rename to a name already used in the parent collection is ignored without any error,
        // so names stay unique within the collection.
        if (name != value)
        {
          if (parent == null || !parent.NameExists (value))
            name = value;
        }
      }
      get { return name; }
    }

    [LocalizableDescription("sPropertyMapper"),
      LocalizableCategory("sCategoryPersistenceTuning"),
      TypeConverter("Elrevia.Eco.Handles.Design.PersistenceMapperTypeConverter, Elrevia.Eco.Handles.Design")]
    public System.Type Mapper
    {
      set { mapperType = value; }
      get { return mapperType; }
    }
    #endregion

    #region Internal Methods

    /// <summary>
    /// Called when the definition is inserted, so later renames can be checked against the other
    /// names in the collection.
    /// </summary>
    internal void SetParent (PersistenceMapperDefinitionCollection newParent)
    {
      parent = newParent;
    }
    #endregion

    public override string ToString()
    {
      if (Mapper != null)
        return Name + " -> " + Mapper.FullName;
      else
        return Name + " -> <No Mapper>";
    }
  }
  #endregion

  #region PersistenceMapperDefinitionCollection

  /// <summary>
  /// A collection of PersistenceMapperDefinition. 
  /// </summary>
  [Serializable]
  public class PersistenceMapperDefinitionCollection : 
    System.Collections.CollectionBase
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public PersistenceMapperDefinitionCollection()
    {
    }
    protected override void OnInsertComplete(Int32 index, Object value)
    {
      base.OnInsertComplete (index, value);
      // Assumes every inserted item is a PersistenceMapperDefinition; any other type throws
      // InvalidCastException after the insert has already happened.
      PersistenceMapperDefinition newdef = (PersistenceMapperDefinition)value;
      newdef.SetParent (this);
      // A definition with no name gets this placeholder name; if the placeholder is already in
      // use, the name stays empty.
      if (newdef.Name == null || newdef.Name.Length == 0)
        newdef.Name = "TypeName or MemberName";
    }
    /// <summary>
    /// Indexed access to the Collection
    /// </summary>
    /// <param name="index">index in the collection</param>
    /// <returns>The PersistenceMapperDefinition at index position index</returns>
    public PersistenceMapperDefinition this[int index] 
    {
      get { return (PersistenceMapperDefinition)List[index]; }
    }

    /// <summary>
    /// Add a Definition. If a definition with the same name already
    /// exists, the new definition is not added. 
    /// </summary>
    /// <param name="def">The new definition.</param>
    public void Add(PersistenceMapperDefinition def)
    {
      // A definition with a duplicate name is dropped without any error, and its parent is never
      // set.
      if (!NameExists(def.Name))
      {
        List.Add(def);
      }

    }

    /// <summary>
    /// Add a set of Definitions. 
    /// </summary>
    /// <param name="defs">Array of new definitions.</param>
    public void AddRange(PersistenceMapperDefinition[] defs)
    {
      foreach (PersistenceMapperDefinition def  in defs)
        Add(def);
    }

    /// <summary>
    /// Find a definition with a certain name. Return null if not found.
    /// </summary>
    /// <param name="name">Name of mapper that you want to find.</param>
    /// <returns>PersistenceMapperDefinition that has the name specified or 
    /// Null if there is no such mapper.
    /// </returns>
    public PersistenceMapperDefinition FindByName (string name)
    {
      for (int i = 0; i < Count; i++)
      {
        // Uses ordinal string equality, so the match is case-sensitive, and a null name matches a
        // definition whose name is null.
        if (this[i].Name == name)
          return this[i];
      }
      return null;
    }

    /// <summary>
    /// Returns true if a definition with the same name as the specified 
    /// exists in the collection. 
    /// </summary>
    /// <param name="name">Name of mapper that you want to find.</param>
    /// <returns>True if a definition with the same name as the specified 
    /// exists in the collection.</returns>
    public bool NameExists (string name)
    {
      return FindByName (name) != null;
    }

    /// <summary>
    /// Assign from other Collection. 
    /// </summary>
    /// <param name="source">Source</param>
    public void Assign (PersistenceMapperDefinitionCollection source)
    {
      // The clear runs first, so assigning a collection to itself leaves it empty.
      Clear ();
      for (int i= 0; i < source.Count; i++)
      {
        PersistenceMapperDefinition newdef = new PersistenceMapperDefinition();
        newdef.Mapper = source[i].Mapper;
        newdef.Name = source[i].Name;
        Add(newdef);
      }
    }
  }
  #endregion
}
