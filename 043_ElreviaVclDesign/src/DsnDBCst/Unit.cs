/*
 * Declares the resource keys for this design-time database package as string constants. No other
 * state is kept. Each value is the namespace "Elrevia.Vcl.Design.DsnDBCst", a colon and the
 * constant's own name, and each carries TResourceKeyString. TDBGridColumnsEditor shows the use: it
 * passes typeof(DsnDBCst.Unit) and SDeleteColumnsQuestion to LoadResString and shows the text
 * returned. The static constructor only makes sure the System unit is initialized, and
 * EnsureLoaded gives callers a method to call to trigger it.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.DsnDBCst
{
	/// <summary>
	/// Because the fields are const, their values are compiled into every caller, so changing a
	/// value has no effect until those callers are rebuilt. Reading a const also never triggers the
	/// static constructor below.
	/// </summary>
	public class Unit
	{
		/// <summary>
		/// The key suffix equals the identifier. Names within a class are unique, so no two keys
		/// collide, and a new entry should follow the same pattern to stay unique.
		/// </summary>
		[Delphi.System.TResourceKeyString]
		public const string srDAccess = "Elrevia.Vcl.Design.DsnDBCst:srDAccess";
		[Delphi.System.TResourceKeyString]
		public const string srDControls = "Elrevia.Vcl.Design.DsnDBCst:srDControls";
		[Delphi.System.TResourceKeyString]
		public const string srWin31 = "Elrevia.Vcl.Design.DsnDBCst:srWin31";
		[Delphi.System.TResourceKeyString]
		public const string srMidas = "Elrevia.Vcl.Design.DsnDBCst:srMidas";
		[Delphi.System.TResourceKeyString]
		public const string SProperty = "Elrevia.Vcl.Design.DsnDBCst:SProperty";
		[Delphi.System.TResourceKeyString]
		public const string SInvalidFieldClass = "Elrevia.Vcl.Design.DsnDBCst:SInvalidFieldClass";
		[Delphi.System.TResourceKeyString]
		public const string SInvalidBaseClass = "Elrevia.Vcl.Design.DsnDBCst:SInvalidBaseClass";
		[Delphi.System.TResourceKeyString]
		public const string sBusinessPage = "Elrevia.Vcl.Design.DsnDBCst:sBusinessPage";
		[Delphi.System.TResourceKeyString]
		public const string SExpertMenuItem = "Elrevia.Vcl.Design.DsnDBCst:SExpertMenuItem";
		[Delphi.System.TResourceKeyString]
		public const string STemplateName = "Elrevia.Vcl.Design.DsnDBCst:STemplateName";
		[Delphi.System.TResourceKeyString]
		public const string SComment = "Elrevia.Vcl.Design.DsnDBCst:SComment";
		[Delphi.System.TResourceKeyString]
		public const string SDbExplorerMenuItem = "Elrevia.Vcl.Design.DsnDBCst:SDbExplorerMenuItem";
		[Delphi.System.TResourceKeyString]
		public const string SSQLMonitorMenuItem = "Elrevia.Vcl.Design.DsnDBCst:SSQLMonitorMenuItem";
		[Delphi.System.TResourceKeyString]
		public const string SSqlMonitorExec = "Elrevia.Vcl.Design.DsnDBCst:SSqlMonitorExec";
		[Delphi.System.TResourceKeyString]
		public const string SDSConfirmDeleteAll = "Elrevia.Vcl.Design.DsnDBCst:SDSConfirmDeleteAll";
		[Delphi.System.TResourceKeyString]
		public const string SDSMustBeSpecified = "Elrevia.Vcl.Design.DsnDBCst:SDSMustBeSpecified";
		[Delphi.System.TResourceKeyString]
		public const string SDSDataFieldOnOpenTable = "Elrevia.Vcl.Design.DsnDBCst:SDSDataFieldOnOpenTable";
		[Delphi.System.TResourceKeyString]
		public const string SDSLinkForms = "Elrevia.Vcl.Design.DsnDBCst:SDSLinkForms";
		[Delphi.System.TResourceKeyString]
		public const string SDSNoAttrs = "Elrevia.Vcl.Design.DsnDBCst:SDSNoAttrs";
		[Delphi.System.TResourceKeyString]
		public const string SDSAttrExists = "Elrevia.Vcl.Design.DsnDBCst:SDSAttrExists";
		[Delphi.System.TResourceKeyString]
		public const string SDSFieldNotInDict = "Elrevia.Vcl.Design.DsnDBCst:SDSFieldNotInDict";
		[Delphi.System.TResourceKeyString]
		public const string SDSNone = "Elrevia.Vcl.Design.DsnDBCst:SDSNone";
		[Delphi.System.TResourceKeyString]
		public const string SSimpleTable = "Elrevia.Vcl.Design.DsnDBCst:SSimpleTable";
		[Delphi.System.TResourceKeyString]
		public const string SMasterTable = "Elrevia.Vcl.Design.DsnDBCst:SMasterTable";
		[Delphi.System.TResourceKeyString]
		public const string SDetailTable = "Elrevia.Vcl.Design.DsnDBCst:SDetailTable";
		[Delphi.System.TResourceKeyString]
		public const string SLocalFilter = "Elrevia.Vcl.Design.DsnDBCst:SLocalFilter";
		[Delphi.System.TResourceKeyString]
		public const string SRemoteFilter = "Elrevia.Vcl.Design.DsnDBCst:SRemoteFilter";
		[Delphi.System.TResourceKeyString]
		public const string SInvalidAliasName = "Elrevia.Vcl.Design.DsnDBCst:SInvalidAliasName";
		[Delphi.System.TResourceKeyString]
		public const string SCancel = "Elrevia.Vcl.Design.DsnDBCst:SCancel";
		[Delphi.System.TResourceKeyString]
		public const string sDatabaseMenu = "Elrevia.Vcl.Design.DsnDBCst:sDatabaseMenu";
		[Delphi.System.TResourceKeyString]
		public const string sDatabaseMenuHandler = "Elrevia.Vcl.Design.DsnDBCst:sDatabaseMenuHandler";
		[Delphi.System.TResourceKeyString]
		public const string SPrimaryIndex = "Elrevia.Vcl.Design.DsnDBCst:SPrimaryIndex";
		[Delphi.System.TResourceKeyString]
		public const string SPrivate = "Elrevia.Vcl.Design.DsnDBCst:SPrivate";
		[Delphi.System.TResourceKeyString]
		public const string SPublic = "Elrevia.Vcl.Design.DsnDBCst:SPublic";
		/// <summary>
		/// AddAllFieldsClick loads this key for its Yes/No/Cancel prompt, which it shows only when
		/// the grid's columns are customized and non-empty.
		/// </summary>
		[Delphi.System.TResourceKeyString]
		public const string SDeleteColumnsQuestion = "Elrevia.Vcl.Design.DsnDBCst:SDeleteColumnsQuestion";
		[Delphi.System.TResourceKeyString]
		public const string SColEditCaption = "Elrevia.Vcl.Design.DsnDBCst:SColEditCaption";
		[Delphi.System.TResourceKeyString]
		public const string SSelectRemoteServer = "Elrevia.Vcl.Design.DsnDBCst:SSelectRemoteServer";
		[Delphi.System.TResourceKeyString]
		public const string SComputerNameDialogNotSupported = "Elrevia.Vcl.Design.DsnDBCst:SComputerNameDialogNotSupported";
		[Delphi.System.TResourceKeyString]
		public const string SExportProvider = "Elrevia.Vcl.Design.DsnDBCst:SExportProvider";
		[Delphi.System.TResourceKeyString]
		public const string SClientDSAssignData = "Elrevia.Vcl.Design.DsnDBCst:SClientDSAssignData";
		[Delphi.System.TResourceKeyString]
		public const string SLoadFromFile = "Elrevia.Vcl.Design.DsnDBCst:SLoadFromFile";
		[Delphi.System.TResourceKeyString]
		public const string SLoadFromBinaryFile = "Elrevia.Vcl.Design.DsnDBCst:SLoadFromBinaryFile";
		[Delphi.System.TResourceKeyString]
		public const string SSaveToFile = "Elrevia.Vcl.Design.DsnDBCst:SSaveToFile";
		[Delphi.System.TResourceKeyString]
		public const string SSaveToBinaryFile = "Elrevia.Vcl.Design.DsnDBCst:SSaveToBinaryFile";
		[Delphi.System.TResourceKeyString]
		public const string SSaveToXmlFile = "Elrevia.Vcl.Design.DsnDBCst:SSaveToXmlFile";
		[Delphi.System.TResourceKeyString]
		public const string SSaveToXmlUTF8File = "Elrevia.Vcl.Design.DsnDBCst:SSaveToXmlUTF8File";
		[Delphi.System.TResourceKeyString]
		public const string SClientDSClearData = "Elrevia.Vcl.Design.DsnDBCst:SClientDSClearData";
		[Delphi.System.TResourceKeyString]
		public const string SCreateDataSet = "Elrevia.Vcl.Design.DsnDBCst:SCreateDataSet";
		[Delphi.System.TResourceKeyString]
		public const string SClientDataSetEditor = "Elrevia.Vcl.Design.DsnDBCst:SClientDataSetEditor";
		[Delphi.System.TResourceKeyString]
		public const string SClientDataFilter = "Elrevia.Vcl.Design.DsnDBCst:SClientDataFilter";
		[Delphi.System.TResourceKeyString]
		public const string SXMLClientDataFilter = "Elrevia.Vcl.Design.DsnDBCst:SXMLClientDataFilter";
		[Delphi.System.TResourceKeyString]
		public const string SAllClientDataFilter = "Elrevia.Vcl.Design.DsnDBCst:SAllClientDataFilter";
		[Delphi.System.TResourceKeyString]
		public const string SFetchParams = "Elrevia.Vcl.Design.DsnDBCst:SFetchParams";
		[Delphi.System.TResourceKeyString]
		public const string SIBUpdateSQLEditor = "Elrevia.Vcl.Design.DsnDBCst:SIBUpdateSQLEditor";
		[Delphi.System.TResourceKeyString]
		public const string SExecute = "Elrevia.Vcl.Design.DsnDBCst:SExecute";
		[Delphi.System.TResourceKeyString]
		public const string SControlInRemoteDataModule = "Elrevia.Vcl.Design.DsnDBCst:SControlInRemoteDataModule";
		[Delphi.System.TResourceKeyString]
		public const string SMissingDataSource = "Elrevia.Vcl.Design.DsnDBCst:SMissingDataSource";
		[Delphi.System.TResourceKeyString]
		public const string SLinkDesigner = "Elrevia.Vcl.Design.DsnDBCst:SLinkDesigner";
		[Delphi.System.TResourceKeyString]
		public const string SPrimary = "Elrevia.Vcl.Design.DsnDBCst:SPrimary";
		[Delphi.System.TResourceKeyString]
		public const string SDatasetDesigner = "Elrevia.Vcl.Design.DsnDBCst:SDatasetDesigner";
		[Delphi.System.TResourceKeyString]
		public const string SDBGridColEditor = "Elrevia.Vcl.Design.DsnDBCst:SDBGridColEditor";
		[Delphi.System.TResourceKeyString]
		public const string SDatasetEditor = "Elrevia.Vcl.Design.DsnDBCst:SDatasetEditor";
		[Delphi.System.TResourceKeyString]
		public const string SFKInternalCalc = "Elrevia.Vcl.Design.DsnDBCst:SFKInternalCalc";
		[Delphi.System.TResourceKeyString]
		public const string SFKAggregate = "Elrevia.Vcl.Design.DsnDBCst:SFKAggregate";
		[Delphi.System.TResourceKeyString]
		public const string SMidasCategoryName = "Elrevia.Vcl.Design.DsnDBCst:SMidasCategoryName";
		[Delphi.System.TResourceKeyString]
		public const string SMidasCategoryDesc = "Elrevia.Vcl.Design.DsnDBCst:SMidasCategoryDesc";
		[Delphi.System.TResourceKeyString]
		public const string SRetrieveAttributes = "Elrevia.Vcl.Design.DsnDBCst:SRetrieveAttributes";
		[Delphi.System.TResourceKeyString]
		public const string SSaveAttributes = "Elrevia.Vcl.Design.DsnDBCst:SSaveAttributes";
		[Delphi.System.TResourceKeyString]
		public const string SSaveAttributesAs = "Elrevia.Vcl.Design.DsnDBCst:SSaveAttributesAs";
		[Delphi.System.TResourceKeyString]
		public const string SAssociateAttributes = "Elrevia.Vcl.Design.DsnDBCst:SAssociateAttributes";
		[Delphi.System.TResourceKeyString]
		public const string SUnassociateAttributes = "Elrevia.Vcl.Design.DsnDBCst:SUnassociateAttributes";
		[Delphi.System.TResourceKeyString]
		public const string srBDE = "Elrevia.Vcl.Design.DsnDBCst:srBDE";
		[Delphi.System.TResourceKeyString]
		public const string srADO = "Elrevia.Vcl.Design.DsnDBCst:srADO";
		[Delphi.System.TResourceKeyString]
		public const string srSQL = "Elrevia.Vcl.Design.DsnDBCst:srSQL";
		[Delphi.System.TResourceKeyString]
		public const string SADOConnectionEditor = "Elrevia.Vcl.Design.DsnDBCst:SADOConnectionEditor";
		[Delphi.System.TResourceKeyString]
		public const string SCommandExecute = "Elrevia.Vcl.Design.DsnDBCst:SCommandExecute";
		[Delphi.System.TResourceKeyString]
		public const string SADODataFilter = "Elrevia.Vcl.Design.DsnDBCst:SADODataFilter";
		[Delphi.System.TResourceKeyString]
		public const string SSimpleDSEditDS = "Elrevia.Vcl.Design.DsnDBCst:SSimpleDSEditDS";
		[Delphi.System.TResourceKeyString]
		public const string SSimpleDSEditConn = "Elrevia.Vcl.Design.DsnDBCst:SSimpleDSEditConn";
		/// <summary>
		/// Ensures the System unit's class constructor has run before EnsureLoaded, whose body is
		/// empty.
		/// </summary>
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Delphi.System.Unit).TypeHandle);
			EnsureLoaded();
		}
		/// <summary>
		/// Calling any static method runs this type's static constructor first, so callers invoke
		/// this to initialize the type, because const reads alone do not.
		/// </summary>
		public static void EnsureLoaded()
		{
		}
	}
}
