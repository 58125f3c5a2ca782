/*
 * Gives TBoxed and each of its 17 subclasses a nested class reference with a parameterless virtual
 * factory, so code holding a reference can create a box of the matching kind without naming the
 * class. cj, the reference for TBoxed, is the root. Every other reference derives from cj,
 * overrides the factory and sets FClassParent to the instance that cj's static constructor stores
 * in bew. Each static constructor first stores a fresh reference instance in its own static field
 * and then forces the boxed class's static initializer. The hierarchy is flat: no subclass
 * reference derives from another subclass reference.
 */
namespace Elrevia.Eco.Internal.BoldPortTemp
{
  public partial class TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cj : __na21253d601aa31a4612b438b
    {
      /// <summary>
      /// Root reference: it sets only the TBoxed handle and leaves FClassParent unassigned, which
      /// sets it apart from every reference below.
      /// </summary>
      public cj()
      {
        FInstanceTypeHandle = typeof(TBoxed).TypeHandle;
      }
      
      static cj()
      {
        // Creating any cj subclass runs cj(), which triggers this static constructor first if it
        // has not run, so bew is set before a derived constructor reads it.
        bew = new TBoxed.cj();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxed).TypeHandle);
      }
      
      /// <summary>
      /// Virtual so that each subclass reference can return its own box; called on the instance in
      /// bew, it returns a plain TBoxed.
      /// </summary>
      public virtual object __n44d8890f883820620ec58307()
      {
        return new TBoxed();
      }
    }
  }
  
  public partial class TBoxedString : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class ck : TBoxed.cj
    {
      /// <summary>
      /// cj() runs first and sets the TBoxed handle. This body then replaces it with TBoxedString's
      /// and links FClassParent to bew, so the finished ck reports TBoxedString with TBoxed's
      /// reference as parent.
      /// </summary>
      public ck()
      {
        FInstanceTypeHandle = typeof(TBoxedString).TypeHandle;
        FClassParent = TBoxed.cj.bew;
      }
      
      static ck()
      {
        // bex is assigned before TBoxedString's own static initializer is forced.
        bex = new TBoxedString.ck();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedString).TypeHandle);
      }
      
      /// <summary>
      /// Called through a cj-typed variable, this still yields a TBoxedString, because dispatch
      /// follows the runtime type of the reference.
      /// </summary>
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedString();
      }
    }
  }
  
  public partial class TBoxedCardinal : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cl : TBoxed.cj
    {
      public cl()
      {
        // The TBoxed handle written by cj() is overwritten here, so a cl always ends up describing
        // TBoxedCardinal.
        FInstanceTypeHandle = typeof(TBoxedCardinal).TypeHandle;
        FClassParent = TBoxed.cj.bew;
      }
      
      static cl()
      {
        // Creating the cl instance stored in bey also ensures that cj's static constructor has
        // run, so bew is set before cl() reads it.
        bey = new TBoxedCardinal.cl();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedCardinal).TypeHandle);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedCardinal();
      }
    }
  }
  
  public partial class TBoxedInteger : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cm : TBoxed.cj
    {
      public cm()
      {
        FInstanceTypeHandle = typeof(TBoxedInteger).TypeHandle;
        FClassParent = TBoxed.cj.bew;
      }
      
      static cm()
      {
        bez = new TBoxedInteger.cm();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedInteger).TypeHandle);
      }
      
      /// <summary>
      /// Each call constructs a new TBoxedInteger; the only stored instance is the reference kept
      /// in bez.
      /// </summary>
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedInteger();
      }
    }
  }
  
  public partial class TBoxedBoolean : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cn : TBoxed.cj
    {
      public cn()
      {
        FInstanceTypeHandle = typeof(TBoxedBoolean).TypeHandle;
        // The parent for TBoxedBoolean is bew itself, as for every box kind, not any sibling
        // reference.
        FClassParent = TBoxed.cj.bew;
      }
      
      static cn()
      {
        bfa = new TBoxedBoolean.cn();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedBoolean).TypeHandle);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedBoolean();
      }
    }
  }
  
  public partial class TBoxedDateTime : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class co : TBoxed.cj
    {
      public co()
      {
        // After construction the handle is TBoxedDateTime's; the value set by cj() does not
        // survive.
        FInstanceTypeHandle = typeof(TBoxedDateTime).TypeHandle;
        FClassParent = TBoxed.cj.bew;
      }
      
      static co()
      {
        bfb = new TBoxedDateTime.co();
        // RunClassConstructor does nothing if TBoxedDateTime's static initializer has already run,
        // so this line only has an effect on first use.
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedDateTime).TypeHandle);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedDateTime();
      }
    }
  }
  
  public partial class TBoxedTimeSpan : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cp : TBoxed.cj
    {
      public cp()
      {
        FInstanceTypeHandle = typeof(TBoxedTimeSpan).TypeHandle;
        FClassParent = TBoxed.cj.bew;
      }
      
      static cp()
      {
        bfc = new TBoxedTimeSpan.cp();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedTimeSpan).TypeHandle);
      }
      
      /// <summary>
      /// The factory reads no state from the reference and always constructs a fresh TBoxedTimeSpan
      /// with its parameterless constructor.
      /// </summary>
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedTimeSpan();
      }
    }
  }
  
  public partial class TBoxedGUID : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cq : TBoxed.cj
    {
      public cq()
      {
        FInstanceTypeHandle = typeof(TBoxedGUID).TypeHandle;
        // TBoxedGUID follows the same parent rule: FClassParent is the root instance in bew.
        FClassParent = TBoxed.cj.bew;
      }
      
      static cq()
      {
        bfd = new TBoxedGUID.cq();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedGUID).TypeHandle);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedGUID();
      }
    }
  }
  
  public partial class TBoxedClass : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cr : TBoxed.cj
    {
      public cr()
      {
        // FInstanceTypeHandle for this reference is TBoxedClass's, which is what distinguishes it
        // from the TBoxedInterface reference below, since both link to bew.
        FInstanceTypeHandle = typeof(TBoxedClass).TypeHandle;
        FClassParent = TBoxed.cj.bew;
      }
      
      static cr()
      {
        bfe = new TBoxedClass.cr();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedClass).TypeHandle);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedClass();
      }
    }
  }
  
  public partial class TBoxedInterface : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cs : TBoxed.cj
    {
      public cs()
      {
        FInstanceTypeHandle = typeof(TBoxedInterface).TypeHandle;
        FClassParent = TBoxed.cj.bew;
      }
      
      static cs()
      {
        // bff holds the TBoxedInterface reference once this static constructor has run, before
        // that class's initializer is forced.
        bff = new TBoxedInterface.cs();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedInterface).TypeHandle);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedInterface();
      }
    }
  }
  
  public partial class TBoxedFloat : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class ct : TBoxed.cj
    {
      public ct()
      {
        // TBoxedFloat's reference is set up with the two-step handle assignment shared by all 17
        // subclass references.
        FInstanceTypeHandle = typeof(TBoxedFloat).TypeHandle;
        FClassParent = TBoxed.cj.bew;
      }
      
      static ct()
      {
        bfg = new TBoxedFloat.ct();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedFloat).TypeHandle);
      }
      
      /// <summary>
      /// Any code holding a cj-typed reference whose runtime type is ct gets a TBoxedFloat here
      /// instead of a TBoxed.
      /// </summary>
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedFloat();
      }
    }
  }
  
  public partial class TBoxedInt16 : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cu : TBoxed.cj
    {
      public cu()
      {
        // TBoxedInt16 and TBoxedInt64 each have their own reference, cu and cv, so a factory call
        // picks the box for the integer width that was chosen.
        FInstanceTypeHandle = typeof(TBoxedInt16).TypeHandle;
        FClassParent = TBoxed.cj.bew;
      }
      
      static cu()
      {
        bfh = new TBoxedInt16.cu();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedInt16).TypeHandle);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedInt16();
      }
    }
  }
  
  public partial class TBoxedInt64 : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cv : TBoxed.cj
    {
      public cv()
      {
        FInstanceTypeHandle = typeof(TBoxedInt64).TypeHandle;
        FClassParent = TBoxed.cj.bew;
      }
      
      static cv()
      {
        // bfi is written once per application domain, when cv's static constructor runs.
        bfi = new TBoxedInt64.cv();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedInt64).TypeHandle);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedInt64();
      }
    }
  }
  
  public partial class TBoxedSingle : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cw : TBoxed.cj
    {
      public cw()
      {
        // Like every sibling, TBoxedSingle's reference records its own handle after cj() and links
        // to bew.
        FInstanceTypeHandle = typeof(TBoxedSingle).TypeHandle;
        FClassParent = TBoxed.cj.bew;
      }
      
      static cw()
      {
        bfj = new TBoxedSingle.cw();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedSingle).TypeHandle);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedSingle();
      }
    }
  }
  
  public partial class TBoxedChar : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cx : TBoxed.cj
    {
      public cx()
      {
        // For TBoxedChar the parent is again bew; nothing here links to the string reference ck.
        FInstanceTypeHandle = typeof(TBoxedChar).TypeHandle;
        FClassParent = TBoxed.cj.bew;
      }
      
      static cx()
      {
        bfk = new TBoxedChar.cx();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedChar).TypeHandle);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedChar();
      }
    }
  }
  
  public partial class TBoxedDecimal : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cy : TBoxed.cj
    {
      public cy()
      {
        FInstanceTypeHandle = typeof(TBoxedDecimal).TypeHandle;
        FClassParent = TBoxed.cj.bew;
      }
      
      static cy()
      {
        bfl = new TBoxedDecimal.cy();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedDecimal).TypeHandle);
      }
      
      /// <summary>
      /// Returns a TBoxedDecimal; the declared return type is object, so callers must cast to use
      /// it as a box.
      /// </summary>
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedDecimal();
      }
    }
  }
  
  public partial class TBoxedByte : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class cz : TBoxed.cj
    {
      public cz()
      {
        FInstanceTypeHandle = typeof(TBoxedByte).TypeHandle;
        FClassParent = TBoxed.cj.bew;
      }
      
      static cz()
      {
        // bfm is assigned before TBoxedByte's static initializer is forced, the same order that cj
        // uses for bew.
        bfm = new TBoxedByte.cz();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedByte).TypeHandle);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedByte();
      }
    }
  }
  
  public partial class TBoxedArray : TBoxed
  {
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public partial class da : TBoxed.cj
    {
      public da()
      {
        // TBoxedArray's reference is set up like the other kinds; no element type is recorded
        // here.
        FInstanceTypeHandle = typeof(TBoxedArray).TypeHandle;
        FClassParent = TBoxed.cj.bew;
      }
      
      static da()
      {
        bfn = new TBoxedArray.da();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoxedArray).TypeHandle);
      }
      
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoxedArray();
      }
    }
  }
}
