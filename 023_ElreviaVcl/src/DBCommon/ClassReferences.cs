/*
 * Gives TExprParser, TFilterExpr and TExprNode each a class-reference object that carries the
 * outer type's runtime handle, so the class itself can be passed around as a value. Each nested
 * class keeps one shared Instance, built by its static constructor. That constructor also forces
 * the outer type's static constructor to run, so the class is initialized before the reference is
 * used.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.DBCommon
{
  public partial class TExprParser
  {
    /// <summary>
    /// Class reference for TExprParser.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class ClassHandle : ClassReference
    {
      public static ClassHandle Instance;
      public ClassHandle()
      {
        // FInstanceTypeHandle is the only state the reference sets, and every ClassHandle names
        // the same type.
        FInstanceTypeHandle = typeof(TExprParser).TypeHandle;
      }
      static ClassHandle()
      {
        Instance = new ClassHandle();
        // Runs TExprParser's type initializer now if it has not run yet, instead of waiting for
        // first use.
        RuntimeHelpers.RunClassConstructor(typeof(TExprParser).TypeHandle);
      }
    }
  }

  public partial class TFilterExpr
  {
    /// <summary>
    /// Class reference for TFilterExpr.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class FilterExprFactory : ClassReference
    {
      public static FilterExprFactory Instance;
      public FilterExprFactory()
      {
        FInstanceTypeHandle = typeof(TFilterExpr).TypeHandle;
      }
      static FilterExprFactory()
      {
        Instance = new FilterExprFactory();
        RuntimeHelpers.RunClassConstructor(typeof(TFilterExpr).TypeHandle);
      }
    }
  }

  public partial class TExprNode
  {
    /// <summary>
    /// Class reference for TExprNode.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class ExprNodeClassRef : ClassReference
    {
      public static ExprNodeClassRef Instance;
      public ExprNodeClassRef()
      {
        FInstanceTypeHandle = typeof(TExprNode).TypeHandle;
      }
      static ExprNodeClassRef()
      {
        Instance = new ExprNodeClassRef();
        RuntimeHelpers.RunClassConstructor(typeof(TExprNode).TypeHandle);
      }
    }
  }
}

namespace Elrevia.Vcl.DBCommon
{
  public partial class TExprParser
  {
    /// <summary>A 1-based position P in a text of length Len.</summary>
    private struct ScanCursor
    {
      /// <summary>
      /// When P passes Len the text is used up; NextToken treats a position beyond the length as
      /// the end.
      /// </summary>
      public int P;
      public int Len;
    }
  }
}
