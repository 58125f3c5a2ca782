/*
 * Keeps a data module's list of providers, finds one by name, and gives remote callers a sorted
 * list of the exported provider names through IAppServer. Providers sit in an untyped TList, and
 * every read casts the entries back to TCustomProvider. AS_GetProviderNames runs between Lock and
 * Unlock, which enter and exit the monitor on this instance. GetProvider, the indexer and
 * ProviderCount read the list without that lock. Destroy runs the base teardown before it frees
 * the list.
 */
namespace Elrevia.Vcl.DataBkr
{
   using System;
   using System.ComponentModel;
   using System.Runtime;
   using System.Runtime.CompilerServices;
   using System.Runtime.InteropServices;
   using Elrevia.Delphi;
   using Elrevia.Vcl.Classes;
   using Elrevia.Vcl.MidConst;
   using Elrevia.Vcl.Provider;
   using Elrevia.Vcl.SysUtils;
   using Elrevia.Vcl.Variants;

   [ComVisible(true)]
   public partial class TRemoteDataModule : TDataModule, Elrevia.Vcl.Midas.IAppServer, Elrevia.Vcl.Provider.IProviderContainer
   {
      internal Elrevia.Vcl.Classes.TList providers = new TList();
      static TRemoteDataModule()
      {
         // Forces the static constructor of Unit to run before any member of this class is used.
         RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
      }

   public TRemoteDataModule(Component AOwner) : base(AOwner)
   {
   }
   public override void Destroy()
   {
      // The Disposed_ guard makes a second call do nothing, so the list is freed at most once.
      if(!Disposed_)
      {
         base.Destroy();
         {
            // FreeAndNil takes a ref object, so the list goes through a temporary, and the field
            // takes whatever the call leaves in it.
            object o_TmpSrc = providers as object;
            SysUtils.Unit.FreeAndNil( ref o_TmpSrc);
            providers = o_TmpSrc as Elrevia.Vcl.Classes.TList;
         }
         Disposed_ = true;
      }
   }
   public virtual void RegisterProvider(Elrevia.Vcl.Provider.TCustomProvider Value)
   {
      // There is no duplicate check, so a provider registered twice is listed twice and its name
      // appears twice in AS_GetProviderNames.
      this.providers.Add(Value);
   }
   public virtual void UnRegisterProvider(Elrevia.Vcl.Provider.TCustomProvider Value)
   {
      this.providers.Remove(Value);
   }
   public virtual void Lock()
   {
      // The monitor is reentrant, and each Lock must be matched by an Unlock on the same thread;
      // Monitor.Exit throws on a thread that does not hold it.
      System.Threading.Monitor.Enter(this);
   }
   public virtual void Unlock()
   {
      System.Threading.Monitor.Exit(this);
   }

      /// <summary>
      /// Lookups go through GetProvider, so an unknown or unexported name throws instead of
      /// returning null.
      /// </summary>
      [System.ComponentModel.BrowsableAttribute( false )]
      [System.Runtime.CompilerServices.IndexerName("Providers")]
      public Elrevia.Vcl.Provider.TCustomProvider this[[In]
      string ProviderName]
      {
         get
         {
            return GetProvider(ProviderName);
         }
      }

      [System.ComponentModel.BrowsableAttribute( false )]
      public int ProviderCount
      {
         get
         {
            return CountProviders();
         }
      }

      internal int CountProviders()
      {
         return providers.Count;
      }

      protected internal virtual Elrevia.Vcl.Provider.TCustomProvider GetProvider([In]
      string ProviderName)
      {
         // The first entry whose name compares equal by CompareText decides the outcome.
         for(int i = 0; i < providers.Count; i++)
         {
            Elrevia.Vcl.Provider.TCustomProvider provider = providers[i] as Elrevia.Vcl.Provider.TCustomProvider;
            if(Elrevia.Vcl.SysUtils.Unit.CompareText(provider.get_Name(), ProviderName) == 0)
            {
               // A name match that is not exported is treated as a missing one; the search does
               // not go on to later entries with the same name.
               if(provider.Exported)
                  return provider;
               break;
            }
         }
         // Reached when no exported provider has the name, and it raises the SProviderNotExported
         // message formatted with the requested name.
         Elrevia.Delphi.System.ClassReference exceptionClass = Elrevia.Delphi.System.Unit.GetClassReference(typeof(System.Exception).TypeHandle);
         // The literal key here is the same text as MidConst.SProviderNotExported, and the name is
         // put into the message through CreateFmt.
         throw Elrevia.Vcl.SysUtils.ExceptionHelper.CreateFmt(exceptionClass, Elrevia.Delphi.System.Unit.LoadResourceString(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SProviderNotExported"), new object[]{ProviderName});
      }
      
      [return: Elrevia.Vcl.Variants.OleVariant]
      protected internal virtual object AS_GetProviderNames()
      {
         // Lock is taken before the try, so Unlock in the finally runs only once the lock is held.
         this.Lock();
         object result_;
         try
         {
            Elrevia.Vcl.Classes.TStringList names = new Elrevia.Vcl.Classes.TStringList();
            try
            {
               for(int i = 0; i < this.providers.Count; i++)
               {
                  Elrevia.Vcl.Provider.TCustomProvider provider = this.providers[i] as Elrevia.Vcl.Provider.TCustomProvider;
                  if(provider.Exported)
                     names.Add(provider.get_Name());
               }
               // Sorting makes the returned order independent of the order in which providers were
               // registered.
               names.Sort();
               result_ = ((Elrevia.Vcl.Provider.Unit.VarArrayFromStrings(names)));
            }
            finally
            {
               // The list is freed even when VarArrayFromStrings throws; result_ is assigned only
               // on success, so the exception reaches the caller.
               names.Free();
            }
         }
         finally
         {
            this.Unlock();
         }
         return result_;
      }

      object Elrevia.Vcl.Midas.IAppServer.AS_GetProviderNames()
      {
         // Forwards to the virtual method, so an override also serves interface callers.
         return this.AS_GetProviderNames();
      }

      public TRemoteDataModule(Component AOwner, [DefaultParameterValue(0)]
      int Dummy, [In][DefaultParameterValue(default(Elrevia.Vcl.Classes.ModuleCreateOptions))]
      Elrevia.Vcl.Classes.ModuleCreateOptions b) : base(AOwner, Dummy, b)
      {
      }
   }
}
