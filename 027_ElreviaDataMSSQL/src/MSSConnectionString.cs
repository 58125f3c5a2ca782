/*
 * Holds the settings for an MSSQL connection on top of RenverelConnectionString. The constructor
 * sets the provider and the default vendor client, then seeds the host name and blob size. Every
 * property reads and writes a string entry, either in PropertyDictionary or in OptionsDictionary,
 * converting numbers and flags to and from text.
 */
using System;
using System.ComponentModel;
using Elrevia.Data.Common;
using Elrevia.Data.Design;
  
namespace Elrevia.Data.MSSQL {
  [Serializable]
  public class MSSConnectionString: RenverelConnectionString {

    // default values
    protected const string SProvider="MSSQL";
    protected const string VendorClientName="sqloledb.dll";
    protected const string DefHostName = "localhost";
    protected const int DefBlobSize = 1024;

    //----------------------------------------------------------------------------

    public MSSConnectionString(): base() {
      // The provider is set first, and then the defaults are written through the property setters,
      // so they are stored in the dictionaries rather than in fields.
      SetProvider(SProvider);
      DefaultVendorClient = VendorClientName;

      HostName = DefHostName;
      BlobSize = DefBlobSize;
    }

    //----------------------------------------------------------------------------

    // 'HostName' is a connection key, Mapped to the HostName property
    [DefaultValueAttribute(MSSConnectionString.DefHostName), CategoryAttribute("Connection")]
    public string HostName {
      get {
        return PropertyDictionary["HostName"];
      }
      set {
        PropertyDictionary["HostName"] = value;
      }
    }

    //----------------------------------------------------------------------------

    [DefaultValueAttribute(MSSConnectionString.DefBlobSize), CategoryAttribute("Options")]
    public int BlobSize {
      get {
        // The size is kept as text, so the default 1024 is stored as "1024" and parsed back by
        // Convert.ToInt32, which throws FormatException on non-numeric text.
        return Convert.ToInt32(OptionsDictionary["Blob Size"]);
      }
      set {
        OptionsDictionary["Blob Size"] = value.ToString();
      }
    }

    [DefaultValueAttribute(false), CategoryAttribute("Connection")]
    public bool OSAuthentication{
      get {
        // The setter stores bool.ToString output ("True" or "False"), which Convert.ToBoolean
        // parses back to the same value.
        return Convert.ToBoolean(PropertyDictionary["OsAuthentication"]);
      }
      set {
        PropertyDictionary["OsAuthentication"] = value.ToString();
      }
    }
  }
}
