/*
 * Event signature that hands a handler the sender plus user name and password strings.
 */
namespace Elrevia.Vcl.Db {
    
    
    public delegate void TLoginEvent(object Sender, string Username, string Password);
}
