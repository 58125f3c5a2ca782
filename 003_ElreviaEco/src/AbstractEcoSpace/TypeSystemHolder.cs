/*
 * Builds a mold model from the package attributes on an eco space type, then serves it as a type
 * system and as a service provider. The constructor reads every package into one model, runs
 * Boldify, and stores the sanity check result as a tagged value under "_BoldInternal.ModelErrors".
 * System type info and region definitions are built on first access and cached in fields, and
 * region parsing depends on the type system. ValidateModel either reads back the stored sanity
 * errors or runs the model validator and then the OCL checker.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldRegionDefinitionParser;
using Elrevia.Eco.Internal.BoldRegionDefinitions;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.MoldModelProvider;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Persistence.Configuration;
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlCodeAttributes;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.ModelValidatorOcl;

namespace Elrevia.Eco.AbstractEcoSpace
{

	internal partial class TypeSystemHolder : IEcoServiceProvider, ITypeSystemService, IMoldModelProvider
	{
		internal TBoldRegionDefinitions fRegionDefinitions;
		internal TMoldModel fMoldModel;

		public TypeSystemHolder( Type ecoSpaceType )
		{
            // Used as the model name when the type carries no EcoSpaceAttribute.
            string theEcoSpaceXmlName = "BusinessClasses";
            EcoSpaceAttribute attr = Attribute.GetCustomAttribute(ecoSpaceType, typeof(EcoSpaceAttribute)) as EcoSpaceAttribute;
            if (attr != null) theEcoSpaceXmlName = attr.Name;
            fMoldModel = new TMoldModel(null, theEcoSpaceXmlName);
            Elrevia.Eco.ReflectionReader.ReflectionReader reflectionReader = new Elrevia.Eco.ReflectionReader.ReflectionReader();
            // All packages go into the same model, in the order GetCustomAttributes returns them.
            foreach (EcoSpacePackageAttribute eta in (EcoSpacePackageAttribute[])Attribute.GetCustomAttributes(ecoSpaceType, typeof(EcoSpacePackageAttribute)))
            {
                reflectionReader.ReadPackage(eta.Package, fMoldModel);
            }
            this.fMoldModel.Boldify();
            // SanityCheck runs on the model as Boldify leaves it; ValidateModel later splits this
            // stored string through CommaText.
            this.fMoldModel.set_TVByName("_BoldInternal.ModelErrors", this.fMoldModel.SanityCheck());
        }

		public Object GetEcoService( Type serviceType )
		{
			// Any other service type gets null.
			if (Equals(serviceType, typeof(ITypeSystemService))) return this;
			else if (Equals(serviceType, typeof(IOclService))) return (SystemTypeInfo.Evaluator as Object);
			else return null;
		}

		public TMoldModel MoldModel
		{
            get { return fMoldModel; }
		}

		public IEcoTypeSystem GetTypeSystem()
		{
			// The as cast yields null if the cached type info does not implement IEcoTypeSystem.
			return SystemTypeInfo as IEcoTypeSystem;
		}

		/// <summary>
		/// Returns true only when the model is sane and both the validator and the OCL checker
		/// report no violations; messages are appended to ModelErrors unless it is null. For
		/// example, two validator violations add two strings, give false and skip the OCL check.
		/// </summary>
		public bool ValidateModel( StringCollection ModelErrors, SqlDatabaseConfig SQLDatabaseConfig )
		{
			bool result = false;
			// An insane model returns false without running either validator.
			if (!this.MoldModel.IsSane) 
			{
            	TStringList SList = new TStringList();
            	SList.CommaText = this.MoldModel.get_TVByName("_BoldInternal.ModelErrors");
            	if (ModelErrors != null)
            	{
            		for (int iErrors = 0; iErrors <= SList.Count - 1; iErrors++ )
					{
						ModelErrors.Add(SList[iErrors]);
					}
            	}
			}
			else 
			{
				Elrevia.Eco.ModelValidator.ModelValidator _ModelValidator = new Elrevia.Eco.ModelValidator.ModelValidator(MoldModel, SQLDatabaseConfig);
				_ModelValidator.Validate();
				result = _ModelValidator.Violations.Count == 0;
				if (ModelErrors != null)
				{
				    for (int iErrors = 0; iErrors <= _ModelValidator.Violations.Count - 1; iErrors++ ) 
				    {
					    ModelErrors.Add(_ModelValidator.Violations[iErrors]);
				    }
				}
				if (result)
				{
					OCLValidityChecker _OCLValidityChecker = new OCLValidityChecker(MoldModel, null);
					_OCLValidityChecker.ValidateModel(TypeSystem, SystemTypeInfo.Evaluator);
					result = _OCLValidityChecker.Violations.Count == 0;
					if (ModelErrors != null)
					{
						for (int iErrors = 0; iErrors <= _OCLValidityChecker.Violations.Count - 1; iErrors++ ) 
						{
							ModelErrors.Add(_OCLValidityChecker.Violations[iErrors]);
						}
					}
				}
			}
            return result;
		}

		/// <summary>
		/// Parses the model's region definitions against the type system on the first call and
		/// keeps the result; a failed parse throws, with the parser errors joined into one message.
		/// </summary>
		internal TBoldRegionDefinitions GetRegionDefinitions()
		{
			if (fRegionDefinitions == null)
			{
				fRegionDefinitions = new TBoldRegionDefinitions();
				TBoldRegionParser parser = new TBoldRegionParser(fRegionDefinitions, TypeSystem);
				if (!parser.Parse(fMoldModel.RegionDefinitions))
					throw new EBoldBadLockExpression(Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionToString(parser.Errors));
			}
			return fRegionDefinitions;
		}

		internal TBoldSystemTypeInfo GetSystemTypeInfo()
		{
			// Created once from the mold model and reused by TypeSystem, GetEcoService and
			// ValidateModel.
			if (bek == null) bek = new TBoldSystemTypeInfo(fMoldModel);
			return bek;
		}

		/// <summary>
		/// Browsable(false) hides these properties from the property grid; each defers to a getter
		/// that builds its value on demand.
		/// </summary>
		[Browsable(false)]
		public TBoldRegionDefinitions RegionDefinitions
		{
			get { return GetRegionDefinitions(); }
		}

		[Browsable(false)]
		public IEcoTypeSystem TypeSystem
		{
			get { return GetTypeSystem(); }
		}

		[Browsable(false)]
		public TBoldSystemTypeInfo SystemTypeInfo
		{
			get { return GetSystemTypeInfo(); }
		}
	}
}
