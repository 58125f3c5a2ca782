/*
 * Holds persistence-mapper constants and a shared ExternalIDGenerator, which is built at type
 * initialization from the bracketed GUID creator in BoldGUIDUtils.
 */
using Elrevia.Delphi;
using System.Data;


namespace Elrevia.Eco.Internal.BoldPMappersDefault
{
  public class Unit
  {
    public const string MEMBERIDCOLUMN_NAME = "MEMBER_ID";
    public const DbType BOLDTIMESTAMPFIELDTYPE = DbType.Int32;
    public const string XFILES_SUFFIX = "_XFILES";
    public static TExternalIdGenerator ExternalIDGenerator;
    static Unit()
    {
      Initialization();
    }
    public static void Initialization() => ExternalIDGenerator = new TExternalIdGenerator(BoldGUIDUtils.Unit.BoldCreateGUIDWithBracketsAsString);
  }
}
