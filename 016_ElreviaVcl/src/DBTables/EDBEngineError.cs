/*
 * Gathers the TDBError entries for one engine error and owns them. Each TDBError adds itself to
 * ErrorList in its constructor, and ErrorCount and the Errors indexer read that same list. Dispose
 * frees every entry and then the list. Two static helpers fetch trimmed engine text for a code and
 * file code records against message strings.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.BDE;

namespace Elrevia.Vcl.DBTables
{
  public partial class EDBEngineError : EDatabaseError, IDisposable
  {
    internal TDBError GetError(int b)
    {
      TDBError Result;
      Result = ErrorList[b]as TDBError;
      return Result;
    }

    internal int GetErrorCount()
    {
      int Result;
      Result = ErrorList.Count;
      return Result;
    }

    public virtual void Dispose()
    {
      int b;
      if (!this.Disposed_)
      {
        if (ErrorList != null)
        {
          // Frees entries from the last index down to zero, then the list itself; an empty list
          // skips the loop, and Disposed_ turns a second call into a no-op.
          b = ErrorList.Count - 1;
          if (b >= 0)
            do
            {
              (ErrorList[b]as TDBError).Free();
              b--;
            } while (b != -1);
          ErrorList.Free();
        }
        this.Disposed_ = true;
      }
    }

    internal Elrevia.Vcl.Classes.TList ErrorList;
    protected internal bool Disposed_;

    [BrowsableAttribute(false)]
    public int ErrorCount
    {
      get
      {
        return this.GetErrorCount();
      }
    }

    [BrowsableAttribute(false)]
    [System.Runtime.CompilerServices.IndexerName("Errors")]
    public TDBError this[int Index]
    {
      get
      {
        return this.GetError(Index);
      }
    }

    static EDBEngineError()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }

    private static void AddErrorMessage([In] ref MessagesHolder b, [In] string c, ushort d, int e)
    {
      TDBErrorCodes f;
      f = new TDBErrorCodes();
      f.FErrorCode = d;
      f.FNativeErr = e;
      // Text is added only when it is non-empty and not yet listed; otherwise a nonzero code is
      // kept under an empty string. For example, the same text added twice with code 5 yields
      // entries "text" and "", but with code 0 the second record is not added.
      if (!string.IsNullOrEmpty(c) && b.Messages.IndexOf(c) == -1)
        b.Messages.AddObject(c, f);
      else
      {
        if (d != 0)
          b.Messages.AddObject("", f);
      }
    }

    private static string GetErrorString(ushort b)
    {
      string Result;
      StringBuilder c;
      // The engine writes the text for code b into this builder, which starts with capacity 127,
      // and surrounding spaces are trimmed off.
      c = new StringBuilder(127);
      Elrevia.Vcl.BDE.Unit.DbiGetErrorString(b, c);
      Result = Elrevia.Vcl.SysUtils.Unit.Trim(c.ToString());
      return Result;
    }
  }
}
