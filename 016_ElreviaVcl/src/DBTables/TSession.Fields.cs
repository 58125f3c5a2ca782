/*
 * Declares fields only: the per-instance state of TSession (its database and callback lists, name
 * and directory settings, locale, counters, trace flags and event handlers) and the session
 * reference kept by TDatabase and TDatabaseFinalizer. No method here reads or writes them.
 */
using System;
using Elrevia.Vcl.BDE;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.DBTables
{
    /// <summary>The session's state that its methods read and write.</summary>
    public partial class TSession
    {
        internal TList m_databases;
        internal TList m_callbacks;
        internal TSessionFinalizer m_dbiStatus;
        internal bool m_activateOnLoad;
        internal bool m_autoSessionName;
        internal bool m_bdeOwnsLoginCbDb;
        internal bool m_keepConnection;
        internal bool m_sqlHourGlass;
        internal bool m_updatingName;
        internal bool Disposed_;
        internal CBSCType m_callbackType;
        internal TCBDBLogin m_cbDBLogin;
        internal string m_defaultNetFileDir;
        internal string m_defaultPrivateDir;
        internal string m_sessionName;
        internal IntPtr m_locale;
        internal int m_lockCount;
        internal int m_sessionNumber;
        internal int SyncCount;
        internal TTraceFlags m_traceFlags;
        internal TBDECallbackEvent m_loginEvent;
        internal TBDECallbackEvent m_serverCallEvent;
        internal TDatabaseNotifyEvent m_onDBNotify;
        internal TNotifyEvent m_onStartup;
        internal TPasswordEvent m_passwordEvent;

    }

    public partial class TDatabase
    {
        internal TSession FSession;
        /// <summary>Whether the driver takes a field list as a pseudo index name ("@A@B").</summary>
        internal bool dp;
    }

    public partial class TDatabaseFinalizer
    {
        internal TSession ef;
    }
}
