namespace Elrevia.Together.EcoPerformers {
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Feature;
using Elrevia.Together.OpenAPI3.Model.DataTypedElements;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Framework;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3;
using Elrevia.SCI;
using Elrevia.Together.EcoCommon;
using Elrevia.Together.OpenAPI3.Model.Elements.Containers;
using Elrevia.Together.OpenAPI3.Model.Collaborations;
using Elrevia.Together.OpenAPI3.Model.Actions;
using Elrevia.Together.OpenAPI3.Model.Activities;
using Elrevia.Together.OpenAPI3.Model.StateMachines;
using Elrevia.Together.OpenAPI3.Model.Relationships;
using Elrevia.Together.OpenAPI3.Model.Deployments;
using Elrevia.Together.OpenAPI3.Model.CommonBehaviors;
using Elrevia.Together.OpenAPI3.Model.UseCases;
using Elrevia.Together.Model3.EcoHelper;


/// <summary>
/// Provides the means to connect EcoPerformer to EcoPlugin API.
/// For pesonalized functionality inherit from this class or from Elrevia.Together.Model3.EcoHelper.EcoHelperImpl
/// </summary>
public class EcoHelperImpl {

	/// <summary>
	/// Public and not readonly, so reassigning it changes which UserData key both binding and
	/// lookup use; ids stored under the old key are no longer found.
	/// </summary>
	public static string KEY_MODELID = "modelId";

	/// <summary>
	/// Bind EcoObject to model element 
	/// </summary>
	/// <param name="ecoObject">EcoObject</param>
	/// <param name="modelId">model element id</param>
	public static void BindEcoObject(EcoObject ecoObject, int modelId) {
		// Overwrites any earlier binding: one EcoObject holds at most one model id under this key.
		ecoObject.UserData[KEY_MODELID] = modelId;
	}

	/// <summary>
	/// Find model element bound with given EcoObject
	/// </summary>
	/// <param name="ecoObject">EcoObject</param>
	/// <returns>model element</returns>
	public static Element FindModelElement(EcoObject ecoObject) {
		Element modelElement = null;
		if (ecoObject != null) {
			int modelId = -1;
			try {
				object oModelId = ecoObject.UserData[KEY_MODELID];
				if (oModelId != null) {
					// Unboxing only works if the stored value is an int; anything else throws, and
					// the empty catch below swallows it.
					modelId = (int) oModelId;
				}
			} catch(Exception) {
			}
			// With no stored id, or one that is not a boxed int, modelId stays -1 and the lookup
			// still runs with it; the result is whatever findElement returns for -1.
			modelElement = ModelAccess.getInstance().findElement(modelId);
		}
		return modelElement;
	}

	/// <summary>
	/// Convert EcoVisibility kind to pre-3.0 access modifier
	/// </summary>
	/// <param name="visibility">EcoVisibility</param>
	/// <returns>access modifier</returns>
	public static string VisibilityToAccess(VisibilityKind visibility) {
		// The numeric codes are not in enum order: PROTECTED is "1" and PACKAGE is "2".
		// AccessToVisibility must keep the same pairs so a round trip gives back the same kind (NONE,
		// which the source model writes as public, comes back as PUBLIC).
		switch(visibility) {
			case VisibilityKind.NONE:
				return "0";
			case VisibilityKind.PACKAGE:
				return "2";
			case VisibilityKind.Friend:
				return "3";
			case VisibilityKind.PRIVATE:
				return "4";
			case VisibilityKind.PROTECTED:
				return "1";
			case VisibilityKind.PUBLIC:
				return "0";
			default:
				return "0";
		}
	}

	/// <summary>
	/// Find EcoObject bound to given model element
	/// </summary>
	/// <param name="element">model element</param>
	/// <returns>EcoObject</returns>
	public static EcoObject FindEcoObject(Element element) {
		EcoObject eco = null;
		// The lookup itself is delegated; this only narrows the result, returning null when it is
		// not an EcoObject.
		Object findResult = Elrevia.Together.Model3.EcoHelper.EcoHelperImpl.FindSourceObject(element);
		if (findResult != null && findResult is EcoObject) {
			eco = (EcoObject) findResult;
		}
		return eco;
	}

	/// <summary>
	/// Find EcoElement (EcoFeature or EcoModelElement) bound to given model element
	/// </summary>
	/// <param name="element">model element</param>
	/// <returns>EcoElement</returns>
	public static EcoElement FindEcoElement(Element element) {
		EcoObject eco = FindEcoObject(element);
		if (eco != null && eco is EcoElement) {
			return (EcoElement) eco;
		} else {
			return null;
		}
	}

	/// <summary>
	/// Convert pre-3.0 access modifier to EcoVisibility kind
	/// </summary>
	/// <param name="sAccess">access modifier</param>
	/// <returns>ecoVisibility</returns>
	public static VisibilityKind AccessToVisibility(string sAccess) {
		// Null, empty or unknown text falls back to NONE, which the source model writes as public,
		// as "0", so bad input cannot be told apart from an explicit "0".
		switch(sAccess) {
			case "0":
				return VisibilityKind.PUBLIC;
			case "2":
				return VisibilityKind.PACKAGE;
			case "3":
				return VisibilityKind.Friend;
			case "1":
				return VisibilityKind.PROTECTED;
			case "4":
				return VisibilityKind.PRIVATE;
			default:
				return VisibilityKind.NONE;
		}
	}

	/// <summary>
	/// Convert EcoAggregationKind to pre-3.0 link type
	/// </summary>
	/// <param name="aggregation">EcoAggregationKind</param>
	public static string AggregationKindToLinkType(AggregationKind aggregation) {
		// Kept in step with LinkTypeToAggregationKind; any kind not listed is written as "0", and
		// reading it back gives NONE.
		switch (aggregation) {
			case AggregationKind.NONE:
				return "0";
			case AggregationKind.AGGREGATE:
				return "1";
			case AggregationKind.COMPOSITE:
				return "2";
			default:
				return "0";
		}
	}

	/// <summary>
	/// Convert pre-3.0 link type to EcoAggregationKind
	/// </summary>
	/// <param name="linktype">link type</param>
	public static AggregationKind LinkTypeToAggregationKind(string linktype) {
		// Null or unknown link types fall back to NONE rather than failing.
		switch (linktype) {
			case "0":
				return AggregationKind.NONE;
			case "1":
				return AggregationKind.AGGREGATE;
			case "2":
				return AggregationKind.COMPOSITE;
			default:
				return AggregationKind.NONE;
		}
	}

}
}
