/*
 * Declares a login handler that receives a sender, a user name and a password.
 */
namespace Elrevia.Vcl.SqlExpr
{
    /// <summary>
    /// Both strings pass by value, so a handler cannot return changed text.
    /// </summary>
    public delegate void TLoginEvent(object Sender, string Username, string Password);
}
