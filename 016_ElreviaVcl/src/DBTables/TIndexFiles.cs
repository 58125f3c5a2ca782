/*
 * Keeps a table's list of index file names in step with the table: while the owning TTable is
 * active, adding or inserting a name opens that index file and deleting or clearing closes it.
 * Every change except Clear also marks the table's IndexDefs as not updated, so they are rebuilt
 * from the files now listed.
 */
using System;
using Elrevia.Vcl.BDE;
using Elrevia.Vcl.BDEConst;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBCommon;
using Elrevia.Vcl.DBConsts;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.DBTables
{
    public class TIndexFiles : TStringList
    {
        internal TTable OwnerTable;
        
        public TIndexFiles(TTable AOwner)
        {
            OwnerTable = AOwner;
        }
        
        /// <summary>
        /// Opens the file before storing the name, so a failed open leaves the list unchanged.
        /// </summary>
        public override int Add(string S)
        {
            var tTemp = OwnerTable;
            if (tTemp.Active)
                tTemp.OpenIndexFile(S);
            tTemp.IndexDefs.Updated = false;
            return base.Add(S);
        }
        
        /// <summary>
        /// Closes each listed file while the names are still present, then empties the list.
        /// </summary>
        public override void Clear()
        {
            var tTemp = OwnerTable;
            if (tTemp.Active)
            {
                int iTemp;
                var loopTo = this.Count - 1;
                for (iTemp = 0; iTemp <= loopTo; iTemp++)
                    tTemp.CloseIndexFile(base[iTemp]);
            }
            base.Clear();
        }
        
        /// <summary>
        /// Reads the name at Index and closes it before the entry is removed.
        /// </summary>
        public override void Delete(int Index)
        {
            var tTemp = OwnerTable;
            if (tTemp.Active)
                tTemp.CloseIndexFile(base[Index]);
            tTemp.IndexDefs.Updated = false;
            base.Delete(Index);
        }
        
        /// <summary>
        /// The name is inserted first, so it is already in the list when the file is opened.
        /// </summary>
        public override void Insert(int Index, string S)
        {
            base.Insert(Index, S);
            var tTemp = OwnerTable;
            if (tTemp.Active)
                tTemp.OpenIndexFile(S);
            tTemp.IndexDefs.Updated = false;
        }
    }
}
