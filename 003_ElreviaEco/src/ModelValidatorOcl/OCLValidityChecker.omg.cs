/*
 * Checks the OCL expressions stored in a mold model against an Eco type system and OCL service,
 * recording problems as hints and errors on the base validator. ValidateModel stores both
 * services, clears earlier violations, then walks every class and every association. Each class
 * passes its default string representation, its attributes, its roles, its constraints and its
 * derivation-expression list through ValidateExpression. That method resolves a context
 * classifier, asks the OCL service for the expression's type, and compares it with the type the
 * element expects. The services are held in fields that only ValidateModel sets, so the other
 * methods depend on it running first.
 */
using System;
using Elrevia.Eco.ModelValidatorOcl;
using Elrevia.Eco.AbstractModelValidator;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Persistence.Configuration;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.Services;
using Elrevia.Vcl;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Variants;

using Elrevia.Data.Common;
using Elrevia.Data.Provider;

using System.Windows.Forms;


namespace Elrevia.Eco.ModelValidatorOcl {
	public class OCLValidityChecker : Elrevia.Eco.AbstractModelValidator.AbstractModelValidator {
		/// <summary>
		/// Forces the static constructor of the ModelValidatorOcl Unit type to run before this
		/// class is used.
		/// </summary>
		static OCLValidityChecker() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.ModelValidatorOcl.Unit).TypeHandle);
		/// <summary>
		/// Set by ValidateModel and read through EcoModel; it stays null until ValidateModel has
		/// run.
		/// </summary>
		internal IEcoTypeSystem ecoModel;
		internal IOclService oclService;
		internal IClassifier AttributeType(TMoldAttribute attribute) {
			return EcoModel.GetClassifierByName(attribute.BoldType);
		}
		internal IClassifier RoleType(TMoldRole role) {
			// The role's class is looked up by its expanded expression name; a multi-valued role
			// expects the collection of that class instead of the class itself.
			IClassifier classifier = EcoModel.GetClassifierByName(role.MoldClass.ExpandedExpressionName);
			if (role.Multi)
				return classifier.CollectionType;
			else
				return classifier;
		}
		private static string LoadMoldConst(string key) {
			return Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit), key);
		}
		/// <summary>
		/// Does nothing when the argument is null or empty. Each line of the parsed text is read as
		/// name=value, where the name picks a member and the value is its OCL.
		/// </summary>
		protected internal void ValidateDerivationExpressions(TMoldClass UMLClass, String UMLTaggedValue) {
			if (!string.IsNullOrEmpty(UMLTaggedValue)) {
				TStringList lines = new TStringList();
				((TStrings)lines).Text = UMLClass[UMLTaggedValue];
				int count = ((TStrings)lines).Count;
				for (int index = 0; index < count; index++) {
					string memberName = ((TStrings)lines).get_Names(index);
					// A name that matches no member returns null, fits neither branch below and is
					// skipped without any message.
					TMoldElement member = FindMember(UMLClass, memberName);
					if (member is TMoldAttribute) {
						TMoldAttribute attribute = member as TMoldAttribute;
						// Re-specifying an expression only makes sense for a derived attribute
						// that already has derivation OCL; otherwise a hint is added and the
						// expression is not parsed.
						if (!attribute.Derived)
							AddHint(LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sExpressionRespecifiedForNonDerivedAttrib"), new Object[0], attribute);
						else if (string.IsNullOrEmpty(attribute[Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_DERIVATIONOCL]))
							AddHint(LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sExpressionRespecifiedForCodeDerivedAttrib"), new Object[0], attribute);
						else
							ValidateExpression("DerivationExpression", UMLClass, UMLClass, ((TStrings)lines).get_Values(memberName), AttributeType(attribute));
					} else if (member is TMoldRole) {
						TMoldRole role = member as TMoldRole;
						// Associations follow the attribute rules, with derivation judged on the
						// role's association and the expected type from RoleType.
						if (!role.Association.Derived)
							AddHint(LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sExpressionRespecifiedForNonDerivedAssoc"), new Object[0], role);
						else if (string.IsNullOrEmpty(role[Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_DERIVATIONOCL]))
							AddHint(LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sExpressionRespecifiedForCodeDerivedAssoc"), new Object[0], role);
						else
							ValidateExpression("DerivationExpression", UMLClass, UMLClass, ((TStrings)lines).get_Values(memberName), RoleType(role));
					}
				}
			}
		}
		protected internal void ValidateAttribute(TMoldAttribute UMLAttribute) {
			{
				// The else below pairs with the Derived test, so a non-derived attribute that
				// carries derivation OCL gets a hint, not an error.
				if (!string.IsNullOrEmpty(UMLAttribute[Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_DERIVATIONOCL]))
					if (UMLAttribute.Derived)
						ValidateExpression("DerivationOCL", UMLAttribute, UMLAttribute.MoldClass, UMLAttribute[Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_DERIVATIONOCL], AttributeType(UMLAttribute));
					else
						AddHint(LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sExpressionForNonDerivedAttrib"), new Object[0], UMLAttribute);
				// Constraints are checked whether or not derivation OCL is present, with the
				// owning class as context.
				ValidateConstraints(UMLAttribute, UMLAttribute.MoldClass);
			}
		}
		protected internal void ValidateAssociation(TMoldAssociation UMLAssociation) {
			// A link class, when present, becomes the context, so the constraints can use the link
			// class's members.
			TMoldElement context;
			if (UMLAssociation.LinkClass != null)
				context = UMLAssociation.LinkClass;
			else
				context = UMLAssociation;
			ValidateConstraints(UMLAssociation, context);
		}
		protected internal void ValidateAssociationEnd(TMoldRole UMLAssociationEnd) {
			{
				// Same pattern as ValidateAttribute, except that derivation is judged on the
				// association that owns this end.
				if (!string.IsNullOrEmpty(UMLAssociationEnd[Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_DERIVATIONOCL]))
					if (UMLAssociationEnd.Association.Derived)
						ValidateExpression("DerivationOCL", UMLAssociationEnd, UMLAssociationEnd.MoldClass, UMLAssociationEnd[Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_DERIVATIONOCL], RoleType(UMLAssociationEnd));
					else
						AddHint(LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sExpressionForNonDerivedAssoc"), new Object[0], UMLAssociationEnd);
				ValidateConstraints(UMLAssociationEnd, UMLAssociationEnd.MoldClass);
			}
		}
		protected internal void ValidateClass(TMoldClass UMLClass) {
			// The default string representation must conform to the String classifier.
			if (!string.IsNullOrEmpty(UMLClass[Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_DEFAULTSTRINGREPRESENTATION]))
				ValidateExpression("DefaultStringRepresentation", UMLClass, UMLClass, UMLClass[Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit.TAG_DEFAULTSTRINGREPRESENTATION], EcoModel.GetClassifierByName("String"));
			int attributeCount = UMLClass.Attributes.Count;
			for (int index = 0; index < attributeCount; index++)
				ValidateAttribute(UMLClass.Attributes[index]);
			int roleCount = UMLClass.Roles.Count;
			for (int index = 0; index < roleCount; index++)
				ValidateAssociationEnd(UMLClass.Roles[index]);
			ValidateConstraints(UMLClass, UMLClass);
			ValidateDerivationExpressions(UMLClass, UMLClass["DerivationExpressions"]);
		}
		/// <summary>
		/// Every constraint string is validated separately and must yield a type that conforms to
		/// Boolean.
		/// </summary>
		protected internal void ValidateConstraints(TMoldElement Element, TMoldElement Context) {
			int count = Element.Constraints.Count;
			for (int index = 0; index < count; index++)
				ValidateExpression("Constraint", Element, Context, Element.Constraints.get_Strings(index), EcoModel.GetClassifierByName("Boolean"));
		}
		protected internal void ValidateExpression([System.Runtime.InteropServices.In]String ScopeName, TMoldElement Element, TMoldElement Context, [System.Runtime.InteropServices.In]String Expression, IClassifier ElementTypeInfo) {
			string header = Elrevia.Vcl.SysUtils.Unit.Format(LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sErrorHeader"), new Object[] { ScopeName });
			IClassifier contextType;
			// Only class and attribute contexts can be resolved to a classifier; any other context
			// gets an error naming its runtime type and is not parsed.
			if (Context is TMoldClass)
				contextType = EcoModel.GetClassifierByName(((TMoldClass)Context).ExpandedExpressionName);
			else if (Context is TMoldAttribute)
				contextType = EcoModel.GetClassifierByName(((TMoldAttribute)Context).BoldType);
			else {
				string violation = LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sViolationMessage");
				string detail = Elrevia.Vcl.SysUtils.Unit.Format(LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sUnsupportedContextType"), new Object[] { Context.GetType().Name });
				AddError(violation, new Object[] { header, detail }, Element);
				return;
			}
			IClassifier expressionType = null;
			try {
				// All four catch blocks leave expressionType null, so a failed parse adds exactly
				// one error and skips the type check below.
				expressionType = ((IOclTypeService)OCLService).ExpressionType(Expression, contextType, true, (IExternalVariableList)null);
			}
			catch(Elrevia.Eco.Internal.BoldOclError.EBoldOCLAbort abortError) {
				AddError(LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sViolationMessage"), new Object[] { header, abortError.Message }, Element);
			}
			catch(Elrevia.Eco.Internal.BoldOclError.EBoldOCLInternalError internalError) {
				AddError(LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sViolationMessageWithDesc"), new Object[] { header, LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sMsgInternalError"), internalError.Message }, Element);
			}
			catch(Elrevia.Eco.Internal.BoldOclError.EBoldOCLError oclError) {
				AddError(LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sViolationMessageWithDesc"), new Object[] { header, LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sMsgError"), oclError.Message }, Element);
			}
			catch(Exception exception) {
				AddError(LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sViolationMessageWithDesc"), new Object[] { header, LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sMsgException"), exception.Message }, Element);
			}
			// A null expected type or an unparsed expression skips the check. For example, a
			// constraint whose type is Integer does not conform to Boolean and adds a type
			// mismatch naming both types.
			if ((ElementTypeInfo != null) && (expressionType != null) && !expressionType.EcoClassifier.ConformsTo(ElementTypeInfo)) {
				string violation = LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sViolationMessage");
				string detail = Elrevia.Vcl.SysUtils.Unit.Format(LoadMoldConst("Elrevia.Eco.Internal.BoldMoldConsts:sTypeMismatch"), new Object[] { ((IModelElement)ElementTypeInfo).Name, ((IModelElement)expressionType).Name });
				AddError(violation, new Object[] { header, detail }, Element);
			}
		}
		/// <summary>
		/// When no SQL configuration is supplied, null is passed to the base class.
		/// </summary>
		public OCLValidityChecker(TMoldModel UMLModel, [System.Runtime.InteropServices.DefaultParameterValue(null)]SqlDatabaseConfig SQLDataBaseConfig) : 
				base(UMLModel, SQLDataBaseConfig) {
		}
		protected internal IOclService OCLService {
			get =>
					oclService;
		}
		protected internal IEcoTypeSystem EcoModel {
			get =>
					ecoModel;
		}
		/// <summary>
		/// The argument names hide the EcoModel and OCLService properties, so the fields are
		/// assigned directly. Classes are validated before associations.
		/// </summary>
		public void ValidateModel(IEcoTypeSystem EcoModel, IOclService OCLService) {
			ecoModel = EcoModel;
			oclService = OCLService;
			ClearViolations();
			int classCount = UMLModel.Classes.Count;
			for (int index = 0; index < classCount; index++)
				ValidateClass(UMLModel.Classes[index]);
			int associationCount = UMLModel.Associations.Count;
			for (int index = 0; index < associationCount; index++)
				ValidateAssociation(UMLModel.Associations[index]);
		}
		/// <summary>
		/// Finds the first member whose name matches without regard to case, using current-culture
		/// rules; it returns null when nothing matches.
		/// </summary>
		private static TMoldElement FindMember(TMoldClass umlClass, string memberName) {
			TMoldElement result = null;
			int count = umlClass.AllBoldMembers.Count;
			for (int index = 0; index < count; index++) {
				if (string.Compare(umlClass.AllBoldMembers[index].name, memberName, StringComparison.CurrentCultureIgnoreCase) == 0) {
					result = umlClass.AllBoldMembers[index];
					break;
				}
			}
			return result;
		}
	}
}
