/*
 * Declares string keys for log and error messages used around database evolution. Each key pairs
 * this namespace with the field's own name after a colon, so the text is a key and the message
 * wording is held elsewhere. The static constructor only triggers the System unit and calls an
 * empty hook, because const fields need no setup at run time.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Eco;
using Elrevia.Vcl;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Internal;
using Elrevia.Vcl.Classes;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
namespace Elrevia.Eco.Internal.DBEvolutorConst{
  public class Unit {
    /// <summary>
    /// Because these are const, the key text is copied into each assembly that uses it at compile
    /// time, so changing a value requires rebuilding those users. Renaming a field without changing
    /// its value breaks the namespace-colon-name pattern that every key here follows.
    /// </summary>
    [TResourceKeyString()]public const string sLogAddTable = "Elrevia.Eco.Internal.DBEvolutorConst:sLogAddTable";

    [TResourceKeyString()]public const string sLogAddColumn = "Elrevia.Eco.Internal.DBEvolutorConst:sLogAddColumn";

    [TResourceKeyString()]public const string sLogCommittingChanges = "Elrevia.Eco.Internal.DBEvolutorConst:sLogCommittingChanges";

    [TResourceKeyString()]public const string sLogRollbackChanges = "Elrevia.Eco.Internal.DBEvolutorConst:sLogRollbackChanges";

    [TResourceKeyString()]public const string sLogAddInstances = "Elrevia.Eco.Internal.DBEvolutorConst:sLogAddInstances";

    [TResourceKeyString()]public const string sLogMoveData = "Elrevia.Eco.Internal.DBEvolutorConst:sLogMoveData";

    [TResourceKeyString()]public const string sLogDeleteInstances = "Elrevia.Eco.Internal.DBEvolutorConst:sLogDeleteInstances";

    [TResourceKeyString()]public const string sLogDropIndex = "Elrevia.Eco.Internal.DBEvolutorConst:sLogDropIndex";

    [TResourceKeyString()]public const string sLogDropColumn = "Elrevia.Eco.Internal.DBEvolutorConst:sLogDropColumn";

    [TResourceKeyString()]public const string sLogDropTable = "Elrevia.Eco.Internal.DBEvolutorConst:sLogDropTable";

    /// <summary>
    /// The keys continue the same pattern for messages not prefixed sLog; the attribute and format
    /// are identical to the log keys above.
    /// </summary>
    [TResourceKeyString()]public const string sPersistenceHandleActive = "Elrevia.Eco.Internal.DBEvolutorConst:sPersistenceHandleActive";

    [TResourceKeyString()]public const string sLogHeader = "Elrevia.Eco.Internal.DBEvolutorConst:sLogHeader";

    [TResourceKeyString()]public const string sSourceDBIDnotFound = "Elrevia.Eco.Internal.DBEvolutorConst:sSourceDBIDnotFound";

    [TResourceKeyString()]public const string sMapperChangedDataLoss = "Elrevia.Eco.Internal.DBEvolutorConst:sMapperChangedDataLoss";

    [TResourceKeyString()]public const string sChangedConcreteToAbstract = "Elrevia.Eco.Internal.DBEvolutorConst:sChangedConcreteToAbstract";

    [TResourceKeyString()]public const string sIllegalChangeToAbstract = "Elrevia.Eco.Internal.DBEvolutorConst:sIllegalChangeToAbstract";

    [TResourceKeyString()]public const string sColumnDataLoss = "Elrevia.Eco.Internal.DBEvolutorConst:sColumnDataLoss";

    [TResourceKeyString()]public const string sClassNoLongerExists = "Elrevia.Eco.Internal.DBEvolutorConst:sClassNoLongerExists";

    [TResourceKeyString()]public const string sClassIsRenamed = "Elrevia.Eco.Internal.DBEvolutorConst:sClassIsRenamed";

    /// <summary>
    /// The last key follows the same rule; any new key should copy it, with its own field name
    /// after the colon.
    /// </summary>
    [TResourceKeyString()]public const string sNotNullWithNoDefaultValue = "Elrevia.Eco.Internal.DBEvolutorConst:sNotNullWithNoDefaultValue";
    /// <summary>
    /// Only the System unit is triggered; none of the keys depends on another unit being
    /// initialized.
    /// </summary>
    static Unit() {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      InitializeUnit();
    }

    public static void InitializeUnit() {
    }
  }
}
