/*
 * Defines numeric codes and names for UML diagram kinds, plus one shared DiagramType per kind that
 * carries two layout flags: an inverse-hierarchy prescription and whether the whole graph is under
 * layout. Static methods convert codes to names, names to codes, and codes to the shared
 * instances. The constructor is private, so the eight static fields are the only instances.
 * Equality and hashing use the type code alone.
 */
using System;
namespace com.tormera.modules.nlayout.uml
{
	
	
	
	public class DiagramType
	{
		/// <summary>
		/// The codes are not consecutive; typeIsValid, getName, getTypeForName and getDiagramType
		/// each list them explicitly, so a new kind has to be added to all four.
		/// </summary>
		public const sbyte ACTIVITY = 2;
		public const sbyte CLASS = 4;
		public const sbyte COLLABORATION = 7;
		public const sbyte COMPONENT = 11;
		public const sbyte DEPLOYMENT = 16;
		public const sbyte SEQUENCE = 17;
		public const sbyte STATE = 21;
		public const sbyte USE_CASE = 24;
		public const sbyte WRONG_TYPE = 26;

		/// <summary>
		/// Only COMPONENT, ACTIVITY, STATE, USE_CASE and DEPLOYMENT set the inverse-hierarchy flag,
		/// and only SEQUENCE puts the whole graph under layout; CLASS and COLLABORATION set
		/// neither.
		/// </summary>
		public static readonly DiagramType CLASS_DIAGRAM_TYPE = new DiagramType(CLASS, false, false);
		public static readonly DiagramType COMPONENT_DIAGRAM_TYPE = new DiagramType(COMPONENT, true, false);
		public static readonly DiagramType ACTIVITY_DIAGRAM_TYPE = new DiagramType(ACTIVITY, true, false);
		public static readonly DiagramType STATE_DIAGRAM_TYPE = new DiagramType(STATE, true, false);
		public static readonly DiagramType USECASE_DIAGRAM_TYPE = new DiagramType(USE_CASE, true, false);
		public static readonly DiagramType SEQUENCE_DIAGRAM_TYPE = new DiagramType(SEQUENCE, false, true);
		public static readonly DiagramType DEPLOYMENT_DIAGRAM_TYPE = new DiagramType(DEPLOYMENT, true, false);
		public static readonly DiagramType COLLABORATION_DIAGRAM_TYPE = new DiagramType(COLLABORATION, false, false);

		/// <summary>
		/// Same code as CLASS_DIAGRAM_TYPE, the instance getDiagramType falls back to.
		/// </summary>
		public const sbyte DEFAULT_DIAGRAM_TYPE = CLASS;
		
		public const System.String ACTIVITY_NAME = "ACTIVITY";
		public const System.String CLASS_NAME = "CLASS";
		public const System.String COLLABORATION_NAME = "COLLABORATION";
		public const System.String COMPONENT_NAME = "COMPONENT";
		public const System.String DEPLOYMENT_NAME = "DEPLOYMENT";
		public const System.String SEQUENCE_NAME = "SEQUENCE";
		public const System.String STATE_NAME = "STATE";
		/// <summary>
		/// USE_CASE_NAME has no underscore, so getTypeForName maps "USECASE" to USE_CASE but
		/// "USE_CASE" to WRONG_TYPE.
		/// </summary>
		public const System.String USE_CASE_NAME = "USECASE";
		public const System.String WRONG_TYPE_NAME = "WRONG_TYPE";
		
		
		// diagram type: see the constant list above
		private sbyte typeCode = CLASS;
		// true if the subject of hierarchy layout (tree construction) - direction to the roots 
		private bool inverseHierarchy = false;
		// true if the whole graph on diagram is under layout - at least all the nodes
		private bool wholeGraphUnderLayout = false;
		private DiagramType(sbyte type, bool invertseHierarchyPrescription, bool theWholeGraphIsUnderLayout)
		{
			typeCode = CLASS;
			inverseHierarchy = false;
			wholeGraphUnderLayout = false;
			typeCode = type;
			inverseHierarchy = invertseHierarchyPrescription;
			wholeGraphUnderLayout = theWholeGraphIsUnderLayout;
		}
		
		/// <summary>
		/// True for the eight diagram codes only; WRONG_TYPE and any other value give false.
		/// </summary>
		public static bool typeIsValid(sbyte type)
		{
			return (type == ACTIVITY || type == CLASS || type == COLLABORATION || type == COMPONENT || type == DEPLOYMENT || type == SEQUENCE || type == STATE || type == USE_CASE);
		}
		
		/// <summary>
		/// No shared instance is built with WRONG_TYPE, so this returns false for all eight.
		/// </summary>
		public virtual bool isWrong()
		{
			return (typeCode == WRONG_TYPE);
		}
		
		public virtual sbyte getType()
		{
			return typeCode;
		}
		
		public virtual bool isTheWholeGraphUnderLayout()
		{
			return wholeGraphUnderLayout;
		}
		
		public virtual bool getInverseHierarchyPrescription()
		{
			return inverseHierarchy;
		}
		
		/// <summary>
		/// WRONG_TYPE has its own name, while any code outside the list gives "unknown type", which
		/// getTypeForName turns into WRONG_TYPE.
		/// </summary>
		public static System.String getName(sbyte type)
		{
			switch (type)
			{
				
				case ACTIVITY: 
					return ACTIVITY_NAME;
				
				case CLASS: 
					return CLASS_NAME;
				
				case COLLABORATION: 
					return COLLABORATION_NAME;
				
				case COMPONENT: 
					return COMPONENT_NAME;
				
				case DEPLOYMENT: 
					return DEPLOYMENT_NAME;
				
				case SEQUENCE: 
					return SEQUENCE_NAME;
				
				case STATE: 
					return STATE_NAME;
				
				case USE_CASE: 
					return USE_CASE_NAME;
				
				case WRONG_TYPE: 
					return WRONG_TYPE_NAME;
				
				default: 
					return "unknown type";
				
			}
		}
		
		/// <summary>
		/// Null or any unmatched string, WRONG_TYPE_NAME included, gives WRONG_TYPE; each of the
		/// eight names maps back to the code getName gave it.
		/// </summary>
		public static sbyte getTypeForName(System.String name)
		{
			if (name == null)
			{
				return WRONG_TYPE;
			}
			if (com.ms.vjsharp.lang.StringImpl.equals(name, ACTIVITY_NAME))
			{
				return ACTIVITY;
			}
			if (com.ms.vjsharp.lang.StringImpl.equals(name, CLASS_NAME))
			{
				return CLASS;
			}
			if (com.ms.vjsharp.lang.StringImpl.equals(name, COLLABORATION_NAME))
			{
				return COLLABORATION;
			}
			if (com.ms.vjsharp.lang.StringImpl.equals(name, COMPONENT_NAME))
			{
				return COMPONENT;
			}
			if (com.ms.vjsharp.lang.StringImpl.equals(name, DEPLOYMENT_NAME))
			{
				return DEPLOYMENT;
			}
			if (com.ms.vjsharp.lang.StringImpl.equals(name, SEQUENCE_NAME))
			{
				return SEQUENCE;
			}
			if (com.ms.vjsharp.lang.StringImpl.equals(name, STATE_NAME))
			{
				return STATE;
			}
			if (com.ms.vjsharp.lang.StringImpl.equals(name, USE_CASE_NAME))
			{
				return USE_CASE;
			}
			return WRONG_TYPE;
		}

		/// <summary>
		/// Unknown codes and WRONG_TYPE fall back to CLASS_DIAGRAM_TYPE, so for 26 the result
		/// reports CLASS and isWrong is false.
		/// </summary>
		public static DiagramType getDiagramType(sbyte type)
		{
			switch (type)
			{
				case ACTIVITY:
					return ACTIVITY_DIAGRAM_TYPE;
				
				case CLASS:
					return CLASS_DIAGRAM_TYPE;
				
				case COLLABORATION:
					return COLLABORATION_DIAGRAM_TYPE;
				
				case COMPONENT:
					return COMPONENT_DIAGRAM_TYPE;
				
				case DEPLOYMENT:
					return DEPLOYMENT_DIAGRAM_TYPE;
				
				case SEQUENCE:
					return SEQUENCE_DIAGRAM_TYPE;
				
				case STATE:
					return STATE_DIAGRAM_TYPE;
				
				case USE_CASE:
					return USECASE_DIAGRAM_TYPE;
				
				default:
					return CLASS_DIAGRAM_TYPE;
			}
		}
		
		// TOSTRING 
		public override System.String ToString()
		{
			return getName(typeCode) + "; inverse hierarchy = " + inverseHierarchy + "; theWholeGraphIsUnderLayout = " + wholeGraphUnderLayout;
		}
		
		// EQUALS ===
		public override bool Equals(System.Object obj)
		{
			// Only the code is compared, so two DiagramTypes with the same code but different
			// flags would be equal; GetHashCode returns that same code, which keeps it consistent
			// with Equals.
			if (obj == null || !(obj is DiagramType) || ((DiagramType) obj).getType() != typeCode)
			{
				return false;
			}
			return true;
		}
		
		// HASHCODE
		public override int GetHashCode()
		{
			return typeCode;
		}
		
		//
		// java.lang.ObjectImpl (base class) methods.
		//
		
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
