/*
 * Manages the activation lifecycle of an object space. SetActive builds a TBoldSystem from the
 * type-system holder, a region factory and an optional persistence controller, and stores it as
 * ecoServiceProvider. That field being non-null is what marks the space as active. The persistence
 * handle can only be swapped while the space is inactive. OptimisticLocking and UpdateWholeObjects
 * are copied into the system and controller only at activation, so later changes apply on the next
 * activation. Each real change of active state is announced to subscribers through
 * activePublisher.
 */
using System;
using Elrevia.Eco.Initialize;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldHandlesConst;
using Elrevia.Eco.Internal.BoldLockRegions;
using Elrevia.Eco.Internal.BoldPersistenceController;
using Elrevia.Eco.Internal.BoldPersistenceHandle;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.DefaultImpl;
using Elrevia.Eco.MoldModelProvider;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;
using Elrevia.Eco.Subscription;

namespace Elrevia.Eco.AbstractEcoSpace
{
    public class EcoSpaceImpl : Elrevia.Eco.Internal.DefaultImpl.IDefaultEcoSpaceImpl
    {
        /// <summary>
        /// Non-null exactly while the space is active; GetActive reads it, and SetActive is the
        /// only method here that assigns it.
        /// </summary>
        internal Elrevia.Eco.ObjectRepresentation.IEcoServiceProvider ecoServiceProvider;
        /// <summary>
        /// Null means a transient space with no persistence controller; Persistent tests just this
        /// field.
        /// </summary>
        internal Elrevia.Eco.Internal.BoldPersistenceHandle.TBoldPersistenceHandle persistenceHandle;
        internal Elrevia.Eco.Subscription.Publisher activePublisher;
        internal bool optimisticLocking;
        internal bool updateWholeObjects;
        public object GetEcoService(System.Type serviceType, Elrevia.Eco.Services.ITypeSystemService TypeSystemProvider)
        {
            // While active, every request goes to the live system and the TypeSystemProvider
            // argument is ignored; while inactive only the type system and the OCL evaluator are
            // served, and any other type yields null.
            if (ecoServiceProvider != null)
                return ecoServiceProvider.GetEcoService(serviceType);
            else if (object.Equals(serviceType, typeof(Elrevia.Eco.Services.ITypeSystemService)))
                return TypeSystemProvider;
            else if (object.Equals(serviceType, typeof(Elrevia.Eco.Services.IOclService)))
            {
                // The cast requires a provider built on TypeSystemHolder, as MakeTypeService
                // produces.
                TypeSystemHolder ts = (TypeSystemHolder)Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(TypeSystemProvider);
                return ts.SystemTypeInfo.Evaluator;
            }
            else
                return null;
        }

        public Elrevia.Eco.Services.ITypeSystemService MakeTypeService(System.Type ecoSpaceType)
        {
            return new TypeSystemHolder(ecoSpaceType) as Elrevia.Eco.Services.ITypeSystemService;
        }

        public bool Persistent
        {
            get { return persistenceHandle != null; }
        }

        public bool GetActive()
        {
            return ecoServiceProvider != null;
        }

        public void SetActive(bool value, Elrevia.Eco.Services.ITypeSystemService TypeSystemProvider)
        {
            // Setting the state the space is already in does nothing and sends no notification.
            if (value != GetActive())
            {
                if (value)
                {
                    // Checked before the persistence handle is touched, so a non-runnable model
                    // leaves the handle as it was.
                    if (!TypeSystemProvider.GetTypeSystem().IsRunnable)
                        throw new Elrevia.Eco.Internal.BoldDefs.EcoException((Elrevia.Eco.Internal.BoldHandlesConst.Unit.sInitializationError), new object[] {"\n\r" , TypeSystemProvider.GetTypeSystem().NonRunnableReason}, 0);

                    TBoldPersistenceController persistenceController;
                    if (Persistent)
                    {
                        persistenceHandle.Active = true;
                        persistenceController = persistenceHandle.PersistenceController;
                        // The flag is read here only, at activation time.
                        persistenceController.UpdateWholeObjects = UpdateWholeObjects;
                    }
                    else
                        persistenceController = null;

                    TypeSystemHolder ts = (TypeSystemHolder)Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(TypeSystemProvider);
                    Elrevia.Eco.Internal.BoldLockRegions.TBoldRegionFactory regionFactory = new TBoldRegionFactory(ts.RegionDefinitions);
                    // If building the system throws, the handle activated above is switched off
                    // again so the space stays fully inactive before the exception is rethrown.
                    try 
                    {
                        TBoldSystem bs = new TBoldSystem(null, ts.SystemTypeInfo, persistenceController, regionFactory);
                        bs.OptimisticLocking = OptimisticLocking;
                        ecoServiceProvider = bs as Elrevia.Eco.ObjectRepresentation.IEcoServiceProvider;
                    }
                    catch 
                    {
                        ecoServiceProvider = null;
                        if (Persistent)
                            persistenceHandle.Active = false;
                        throw;
                    }
                }
                else
                {
                    // EnsureCanDestroy comes before the handle is deactivated. If that call throws,
                    // the space remains active with its persistence still on.
                    ((TBoldSystem)Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(ecoServiceProvider)).EnsureCanDestroy();
                    if (Persistent)
                        persistenceHandle.Active = false;
                    ecoServiceProvider = null;
                }
                // Reached only after a transition succeeds; a throw in either branch skips the
                // notification.
                activePublisher.Send(this, System.EventArgs.Empty);
            }
        }

        public void SubscribeToActive(Elrevia.Eco.Subscription.ISubscriber subscriber)
        {
            activePublisher.AddSubscription(subscriber);
        }

        public bool OptimisticLocking
        {
            get { return optimisticLocking; }
            set { optimisticLocking = value; }
        }

        public bool UpdateWholeObjects
        {
            get { return updateWholeObjects; }
            set { updateWholeObjects = value; }
        }


        /// <summary>
        /// Runs once per process before the first instance or static use.
        /// </summary>
        static EcoSpaceImpl()
        {
            Elrevia.Eco.Initialize.EcoInitialization.Initialize(EcoInitialization.aem.cgs);
        }

        public EcoSpaceImpl()
        {
            activePublisher = new Elrevia.Eco.Subscription.Publisher();
        }

        public void SetPersistenceHandle(Elrevia.Eco.Internal.DefaultImpl.IPersistenceHandleImpl NewHandle)
        {
            // Passing the handle already held is accepted even while active; only a different
            // handle is refused then.
            if (!object.Equals(Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(NewHandle), persistenceHandle))
            {
                if (GetActive())
                    throw new System.Exception((Elrevia.Eco.Internal.BoldHandlesConst.Unit.sNotAllowedOnActiveSystem));
                persistenceHandle = (Elrevia.Eco.Internal.BoldPersistenceHandle.TBoldPersistenceHandle)Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(NewHandle);
            }
        }

        public void ConfigurePersistenceHandle(Elrevia.Eco.Services.ITypeSystemService TypeSystemProvider)
        {
            // Handles that are not model consumers are left unconfigured; the type-system holder
            // passes itself as the model provider.
            if (persistenceHandle is Elrevia.Eco.Internal.BoldPersistenceHandle.IMoldModelConsumer)
            {
                TypeSystemHolder ts = (TypeSystemHolder)Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(TypeSystemProvider);
                ((Elrevia.Eco.Internal.BoldPersistenceHandle.IMoldModelConsumer)persistenceHandle).ConsumeModel(ts as Elrevia.Eco.MoldModelProvider.IMoldModelProvider);
            }
        }

        public Elrevia.Eco.Internal.BoldPersistenceHandle.TBoldPersistenceHandle GetPersistenceHandle()
        {
            return persistenceHandle;
        }
    }
}
