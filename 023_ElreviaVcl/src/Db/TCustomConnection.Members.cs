/*
 * Declares a connection's fields: two object lists, for data sets and client entries,
 * connect-pending and login-prompt flags, four notify handlers and a login handler.
 */
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;

namespace Elrevia.Vcl.Db
{
    public partial class TCustomConnection
    {
        protected internal bool Disposed_;
        internal TObjectList dataSets;
        internal TObjectList clientEntries;
        internal bool connectPending;
        internal bool loginPrompt;
        internal TNotifyEvent afterConnectHandler, beforeConnectHandler, afterDisconnectHandler, beforeDisconnectHandler;
        internal TLoginEvent onLoginHandler;
    }
}
