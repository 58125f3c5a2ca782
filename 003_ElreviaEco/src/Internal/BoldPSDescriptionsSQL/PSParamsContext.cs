/*
 * Holds one TBoldPSSQLParams in a struct. Being a struct, it is copied on assignment, and a
 * default-constructed one leaves the field at its default.
 */
using System.Data.Common;
using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldPSParams;
using Elrevia.Eco.Internal.BoldPMappers;
using Elrevia.Eco.Internal.BoldPMappersSQL;
using Elrevia.Eco.Internal.BoldPSParamsSQL;
using Elrevia.Eco.Internal.BoldPMappersDefault;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BoldMeta;


namespace Elrevia.Eco.Internal.BoldPSDescriptionsSQL
{
    internal struct PSParamsContext
    {
        public TBoldPSSQLParams PSParams;
    }
}
