/*
 * Declares the operations a data set implements for a provider. They cover starting and ending
 * transactions, executing statements, and setting parameters and command text. They also cover
 * queries for key fields, indexes, quote character and table name, and applying one record update
 * at a time.
 */
namespace Elrevia.Vcl.Db {
    using System;
    using System.Runtime.InteropServices;
    
    
    public interface IProviderSupport {
        
        void PSEndTransaction(bool Commit);
        
        void PSExecute();
        
        /// <summary>
        /// ResultSet is passed by ref, so an implementation may replace the caller's object
        /// reference. What the int return means is up to the implementer.
        /// </summary>
        int PSExecuteStatement([In()] string ASQL, TParams AParams, ref object ResultSet);
        
        void PSGetAttributes(Elrevia.Vcl.Classes.TList List);
        
        TIndexDef PSGetDefaultOrder();
        
        TIndexDefs PSGetIndexDefs(TIndexOptions IndexTypes);
        
        string PSGetKeyFields();
        
        TParams PSGetParams();
        
        string PSGetQuoteChar();
        
        string PSGetTableName();
        
        /// <summary>
        /// Receives the previous EUpdateError along with the new exception, so an implementation
        /// can build on the earlier error instead of losing it.
        /// </summary>
        EUpdateError PSGetUpdateException(Exception E, EUpdateError Prev);
        
        bool PSInTransaction();
        
        bool PSIsSQLBased();
        
        bool PSIsSQLSupported();
        
        void PSReset();
        
        void PSSetParams(TParams AParams);
        
        void PSSetCommandText([In()] string CommandText);
        
        void PSStartTransaction();
        
        bool PSUpdateRecord(TUpdateKind UpdateKind, TDataSet Delta);
    }
}
