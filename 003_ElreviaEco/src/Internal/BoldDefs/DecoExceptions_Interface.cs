/*
 * Pairs each exception type in the Eco exception hierarchy with a nested class-reference type that
 * can create instances of it on demand. The reference types follow the exception inheritance: bz
 * belongs to EcoException, five references derive from bz, and the two under EBoldInternal derive
 * from cd. A virtual factory call made through a base-typed reference therefore builds the
 * concrete exception. Each reference's static constructor stores one instance in its static field
 * and then forces the exception class's own static initializer. Each derived reference's
 * constructor points FClassParent at its parent reference's stored instance, forming a chain that
 * ends at bz.
 */
namespace Elrevia.Eco.Internal.BoldDefs
{
  public partial class EcoException : global::Elrevia.Eco.Exceptions.EcoException
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class bz : __na21253d601aa31a4612b438b
    {
      /// <summary>
      /// Root of the chain: only the EcoException handle is set. FClassParent is not assigned here,
      /// unlike in every reference derived from bz.
      /// </summary>
      public bz()
      {
        FInstanceTypeHandle = typeof(EcoException).TypeHandle;
      }
      
      static bz()
      {
        // ben is assigned before EcoException's static initializer is forced, so any code that
        // initializer runs already finds ben set. RunClassConstructor does nothing if that
        // initializer has already run.
        ben = new EcoException.bz();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EcoException).TypeHandle);
      }
      
      /// <summary>
      /// Passes msg, args and flags unchanged to the matching EcoException constructor, which
      /// decides how args relate to msg. Subclass references override this method, so the runtime
      /// type of the result follows the reference the call is made on, while the declared return
      /// type stays object.
      /// </summary>
      public virtual object __n2b7f1d1266772219464d431a
      (
        [global::System.Runtime.InteropServices.In]  global::System.String msg,
        object[] args,
        [global::System.Runtime.InteropServices.In]  [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(default(global::Elrevia.Eco.Internal.BoldDefs.afv))]  afv flags
      )
      {
        return new EcoException(msg, args, flags);
      }
      
      /// <summary>
      /// The three overloads with this name map one-to-one onto the (), (message) and (message,
      /// inner) constructors.
      /// </summary>
      public virtual object __n44d8890f883820620ec58307()
      {
        return new EcoException();
      }
      
      public virtual object __n44d8890f883820620ec58307
      (
        string message
      )
      {
        return new EcoException(message);
      }
      
      /// <summary>
      /// Both arguments go straight to EcoException(message, inner); this method checks neither of
      /// them.
      /// </summary>
      public virtual object __n44d8890f883820620ec58307
      (
        string message,
        System.Exception inner
      )
      {
        return new EcoException(message, inner);
      }
    }
  }
  
  public partial class EcoGenerationAborted : EcoException
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class ca : EcoException.bz
    {
      /// <summary>
      /// The bz() base constructor runs first and sets FInstanceTypeHandle to EcoException's
      /// handle. This body then overwrites it with EcoGenerationAborted's, so the final value names
      /// the most derived exception, and FClassParent links to the instance held in
      /// EcoException.bz.ben.
      /// </summary>
      public ca()
      {
        FInstanceTypeHandle = typeof(EcoGenerationAborted).TypeHandle;
        FClassParent = EcoException.bz.ben;
      }
      
      static ca()
      {
        // Creating the ca instance runs bz's instance constructor, which first triggers bz's
        // static constructor if it has not yet run. As a result, ben is assigned before ca() reads
        // it.
        beo = new EcoGenerationAborted.ca();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EcoGenerationAborted).TypeHandle);
      }
      
      /// <summary>
      /// Returns an EcoGenerationAborted for the same arguments, so a caller holding a bz-typed
      /// reference gets the derived exception without any type test.
      /// </summary>
      public override object __n2b7f1d1266772219464d431a
      (
        [global::System.Runtime.InteropServices.In]  global::System.String msg,
        object[] args,
        [global::System.Runtime.InteropServices.In]  [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(default(global::Elrevia.Eco.Internal.BoldDefs.afv))]  afv flags
      )
      {
        return new EcoGenerationAborted(msg, args, flags);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new EcoGenerationAborted();
      }
      
      public override object __n44d8890f883820620ec58307
      (
        string message
      )
      {
        return new EcoGenerationAborted(message);
      }
      
      public override object __n44d8890f883820620ec58307
      (
        string message,
        System.Exception inner
      )
      {
        return new EcoGenerationAborted(message, inner);
      }
    }
  }
  
  public partial class EBoldAccessNullValue : EcoException
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cb : EcoException.bz
    {
      /// <summary>
      /// Same two-step assignment as ca: the handle set by bz() is replaced with
      /// EBoldAccessNullValue's, and the parent link goes to ben.
      /// </summary>
      public cb()
      {
        FInstanceTypeHandle = typeof(EBoldAccessNullValue).TypeHandle;
        FClassParent = EcoException.bz.ben;
      }
      
      static cb()
      {
        // bep receives this reference before EBoldAccessNullValue's static initializer is forced.
        bep = new EBoldAccessNullValue.cb();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EBoldAccessNullValue).TypeHandle);
      }
      
      /// <summary>
      /// With a bz-typed variable holding a cb, this override is the one that runs and it yields an
      /// EBoldAccessNullValue.
      /// </summary>
      public override object __n2b7f1d1266772219464d431a
      (
        [global::System.Runtime.InteropServices.In]  global::System.String msg,
        object[] args,
        [global::System.Runtime.InteropServices.In]  [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(default(global::Elrevia.Eco.Internal.BoldDefs.afv))]  afv flags
      )
      {
        return new EBoldAccessNullValue(msg, args, flags);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new EBoldAccessNullValue();
      }
      
      public override object __n44d8890f883820620ec58307
      (
        string message
      )
      {
        return new EBoldAccessNullValue(message);
      }
      
      public override object __n44d8890f883820620ec58307
      (
        string message,
        System.Exception inner
      )
      {
        return new EBoldAccessNullValue(message, inner);
      }
    }
  }
  
  public partial class EBoldBadConvertion : EcoException
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cc : EcoException.bz
    {
      /// <summary>
      /// The parent is EcoException's reference ben, not a sibling's; ca, cb, cc, cd and cg all
      /// share ben as FClassParent.
      /// </summary>
      public cc()
      {
        FInstanceTypeHandle = typeof(EBoldBadConvertion).TypeHandle;
        FClassParent = EcoException.bz.ben;
      }
      
      static cc()
      {
        beq = new EBoldBadConvertion.cc();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EBoldBadConvertion).TypeHandle);
      }
      
      /// <summary>
      /// The override keeps the same signature as bz's, including the default(afv) recorded for
      /// flags, so any caller can switch between references without changing the arguments.
      /// </summary>
      public override object __n2b7f1d1266772219464d431a
      (
        [global::System.Runtime.InteropServices.In]  global::System.String msg,
        object[] args,
        [global::System.Runtime.InteropServices.In]  [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(default(global::Elrevia.Eco.Internal.BoldDefs.afv))]  afv flags
      )
      {
        return new EBoldBadConvertion(msg, args, flags);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new EBoldBadConvertion();
      }
      
      public override object __n44d8890f883820620ec58307
      (
        string message
      )
      {
        return new EBoldBadConvertion(message);
      }
      
      public override object __n44d8890f883820620ec58307
      (
        string message,
        System.Exception inner
      )
      {
        return new EBoldBadConvertion(message, inner);
      }
    }
  }
  
  public partial class EBoldInternal : EcoException
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cd : EcoException.bz
    {
      /// <summary>
      /// cd is a child of bz and also the parent reference for ce and cf, which derive from it and
      /// read its stored instance ber.
      /// </summary>
      public cd()
      {
        FInstanceTypeHandle = typeof(EBoldInternal).TypeHandle;
        FClassParent = EcoException.bz.ben;
      }
      
      static cd()
      {
        // ce() and cf() read ber. Because constructing either of them runs cd(), cd's static
        // constructor runs first if it has not already, and it assigns ber.
        ber = new EBoldInternal.cd();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EBoldInternal).TypeHandle);
      }
      
      /// <summary>
      /// Returns EBoldInternal. ce and cf override this again, so a cd-typed reference may produce
      /// either subclass.
      /// </summary>
      public override object __n2b7f1d1266772219464d431a
      (
        [global::System.Runtime.InteropServices.In]  global::System.String msg,
        object[] args,
        [global::System.Runtime.InteropServices.In]  [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(default(global::Elrevia.Eco.Internal.BoldDefs.afv))]  afv flags
      )
      {
        return new EBoldInternal(msg, args, flags);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new EBoldInternal();
      }
      
      public override object __n44d8890f883820620ec58307
      (
        string message
      )
      {
        return new EBoldInternal(message);
      }
      
      public override object __n44d8890f883820620ec58307
      (
        string message,
        System.Exception inner
      )
      {
        return new EBoldInternal(message, inner);
      }
    }
  }
  
  public partial class EBoldFeatureNotImplementedYet : EBoldInternal
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class ce : EBoldInternal.cd
    {
      /// <summary>
      /// Two-level trace: bz() sets EcoException's handle, then cd() replaces it with
      /// EBoldInternal's and links to ben. This body then replaces both, leaving
      /// EBoldFeatureNotImplementedYet's handle and FClassParent set to ber.
      /// </summary>
      public ce()
      {
        FInstanceTypeHandle = typeof(EBoldFeatureNotImplementedYet).TypeHandle;
        FClassParent = EBoldInternal.cd.ber;
      }
      
      static ce()
      {
        bes = new EBoldFeatureNotImplementedYet.ce();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EBoldFeatureNotImplementedYet).TypeHandle);
      }
      
      /// <summary>
      /// Overrides cd's override. A bz- or cd-typed reference to a ce instance yields an
      /// EBoldFeatureNotImplementedYet here.
      /// </summary>
      public override object __n2b7f1d1266772219464d431a
      (
        [global::System.Runtime.InteropServices.In]  global::System.String msg,
        object[] args,
        [global::System.Runtime.InteropServices.In]  [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(default(global::Elrevia.Eco.Internal.BoldDefs.afv))]  afv flags
      )
      {
        return new EBoldFeatureNotImplementedYet(msg, args, flags);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new EBoldFeatureNotImplementedYet();
      }
      
      public override object __n44d8890f883820620ec58307
      (
        string message
      )
      {
        return new EBoldFeatureNotImplementedYet(message);
      }
      
      public override object __n44d8890f883820620ec58307
      (
        string message,
        System.Exception inner
      )
      {
        return new EBoldFeatureNotImplementedYet(message, inner);
      }
    }
  }
  
  public partial class EBoldBadColumnIndex : EBoldInternal
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cf : EBoldInternal.cd
    {
      /// <summary>
      /// Same two-level chain as ce, ending with EBoldBadColumnIndex's handle and parent ber; ce
      /// and cf are siblings under cd.
      /// </summary>
      public cf()
      {
        FInstanceTypeHandle = typeof(EBoldBadColumnIndex).TypeHandle;
        FClassParent = EBoldInternal.cd.ber;
      }
      
      static cf()
      {
        // bet is assigned before EBoldBadColumnIndex's static initializer is forced, following the
        // order used by every reference in this hierarchy.
        bet = new EBoldBadColumnIndex.cf();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EBoldBadColumnIndex).TypeHandle);
      }
      
      public override object __n2b7f1d1266772219464d431a
      (
        [global::System.Runtime.InteropServices.In]  global::System.String msg,
        object[] args,
        [global::System.Runtime.InteropServices.In]  [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(default(global::Elrevia.Eco.Internal.BoldDefs.afv))]  afv flags
      )
      {
        return new EBoldBadColumnIndex(msg, args, flags);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new EBoldBadColumnIndex();
      }
      
      public override object __n44d8890f883820620ec58307
      (
        string message
      )
      {
        return new EBoldBadColumnIndex(message);
      }
      
      public override object __n44d8890f883820620ec58307
      (
        string message,
        System.Exception inner
      )
      {
        return new EBoldBadColumnIndex(message, inner);
      }
    }
  }
  
  public partial class EcoCreateSchemaAborted : EcoException
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cg : EcoException.bz
    {
      /// <summary>
      /// Links directly to ben, one level below bz, matching EcoCreateSchemaAborted deriving
      /// straight from EcoException.
      /// </summary>
      public cg()
      {
        FInstanceTypeHandle = typeof(EcoCreateSchemaAborted).TypeHandle;
        FClassParent = EcoException.bz.ben;
      }
      
      static cg()
      {
        beu = new EcoCreateSchemaAborted.cg();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EcoCreateSchemaAborted).TypeHandle);
      }
      
      /// <summary>
      /// The override returns EcoCreateSchemaAborted with msg, args and flags passed through
      /// unchanged.
      /// </summary>
      public override object __n2b7f1d1266772219464d431a
      (
        [global::System.Runtime.InteropServices.In]  global::System.String msg,
        object[] args,
        [global::System.Runtime.InteropServices.In]  [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(default(global::Elrevia.Eco.Internal.BoldDefs.afv))]  afv flags
      )
      {
        return new EcoCreateSchemaAborted(msg, args, flags);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new EcoCreateSchemaAborted();
      }
      
      public override object __n44d8890f883820620ec58307
      (
        string message
      )
      {
        return new EcoCreateSchemaAborted(message);
      }
      
      public override object __n44d8890f883820620ec58307
      (
        string message,
        System.Exception inner
      )
      {
        return new EcoCreateSchemaAborted(message, inner);
      }
    }
  }
}
