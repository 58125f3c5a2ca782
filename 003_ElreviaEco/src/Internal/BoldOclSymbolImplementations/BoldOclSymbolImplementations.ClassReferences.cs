/*
 * Gives each symbol class in this namespace a nested MetaClass that acts as a class-level object
 * able to build instances of that class. Each MetaClass's static constructor creates one instance
 * of itself, stores it in a static member (ccj through cdp, one per class), and then forces the
 * outer class's static initialization. The instance constructor records the outer type's handle in
 * FInstanceTypeHandle and sets FClassParent from TBoldOclSymbol.yx.cbe. A caller holding a
 * metaclass creates a symbol by passing a TBoldOclSymbolHelp to __n44d8890f883820620ec58307, which
 * forwards it to the outer class's constructor and returns the new object typed as object. Every
 * entry has the same shape and differs only in the outer type and the member that receives the
 * instance.
 */
namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Elrevia.Eco.Internal.BoldOclClasses;

  internal partial class TBOS_Add : TBoldOclSymbol
  {
    /// <summary>
    /// Companion of TBOS_Add. The new modifier hides any inherited MetaClass, so code that names
    /// TBOS_Add.MetaClass reaches this type and not the base one. It derives from
    /// TBoldOclSymbol.yx, sets FInstanceTypeHandle and FClassParent, and overrides one factory
    /// method, as does every MetaClass below.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      /// <summary>
      /// Runs once, on the first creation of a MetaClass or the first use of one of its static
      /// members. Merely loading TBOS_Add does not run it. The instance constructor runs inside
      /// this one, so FInstanceTypeHandle and FClassParent are already set on the object by the
      /// time ccj receives it.
      /// </summary>
      static MetaClass()
      {
        // Creating an instance inside the type's own static constructor does not recurse, because
        // the runtime treats the initializer as already in progress on this thread.
        ccj = new TBOS_Add.MetaClass(); 
        // Forces TBOS_Add's static initialization now. Because ccj is assigned first, any code in
        // that initializer already finds it set. If the initializer has already run, the call does
        // nothing. An exception thrown there surfaces here as a TypeInitializationException.
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Add).TypeHandle);
      }
      /// <summary>
      /// Records TBOS_Add rather than MetaClass as the instance type, so the handle describes the
      /// type that the factory method builds.
      /// </summary>
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Add).TypeHandle;
        // Every metaclass in this file takes its parent from the same member,
        // TBoldOclSymbol.yx.cbe, read at the moment each instance is constructed.
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      /// <summary>
      /// Factory entry point. Help is not checked here; it goes unchanged to the TBOS_Add
      /// constructor. Each call returns a new object, typed as object, so callers need a cast to
      /// use it as TBOS_Add or TBoldOclSymbol.
      /// </summary>
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Add(Help);
      }
    }
  }

  internal partial class TBOS_Subtract : TBoldOclSymbol
  {
    /// <summary>
    /// Same pattern as the TBOS_Add metaclass: the static constructor stores its instance in cck,
    /// then initializes TBOS_Subtract.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cck = new TBOS_Subtract.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Subtract).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Subtract).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Subtract(Help);
      }
    }
  }

  internal partial class TBOS_UnaryMinus : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_UnaryMinus. ccl receives the instance before TBOS_UnaryMinus's static
    /// constructor is forced to run.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        ccl = new TBOS_UnaryMinus.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_UnaryMinus).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_UnaryMinus).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_UnaryMinus(Help);
      }
    }
  }

  internal partial class TBOS_Multiply : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_Multiply, stored in ccm. Its factory method hands Help straight to the
    /// TBOS_Multiply constructor.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        ccm = new TBOS_Multiply.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Multiply).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Multiply).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Multiply(Help);
      }
    }
  }

  internal partial class TBOS_Divide : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_Divide. The instance stored in ccn records TBOS_Divide's type handle, not
    /// its own.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        ccn = new TBOS_Divide.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Divide).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Divide).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Divide(Help);
      }
    }
  }

  internal partial class TBOS_Abs : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_Abs. Its instance lands in cco the first time MetaClass itself is used.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cco = new TBOS_Abs.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Abs).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Abs).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Abs(Help);
      }
    }
  }

  internal partial class TBOS_Floor : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_Floor. ccp is assigned first, then RunClassConstructor initializes
    /// TBOS_Floor.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        ccp = new TBOS_Floor.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Floor).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Floor).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Floor(Help);
      }
    }
  }

  internal partial class TBOS_Round : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_Round, held in ccq. Every call to its factory method yields a fresh
    /// TBOS_Round.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        ccq = new TBOS_Round.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Round).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Round).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Round(Help);
      }
    }
  }

  internal partial class TBOS_strToInt : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_strToInt, stored in ccr, with FClassParent taken from
    /// TBoldOclSymbol.yx.cbe like the others.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        ccr = new TBOS_strToInt.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_strToInt).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_strToInt).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_strToInt(Help);
      }
    }
  }

  internal partial class TBOS_Min : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_Min. ccs holds the instance, and the factory builds a TBOS_Min from Help.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        ccs = new TBOS_Min.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Min).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Min).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Min(Help);
      }
    }
  }

  internal partial class TBOS_Max : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_Max, in the same order: create the instance, store it in cct, then
    /// initialize TBOS_Max.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cct = new TBOS_Max.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Max).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Max).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Max(Help);
      }
    }
  }

  internal partial class TBOS_Less : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_Less. Its instance goes to ccu, and its factory returns a new TBOS_Less
    /// as object.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        ccu = new TBOS_Less.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Less).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Less).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Less(Help);
      }
    }
  }

  internal partial class TBOS_Greater : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_Greater, stored in ccv. Its type handle field points at TBOS_Greater.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        ccv = new TBOS_Greater.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Greater).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Greater).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Greater(Help);
      }
    }
  }

  internal partial class TBOS_LessEQ : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_LessEQ. ccw is set before TBOS_LessEQ's static initialization is forced.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        ccw = new TBOS_LessEQ.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_LessEQ).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_LessEQ).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_LessEQ(Help);
      }
    }
  }

  internal partial class TBOS_GreaterEQ : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_GreaterEQ, held in ccx. Help passes unchecked to the TBOS_GreaterEQ
    /// constructor.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        ccx = new TBOS_GreaterEQ.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_GreaterEQ).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_GreaterEQ).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_GreaterEQ(Help);
      }
    }
  }

  internal partial class TBOS_Div : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_Div, which is separate from the TBOS_Divide metaclass above. Its instance
    /// goes to ccy.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        ccy = new TBOS_Div.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Div).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Div).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Div(Help);
      }
    }
  }

  internal partial class TBOS_Mod : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_Mod, stored in ccz, the last of the cc-prefixed members. The entries that
    /// follow use cd-prefixed ones.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        ccz = new TBOS_Mod.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Mod).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Mod).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Mod(Help);
      }
    }
  }

  internal partial class TBOS_Length : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_Length. cda receives the instance, then TBOS_Length is initialized.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cda = new TBOS_Length.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Length).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Length).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Length(Help);
      }
    }
  }

  internal partial class TBOS_concat : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_concat, held in cdb. Its factory returns a new TBOS_concat on each call.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cdb = new TBOS_concat.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_concat).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_concat).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_concat(Help);
      }
    }
  }

  internal partial class TBOS_ToUpper : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_ToUpper, stored in cdc, with the same parent member as every other entry.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cdc = new TBOS_ToUpper.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_ToUpper).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_ToUpper).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_ToUpper(Help);
      }
    }
  }

  internal partial class TBOS_toLower : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_toLower. cdd is assigned inside the static constructor before
    /// TBOS_toLower is initialized.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cdd = new TBOS_toLower.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_toLower).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_toLower).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_toLower(Help);
      }
    }
  }

  internal partial class TBOS_SubString : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_SubString. Its instance in cde records TBOS_SubString's type handle.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cde = new TBOS_SubString.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_SubString).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_SubString).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_SubString(Help);
      }
    }
  }

  internal partial class TBOS_Pad : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_Pad, stored in cdf. The factory passes Help through to TBOS_Pad.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cdf = new TBOS_Pad.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Pad).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Pad).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Pad(Help);
      }
    }
  }

  internal partial class TBOS_PostPad : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_PostPad, which is distinct from the TBOS_Pad metaclass. Its instance goes
    /// to cdg.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cdg = new TBOS_PostPad.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_PostPad).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_PostPad).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_PostPad(Help);
      }
    }
  }

  internal partial class TBOS_or : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_or, held in cdh. TBOS_or's static initialization runs right after that
    /// assignment.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cdh = new TBOS_or.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_or).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_or).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_or(Help);
      }
    }
  }

  internal partial class TBOS_and : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_and. cdi receives the instance, and each factory call builds a new
    /// TBOS_and.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cdi = new TBOS_and.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_and).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_and).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_and(Help);
      }
    }
  }

  internal partial class TBOS_not : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_not, stored in cdj, following the same create, store and initialize
    /// order.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cdj = new TBOS_not.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_not).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_not).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_not(Help);
      }
    }
  }

  internal partial class TBOS_xor : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_xor. Its instance in cdk has FInstanceTypeHandle set to TBOS_xor.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cdk = new TBOS_xor.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_xor).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_xor).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_xor(Help);
      }
    }
  }

  internal partial class TBOS_implies : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_implies, held in cdl. Help goes unchanged to the TBOS_implies
    /// constructor.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cdl = new TBOS_implies.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_implies).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_implies).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_implies(Help);
      }
    }
  }

  internal partial class TBOS_if : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_if. cdm is set before TBOS_if's static constructor is forced to run.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cdm = new TBOS_if.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_if).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_if).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_if(Help);
      }
    }
  }

  internal partial class TBOS_Size : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_Size, stored in cdn. Its factory returns a new TBOS_Size typed as object.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cdn = new TBOS_Size.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Size).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Size).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Size(Help);
      }
    }
  }

  internal partial class TBOS_includes : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_includes. Its instance goes to cdo, and its parent comes from
    /// TBoldOclSymbol.yx.cbe.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cdo = new TBOS_includes.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_includes).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_includes).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_includes(Help);
      }
    }
  }

  internal partial class TBOS_Count : TBoldOclSymbol
  {
    /// <summary>
    /// Metaclass for TBOS_Count, the final entry. cdp receives its instance, then TBOS_Count is
    /// initialized.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal new class MetaClass : TBoldOclSymbol.yx
    {
      static MetaClass()
      {
        cdp = new TBOS_Count.MetaClass(); 
        RuntimeHelpers.RunClassConstructor(typeof (TBOS_Count).TypeHandle);
      }
      public MetaClass()
      {
        FInstanceTypeHandle = typeof (TBOS_Count).TypeHandle;
        FClassParent = TBoldOclSymbol.yx.cbe;
      }
      public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
      {
        return new TBOS_Count(Help);
      }
    }
  }
}
