using System;using Elrevia.Together.XMIExchange.util;namespace Elrevia.Together.XMIExchange.util{/// <summary> This file contains the keys from XMI Interchange Specification (OMG)
/// 
/// </summary>
public class XMIPropertySet
{
/// <summary> This constructor provides access to the $name property
/// 
/// </summary>
public const string NAME = "$name";
/// <summary> This constructor provides access to the Client property
/// 
/// </summary>
public const string CLIENT = "Client";
/// <summary> This constructor provides access to the Supplier property
/// 
/// </summary>
public const string SUPPLIER = "Supplier";
/// <summary> This constructor provides access to the $public property
/// 
/// </summary>
public const string PUBLIC = "$public";
/// <summary> This constructor provides access to the Extern property
/// 
/// </summary>
public const string EXTERN = "Extern";
/// <summary> This constructor provides access to the ReadOnlyModifier property
/// 
/// </summary>
public const string READONLY = "ReadOnlyModifier";
/// <summary> This constructor provides access to the $private property
/// 
/// </summary>
public const string PRIVATE = "$private";
/// <summary> This constructor provides access to the Namespace property
/// 
/// </summary>
public const string NAMESPACE = "Namespace";
/// <summary> This constructor provides access to the $protected property
/// 
/// </summary>
public const string PROTECTED = "$protected";
/// <summary> This constructor provides access to the Shortcut property
/// 
/// </summary>
public const string SHORTCUT = "Shortcut";
/// <summary> This constructor provides access to the $package_local property
/// 
/// </summary>
public const string PACKAGE_LOCAL = "$package_local";
/// <summary> This constructor provides access to the $abstract property
/// 
/// </summary>
public const string ABSTRACT = "$abstract";
/// <summary> This constructor provides access to the Visibility property
/// 
/// </summary>
public const string VISIBILTY = "Visibility";
/// <summary> This constructor provides access to the Static property
/// 
/// </summary>
public const string STATIC = "Static";
/// <summary> This constructor provides access to the $native property
/// 
/// </summary>
public const string NATIVE = "$native";
/// <summary> This constructor provides access to the $synchronized property
/// 
/// </summary>
public const string SYNCHRONIZED = "$synchronized";
/// <summary> This constructor provides access to the $final property
/// 
/// </summary>
public const string FINAL = "$final";
/// <summary> This constructor provides access to the Sealed property
/// 
/// </summary>
public const string SEALED = "Sealed";
/// <summary> This constructor provides access to the Override property
/// 
/// </summary>
public const string OVERRIDE = "Override";
/// <summary> This constructor provides access to the Const property
/// 
/// </summary>
public const string CONST = "Const";
/// <summary> This constructor provides access to the New property
/// 
/// </summary>
public const string NEW = "New";
/// <summary> This constructor provides access to the $interface property
/// 
/// </summary>
public const string INTERFACE = "$interface";
/// <summary> This constructor provides access to the @stereotype property
/// 
/// </summary>
public const string STEREOTYPE = "@stereotype";
/// <summary> This constructor provides access to the $fullName property
/// 
/// </summary>
public const string FULL_NAME = "$fullName";
/// <summary> This constructor provides access to the $comment property
/// 
/// </summary>
public const string COMMENT = "$comment";
/// <summary> This constructor provides access to the Alias property
/// 
/// </summary>
public const string ALIAS = "Alias";
/// <summary> This constructor provides access to the $persistence property
/// 
/// </summary>
public const string PERSISTENT = "$persistence";
/// <summary> This constructor provides access to the $persistence property
/// 
/// </summary>
public const string PERSISTENCE = "$persistence";
/// <summary> This constructor provides access to the $volatile property
/// 
/// </summary>
public const string VOLATILE = "$volatile";
/// <summary> This constructor provides access to the $throws property
/// 
/// </summary>
public const string THROWS = "$throws";
/// <summary> This constructor provides access to the $referencedElement property
/// 
/// </summary>
public const string REFERENCED_ELEMENT = "$referencedElement";
/// <summary> This constructor provides access to the TypeName property
/// 
/// </summary>
public const string TYPE = "TypeName";
/// <summary> This constructor provides access to the @number property
/// 
/// </summary>
public const string NUMBER = "@number";
/// <summary> This constructor provides access to the @description property
/// 
/// </summary>
public const string DESCRIPTION = "@description";
/// <summary> This constructor provides access to the $description property used in Tagsvalue/Tags
/// 
/// </summary>
public const string TAGS_DESCRIPTION = "$description";
/// <summary> This constructor provides access to the @document property used in Tagsvalue/Tags
/// 
/// </summary>
public const string DOCUMENT = "@document";
/// <summary> This constructor provides access to the @author property used in Tagsvalue/Tags
/// 
/// </summary>
public const string AUTHOR = "@author";
/// <summary> This constructor provides access to the @priority property used in Tagsvalue/Tags
/// 
/// </summary>
public const string PRIORITY = "@priority";
/// <summary> This constructor provides access to the @difficulty property used in Tagsvalue/Tags
/// 
/// </summary>
public const string DIFFICULTY = "@difficulty";
/// <summary> This constructor provides access to the @testcase property used in Tagsvalue/Tags
/// 
/// </summary>
public const string TESTCASE = "@testcase";
/// <summary> This constructor provides access to the $constraint property of BehavioralFeature stereotype used in Tagsvalue/Tags
/// 
/// </summary>
public const string CONSTRAINT = "$constraint";
/// <summary> This constructor provides access to the $send_time property of Stimulus stereotype used in Tagsvalue/Tags
/// 
/// </summary>
public const string SEND_TIME = "$send_time";
/// <summary> This constructor provides access to the $receive_time property of Stimulus stereotype used in Tagsvalue/Tags
/// 
/// </summary>
public const string RECEIVE_TIME = "$receive_time";
/// <summary> This constructor provides access to the ExecutionTime property of Stimulus stereotype used in Tagsvalue/Tags
/// 
/// </summary>
public const string EXEC_TIME = "ExecutionTime";
/// <summary> This constructor provides access to the @clientRole property of Association stereotype used in Tagsvalue/Tags
/// 
/// </summary>
public const string CLIENT_ROLE = "@clientRole";
/// <summary> This constructor provides access to the @supplierRole property of Association stereotype used in Tagsvalue/Tags
/// 
/// </summary>
public const string SUPPLIER_ROLE = "@supplierRole";
/// <summary> This constructor provides access to the $condition property of Extend stereotype used in Tagsvalue/Tags
/// 
/// </summary>
public const string CONDITION = "$condition";
/// <summary> This constructor provides access to the @url property of UseCase, Note, NoteLink stereotype used in Tagsvalue/Tags
/// 
/// </summary>
public const string HYPERLINK = "@url";
/// <summary> This constructor provides access to the $alternate_flow property of UseCase stereotype used in Tagsvalue/Tags
/// 
/// </summary>
public const string ALTERNATE_FLOW = "$alternate_flow";
/// <summary> This constructor provides access to the $explanation property of UseCase stereotype used in Tagsvalue/Tags
/// 
/// </summary>
public const string EXPLANATION = "$explanation";
/// <summary> This constructor provides access to the $normal_flow property of UseCase stereotype used in Tagsvalue/Tags
/// 
/// </summary>
public const string NORMAL_FLOW = "$normal_flow";
/// <summary> This constructor provides access to the @preconditions property of UseCase stereotype used in Tagsvalue/Tags
/// 
/// </summary>
public const string PRE_CONDITIONS = "@preconditions";
/// <summary> This constructor provides access to the @postconditions property of UseCase stereotype used in Tagsvalue/Tags
/// 
/// </summary>
public const string POST_CONDITIONS = "@postconditions";
/// <summary> This constructor provides access to the PreCondition property of UseCase stereotype used in Tagsvalue/Tags
/// 
/// </summary>
public const string PRECONDITION = "PreCondition";
/// <summary> This constructor provides access to the PostCondition property of UseCase stereotype used in Tagsvalue/Tags
/// 
/// </summary>
public const string POSTCONDITION = "PostCondition";
/// <summary> This constructor provides access to the $rank property of UseCase stereotype used in Tagsvalue/Tags
/// 
/// </summary>
public const string RANK = "$rank";
/// <summary> This constructor provides access to the Input property for tags stored by EA
/// 
/// </summary>
public const string INPUT = "Input";
/// <summary> This constructor provides access to the Output property for tags stored by EA
/// 
/// </summary>
public const string OUTPUT = "Output";
// stored in temporal_items
/// <summary> This constructor provides access to the Time property for tags stored by EA
/// 
/// </summary>
public const string TIME = "Time";
// stored in temporal_items
// stored in _roses_user_props
/// <summary> This constructor provides access to the invariants property for TCC
/// 
/// </summary>
public const string INVARIANTS = "invariants";
/// <summary> This constructor provides access to the Semantics property for TCC
/// 
/// </summary>
public const string SEMANTICS = "Semantics";
/// <summary> This constructor provides access to the Version property for TCC
/// 
/// </summary>
public const string VERSION = "Version";
/// <summary> This constructor provides access to the @see property for TCC
/// 
/// </summary>
public const string SEE = "@see";
/// <summary> This constructor provides access to the Since property for TCC
/// 
/// </summary>
public const string SINCE = "Since";
/// <summary> This constructor provides access to the @deprecated property for TCC
/// 
/// </summary>
public const string DEPRECATED = "@deprecated";
// just a special case which is handled in XMIProcessor:
// ASSOCIATES must be written just after "Author" and before "Docuement"  !!!!
// because rose ignore then "Document".
// Others location don't matter
/// <summary> This constructor provides access to the @associates property for TCC
/// 
/// </summary>
public const string ASSOCIATES = "@associates";
/// <summary> This constructor provides access to the $state property
/// 
/// </summary>
public const string STATE = "$state";
/// <summary> This constructor provides access to the $multiple_instance property
/// 
/// </summary>
public const string MULTIPLE_INSTANCE = "$multiple_instance";
/// <summary> This constructor provides access to the $concurrent property
/// 
/// </summary>
public const string CONCURRENT = "$concurrent";
/// <summary> This constructor provides access to the $active property
/// 
/// </summary>
public const string ACTIVE = "$active";
/// <summary> This constructor provides access to the @clientQualifier property
/// 
/// </summary>
public const string CLIENT_QUALIFIER = "@clientQualifier";
/// <summary> This constructor provides access to the @supplierQualifier property
/// 
/// </summary>
public const string SUPPLIER_QUALIFIER = "@supplierQualifier";
/// <summary> This constructor provides access to the @labelDirection property
/// 
/// </summary>
public const string LABEL_DIRECTION = "@labelDirection";
/// <summary> This constructor provides access to the @associationAsClass property
/// 
/// </summary>
public const string ASSOTIATION_AS_CLASS = "@associationAsClass";
/// <summary> This constructor provides access to the @clientCardinality property
/// 
/// </summary>
public const string CLIENT_CARDINALITY = "@clientCardinality";
/// <summary> This constructor provides access to the @supplierCardinality property
/// 
/// </summary>
public const string SUPPLIER_CARDINALITY = "@supplierCardinality";
/// <summary> This constructor provides access to the cardinality property
/// 
/// </summary>
public const string CARDINALITY = "cardinality";
/// <summary> This constructor provides access to the $sync_condition property
/// 
/// </summary>
public const string SYNC_CONDITION = "$sync_condition";
/// <summary> This constructor provides access to the $type property
/// 
/// </summary>
public const string TAGS_TYPE = "$type";
/// <summary> This constructor provides access to the $guard_condition property
/// 
/// </summary>
public const string GUARD_CONDITION = "$guard_condition";
/// <summary> This constructor provides access to the $action_expression property
/// 
/// </summary>
public const string ACTION_EXPRESSION = "$action_expression";
/// <summary> This constructor provides access to the $send_clause property
/// 
/// </summary>
public const string SEND_CLAUSE = "$send_clause";
/// <summary> This constructor provides access to the $event_arguments property
/// 
/// </summary>
public const string EVENT_ARGUMENTS = "$event_arguments";
/// <summary> This constructor provides access to the $event_name property
/// 
/// </summary>
public const string EVENT_NAME = "$event_name";
/// <summary> This constructor provides access to the InitialValue property
/// 
/// </summary>
public const string INITIAL_VALUE = "InitialValue";
/// <summary> This constructor provides access to the $language property
/// 
/// </summary>
public const string LANGUAGE = "$language";
/// <summary> This constructor provides access to the $typeReferencedElement property
/// 
/// </summary>
public const string TYPE_REFERENCED_ELEMENT = "$typeReferencedElement";
/// <summary> This constructor provides access to the $memberSignature property
/// 
/// </summary>
public const string MEMBER_SIGNATURE = "$memberSignature";
/// <summary> This constructor provides access to the ReturnValue property
/// 
/// </summary>
public const string RETURN_TYPE = "ReturnValue";
/// <summary> This constructor provides access to the ReturnTypeName property
/// 
/// </summary>
public const string RETURN_TYPENAME = "ReturnTypeName";
/// <summary> This constructor provides access to the $shortType property
/// 
/// </summary>
public const string SHORT_TYPENAME = "$shortType";
/// <summary> This constructor provides access to the Params property
/// 
/// </summary>
public const string PARAMETER = "Params";
/// <summary> This constructor provides access to the Parameters property
/// 
/// </summary>
public const string PARAMETERS = "Parameters";
/// <summary> This constructor provides access to the Constructor property
/// 
/// </summary>
public const string CONSTRUCTOR = "Constructor";
/// <summary> This constructor provides access to the $deep property
/// 
/// </summary>
public const string DEEP = "$deep";
/// <summary> This constructor provides access to the @label property
/// 
/// </summary>
public const string LABEL = "@label";
/// <summary> This constructor provides access to the @link property
/// 
/// </summary>
public const string LINK_TYPE = "@link";
/// <summary> This constructor provides access to the association's link type
/// 
/// </summary>
public static readonly string LINK_TYPE_ASSOCIATION = "association";
/// <summary> This constructor provides access to the aggregation's link type
/// 
/// </summary>
public static readonly string LINK_TYPE_AGGREGATION = "aggregation";
/// <summary> This constructor provides access to the composition's link type
/// 
/// </summary>
public static readonly string LINK_TYPE_COMPOSITION = "composition";
/// <summary> This constructor provides access to the @backDirected property
/// 
/// </summary>
public const string BACKDIRECTED = "@backDirected";
/// <summary> This constructor provides access to the @directed property
/// 
/// </summary>
public const string DIRECTED = "@directed";
/// <summary> This constructor provides access to the association's direction
/// 
/// </summary>
public const string DIRECTED_DIRECTED = "Directed";
/// <summary> This constructor provides access to the $note_text property
/// 
/// </summary>
public const string NOTE_TEXT = "$note_text";
/// <summary> This constructor provides access to the text_only property used in UEx
/// 
/// </summary>
public const string TEXT_ONLY = "text_only";
/// <summary> This constructor provides access to the Implements property
/// 
/// </summary>
public const string IMPLEMENTS = "Implements";
/// <summary> This constructor provides access to the Extends property
/// 
/// </summary>
public const string EXTENDS = "Extends";
/// <summary> This constructor provides access to the $file property
/// 
/// </summary>
public const string FILE = "$file";
/// <summary> This constructor provides access to the $orientation property
/// 
/// </summary>
public const string ORIENTATION = "$orientation";
/// <summary> This constructor provides access to the Left property
/// 
/// </summary>
public const string LEFT = "Left";
/// <summary> This constructor provides access to the Top property
/// 
/// </summary>
public const string TOP = "Top";
/// <summary> This constructor provides access to the Width property
/// 
/// </summary>
public const string WIDTH = "Width";
/// <summary> This constructor provides access to the Height property
/// 
/// </summary>
public const string HEIGHT = "Height";
/// <summary> This constructor provides access to the UserSize property
/// 
/// </summary>
public const string USER_SIZE = "UserSize";
/// <summary> This constructor provides access to the Arguments property used in MessageLink
/// 
/// </summary>
public const string MSG_ARGUMENT = "Arguments";
/// <summary> This constructor provides access to the $condition property used in MessageLink
/// 
/// </summary>
public const string MSG_CONDITION = "$condition";
/// <summary> This constructor provides access to the Iteration property used in MessageLink
/// 
/// </summary>
public const string MSG_ITERATION = "Iteration";
/// <summary> This constructor provides access to the Return property used in MessageLink
/// 
/// </summary>
public const string MSG_RETURN = "Return";
/// <summary> This constructor provides access to the Destruction property used in MessageLink
/// 
/// </summary>
public const string MSG_DESTRUCTION = "Destruction";
/// <summary> This constructor provides access to the Creation property used in MessageLink
/// 
/// </summary>
public const string MSG_CREATION = "Creation";
/// <summary> This constructor provides access to the ReturnArrow property used in MessageLink
/// 
/// </summary>
public const string MSG_RETURNARROW = "ReturnArrow";
/// <summary> This constructor provides access to the NonatomicDelivry property used in MessageLink
/// 
/// </summary>
public const string MSG_NONATOMIC = "NonatomicDelivery";
/// <summary> This constructor provides access to the Synchronization property used in MessageLink
/// 
/// </summary>
public const string MSG_SYNCHRONIZATION = "Synchronization";
/// <summary> This constructor provides access to the SequenceNumber property used in MessageLink
/// 
/// </summary>
public const string MSG_SEQNUMBER = "SequenceNumber";
/// <summary> This constructor provides access to the $referenced property
/// 
/// </summary>
public const string IMPORTED = "$referenced";
/// <summary> This constructor provides access to the association_id property
/// 
/// </summary>
public const string ASSOC_ID = "association_id";}}
