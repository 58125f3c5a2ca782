/***********************************************************
 * File        : icolumn.cs
 * Project     : dbx.net
 * Auto Created
 *
 * COLUMN
 *
 * Data Provider containing IB Column Information.
***********************************************************/


namespace Elrevia.Data.Interbase 
{

/*
 * Column
 */
        internal class Column
                {
        /// <summary>
        /// Column descriptor. Physical fields describe the native buffer, logical fields describe
        /// the type shown to callers.
        /// </summary>
        public short uColNum            ;
        public string szColName      ;     
        public string szColTypeName  ;    
        public string szTblName      ;      

        /// <summary>
        /// Logical type is stored as a short cast of RenverelType, and SQLFillColumn fills these from
        /// the physical fields.
        /// </summary>
        public short uLogType           ;      
        public short uLogSubType        ;   
        public short iLogPrecision      ; 
        public short iLogScale          ;
        public uint  uLogLength         ; 

        /// <summary>
        /// uOffset and uNullOffset are byte offsets into the command's shared native I/O buffer,
        /// and uLength is the width bound for that column.
        /// </summary>
        public short uPhyType           ; 
        public short iPrecision         ;
        public short iScale             ; 
        public uint  uOffset            ;
        /// <summary>
        /// For CHAR and VARCHAR, SQLFillColumn widens uLength by 1 and 2 after copying it into the
        /// logical fields, so it is only final after that call.
        /// </summary>
        public short uLength            ; 

        public uint  uNullOffset        ;    
        public int uAttribute        ;
        
        //Constructor
        internal Column()
        {
          this.uColNum = 0;
          this.szColName = "";
          this.szColTypeName = "";
          this.szTblName = "";
          this.uLogType = 0;
          this.uLogSubType = 0;
          this.iLogPrecision = 0;
          this.iLogScale = 0;
          this.uLogLength = 0;
          this.uPhyType = 0;
          this.iPrecision = 0;
          this.iScale = 0;
          this.uOffset = 0;
          this.uLength = 0;
          this.uNullOffset = 0;
          this.uAttribute = 0;
        }  
                      
                }
}
