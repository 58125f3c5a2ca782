/*
 * Declares an internal record that holds error text, codes, native pointers and display options,
 * an event-notifier interface, and two enums for ending a transaction. TAutoStopAction starts with
 * saNone, so each of its other members sits one ordinal above the TTransactionAction member of the
 * same kind: saRollback is 1 where TARollback is 0.
 */
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.IBDatabase
{
  [StructLayout(LayoutKind.Auto)]
  internal struct ErrorState
  {
    public string usr_msg;
    public nint status_vector;
    public int IBErrorCode;
    public Elrevia.Vcl.IB.TIBDataBaseErrorMessages IBDataBaseErrorMessages;
    public int sqlcode;
    public nint local_buffer;
  }
  public interface IIBEventNotifier
  {
    void RegisterEvents();
    void UnRegisterEvents();
    bool GetAutoRegister();
  }
  public enum TAutoStopAction : byte
  {
    saNone,saRollback,saCommit,saRollbackRetaining,saCommitRetaining
  }
  public delegate void TIBDatabaseLoginEvent(TIBDatabase Database, Elrevia.Vcl.Classes.TStrings LoginParams);
  public enum TTransactionAction : byte
  {
    TARollback,TACommit,TARollbackRetaining,TACommitRetaining
  }
}
