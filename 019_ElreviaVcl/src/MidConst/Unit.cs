/*
 * Collects constants for the provider layer: category descriptions and identifiers, registry key
 * paths and format strings, plain names, flag characters, library file names, and a long run of
 * resource keys. Each key marked with TResourceKeyStringAttribute is "Elrevia.Vcl.MidConst:"
 * followed by its own field name. DataBroker passes such a key text, together with typeof(Unit),
 * to LoadResourceString. Because every field is const, callers get the values copied in at compile
 * time, so reading one does not run the static constructor. That constructor runs only on other
 * access to the type, such as a RunClassConstructor call.
 */
namespace Elrevia.Vcl.MidConst
{
   using System.Runtime.CompilerServices;
   using Elrevia.Delphi;
   using Elrevia.Delphi.System;
   using Elrevia.Vcl.Midas;
   using Elrevia.Vcl.SysUtils;

   public class Unit
   {
      /// <summary>
      /// MIDAS_CatDesc and MIDASInterceptor_CatDesc hold the same text, so only the identifier
      /// constants that follow each of them tell the two categories apart.
      /// </summary>
      public const string MIDAS_CatDesc = "Elrevia DataSnap Application Servers";
      /// <summary>
      /// The braced identifier strings are compared as text wherever they are used, so they must be
      /// kept exactly, character for character.
      /// </summary>
      public const string CATID_MIDASAppServer = "{13E85B3C-9508-11D2-AB63-00C04FA35CFA}";
      public const string MIDASInterceptor_CatDesc = "Elrevia DataSnap Application Servers";
      public const string CATID_MIDASInterceptor = "{6BFD12F2-7004-11D4-BE3C-0001023E6E0F}";
      /// <summary>
      /// This format takes one %s for the parent key, and SCatImplKey adds a second %s for the
      /// category. Formatting SCatImplKey with "A" and "B" gives A\Implemented Categories\B,
      /// because each "\\" in the source is one backslash.
      /// </summary>
      public const string SCatImplBaseKey = "%s\\Implemented Categories";
      public const string SCatImplKey = "%s\\Implemented Categories\\%s";
      /// <summary>
      /// This is the same file name as SMidasLib in a different case, so an ordinal string
      /// comparison between the two constants reports them as unequal.
      /// </summary>
      public const string MIDAS_DLL = "MIDAS.DLL";
      /// <summary>
      /// The trailing backslash lets an identifier be appended directly: SClsid + "{X}" gives
      /// CLSID\{X}.
      /// </summary>
      public const string SClsid = "CLSID\\";
      /// <summary>
      /// Unlike the format strings above, these names have no %s placeholder and no backslash, so
      /// each can be used verbatim as a single name.
      /// </summary>
      public const string SPooled = "Pooled";
      public const string SMaxObjects = "MaxObjects";
      public const string STimeout = "Timeout";
      public const string SSingleton = "Singleton";
      public const string SSockets = "Sockets";
      public const string SWeb = "Web";
      /// <summary>
      /// These are chars, not strings. Concatenated with a string they give "1" or "0", but SFlagOn
      /// + SFlagOff in arithmetic is the int 97 (49 + 48).
      /// </summary>
      public const System.Char SFlagOn = '1';
      public const System.Char SFlagOff = '0';
      /// <summary>
      /// Declared as byte, so it is widened when compared with an int length.
      /// </summary>
      public const byte MINDATAPACKETSIZE = 8;
      public const string SMidasLib = "midas.dll";
      /// <summary>
      /// LoadResourceString receives the value, not the field. Renaming a field leaves lookups
      /// working, while changing the text after the colon breaks them.
      /// </summary>
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SProviderNotExported = "Elrevia.Vcl.MidConst:SProviderNotExported";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SNoDataProvider = "Elrevia.Vcl.MidConst:SNoDataProvider";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SInvalidDataPacket = "Elrevia.Vcl.MidConst:SInvalidDataPacket";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SRefreshError = "Elrevia.Vcl.MidConst:SRefreshError";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SProviderInvalid = "Elrevia.Vcl.MidConst:SProviderInvalid";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SServerNameBlank = "Elrevia.Vcl.MidConst:SServerNameBlank";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SRepositoryIdBlank = "Elrevia.Vcl.MidConst:SRepositoryIdBlank";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SAggsGroupingLevel = "Elrevia.Vcl.MidConst:SAggsGroupingLevel";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SAggsNoSuchLevel = "Elrevia.Vcl.MidConst:SAggsNoSuchLevel";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SNoCircularReference = "Elrevia.Vcl.MidConst:SNoCircularReference";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SErrorLoadingMidas = "Elrevia.Vcl.MidConst:SErrorLoadingMidas";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SCannotCreateDataSet = "Elrevia.Vcl.MidConst:SCannotCreateDataSet";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SInvalidClone = "Elrevia.Vcl.MidConst:SInvalidClone";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SCDSDlgOpenCaption = "Elrevia.Vcl.MidConst:SCDSDlgOpenCaption";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SNoConnectToBroker = "Elrevia.Vcl.MidConst:SNoConnectToBroker";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SSocketReadError = "Elrevia.Vcl.MidConst:SSocketReadError";
      /// <summary>
      /// Like every key in this run, the text after the colon repeats the field name exactly, so a
      /// new key should follow the same pattern.
      /// </summary>
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SInvalidProviderName = "Elrevia.Vcl.MidConst:SInvalidProviderName";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SBadVariantType = "Elrevia.Vcl.MidConst:SBadVariantType";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SInvalidAction = "Elrevia.Vcl.MidConst:SInvalidAction";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SNoParentConnection = "Elrevia.Vcl.MidConst:SNoParentConnection";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SBlankChildName = "Elrevia.Vcl.MidConst:SBlankChildName";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SInvalidResponse = "Elrevia.Vcl.MidConst:SInvalidResponse";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SRecordNotFound = "Elrevia.Vcl.MidConst:SRecordNotFound";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string STooManyRecordsModified = "Elrevia.Vcl.MidConst:STooManyRecordsModified";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SInvalidOptParamType = "Elrevia.Vcl.MidConst:SInvalidOptParamType";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SMissingDataSet = "Elrevia.Vcl.MidConst:SMissingDataSet";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SConstraintFailed = "Elrevia.Vcl.MidConst:SConstraintFailed";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SField = "Elrevia.Vcl.MidConst:SField";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SReadOnlyProvider = "Elrevia.Vcl.MidConst:SReadOnlyProvider";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SNoKeySpecified = "Elrevia.Vcl.MidConst:SNoKeySpecified";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SFieldNameTooLong = "Elrevia.Vcl.MidConst:SFieldNameTooLong";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SNoDataSets = "Elrevia.Vcl.MidConst:SNoDataSets";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SRecConstFail = "Elrevia.Vcl.MidConst:SRecConstFail";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SFieldConstFail = "Elrevia.Vcl.MidConst:SFieldConstFail";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SDefExprFail = "Elrevia.Vcl.MidConst:SDefExprFail";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SArrayElementError = "Elrevia.Vcl.MidConst:SArrayElementError";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SNoTableName = "Elrevia.Vcl.MidConst:SNoTableName";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SNoEditsAllowed = "Elrevia.Vcl.MidConst:SNoEditsAllowed";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SNoDeletesAllowed = "Elrevia.Vcl.MidConst:SNoDeletesAllowed";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SNoInsertsAllowed = "Elrevia.Vcl.MidConst:SNoInsertsAllowed";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SCannotChangeCommandText = "Elrevia.Vcl.MidConst:SCannotChangeCommandText";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SAggregatesActive = "Elrevia.Vcl.MidConst:SAggregatesActive";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SNoServers = "Elrevia.Vcl.MidConst:SNoServers";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SConnectionMissing = "Elrevia.Vcl.MidConst:SConnectionMissing";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SNoCircularConnection = "Elrevia.Vcl.MidConst:SNoCircularConnection";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SReturnError = "Elrevia.Vcl.MidConst:SReturnError";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SNoWinSock2 = "Elrevia.Vcl.MidConst:SNoWinSock2";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SURLRequired = "Elrevia.Vcl.MidConst:SURLRequired";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SDefaultURL = "Elrevia.Vcl.MidConst:SDefaultURL";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SInvalidURL = "Elrevia.Vcl.MidConst:SInvalidURL";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SServerIsBusy = "Elrevia.Vcl.MidConst:SServerIsBusy";
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SObjectNotAvailable = "Elrevia.Vcl.MidConst:SObjectNotAvailable";
      /// <summary>
      /// This is the last resource key; any key added later needs the same attribute and the same
      /// "Elrevia.Vcl.MidConst:" prefix.
      /// </summary>
      [Elrevia.Delphi.System.TResourceKeyStringAttribute]

      public const string SMasterNotOpen = "Elrevia.Vcl.MidConst:SMasterNotOpen";
      static Unit()
      {
         // Runs the runtime unit's static setup before Initialize; RunClassConstructor does
         // nothing if that constructor has already run.
         RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
         Initialize();
      }

      /// <summary>
      /// It is empty, so the static constructor's call to it has no effect, and a direct call
      /// changes nothing either.
      /// </summary>
      public static void Initialize()
      {
      }
   }
}
