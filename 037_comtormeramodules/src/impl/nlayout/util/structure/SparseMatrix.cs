/*
 * Stores objects by integer row and column in a TreeMap of rows, each holding a TreeMap of
 * columns, so only filled cells take space and iteration runs in ascending index order. A row's
 * map is created on its first put.
 */
using com.ms.vjsharp.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.tormera.modules.impl.nlayout.util.structure
{
//Matrix implementation in sparse matrix data structure
public  class SparseMatrix
{

	//map contains rows indexex as keys and maps (columns) as values
	private java.util.TreeMap map;

	public SparseMatrix(){ 
		map = new java.util.TreeMap(); 
	}

	//methods
	public virtual object get(int row,int colomn) {
		// A missing row or column gives null, the same as a cell that stores null.
		java.util.TreeMap colMap = (java.util.TreeMap) map.get(new java.lang.Integer(row));
		if (colMap == null) return null;
		return colMap.get(new java.lang.Integer(colomn));
	}

	public virtual bool put(int row,int colomn,object userObject) {
		//always the same object can be get with the same numbers
		java.lang.Integer rowIndex = new java.lang.Integer(row);
		java.util.TreeMap colMap = (java.util.TreeMap) map.get(rowIndex);
		if (colMap == null){
			colMap = new java.util.TreeMap();
			map.put(rowIndex,colMap);
		}
		// True when the cell had no value, or held null, before this put; the old value is
		// replaced either way.
		return (colMap.put(new java.lang.Integer(colomn),userObject) == null);
	}

	public virtual bool isEmpty() {
		// Row maps are never removed once made, so each is checked for entries.
		java.util.Iterator rowIndex = map.keySet().iterator();
		while (rowIndex.hasNext()){
			if (((java.util.TreeMap)map.get(rowIndex.next())).size() != 0) return false;
		}
		return true;
	}
	//method for debugging, easy to use
	public override string ToString(){
		// Writes one line per cell, rows then columns in ascending order.
		java.lang.StringBuffer retval = new java.lang.StringBuffer("SparseMatrix: [\n");
		java.util.Iterator rowIterator = map.keySet().iterator();
		while(rowIterator.hasNext()){
			java.util.Iterator colIterator;
			java.util.TreeMap colMap;
			java.lang.Integer rowIndex = (java.lang.Integer) rowIterator.next();
			colMap = (java.util.TreeMap) map.get(rowIndex);
			colIterator = colMap.keySet().iterator();
			while(colIterator.hasNext()){
				java.lang.Integer colIndex = (java.lang.Integer) colIterator.next();
				retval.append("\t(rowNo = ");
				retval.append(rowIndex.intValue());
				retval.append(", colomnNo = ");
				retval.append(colIndex.intValue());
				retval.append("): ");
				retval.append(colMap.get(colIndex));
				retval.append("\n");
			}
		}
		retval.append("]\n");
		return retval.ToString();
	}
}
}
