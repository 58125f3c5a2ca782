using System;
using System.Collections.Specialized;
using Elrevia.Eco.Persistence.Configuration;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Internal.BoldPSDescriptions;
using Elrevia.Eco.Internal.BoldPSParams;
using Elrevia.Eco.Internal.BoldPSParamsSQL;
using Elrevia.Eco.Internal.BoldHashIndexes;
using Elrevia.Eco.Internal.BoldIndexableList;

namespace Elrevia.Eco.Internal.BoldPSDescriptionsSQL
{
  ///<summary>
  /// SQL system specific extension of TBoldPSSystemDescription.  Does not have much function yo add
  /// when compared to the standard version. Is used to keep the rest of the code SQL vendor independent.
  /// It holds the tables; making the storage creates each table the database has not got yet.
  ///</summary>

  public class TBoldSQLSystemDescription: TBoldPSSystemDescription, IDisposable
  {
    public readonly TBoldSQLTableDescriptionList SQLTablesList;

    public TBoldSQLSystemDescription(TBoldPSDescriptionElement aOwner, SqlDatabaseConfig SQLDatabaseConfig)
        : base(aOwner, SQLDatabaseConfig)
    {
      SQLTablesList = new TBoldSQLTableDescriptionList(this);
    }

    public override void CreatePersistentStorage(TBoldPSParams PSParams)
    {
      IBoldDataBase database = ((TBoldPSSQLParams)PSParams).Database;
      for (int i = 0; i < SQLTablesList.Count; i++)
      {
        TBoldSQLTableDescription table = SQLTablesList[i];
        if (!database.TableExists(table.SQLName))
          table.CreateTable(database);
      }
    }

    public override void GenerateDatabaseScript(StringCollection Script, string Separator)
    {
      for (int i = 0; i < SQLTablesList.Count; i++)
      {
        Script.Add(SQLTablesList[i].SQLForCreateTable());
        Script.Add(Separator);
      }
    }
  }

  ///<summary>
  /// A SQL specific implementation of TBoldPSDescriptionList. Is almost identical to the general version, but acts
  /// as a type safe collection.
  ///</summary>

  public class TBoldSQLDescriptionList : TBoldIndexableList
  {
    internal TBoldStringHashIndex fDefaultIndex;

    /// <summary>
    /// The system description argument is accepted but not kept.
    /// </summary>
    public TBoldSQLDescriptionList(TBoldSQLSystemDescription SystemDescription) : base()
    {
    }

    /// <summary>The index that finds an element by its SQL name.</summary>
    protected internal TBoldStringHashIndex DefaultIndex
    {
      get { return fDefaultIndex; }
      set
      {
        SetIndexCapacity(2);
        AddIndex(value);
        fDefaultIndex = value;
      }
    }

    public new TBoldSQLDescriptionElement this[int Index] => (TBoldSQLDescriptionElement)base[Index];

    public TBoldSQLDescriptionElement get_ItemsBySQLName(string SQLName)
    {
      if (fDefaultIndex != null)
        return (TBoldSQLDescriptionElement)fDefaultIndex.FindByString(SQLName);
      for (int i = 0; i < Count; i++)
        if (string.Equals(this[i].SQLName, SQLName, StringComparison.OrdinalIgnoreCase))
          return this[i];
      return null;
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

    public new TBoldSQLTableDescription this[int Index] => (TBoldSQLTableDescription)base[Index];

    public TBoldSQLTableDescription get_ItemsBySQLName(string SQLName) => (TBoldSQLTableDescription)base.get_ItemsBySQLName(SQLName);
  }

  /// <summary>An element known in the database by its SQL name.</summary>
  public class TBoldSQLDescriptionElement : TBoldPSDescriptionElement
  {
    public TBoldSQLDescriptionElement(TBoldPSDescriptionElement aOwner):base(aOwner)
    {

    }

    public string SQLName => Name;
  }

  ///<summary>
  /// Hash index for persistence descriptions in form of an indexable list. The index will always be case insensitive.
  ///</summary>

  class TSQLDescriptorSQLNameIndex: TBoldStringHashIndex
  {
    public TSQLDescriptorSQLNameIndex() : base()
    {
    }

    protected internal override string ItemAsKeyString(object Item) => ((TBoldSQLDescriptionElement)Item).SQLName;
  }

  /// <summary>A table: its columns and indexes, and the SQL that makes it or adds a column to it.</summary>
  public class TBoldSQLTableDescription : TBoldSQLDescriptionElement, IDisposable
  {
    public readonly TBoldSQLDescriptionList ColumnsList;
    public readonly TBoldSQLIndexDescriptionList IndexList = new TBoldSQLIndexDescriptionList();
    public readonly bool Versioned;

    public TBoldSQLTableDescription (TBoldPSDescriptionElement aOwner, bool Versioned, String TableName) : base (aOwner)
    {
      Name = TableName;
      this.Versioned = Versioned;
      ColumnsList = new TBoldSQLDescriptionList(aOwner as TBoldSQLSystemDescription);
      ColumnsList.DefaultIndex = new TSQLDescriptorSQLNameIndex();
    }

    public TBoldSQLColumnDescription get_ColumnsBySQLName(string SQLName) => (TBoldSQLColumnDescription)ColumnsList.get_ItemsBySQLName(SQLName);

    /// <summary>The column, added to the table unless it has it.</summary>
    public TBoldSQLColumnDescription EnsureColumn(string ColumnName, string SQLType, bool AllowNull, bool PrimaryKey)
    {
      TBoldSQLColumnDescription column = get_ColumnsBySQLName(ColumnName);
      if (column == null)
      {
        column = new TBoldSQLColumnDescription(this, ColumnName) { SQLType = SQLType, AllowNull = AllowNull, PrimaryKey = PrimaryKey };
        ColumnsList.Add(column);
        if (PrimaryKey)
          IndexList.Add(new TBoldSQLIndexDescription(this, ColumnName) { IndexOptions = Elrevia.Eco.Internal.BoldPMDefs.TIndexOptions.ixPrimary | Elrevia.Eco.Internal.BoldPMDefs.TIndexOptions.ixUnique });
      }
      return column;
    }

    public string SQLForCreateTable()
    {
      string columns = "", keys = "";
      for (int i = 0; i < ColumnsList.Count; i++)
      {
        TBoldSQLColumnDescription column = (TBoldSQLColumnDescription)ColumnsList[i];
        columns += (columns == "" ? "" : ", ") + column.SQLForColumn();
        if (column.PrimaryKey)
          keys += (keys == "" ? "" : ", ") + column.SQLName;
      }
      return "CREATE TABLE " + SQLName + " (" + columns + (keys == "" ? "" : ", PRIMARY KEY (" + keys + ")") + ")";
    }

    public void CreateTable(IBoldDataBase Database)
    {
      ExecSQL(Database, SQLForCreateTable());
    }

    public string SQLForAddColumn(TBoldSQLColumnDescription Column) => "ALTER TABLE " + SQLName + " ADD " + Column.SQLForColumn();

    /// <summary>Runs one statement; its parameters come as name, value pairs (an int as Int32, a short as Int16, else a string).</summary>
    internal static void ExecSQL(IBoldDataBase Database, string SQL, params object[] NamesAndValues)
    {
      IBoldExecQuery query = Database.GetExecQuery();
      try
      {
        query.AssignSQLText(SQL);
        SetParams(query.ParamByName, NamesAndValues);
        query.ExecSQL();
      }
      finally
      {
        Database.ReleaseExecQuery(ref query);
      }
    }

    static void SetParams(Func<string, System.Data.DbType, System.Data.IDataParameter> ParamByName, object[] NamesAndValues)
    {
      for (int i = 0; i < NamesAndValues.Length; i += 2)
        ParamByName((string)NamesAndValues[i], NamesAndValues[i + 1] is int ? System.Data.DbType.Int32 : NamesAndValues[i + 1] is short ? System.Data.DbType.Int16 : System.Data.DbType.String).Value = NamesAndValues[i + 1];
    }

    /// <summary>Runs one query, its parameters given as ExecSQL's are, and hands each row it gives to the reader.</summary>
    internal static void ReadRows(IBoldDataBase Database, string SQL, Action<IBoldDataSet> Reader, params object[] NamesAndValues)
    {
      IBoldQuery query = Database.GetQuery();
      try
      {
        query.AssignSQLText(SQL);
        SetParams(query.ParamByName, NamesAndValues);
        query.Open();
        while (!query.Eof)
        {
          Reader(query);
          query.Next();
        }
        query.Close();
      }
      finally
      {
        Database.ReleaseQuery(ref query);
      }
    }
  }

  public class TBoldSQLIndexDescriptionList : TBoldIndexableList
  {
    public TBoldSQLIndexDescriptionList()
        : base()
    {
    }

    public new TBoldSQLIndexDescription this[int Index] => (TBoldSQLIndexDescription)base[Index];
  }

  /// <summary>An index of a table over its fields (the primary key's among them).</summary>
  public class TBoldSQLIndexDescription : TBoldPSDescriptionElement
  {
    public readonly string Fields;
    public Elrevia.Eco.Internal.BoldPMDefs.TIndexOptions IndexOptions;

    public TBoldSQLIndexDescription(TBoldPSDescriptionElement aOwner, string Fields) : base (aOwner)
    {
      this.Fields = Fields;
    }

    public string IndexedFieldsForSQL => Fields;
  }

  /// <summary>
  /// Hash index for indexdescriptions over their field lists.
  /// </summary>

  class TSQLIndexFieldsIndex: TBoldStringHashIndex
  {
    public TSQLIndexFieldsIndex() : base()
    {
    }

    protected internal override string ItemAsKeyString(object Item) => ((TBoldSQLIndexDescription)Item).Fields;
  }

  /// <summary>A column: its SQL type and whether it may hold null.</summary>
  public class TBoldSQLColumnDescription : TBoldSQLDescriptionElement
  {
    public string SQLType = "";
    public bool AllowNull = true;
    public bool PrimaryKey;
    /// <summary>The value the column takes in rows already stored when it is added.</summary>
    public string DefaultDBValue = "";

    public bool Mandatory => !AllowNull || PrimaryKey;

    public TBoldSQLColumnDescription(TBoldPSDescriptionElement aOwner, String ColumnName) : base(aOwner)
    {
      Name = ColumnName;
    }

    public string SQLForColumn() => SQLName + " " + SQLType + (DefaultDBValue == "" ? "" : " DEFAULT " + DefaultDBValue) + (AllowNull && !PrimaryKey ? "" : " NOT NULL");
  }
}
