using System;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;
using Elrevia.Eco.ObjectImplementation;
using Elrevia.Eco.Persistence.Configuration;
using Elrevia.Eco.Subscription;
using System.Data.Common;
using System.Data.SqlClient;
using Elrevia.Data.Provider;

namespace Elrevia.Eco.Internal.DefaultImpl
{
  /// <summary>
  /// Declaration of the default implementation of an EcoSpace.
  /// </summary>
  public interface IDefaultEcoSpaceImpl
	{
	  ITypeSystemService MakeTypeService(Type ecoSpaceType);
    object GetEcoService(Type serviceType, ITypeSystemService typeSystemService);
    /// <summary>
    /// Takes a type system service, so activation depends on a type system already created by
    /// MakeTypeService.
    /// </summary>
    void SetActive(bool value, ITypeSystemService typeSystemProvider);
    void SetPersistenceHandle(IPersistenceHandleImpl handle);
    void ConfigurePersistenceHandle(ITypeSystemService typeSystemService);
    bool Persistent{ get; }
    bool GetActive();
    bool OptimisticLocking{ get; set; }
    bool UpdateWholeObjects { get; set; }
    /// <summary>
    /// Subscribe to changes of the Active state of the EcoSpace.
    /// </summary>
    /// <param name="subscriber">Invoked whenever Active property changes.</param>
    void SubscribeToActive(ISubscriber subscriber);
  }
}
