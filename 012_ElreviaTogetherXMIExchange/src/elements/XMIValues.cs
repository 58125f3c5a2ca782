using System;
using com.ms.vjsharp.lang;
namespace Elrevia.Together.XMIExchange.elements
{	
	/// <summary> XMIValues class
	/// </summary>
	public class XMIValues
	{
		//--- cluster of strings
		public const System.String TRUE = "true";
		public const System.String FALSE = "false";
		
		//--- typically default values upon creation of an element
		public const System.String PUBLIC = "public";
		public const System.String PROTECTED = "protected";
		public const System.String PRIVATE = "private";
		public const System.String PACKAGE = "package";
		
		public const System.String EMBED = "embed";
		public const System.String REPLACE = "replace";
		public const System.String NEW = "new";
		public const System.String NONE = "none";
		
		//--- all the literal or structural components contained in a xmi chunk:
		//--- chunk of lit strings 1
		public const System.String CHAGEABILITY_CHANGEABLE = "changeable";
		public const System.String CHAGEABILITY_FROZEN = "frozen";
		public const System.String CHAGEABILITY_ADDONLY = "addOnly";
		
		//--- chunk of lit strings 2
		public const System.String AGGREGATION_NONE = "none";
		public const System.String AGGREGATION_AGGREGATE = "aggregate";
		public const System.String AGGREGATION_COMPOSITE = "composite";
		
		//--- chunk of lit strings 3
		public const System.String ORDERING_ORDERED = "ordered";
		public const System.String ORDERING_UNORDERED = "unordered";
		
		//--- chunk of lit strings 4
		public const System.String SCOPE_INSTANCE = "instance";
		public const System.String SCOPE_CLASSIFIER = "classifier";
		
		//--- xmi diagram types in uml
		
		//--- chunk of lit strings 5    
		public const System.String DIAGRAMTYPE_CLASSDIAGRAM = "ClassDiagram";
		public const System.String DIAGRAMTYPE_USECASEDIAGRAM = "UseCaseDiagram";
		public const System.String DIAGRAMTYPE_SEQUENCEDIAGRAM = "SequenceDiagram";
		public const System.String DIAGRAMTYPE_COLLABORATIONDIAGRAM = "CollaborationDiagram";
		public const System.String DIAGRAMTYPE_STATEDIAGRAM = "StateDiagram";
		public const System.String DIAGRAMTYPE_ACTIVITYDIAGRAM = "ActivityDiagram";
		public const System.String DIAGRAMTYPE_MODULEDIAGRAM = "ModuleDiagram";
		public const System.String DIAGRAMTYPE_DEPLOYMENTDIAGRAM = "DeploymentDiagram";
		public const System.String DIAGRAMTYPE_PACKAGEDIAGRAM = "PackageDiagram";
		
		//--- ends chunk of lits    
		public XMIValues()
		{
		}
		/// <summary>
		/// Calls the Java-side clone hook before making the shallow copy, so Java clone semantics,
		/// including CloneNotSupportedException, apply.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		public override System.String ToString()
		{
			// Uses Java's Object.toString form instead of the .NET default.
			return ObjectImpl.jloToString(this);
		}
	}
}
