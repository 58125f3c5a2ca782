namespace Elrevia.Eco.Internal.BoldOclRTDebug
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Eco;
    using Elrevia.Eco.Internal.BoldBase;
    using Elrevia.Eco.Internal.BoldElements;
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public abstract partial class TBoldOclRTDebugger
    {
        /// <summary>
        /// Forces the class constructor of this namespace's Unit to run before any debugger type is
        /// used. That in turn initialises the system, BoldBase and BoldElements units in the order
        /// that Unit lists them.
        /// </summary>
        static TBoldOclRTDebugger()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Parameterless constructor needed by subclasses, since the class itself is abstract.
        /// </summary>
        public TBoldOclRTDebugger()
        {
        }

        /// <summary>
        /// The members from Free through Dispatch forward to TObjectHelper, so that this class
        /// exposes the same object protocol as other runtime classes. The static members take the
        /// metaclass as Self because they operate on the class, not on an instance.
        /// </summary>
        public void Free() => 
            TObjectHelper.Free(this);

        [return: TAliasType(typeof(TClass))]
        public TClass ClassType() => 
            TObjectHelper.ClassType(this);

        public static string ClassName(MetaClass Self) => 
            TObjectHelper.ClassName(Self);

        public static bool ClassNameIs(MetaClass Self, [In] string Name) => 
            TObjectHelper.ClassNameIs(Self, Name);

        [return: TAliasType(typeof(TClass))]
        public static TClass ClassParent(MetaClass Self) => 
            TObjectHelper.ClassParent(Self);

        public static Type ClassInfo(MetaClass Self) => 
            TObjectHelper.ClassInfo(Self);

        public static bool InheritsFrom(MetaClass Self, TClass AClass) => 
            TObjectHelper.InheritsFrom(Self, AClass);

        public static MemberInfo MethodAddress(MetaClass Self, [In] string AName) => 
            TObjectHelper.MethodAddress(Self, AName);

        public static string MethodName(MetaClass Self, MemberInfo ACode) => 
            TObjectHelper.MethodName(Self, ACode);

        public object FieldAddress([In] string AName) => 
            TObjectHelper.FieldAddress(this, AName);

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Subclasses report whether a stored fix exists for the given OCL expression evaluated in
        /// the given context type.
        /// </summary>
        public abstract bool HasFixFor([In] string Ocl, TBoldElementTypeInfo Context);
        /// <summary>
        /// Returns the replacement expression for an OCL text and context. Callers are expected to
        /// check HasFixFor first, because the result when no fix exists is left to the subclass.
        /// </summary>
        public abstract string GetFixFor([In] string Ocl, TBoldElementTypeInfo Context);
        /// <summary>
        /// Records a fix for an OCL expression in a context, together with the component path and
        /// message that identify where the faulty expression was found. The boolean result is
        /// defined by the subclass.
        /// </summary>
        public abstract bool AddFixFor([In] string Ocl, TBoldElementTypeInfo Context, [In] string ComponentPath, string Message);
    }

    public class Unit
    {
        /// <summary>
        /// Each Unit class constructor first forces the constructors of the units it depends on,
        /// then calls Initialization. This reproduces unit initialisation order: dependencies are
        /// always initialised before this unit's own Initialization runs.
        /// </summary>
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
            Initialization();
        }

        public static void Initialization()
        {
        }
    }
}

namespace Elrevia.Eco.Internal.BoldSharedStrings
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Eco;
    using Elrevia.Eco.Internal.BoldBase;
    using Elrevia.Eco.Internal.BoldDefs;
    using Elrevia.Eco.Internal.BoldHashIndexes;
    using Elrevia.Eco.Internal.BoldIndexableList;
    using Elrevia.Eco.Internal.BoldUtils;
    using System;
    using System.Runtime.CompilerServices;

    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldHashIndexes.Unit).TypeHandle);
            // Registers Finalization with the runtime's finalize handling, so the shared string
            // manager created on demand is released when the unit is torn down. It is registered
            // after the dependent units' class constructors have run and before Initialization.
            Elrevia.Delphi.System.Unit.__na72c6c8fc57917a5275fac75(new _FinalizeHandler(Unit.Finalization));
            Initialization();
        }

        /// <summary>
        /// Returns the single shared string manager and creates it on the first call. The null
        /// check and assignment are not locked, so two threads making the first call at the same
        /// moment can each create an instance, and only the last assignment is kept.
        /// </summary>
        public static TBoldSharedStringManager BoldSharedStringManager()
        {
            if (SharedStringManagerInstance == null)
            {
                SharedStringManagerInstance = new TBoldSharedStringManager();
            }
            return SharedStringManagerInstance;
        }

        /// <summary>
        /// Frees the lazily created manager and leaves SharedStringManagerInstance null, so a later
        /// call to BoldSharedStringManager builds a new instance instead of returning a freed one.
        /// When no manager was ever created, the instance is already null when handed to
        /// FreeAndNil.
        /// </summary>
        public static void Finalization()
        {
            try
            {
                // FreeAndNil takes an object by reference, so the typed field is copied into an
                // object local, freed and cleared there, then copied back. Assigning obj2 back is
                // what actually nulls the field.
                object obj2 = SharedStringManagerInstance as object;
                Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref obj2);
                SharedStringManagerInstance = obj2 as TBoldSharedStringManager;
            }
            finally
            {
            }
        }

        public static void Initialization()
        {
        }

        /// <summary>
        /// InitState starts at -1 and is not changed by any code in this unit.
        /// </summary>
        internal static int InitState = -1;
        /// <summary>
        /// Stays null until BoldSharedStringManager is first called, and is set back to null by
        /// Finalization.
        /// </summary>
        internal static TBoldSharedStringManager SharedStringManagerInstance = null;
    }
}

namespace Elrevia.Eco.Internal.BoldNameExpanderConst
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Each constant is a resource key of the form "namespace:identifier". The key text is used to
    /// look up the localised message, so renaming a constant's value breaks that lookup even when
    /// the constant name stays the same.
    /// </summary>
    public class Unit
    {
        [TResourceKeyString]
        public const string sValidationErrorInvalidChars = "Elrevia.Eco.Internal.BoldNameExpanderConst:sValidationErrorInvalidChars";
        [TResourceKeyString]
        public const string sValidationErrorNameTooLong = "Elrevia.Eco.Internal.BoldNameExpanderConst:sValidationErrorNameTooLong";
        [TResourceKeyString]
        public const string sValidationErrorNameEmpty = "Elrevia.Eco.Internal.BoldNameExpanderConst:sValidationErrorNameEmpty";
        [TResourceKeyString]
        public const string sValidationErrorDelphiIllegalFirstChar = "Elrevia.Eco.Internal.BoldNameExpanderConst:sValidationErrorDelphiIllegalFirstChar";
        [TResourceKeyString]
        public const string sValidationErrorExpressionIllegalFirstChar = "Elrevia.Eco.Internal.BoldNameExpanderConst:sValidationErrorExpressionIllegalFirstChar";

        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            Initialization();
        }

        public static void Initialization()
        {
        }
    }
}

namespace Elrevia.Eco.Prototypes
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Eco;
    using Elrevia.Eco.Internal.BoldDefs;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
            Initialization();
        }

        public static void Initialization()
        {
        }
    }

    /// <summary>
    /// Supplies the current time on request, so that callers can substitute their own time source.
    /// </summary>
    public delegate DateTime GetTimeEvent();
}

namespace Elrevia.Eco.AbstractModelValidator
{
    using System;

    /// <summary>
    /// The numeric values are stored as bytes and do not follow declaration order: None is 0,
    /// Delphi 1, Cpp 2 and CSharp 3. Keep these values fixed if they are persisted or compared
    /// numerically.
    /// </summary>
    public enum ModelValidatorSourceLanguage : byte
    {
        mvslCpp = 2,
        mvslCSharp = 3,
        mvslDelphi = 1,
        mvslNone = 0
    }
}

namespace Elrevia.Eco.Internal.BoldSystem
{
    using Elrevia.Delphi;
    using System;

    /// <summary>
    /// Gives internal code access to an object's locator without exposing it through the public
    /// object interface.
    /// </summary>
    public interface IInternalObjectAccess
    {
        TBoldObjectLocator GetInternalLocator();
    }
}

namespace Elrevia.Eco.Internal.BoldTaggedValueSupport
{
    using System;

    /// <summary>
    /// Byte-sized enum in which bastBold is the zero value.
    /// </summary>
    public enum TBoldAttributeKind : byte
    {
        bastBold = 0,
        bastDelphi = 1
    }

    /// <summary>
    /// nccDefault is zero, so an uninitialised field means "use the default" rather than an
    /// explicit false.
    /// </summary>
    public enum TBoldNationalCharConversion : byte
    {
        nccDefault = 0,
        nccFalse = 1,
        nccTrue = 2
    }

    /// <summary>
    /// pkNone is zero, so a default value means that no access kind has been assigned.
    /// </summary>
    public enum TDelphiPropertyAccessKind : byte
    {
        pkField = 1,
        pkNone = 0,
        pkPrivateMethod = 2,
        pkProtectedVirtualMethod = 3
    }
}

namespace Elrevia.Eco.Internal.BoldWinLayer
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class Unit
    {
        /// <summary>
        /// Window message code for paint requests, used with PostMessage and SendMessage.
        /// </summary>
        public const byte WM_PAINT = 15;

        /// <summary>
        /// PostMessage queues the message and returns without waiting. SetLastError lets
        /// Marshal.GetLastWin32Error report why a false result occurred.
        /// </summary>
        [DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)]
        public static extern LongBool PostMessage([HWND] uint hWnd, uint Msg, int wParam, int lParam);
        /// <summary>
        /// SendMessage blocks until the target window's thread has processed the message. Calling
        /// it for a window owned by a busy or waiting thread can stall the caller.
        /// </summary>
        [DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)]
        public static extern int SendMessage([HWND] uint hWnd, uint Msg, int wParam, int lParam);
        /// <summary>
        /// Returns the native id of the calling thread. It can be compared with a window's owning
        /// thread to choose between posting and sending a message.
        /// </summary>
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, SetLastError=true)]
        public static extern uint GetCurrentThreadId();

        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            Initialization();
        }

        public static void Initialization()
        {
        }
    }
}

namespace Elrevia.Eco.Internal.BoldEnvironmentIDE
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Eco.Internal.BoldEnvironment;
    using System;
    using System.Runtime.CompilerServices;

    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldEnvironment.Unit).TypeHandle);
            Initialization();
        }

        /// <summary>
        /// Marks the environment as running inside the IDE. The BoldEnvironment unit is initialised
        /// first by the class constructor, so this assignment is not overwritten by that unit's own
        /// initialisation.
        /// </summary>
        public static void Initialization()
        {
            Elrevia.Eco.Internal.BoldEnvironment.Unit.BoldInternalRunningInIDE = true;
        }
    }
}

namespace Elrevia.Eco.ModelValidatorConsts
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Resource keys for model validator log lines, errors, warnings and hints. Keys whose names
    /// end in Exists2 sit alongside the matching Exists keys as separate messages. The same
    /// namespace-plus-name format as the other resource units applies.
    /// </summary>
    public class Unit
    {
        [TResourceKeyString]
        public const string sLogValidatingModel = "Elrevia.Eco.ModelValidatorConsts:sLogValidatingModel";
        [TResourceKeyString]
        public const string sErrorTypeNameDictionaryNotAvailable = "Elrevia.Eco.ModelValidatorConsts:sErrorTypeNameDictionaryNotAvailable";
        [TResourceKeyString]
        public const string sErrorUnknownLanguage = "Elrevia.Eco.ModelValidatorConsts:sErrorUnknownLanguage";
        [TResourceKeyString]
        public const string sHintDefaultMapperUsed = "Elrevia.Eco.ModelValidatorConsts:sHintDefaultMapperUsed";
        [TResourceKeyString]
        public const string sUMVModelNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVModelNameEmpty";
        [TResourceKeyString]
        public const string sUMVModelUnknownMapper = "Elrevia.Eco.ModelValidatorConsts:sUMVModelUnknownMapper";
        [TResourceKeyString]
        public const string sUMVClassNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVClassNameEmpty";
        [TResourceKeyString]
        public const string sUMVClassNameExists = "Elrevia.Eco.ModelValidatorConsts:sUMVClassNameExists";
        [TResourceKeyString]
        public const string sUMVClassUnknownMapper = "Elrevia.Eco.ModelValidatorConsts:sUMVClassUnknownMapper";
        [TResourceKeyString]
        public const string sUMVDelphiNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVDelphiNameEmpty";
        [TResourceKeyString]
        public const string sUMVDelphiNameInvalid = "Elrevia.Eco.ModelValidatorConsts:sUMVDelphiNameInvalid";
        [TResourceKeyString]
        public const string sUMVDelphiNameReserved = "Elrevia.Eco.ModelValidatorConsts:sUMVDelphiNameReserved";
        [TResourceKeyString]
        public const string sUMVDelphiNameExists = "Elrevia.Eco.ModelValidatorConsts:sUMVDelphiNameExists";
        [TResourceKeyString]
        public const string sUMVDelphiNameExists2 = "Elrevia.Eco.ModelValidatorConsts:sUMVDelphiNameExists2";
        [TResourceKeyString]
        public const string sUMVCppNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVCppNameEmpty";
        [TResourceKeyString]
        public const string sUMVCppNameInvalid = "Elrevia.Eco.ModelValidatorConsts:sUMVCppNameInvalid";
        [TResourceKeyString]
        public const string sUMVCppNameReserved = "Elrevia.Eco.ModelValidatorConsts:sUMVCppNameReserved";
        [TResourceKeyString]
        public const string sUMVCppNameExists = "Elrevia.Eco.ModelValidatorConsts:sUMVCppNameExists";
        [TResourceKeyString]
        public const string sUMVCppNameExists2 = "Elrevia.Eco.ModelValidatorConsts:sUMVCppNameExists2";
        [TResourceKeyString]
        public const string sUMVCSharpNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVCSharpNameEmpty";
        [TResourceKeyString]
        public const string sUMVCSharpNameInvalid = "Elrevia.Eco.ModelValidatorConsts:sUMVCSharpNameInvalid";
        [TResourceKeyString]
        public const string sUMVCSharpNameReserved = "Elrevia.Eco.ModelValidatorConsts:sUMVCSharpNameReserved";
        [TResourceKeyString]
        public const string sUMVCSharpNameExists = "Elrevia.Eco.ModelValidatorConsts:sUMVCSharpNameExists";
        [TResourceKeyString]
        public const string sUMVCSharpNameExists2 = "Elrevia.Eco.ModelValidatorConsts:sUMVCSharpNameExists2";
        [TResourceKeyString]
        public const string sUMVUnitNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVUnitNameEmpty";
        [TResourceKeyString]
        public const string sUMVExpressionNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVExpressionNameEmpty";
        [TResourceKeyString]
        public const string sUMVExpressionNameInvalid = "Elrevia.Eco.ModelValidatorConsts:sUMVExpressionNameInvalid";
        [TResourceKeyString]
        public const string sUMVExpressionNameOCLReserved = "Elrevia.Eco.ModelValidatorConsts:sUMVExpressionNameOCLReserved";
        [TResourceKeyString]
        public const string sUMVExpressionNameExists = "Elrevia.Eco.ModelValidatorConsts:sUMVExpressionNameExists";
        [TResourceKeyString]
        public const string sUMVExpressionNameExists2 = "Elrevia.Eco.ModelValidatorConsts:sUMVExpressionNameExists2";
        [TResourceKeyString]
        public const string sUMVSQLTableNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVSQLTableNameEmpty";
        [TResourceKeyString]
        public const string sUMVSQLColumnNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVSQLColumnNameEmpty";
        [TResourceKeyString]
        public const string sUMVTableNameInvalid = "Elrevia.Eco.ModelValidatorConsts:sUMVTableNameInvalid";
        [TResourceKeyString]
        public const string sUMVTableNameSQLReserved = "Elrevia.Eco.ModelValidatorConsts:sUMVTableNameSQLReserved";
        [TResourceKeyString]
        public const string sUMVTableNameExists = "Elrevia.Eco.ModelValidatorConsts:sUMVTableNameExists";
        [TResourceKeyString]
        public const string sUMVColumnNameInvalid = "Elrevia.Eco.ModelValidatorConsts:sUMVColumnNameInvalid";
        [TResourceKeyString]
        public const string sUMVColumnNameSQLReserved = "Elrevia.Eco.ModelValidatorConsts:sUMVColumnNameSQLReserved";
        [TResourceKeyString]
        public const string sUMVColumnNameExists = "Elrevia.Eco.ModelValidatorConsts:sUMVColumnNameExists";
        [TResourceKeyString]
        public const string sUMVMemberNameEmpty = "Elrevia.Eco.ModelValidatorConsts:sUMVMemberNameEmpty";
        [TResourceKeyString]
        public const string sUMVMemberNameExists = "Elrevia.Eco.ModelValidatorConsts:sUMVMemberNameExists";
        [TResourceKeyString]
        public const string sUMVAttributeUnknownType = "Elrevia.Eco.ModelValidatorConsts:sUMVAttributeUnknownType";
        [TResourceKeyString]
        public const string sUMVAttributeUnknownMapper = "Elrevia.Eco.ModelValidatorConsts:sUMVAttributeUnknownMapper";
        [TResourceKeyString]
        public const string sUMVAttributeCantStore = "Elrevia.Eco.ModelValidatorConsts:sUMVAttributeCantStore";
        [TResourceKeyString]
        public const string sUMVAssociationEndIsMultiWithOtherEndComposite = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationEndIsMultiWithOtherEndComposite";
        [TResourceKeyString]
        public const string sUMVAssociationEndUnknownClass = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationEndUnknownClass";
        [TResourceKeyString]
        public const string sUMVAssociationEndUnknownMapper = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationEndUnknownMapper";
        [TResourceKeyString]
        public const string sUMVAssociationEndCantStore = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationEndCantStore";
        [TResourceKeyString]
        public const string sUMVInvalidAssociationEndIndirectAndEmbed = "Elrevia.Eco.ModelValidatorConsts:sUMVInvalidAssociationEndIndirectAndEmbed";
        [TResourceKeyString]
        public const string sUMVInvalidAssociationEndMultiAndEmbed = "Elrevia.Eco.ModelValidatorConsts:sUMVInvalidAssociationEndMultiAndEmbed";
        [TResourceKeyString]
        public const string sUMVInvalidAssociationEndOrderedandSingle = "Elrevia.Eco.ModelValidatorConsts:sUMVInvalidAssociationEndOrderedandSingle";
        [TResourceKeyString]
        public const string sUMVSingleAssociationEndsEmbeddedInBothEnds = "Elrevia.Eco.ModelValidatorConsts:sUMVSingleAssociationEndsEmbeddedInBothEnds";
        [TResourceKeyString]
        public const string sUMVAssociationNeedsTwoRoles = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationNeedsTwoRoles";
        [TResourceKeyString]
        public const string sUMVAssociationEndNeedsType = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationEndNeedsType";
        [TResourceKeyString]
        public const string sUMVDerivedAssociationCanNotHaveClass = "Elrevia.Eco.ModelValidatorConsts:sUMVDerivedAssociationCanNotHaveClass";
        [TResourceKeyString]
        public const string sUMVAssociationM2MNeedsClass = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationM2MNeedsClass";
        [TResourceKeyString]
        public const string sUMVAssociationRolesNeedClass = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationRolesNeedClass";
        [TResourceKeyString]
        public const string sUMVAssociationClassCannotBePart = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationClassCannotBePart";
        [TResourceKeyString]
        public const string sUMVPersistenceSubClass = "Elrevia.Eco.ModelValidatorConsts:sUMVPersistenceSubClass";
        [TResourceKeyString]
        public const string sUMVParentMappedClass = "Elrevia.Eco.ModelValidatorConsts:sUMVParentMappedClass";
        [TResourceKeyString]
        public const string sUMVChildrenMappedClass = "Elrevia.Eco.ModelValidatorConsts:sUMVChildrenMappedClass";
        [TResourceKeyString]
        public const string sUMVImportedMappedClass = "Elrevia.Eco.ModelValidatorConsts:sUMVImportedMappedClass";
        [TResourceKeyString]
        public const string sUMVRecursiveMapping = "Elrevia.Eco.ModelValidatorConsts:sUMVRecursiveMapping";
        [TResourceKeyString]
        public const string sUMVParentMappedWithNotNullAttribute = "Elrevia.Eco.ModelValidatorConsts:sUMVParentMappedWithNotNullAttribute";
        [TResourceKeyString]
        public const string sUMVAttributeDerivedAndPersistent = "Elrevia.Eco.ModelValidatorConsts:sUMVAttributeDerivedAndPersistent";
        [TResourceKeyString]
        public const string sUMVAssociationDerivedAndPersistent = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationDerivedAndPersistent";
        [TResourceKeyString]
        public const string sUMVAssociationWithTwoAggregatedEnds = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationWithTwoAggregatedEnds";
        [TResourceKeyString]
        public const string sUMVBoldTableReservedWord = "Elrevia.Eco.ModelValidatorConsts:sUMVBoldTableReservedWord";
        [TResourceKeyString]
        public const string sUMVBoldColumnReservedWord = "Elrevia.Eco.ModelValidatorConsts:sUMVBoldColumnReservedWord";
        [TResourceKeyString]
        public const string sUMVDuplicateAssociationEndName = "Elrevia.Eco.ModelValidatorConsts:sUMVDuplicateAssociationEndName";
        [TResourceKeyString]
        public const string sUMVVersionedClassWithNonVersionedSuperClass = "Elrevia.Eco.ModelValidatorConsts:sUMVVersionedClassWithNonVersionedSuperClass";
        [TResourceKeyString]
        public const string sUMVAssociationEndIsSingleAndNotNAvigable = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationEndIsSingleAndNotNAvigable";
        [TResourceKeyString]
        public const string sUMVAssociationEndIllegalQualifier = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationEndIllegalQualifier";
        [TResourceKeyString]
        public const string sUMVAssociationEndQualifiedAndMulti = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationEndQualifiedAndMulti";
        [TResourceKeyString]
        public const string sUMVRootClassMissing = "Elrevia.Eco.ModelValidatorConsts:sUMVRootClassMissing";
        [TResourceKeyString]
        public const string sUMVRootClassMustHaveName = "Elrevia.Eco.ModelValidatorConsts:sUMVRootClassMustHaveName";
        [TResourceKeyString]
        public const string sUMVLinkClassWithSuperClassAsEnd = "Elrevia.Eco.ModelValidatorConsts:sUMVLinkClassWithSuperClassAsEnd";
        [TResourceKeyString]
        public const string sUMVAssociationAndClassNotEquallyPersistent = "Elrevia.Eco.ModelValidatorConsts:sUMVAssociationAndClassNotEquallyPersistent";
        [TResourceKeyString]
        public const string sExpressionForNonDerivedAssoc = "Elrevia.Eco.ModelValidatorConsts:sExpressionForNonDerivedAssoc";
        [TResourceKeyString]
        public const string sExpressionForNonDerivedAttrib = "Elrevia.Eco.ModelValidatorConsts:sExpressionForNonDerivedAttrib";
        [TResourceKeyString]
        public const string sErrorHeader = "Elrevia.Eco.ModelValidatorConsts:sErrorHeader";
        [TResourceKeyString]
        public const string sViolationMessage = "Elrevia.Eco.ModelValidatorConsts:sViolationMessage";
        [TResourceKeyString]
        public const string sViolationMessageWithDesc = "Elrevia.Eco.ModelValidatorConsts:sViolationMessageWithDesc";
        [TResourceKeyString]
        public const string sUnsupportedContextType = "Elrevia.Eco.ModelValidatorConsts:sUnsupportedContextType";
        [TResourceKeyString]
        public const string sMsgInternalError = "Elrevia.Eco.ModelValidatorConsts:sMsgInternalError";
        [TResourceKeyString]
        public const string sMsgError = "Elrevia.Eco.ModelValidatorConsts:sMsgError";
        [TResourceKeyString]
        public const string sMsgException = "Elrevia.Eco.ModelValidatorConsts:sMsgException";
        [TResourceKeyString]
        public const string sTypeMismatch = "Elrevia.Eco.ModelValidatorConsts:sTypeMismatch";
        [TResourceKeyString]
        public const string sLogValidatingOCL = "Elrevia.Eco.ModelValidatorConsts:sLogValidatingOCL";
        [TResourceKeyString]
        public const string sExpressionRespecifiedForNonDerivedAttrib = "Elrevia.Eco.ModelValidatorConsts:sExpressionRespecifiedForNonDerivedAttrib";
        [TResourceKeyString]
        public const string sExpressionRespecifiedForCodeDerivedAttrib = "Elrevia.Eco.ModelValidatorConsts:sExpressionRespecifiedForCodeDerivedAttrib";
        [TResourceKeyString]
        public const string sExpressionRespecifiedForNonDerivedAssoc = "Elrevia.Eco.ModelValidatorConsts:sExpressionRespecifiedForNonDerivedAssoc";
        [TResourceKeyString]
        public const string sExpressionRespecifiedForCodeDerivedAssoc = "Elrevia.Eco.ModelValidatorConsts:sExpressionRespecifiedForCodeDerivedAssoc";
        [TResourceKeyString]
        public const string sValidationMessage = "Elrevia.Eco.ModelValidatorConsts:sValidationMessage";
        [TResourceKeyString]
        public const string sValidationError = "Elrevia.Eco.ModelValidatorConsts:sValidationError";
        [TResourceKeyString]
        public const string sValidationWarning = "Elrevia.Eco.ModelValidatorConsts:sValidationWarning";
        [TResourceKeyString]
        public const string sValidationHint = "Elrevia.Eco.ModelValidatorConsts:sValidationHint";

        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            Initialization();
        }

        public static void Initialization()
        {
        }
    }
}
