using System;
using System.Collections.Specialized;
#region Services
namespace Elrevia.Eco.Services
{
	#region VersionServices
	/// <summary>
	/// Contains methods for time-based retrieval of persistent objects and time-relation to a date and time.
	/// </summary>
	public interface IVersionService
	{
		/// <summary>
		/// Gets the current version. Everything before this version is committed.
		/// </summary>
		int CurrentVersion { get; }

		/// <summary>
		/// Gets the max version that has been saved. Everything after this version can not be retrieved
		/// </summary>
		int MaxSavedVersion { get; }


		/// <summary>
		/// Retrieves the object from a previous version. 
		/// Note the the retrieved object may be retrieved from the object pool, and hence not neccesarily be 
		/// from the precise version if it is already in the pool.
		/// </summary>
		Elrevia.Eco.ObjectRepresentation.IElement GetVersion(int version, Elrevia.Eco.ObjectRepresentation.IElement element);


		/// <summary>
		/// Gets the version number of the element as it was retrieved from the database. 
		/// </summary>
		/// <param name="element">The object that is located in a concrete version</param>
		/// <returns>The version number of the given object</returns>
		int ElementVersion(Elrevia.Eco.ObjectRepresentation.IElement element);


		/// <summary>
		/// Gets the date and time of a given version number
		/// </summary>
		/// <param name="version">The version to project to a DateTime value</param>
		/// <returns>DateTime value for a given version number</returns>
		DateTime TimeForVersion(int version);

		/// <summary>
		/// Gets the version number corresponding to a given date and time
		/// </summary>
		/// <param name="time">The date and time to use for lookup</param>
		/// <returns>Version number for the given time</returns>
		int VersionAtTime(DateTime time);
	}
	#endregion

	#region DirtyListService

	/// <summary>
	/// The Dirty List service is the handler for all issues related to the list of dirty objects.
	/// </summary>
	public interface IDirtyListService
	{
		/// <summary>
		/// Whether any object has unsaved changes; a cheaper check than building AllDirtyObjects.
		/// </summary>
		bool HasDirtyObjects();

		/// <summary>
		/// Returns a list of all dirty objects in the system.
		/// </summary>
		Elrevia.Eco.ObjectRepresentation.IObjectList AllDirtyObjects();
	}

	#endregion

	#region OclService
	/// <summary>
	/// The OclType service is used to do the static typing of
	/// Ocl expressions.
	/// The service runs through the expression and figures out
	/// the type of the expression.
	/// </summary>
	public interface IOclTypeService
	{
		/// <summary>
		/// reRaise decides whether an expression error is thrown or reported through the result.
		/// </summary>
		Elrevia.Eco.UmlRt.IClassifier ExpressionType(string expression, Elrevia.Eco.UmlRt.IClassifier context, bool reRaise);


		/// <summary>
		/// The variable list makes external variables known to the type checker by name.
		/// </summary>
		Elrevia.Eco.UmlRt.IClassifier ExpressionType(string expression, Elrevia.Eco.UmlRt.IClassifier context, bool reRaise, Elrevia.Eco.Services.IExternalVariableList variableList);


		/// <summary>
		/// The model feature an expression ends in.
		/// </summary>
		Elrevia.Eco.UmlRt.IStructuralFeature ExpressionModelInfo(string expression, Elrevia.Eco.UmlRt.IClassifier context, bool reRaise);

		Elrevia.Eco.UmlRt.IStructuralFeature ExpressionModelInfo(string expression, Elrevia.Eco.UmlRt.IClassifier context, bool reRaise, Elrevia.Eco.Services.IExternalVariableList variableList);


		/// <summary>
		/// Whether the result of the expression can be assigned.
		/// </summary>
		bool ExpressionIsReadOnly(string expression, Elrevia.Eco.UmlRt.IClassifier context, bool reRaise);

		bool ExpressionIsReadOnly(string expression, Elrevia.Eco.UmlRt.IClassifier context, bool reRaise, Elrevia.Eco.Services.IExternalVariableList variableList);

		Elrevia.Eco.Ocl.Support.IOclOperationCollection InstalledOclOperations();
	}

	/// <summary>
	/// Evaluates Ocl expressions and subscribes to changes of the result.
	/// </summary>
	public interface IOclService : Elrevia.Eco.Services.IOclTypeService
	{
		/// <summary>
		/// The reevaluate subscriber is told when the result may have changed; the resubscribe
		/// subscriber is told when the set of things watched must be rebuilt.
		/// </summary>
		Elrevia.Eco.ObjectRepresentation.IElement EvaluateAndSubscribe(Elrevia.Eco.ObjectRepresentation.IElement root, string expression, Elrevia.Eco.Subscription.ISubscriber reevaluateSubscriber, Elrevia.Eco.Subscription.ISubscriber resubscribeSubscriber);


		Elrevia.Eco.ObjectRepresentation.IElement EvaluateAndSubscribe(Elrevia.Eco.ObjectRepresentation.IElement root, Elrevia.Eco.Services.IExternalVariableList variableList, string expression, Elrevia.Eco.Subscription.ISubscriber reevaluateSubscriber, Elrevia.Eco.Subscription.ISubscriber resubscribeSubscriber);

		/// <summary>
		/// rootType gives the static type when root alone does not fix it.
		/// </summary>
		Elrevia.Eco.ObjectRepresentation.IElement EvaluateAndSubscribe(Elrevia.Eco.ObjectRepresentation.IElement root, Elrevia.Eco.UmlRt.IClassifier rootType, string expression, Elrevia.Eco.Subscription.ISubscriber reevaluateSubscriber, Elrevia.Eco.Subscription.ISubscriber resubscribeSubscriber);


		Elrevia.Eco.ObjectRepresentation.IElement EvaluateAndSubscribe(Elrevia.Eco.ObjectRepresentation.IElement root, Elrevia.Eco.UmlRt.IClassifier rootType, Elrevia.Eco.Services.IExternalVariableList variableList, string expression, Elrevia.Eco.Subscription.ISubscriber reevaluateSubscriber, Elrevia.Eco.Subscription.ISubscriber resubscribeSubscriber);


		/// <summary>
		/// The element for an expression on root, obtained without the subscription wiring of
		/// EvaluateAndSubscribe.
		/// </summary>
		Elrevia.Eco.ObjectRepresentation.IElement GetDerivedElement(Elrevia.Eco.ObjectRepresentation.IElement root, string expression);


		/// <summary>
		/// Constructs an abstract condition (condition tree) given an IElement root and a string representation of a
		/// boolean OCL expression
		/// </summary>
		/// <param name="root">The OCL root element</param>
		/// <param name="variableList">The list of external variables - can be nil</param>
		/// <param name="expression">The OCL query expression</param>
		/// <returns>An abstract condition tree</returns>
		Elrevia.Eco.Services.AbstractCondition CreateRetrieveCondition(Elrevia.Eco.ObjectRepresentation.IElement root, Elrevia.Eco.Services.IExternalVariableList variableList, string expression);

	}
	#endregion
	#region ObjectFactoryService
	/// <summary>
	/// The Object Factory service can be used to implement special instantiation and initialization of
	/// objects and attributes.
	/// </summary>
	public interface IObjectFactoryService
	{
		/// <summary>
		/// Create a new instance of the specified class.
		/// </summary>
		Elrevia.Eco.ObjectRepresentation.IObject CreateNewObject(Elrevia.Eco.UmlRt.IClass c);
	}
	#endregion
	#region ExtentService
	/// <summary>
	/// Extentserviced used for location all instances of a given UmlClass
	/// </summary>
	public interface IExtentService
	{
		/// <summary>
		/// Find all instances of the specified class.
		/// </summary>
		/// <param name="c">The class for which to find all instances</param>
		/// <returns>An object list containing all instances of the given class and all
		/// classes that conform to the given class.</returns>
		Elrevia.Eco.ObjectRepresentation.IObjectList AllInstances(Elrevia.Eco.UmlRt.IClass c);

		/// <summary>
		/// Subscribe for notification when instances for a given class are added to the extent
		/// </summary>
		/// <param name="subscriber">The subscriber to be notified</param>
		/// <param name="c">The class for which instances there is interest in being notified when added</param>
		void SubscribeToObjectAdded(Elrevia.Eco.Subscription.ISubscriber subscriber, Elrevia.Eco.UmlRt.IClass c);

		/// <summary>
		/// Subscribe for notification when instances for a given class are removed from the extent
		/// </summary>
		/// <param name="subscriber">The subscriber to be notified</param>
		/// <param name="c">The class for which instances there is interest in being notified when removed</param>
		void SubscribeToObjectRemoved(Elrevia.Eco.Subscription.ISubscriber subscriber, Elrevia.Eco.UmlRt.IClass c);
	}

	#endregion
	#region PersistenceService
	/// <summary>
	/// The Persistence service provides basic database operations.
	/// </summary>
	public interface IPersistenceService
	{
		/// <summary>
		/// Save a list of objects to the database.
		/// </summary>
		/// <param name="list">The objects to update in the database.</param>
		void UpdateDatabaseWithList(Elrevia.Eco.ObjectRepresentation.IObjectList list);

		/// <summary>
		/// Retrieving objects from the database based an abstract condition.
		/// </summary>
		/// <param name="condition">The abstract condition.</param>
		Elrevia.Eco.ObjectRepresentation.IObjectList GetAllWithCondition(Elrevia.Eco.Services.AbstractCondition condition);

		/// <summary>Unload a list of objects from memory.</summary>
		/// <param name="objects">Object list to unload.</param>
		void Unload(Elrevia.Eco.ObjectRepresentation.IObjectList objects);

		/// <summary>Unload a single object from memory.</summary>
		/// <param name="obj">The object to unload.</param>
		void Unload(Elrevia.Eco.ObjectRepresentation.IObject obj);
	}
	#endregion


	#region StateService
	/// <summary>
	/// State service handles checking the state of objects and attributes.
	/// </summary>
	public interface IStateService
	{
		/// <summary>
		/// Returns true if the given object is dirty,
		/// otherwise false.
		/// </summary>
		bool IsDirty(Elrevia.Eco.ObjectRepresentation.IObject obj);

		/// <summary>
		/// Returns true if the given property is dirty,
		/// otherwise false.
		/// </summary>
		bool IsDirty(Elrevia.Eco.ObjectRepresentation.IProperty prop);
	}
	#endregion

	#region VariableFactoryService
	/// <summary>
	/// Create things that have a value and a type, such as variables
	/// and collections.
	/// </summary>
	public interface IVariableFactoryService
	{
		/// <summary>
		/// Create a variable to a given classifier.
		/// The returned IElement may either be an instance of Elrevia.Eco.ObjectRepresentation.IVariable,
		/// or it may be an object that implements this interface.
		/// </summary>
		Elrevia.Eco.ObjectRepresentation.IElement CreateVariable(Elrevia.Eco.UmlRt.IClassifier c);

		/// <summary>
		/// Create a constant to a given classifier. Note that it is <b>strongly</b> suggested to
		/// return an element that is readonly - otherwise the user may inadvertently try to modify a constant...
		/// </summary>
		Elrevia.Eco.ObjectRepresentation.IElement CreateConstant(Elrevia.Eco.UmlRt.IClassifier c, object asObject);

		/// <summary>
		/// Create some kind of element that is an abstraction of a collection of IObject.
		/// No type is associated with this element, and no checking are to be performed.
		/// It is intended as a buffer or helper that is easy to use.
		/// </summary>
		/// <param name="allowDuplicates">True if duplicate objects should be allowed in the list. False otherwise</param>
		/// <returns>The created element</returns>
		Elrevia.Eco.ObjectRepresentation.IObjectList CreateUntypedObjectList(bool allowDuplicates);

		/// <summary>
		/// Create some kind of element that is an abstraction of a collection of IElements.
		/// Note that no static type is associated with this element, and no checking are to be performed.
		/// Hence this <b>can not</b> be given back as a result in an IElementCollection call.
		/// It is intended as a buffer or helper that is easy to use.
		/// </summary>
		/// <param name="allowDuplicates">True if duplicate objects should be allowed in the list. False otherwise</param>
		/// <returns>The created element</returns>
		Elrevia.Eco.ObjectRepresentation.IElementCollection CreateUntypedElementCollection(bool allowDuplicates);

	}
	#endregion

	#region TypeSystemService
	/// <summary>
	/// The TypeSystemService interface is used for obtaining
	/// an Eco type system on which the system can operate.
	/// </summary>
	public interface ITypeSystemService
	{
		/// <summary>
		/// The type system that all other services work against.
		/// </summary>
		Elrevia.Eco.UmlRt.IEcoTypeSystem GetTypeSystem();


		/// <summary>
		/// Validates the model and writes the model errors into the given collection
		/// </summary>
		/// <param name="modelErrors">The collection to write to</param>
		/// <returns>True if the model validated (validation succeeded), false otherwise</returns>
		bool ValidateModel(System.Collections.Specialized.StringCollection modelErrors, Elrevia.Eco.Persistence.Configuration.SqlDatabaseConfig SQLDatabaseConfig);
	}
	#endregion

	#region Variables
	/// <summary>
	/// ExternalVariable service. The IExternalVariable is the interface for <BR/>
	/// handling external query-supplied variables in runtime.
	/// </summary>
	public interface IExternalVariable
	{
		/// <summary>
		/// The uml type corresponding of this external variable.
		/// Note that Ocl type checking are performed on this
		/// and <b>not</b> on the run-time type returned by calling
		/// element.UmlType.
		/// </summary>
		Elrevia.Eco.UmlRt.IClassifier StaticUmlType { get; }

		/// <summary>
		/// Subscribe for updates to the element represented by the external variable.
		/// </summary>
		void Subscribe(Elrevia.Eco.Subscription.ISubscriber subscriber);

		/// <summary>
		/// The runtime element representing the external variable.
		/// </summary>
		Elrevia.Eco.ObjectRepresentation.IElement Element { get; }

		/// <summary>
		/// The name of this external variable.
		/// </summary>
		string Name { get; }
	}

	/// <summary>
	/// Ordered list of external variables passed to OCL typing and evaluation.
	/// </summary>
	public interface IExternalVariableList
	{
		/// <summary>
		/// Subscribe for any update in any of the contained variables in this list.
		/// </summary>
		void Subscribe(Elrevia.Eco.Subscription.ISubscriber subscriber);

		int Count { get; }

		IExternalVariable this[int index] { get; }
	}
	#endregion

	#region Context
	/// <summary>
	/// Interface for the static context used for Ocl-type checking.
	/// This includes everything that the Ocl type-checker needs,
	/// such as known types, known variables etc.
	/// </summary>
	public interface IStaticContext
	{
		/// <summary>
		/// The type system used to resolve names while type-checking.
		/// </summary>
		Elrevia.Eco.UmlRt.IEcoTypeSystem TypeSystem { get; }

		/// <summary>
		/// The IOclTypeService instance
		/// </summary>
		/// <seealso cref="IOclTypeService"/>
		IOclTypeService OclTypeService { get; }

		/// <summary>
		/// External variables visible to the expression.
		/// </summary>
		IExternalVariableList VariableList { get; }

		/// <summary>
		/// The context type for OCL expressions
		/// </summary>
		Elrevia.Eco.UmlRt.IClassifier StaticUmlType { get; }
	}
	#endregion
	#region UndoService
	/// <summary>
	/// A named block of undoable changes.
	/// </summary>
	public interface IUndoBlock
	{
		/// <summary>
		/// Blocks are addressed by name in the block lists, so GetUniqueBlockName should be used to
		/// avoid clashes.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Whether the block recorded any changes.
		/// </summary>
		bool ContainsChanges { get; }
	}

	/// <summary>
	/// A list of undo blocks.
	/// </summary>
	public interface IUndoBlockList
	{
		/// <summary>
		/// Block operations take names; IndexOf and the int indexer give positions, zero-based.
		/// </summary>
		void RenameBlock(string oldName, string newName);

		bool RemoveBlock(string blockName);

		void MoveToTop(string blockName);

		int IndexOf(string blockName);

		/// <summary>
		/// Check CanMoveBlock before MoveBlock; a move may be refused.
		/// </summary>
		bool CanMoveBlock(int curIndex, int newIndex);

		/// <summary>
		/// Moves the changes of the source block into the destination block.
		/// </summary>
		void MergeBlocks(string destinationBlockName, string sourceBlockName);

		void MoveBlock(int curIndex, int newIndex);

		int Count { get; }

		IUndoBlock this[int index] { get; }

		IUndoBlock this[string name] { get; }

		/// <summary>
		/// The most recent block, which UndoLatest and RedoLatest act on.
		/// </summary>
		IUndoBlock TopBlock { get; }
	}

	/// <summary>
	/// Interface of the undo service.
	///
	/// Everything registered with the Undo service is termed a block. Several
	/// consecutive changes may be merged in one block.
	/// Undo can only happen from the top of the stack, with Redo undoing the topmost
	/// Undo action.
	/// </summary>
	public interface IUndoService
	{
		/// <summary>
		/// List of active undo blocks
		/// </summary>
		Elrevia.Eco.Services.IUndoBlockList UndoList { get; }

		/// <summary>
		/// List of undone undo blocks
		/// </summary>
		Elrevia.Eco.Services.IUndoBlockList RedoList { get; }

		/// <summary>
		/// Get a better name for an undo block if needed
		/// </summary>
		string GetUniqueBlockName(string suggestedName);

		/// <summary>
		/// Check CanUndoBlock and CanRedoBlock before undoing or redoing a block by name.
		/// </summary>
		bool CanUndoBlock(string blockName);

		bool CanRedoBlock(string blockName);

		/// <summary>
		/// Undoes the last block on the undo-stack
		/// </summary>
		void UndoLatest();

		/// <summary>
		/// Redoes the last block on the redo-stack
		/// </summary>
		void RedoLatest();

		/// <summary>
		/// Undoes all activity in the specified block. A RedoBlock with same name is added with same
		/// events but in opposite order
		/// </summary>
		void UndoBlock(string blockName);

		/// <summary>
		/// Redoes all activity in the redoblock with equal to the blockname. The RedoBlock then moves
		/// into the UndoList
		/// </summary>
		void RedoBlock(string blockName);

		/// <summary>
		/// Adds a new UndoBlock on top of the stack, and with the specified name
		/// </summary>
		void StartUndoBlock(string blockName);

		/// <summary>
		/// Adds a new UndoBlock on top of the stack
		/// </summary>
		void StartUndoBlock();

		/// <summary>
		/// Removes all undo blocks
		/// </summary>
		void ClearAllUndoBlocks();

		/// <summary>
		/// Starts a transaction.
		/// </summary>
		void StartTransaction();

		/// <summary>
		/// Commits a save point
		/// </summary>
		void CommitTransaction();

		/// <summary>
		/// Rolls back a transaction: any modification done in this transaction is forgotten
		/// and the undolist keeps its state from before the transaction began.
		/// </summary>
		void RollbackTransaction();
	}
	#endregion
}
#endregion
