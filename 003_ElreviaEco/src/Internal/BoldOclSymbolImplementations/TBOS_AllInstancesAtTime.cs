/*
 * Implements the OCL operation allInstancesAtTime, which takes a type and an integer and returns
 * all instances of that class as they were at that version. Evaluate checks that the first
 * argument is a class and that an extent service is present. It then fetches the current extent
 * and has the version service map the extent to the requested version.
 */
using Elrevia.Eco.Internal.BoldOclClasses;
using Elrevia.Eco.Internal.BoldOclError;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.UmlRt;

using Elrevia.Eco.Internal.BoldPortTemp;



namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
    internal class TBOS_AllInstancesAtTime : TBoldOclSymbol
    {
        protected internal override void Init()
        {
            InternalInit("allInstancesAtTime",
                new TOclType[] { Help.TypeType, Help.IntegerType },
                TBoldOclDeduceMethod.TbodObjectlist, null, true, 183, false);
        }

        public override void Evaluate(TBoldOclSymbolParameters Params)
        {
            // The second argument is unboxed to an int, which is the version number later passed
            // to GetVersion.
            int pv = TBoxedInteger.UnBox(TBoxedInteger.cm.bez, Params.Nodes[1].Element.AsObject);
            // The class check runs before the extent-service check, so a non-class type raises the
            // "only on classes" error even when no extent service exists.
            if (Params.Nodes[0].ClassifierValue.ClassifierType == ClassifierType.Class)
            {
                IClass allInstancesClass = Params.Nodes[0].ClassifierValue as IClass;
                if (Help.ExtentService != null)
                {
                    // The result is stored as a reference rather than as an owned element. It
                    // holds whatever GetVersion returns for the current AllInstances collection at
                    // version pv.
                    Params.Result.SetReferenceElement(Help.VersionService.GetVersion(pv, 
                        Help.ExtentService.AllInstances(allInstancesClass) as IElement));
                }
                else
                    throw new EBoldOclRunTimeError(Elrevia.Eco.Internal.BoldOclError.Unit.boertCantGetAllInstances);
            }
            else
                throw new EBoldOclRunTimeError(Elrevia.Eco.Internal.BoldOclError.Unit.boertAllInstancesAtTimeOnlyOnClasses);
        }

        public TBOS_AllInstancesAtTime(TBoldOclSymbolHelp Help)
            : base(Help)	
        { 
        }
    }
}
