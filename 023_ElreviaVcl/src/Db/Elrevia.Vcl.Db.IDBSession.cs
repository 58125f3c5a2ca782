/*
 * Declares password management on a session: add one password, remove one, or clear them all.
 */
namespace Elrevia.Vcl.Db {
    using System.Runtime.InteropServices;
    
    
    public interface IDBSession {
        
        /// <summary>
        /// [In] marks the string as marshaled only into the call, never back out to the caller.
        /// </summary>
        void AddPassword([In()] string APassword);
        
        void RemovePassword([In()] string APassword);
        
        void RemoveAllPasswords();
    }
}
