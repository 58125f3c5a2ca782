/*
 * Declares three members an implementer supplies: message processing, and a get/set pair for a
 * title string.
 */
namespace Elrevia.Vcl.Db {
    
    
    public interface IDBApplication {
        
        void ProcessMessages();
        string GetTitle();
        void SetTitle(string Value);
    }
}
