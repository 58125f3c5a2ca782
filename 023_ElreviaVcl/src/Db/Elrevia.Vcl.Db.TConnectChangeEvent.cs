/*
 * Event signature that passes the sender and a Connecting flag telling which way the connection is
 * changing.
 */
namespace Elrevia.Vcl.Db {
    
    
    public delegate void TConnectChangeEvent(object Sender, bool Connecting);
}
