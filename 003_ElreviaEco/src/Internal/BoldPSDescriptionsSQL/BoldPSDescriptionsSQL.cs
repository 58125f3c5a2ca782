using System;
using Elrevia.Eco.Persistence.Configuration;
using Elrevia.Eco.Internal.BoldPSDescriptions;
using Elrevia.Eco.Internal.BoldHashIndexes;
using Elrevia.Eco.Internal.BoldIndexableList;

namespace Elrevia.Eco.Internal.BoldPSDescriptionsSQL
{
  ///<summary>
  /// SQL system specific extension of TBoldPSSystemDescription.  Does not have much function yo add
  /// when compared to the standard version. Is used to keep the rest of the code SQL vendor independent.
  ///</summary>

  public class TBoldSQLSystemDescription: TBoldPSSystemDescription, IDisposable
  {
    public TBoldSQLSystemDescription(TBoldPSDescriptionElement aOwner, SqlDatabaseConfig SQLDatabaseConfig)
        : base(aOwner, SQLDatabaseConfig)
    {

    }

  }

  ///<summary>
  /// A SQL specific implementation of TBoldPSDescriptionList. Is almost identical to the general version, but acts
  /// as a type safe collection.
  ///</summary>

  public class TBoldSQLDescriptionList : TBoldIndexableList
  {
    /// <summary>
    /// The system description argument is accepted but not kept.
    /// </summary>
    public TBoldSQLDescriptionList(TBoldSQLSystemDescription SystemDescription) : base()
    {
    }
  }

  ///<summary>
  /// A SQL specific extension of TBoldSQLDescriptionList. The main reason for this is to create an index with the
  /// proper case sensitiveness (at the moment database identifiers are always case insensitive).
  ///</summary>

  public class TBoldSQLTableDescriptionList : TBoldSQLDescriptionList
  {

    public TBoldSQLTableDescriptionList(TBoldSQLSystemDescription SystemDescription):base(SystemDescription)
    {
      // Table names are looked up through a case-insensitive index, so two names differing only in
      // case collide.
      this.DefaultIndex = new TSQLDescriptorSQLNameIndex();
    }


  }

  public class TBoldSQLDescriptionElement : TBoldPSDescriptionElement
  {
    public TBoldSQLDescriptionElement(TBoldPSDescriptionElement aOwner):base(aOwner)
    {

    }
  }

  ///<summary>
  /// Hash index for persistence descriptions in form of an indexable list. The index will always be case insensitive.
  ///</summary>

  class TSQLDescriptorSQLNameIndex: TBoldStringHashIndex
  {
    /// <summary>
    /// false makes the string hash index case insensitive.
    /// </summary>
    public TSQLDescriptorSQLNameIndex() : base(false)
    {
    }
  }

  public class TBoldSQLTableDescription : TBoldSQLDescriptionElement, IDisposable
  {
    /// <summary>
    /// Versioned and TableName are accepted but not stored.
    /// </summary>
    public TBoldSQLTableDescription (TBoldPSDescriptionElement aOwner, bool Versioned, String TableName) : base (aOwner)
    {
    }
  }


  public class TBoldSQLIndexDescriptionList : TBoldIndexableList
  {
    public TBoldSQLIndexDescriptionList()
        : base()
    {
    }
  }

  public class TBoldSQLIndexDescription : TBoldPSDescriptionElement
  {
    /// <summary>
    /// Fields is accepted but not stored.
    /// </summary>
    public TBoldSQLIndexDescription(TBoldPSDescriptionElement aOwner, string Fields) : base (aOwner)
    {
    }
  }

  /// <summary>
  /// Hash index for indexdescriptions. The field list has to be case sensitive.
  /// </summary>

  class TSQLIndexFieldsIndex: TBoldStringHashIndex
  {
    /// <summary>
    /// true keeps index field lists case sensitive, unlike table names.
    /// </summary>
    public TSQLIndexFieldsIndex() : base(true)
    {
    }
  }

  public class TBoldSQLColumnDescription : TBoldSQLDescriptionElement
  {
    /// <summary>
    /// ColumnName is accepted but not stored.
    /// </summary>
    public TBoldSQLColumnDescription(TBoldPSDescriptionElement aOwner, String ColumnName) : base(aOwner)
    {
    }
  }
}
