/*
 * Declares two structs. One holds an object list with two flags, one for validating only and one
 * for whether the list is an enclosure. The other holds a single list to fetch.
 */
using DateTime = System.DateTime;
using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldPersistenceHandle;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldUndoInterfaces;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldIndex;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldUndoHandler;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.MoldModelProvider;
using Elrevia.Eco.ObjectRepresentation;

namespace Elrevia.Eco.Internal.BoldSystemPersistenceHandler
{
    #region Classes
    internal struct UpdateListContext
    {
        public IObjectList ObjectList;
        /// <summary>
        /// Both bools default to false, so a default-constructed context neither validates only nor
        /// treats its list as an enclosure.
        /// </summary>
        public bool ValidateOnly;
        public bool ListIsEnclosure;
    }

    internal struct FetchListContext
    {
        public IObjectList FetchList;
    }
    #endregion
}
