using com.tormera.modules.impl.nlayout.alg.legacy.collections;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
/** @cons public */
public sealed partial class LayoutingQueue
{
  /// <summary>
  /// Direct order links: myFromMap maps an object to those set after it, myToMap to those set
  /// before it.
  /// </summary>
  private HashMap myFromMap;          // map <Processible, Array>
  private HashMap myToMap;            // map <Processible, Array>
  /// <summary>
  /// Transitive closures of the links above, kept up to date by setOrder so getOrder is a set
  /// lookup.
  /// </summary>
  private HashMap myAllFromMap;       // map <Processible, HashSet>
  private HashMap myAllToMap;         // map <Processible, HashSet>
  /// <summary>
  /// When true the queue is frozen: the not-processed list keeps its order and process, current and
  /// unprocess throw.
  /// </summary>
  private bool myValid;
  /// <summary>
  /// Objects still to be processed, in processing order, and those already processed.
  /// </summary>
  private DList myNotProcessedList;
  private DList myProcessedList;

/**
 * @param obj 
 * @req obj != null && obj is not located in this queue
 * @mod this
 * @eff this._add(obj)
 * @see <method>LayoutingQueue._add</method>
 */

  public void add(Processible obj)
    {
      // The object is marked unprocessed before placement, since _add only places it in the
      // not-processed list.
      obj.unprocess();
      _add(obj);
    }

/**
 * @param queue 
 * @req queue != null && queue has the same frozen state as this && (for any queue1 (first, second) in this queue and queue, second.first is not located in this queue.first)
 * @modifies this
 * @effects queue's queues are added to this's queues
 */

  public void add(LayoutingQueue queue)
    {
      // Both queues must share the frozen state; an object already known to this queue makes a map
      // add return non-null and throws.
      if (myValid != queue.myValid) 
        throw new java.lang.RuntimeException("LAQ001");
      
      HashMapIterator iter_1 = queue.myFromMap.begin();
      for ( ; !iter_1.atEnd(); iter_1.advance()) {
        if (myFromMap.add(iter_1.key(), iter_1.value()) != null) 
          throw new java.lang.RuntimeException("LAQ002");
      }
      
      HashMapIterator iter_2 = queue.myToMap.begin();
      for ( ; !iter_2.atEnd(); iter_2.advance()) {
        if (myToMap.add(iter_2.key(), iter_2.value()) != null) 
          throw new java.lang.RuntimeException("LAQ003");
      }

      HashMapIterator iter_3 = queue.myAllFromMap.begin();
      for ( ; !iter_3.atEnd(); iter_3.advance()) {
        if (myAllFromMap.add(iter_3.key(), iter_3.value()) != null) 
          throw new java.lang.RuntimeException("LAQ004");
      }
      
      HashMapIterator iter_4 = queue.myAllToMap.begin();
      for ( ; !iter_4.atEnd(); iter_4.advance()) {
        if (myAllToMap.add(iter_4.key(), iter_4.value()) != null) 
          throw new java.lang.RuntimeException("LAQ005");
      }

      // Lists are appended as they stand; no reordering is done across the two merged queues.
      InputIterator iter_5 = queue.myNotProcessedList.begin();
      for ( ; !iter_5.atEnd(); iter_5.advance()) {
        myNotProcessedList.pushBack(iter_5.get());
      }
      
      InputIterator iter_6 = queue.myProcessedList.begin();
      for ( ; !iter_6.atEnd(); iter_6.advance()) {
        myProcessedList.pushBack(iter_6.get());
      }
    }

/**
 * @req true
 * @returns iterator that points to first object in queue
 */
  public InputIterator begin()
    {
      return myNotProcessedList.begin();
    }

/**
 * @mod this
 * @eff this.myValid
 */

  public void freeze()
    {
      // Freezing twice throws.
      if (myValid) 
        throw new java.lang.RuntimeException("LAQ006");
      myValid = true;
    }

/**
 * @req this.myValid
 * @mod this
 * @effects !this.myValid
 */

  public void melt()
  {
    if (!myValid) 
      throw new java.lang.RuntimeException("LAQ007");
    
    // Every not-processed object is placed again with _add, so the list reflects the orders set
    // while frozen.
    DList newList = myNotProcessedList;
    myNotProcessedList = new DList();
    
    InputIterator ii = newList.begin();
    for ( ; !ii.atEnd(); ii.advance()) 
    {
      _add(ii.get());
    }  
    myValid = false;
  }

/**
 * @param first 
 * @param second 
 * @req this.myValid == false && first != null && second != null && first != second && order(first, second) == 0
 * @mod this
 * @eff (order(first, second) = less) => (order(first, second) == 1) && (order(second, first) == -1)
 */

  public bool setOrder(Processible first, Processible second)
    {
      int order = getOrder(first, second);
      // An opposite order already exists; the new rule is refused instead of making a cycle.
      if (order < 0) return false;
      // The same order already holds, directly or transitively, so nothing changes.
      if (order > 0) return true;

      // Non-null from add means the direct link was already recorded, which contradicts order 0
      // above.
      if ( (_less(first)).add(second) != null || (_more(second)).add(first) != null ) 
        throw new java.lang.RuntimeException("LAQ008");
      
      HashSet toAll = _moreAll(first);
      HashSet fromAllTo = _lessAll(second);
      if ( toAll.add(second) != null || fromAllTo.add(first) != null )
        throw new java.lang.RuntimeException("LAQ009");

      // Transitive step: everything after second also becomes after first, and each of those gains
      // first in its before set.
      HashSet toSecondAll = (HashSet)myAllFromMap.get(second);
      if (toSecondAll != null)
      {
        ForwardIterator ii = toSecondAll.begin();
        for ( ; !ii.atEnd(); ii.advance()) {
          object obj = ii.get();
          // Already known to be after first; its before set already holds first.
          if (toAll.add(obj) != null) continue;
          HashSet fromAll = _lessAll(obj);
          if (fromAll.add(first) != null) 
            throw new java.lang.RuntimeException("LAQ010");
        }
      }

      // Mirror step: everything before first becomes before second.
      HashSet fromFirstAll = (HashSet)myAllToMap.get(first);
      if (fromFirstAll != null)
      {
        ForwardIterator ii = fromFirstAll.begin();
        for( ; !ii.atEnd(); ii.advance()) {
          object obj = ii.get();
          if (fromAllTo.add(obj) != null) continue;
          HashSet toAll2 = _moreAll(obj);
          if (toAll2.add(second) != null) 
            throw new java.lang.RuntimeException("LAQ011");
        }
      }
      
      // Cross step: every object before first now precedes every object after second. Example: a
      // before first and second before b give a before b.
      if ( toSecondAll != null && fromFirstAll != null )
      {
        ForwardIterator ii = fromFirstAll.begin();
        for ( ; !ii.atEnd(); ii.advance()) {
          object obj1 = ii.get();
          HashSet toAll3 = _moreAll(obj1);
          ForwardIterator iii = toSecondAll.begin();
          for ( ; !iii.atEnd(); iii.advance()) {
            object obj2 = iii.get();
            if (toAll3.add(obj2) != null) continue;         
            HashSet fromAll1 = _lessAll(obj2);
            if (fromAll1.add(obj1) != null) 
              throw new java.lang.RuntimeException("LAQ012");
          }
        }
      }
      
      // Unprocessed objects are removed and placed again so each follows all its predecessors;
      // processed ones stay in the processed list.
      if (myValid == false)
      {
        DList movedList = new DList();
        if (toSecondAll != null)
        {
          InputIterator jj = myNotProcessedList.begin();
          for ( ; !jj.atEnd(); jj.advance())
            if (toSecondAll.count(jj.get()) != 0) movedList.pushBack(jj.get());
          InputIterator kk = movedList.begin();
          for ( ; !kk.atEnd(); kk.advance())
            myNotProcessedList.remove(kk.get());
        }
        if (!first.isProcessed())
        {
          int n = myNotProcessedList.remove(first);
          if (n != 1) 
            throw new java.lang.RuntimeException("LAQ013");
        }
        if (!second.isProcessed())
        {
          int n = myNotProcessedList.remove(second);
          if (n != 1) 
            throw new java.lang.RuntimeException("LAQ014");
        }
        
        if (!first.isProcessed())  _add(first);
        if (!second.isProcessed()) _add(second);
        InputIterator mm = movedList.begin();
        for ( ; !mm.atEnd(); mm.advance())
          _add(mm.get());
      }

      return true;
    }

/**
 * @param obj1 
 * @param obj2 
 * @req true
 * @returns more if obj1 is more important than obj2, less if obj1 is less important than obj2 and equal if order is undetermined
 */

  public int getOrder(Processible obj1, Processible obj2)
    {
      // Comparing an object with itself throws instead of returning 0.
      if (obj1.Equals(obj2)) 
        throw new java.lang.RuntimeException("LAQ015");
      
      HashSet allTo = (HashSet)myAllFromMap.get(obj1);
      // 1 means obj2 must come after obj1, -1 before; 0 means no rule either way.
      if (allTo != null && allTo.count(obj2) != 0) return 1;

      HashSet allFrom = (HashSet)myAllToMap.get(obj1);
      if (allFrom != null && allFrom.count(obj2) != 0) return -1;

      return 0;
    }

/**
 * @param obj 
 * @req obj != null
 * @returns iterator of objects that must be located before obj
 */

  public InputIterator beforeObjects(Processible obj)
    {
      Array arr = (Array)myToMap.get(obj);
      if (arr != null) return arr.begin();
      // Null, not an empty iterator, is returned when obj has no direct links; the three methods
      // below do the same.
      return null;
    }

/**
 * @param obj 
 * @req obj != null
 * @returns iterator of objects that must be located after obj
 */
  public InputIterator afterObjects(Processible obj)
    {
      Array arr = (Array)myFromMap.get(obj);
      if (arr != null) return arr.begin();
      return null;
    }

/**
 * @param obj 
 * @req obj != null
 * @returns iterator of objects that must be located before obj
 */

  public InputIterator allBeforeObjects(Processible obj)
    {
      HashSet set = (HashSet)myAllToMap.get(obj);
      if (set != null) return set.begin();
      return null;
    }

/**
 * @param obj 
 * @req obj != null
 * @returns iterator of objects that must be located after obj
 */

  public InputIterator allAfterObjects(Processible obj)
    {
      HashSet set = (HashSet)myAllFromMap.get(obj);
      if (set != null) return set.begin();
      return null;
    }

/**
 * @req this.myValid == false
 * @returns not-processed object
 */
  public Processible current()
    {
      if (myValid) 
        throw new java.lang.RuntimeException("LAQ016");
      if (!myNotProcessedList.isEmpty()) 
        return (Processible)myNotProcessedList.front();
      // Null when nothing remains to process.
      return null;
    }

/**
 * @mod this
 * @req this.myValid == false
 * @eff this.current' == this.next(this.current)
 */

  public void process()
    {
      if (myValid) 
        throw new java.lang.RuntimeException("LAQ017");
      // Takes the front object, which the order rules place ahead of those after it.
      Processible obj = (Processible)myNotProcessedList.popFront();
      obj.process();
      myProcessedList.add(obj);
    }

/**
 * @param obj 
 * @mod this
 * @req this.myValid == false && this.myProcessedList.contains(obj) == true
 * @eff this.current' == obj
 */

  public void unprocess(Processible obj)
    {
      if (myValid) 
        throw new java.lang.RuntimeException("LAQ018");
      // Exactly one removal is required; an object not in the processed list throws.
      if (myProcessedList.remove(obj) != 1) 
        throw new java.lang.RuntimeException("LAQ019");
      obj.unprocess();
      _add(obj);
    }

/**
 * @mod this
 * @req this.myValid == false
 * @eff this.current' == first(this.myNotProcessedList)
 */

  public void unprocessAll()
    {
      if (myValid) 
        throw new java.lang.RuntimeException("LAQ020");
      
      while (myProcessedList.size() != 0)
      {
        // Taken from the back so the most recently processed objects are placed again first.
        Processible obj = (Processible)myProcessedList.popBack();
        obj.unprocess();
        _add(obj);
      }
    }

/**
 * @req true
 * @returns quantity of processed objects
 */

  public int processedObjectCount()
    {
      return myProcessedList.size();
    }

/**
 * @req true
 * @returns quantity of not processed objects
 */

  public int size()
    {
      return myNotProcessedList.size();
    }

/**
 * @param obj 
 * @mod myNotProcessedList
 * @req true
 * @eff obj is inserted right after the last object of myNotProcessedList that must be located before obj,
 *      or at the front if there is none
 */

  private void _add(object obj)
    {
      // Objects with no predecessors go to the front.
      HashSet set = (HashSet)myAllToMap.get(obj);
      if ( set == null)
        myNotProcessedList.pushFront(obj);
      else
      {
        DListIterator insertPosition = myNotProcessedList.begin();
        DListIterator iter = myNotProcessedList.begin();
        for ( ; !iter.atEnd(); iter.advance())
        {
          // The last predecessor found wins, so obj lands after every predecessor in the list.
          // Example: list a,b,c with predecessors a and b puts obj between b and c.
          if (set.count(iter.get()) != 0) {
            insertPosition = new DListIterator(iter);
            insertPosition.advance();
          }
        }
              
        myNotProcessedList.insert(insertPosition, obj);
      }
    }

/**
 * @param obj 
 * @req true
 */

  private Array _less(object obj)
    {
      Array arr = (Array)myFromMap.get(obj);
      if (arr == null) {
        arr = new Array();
        myFromMap.add(obj, arr);
      }
      return arr;
    }

/**
 * @param obj 
 * @req true
 */

  private Array _more(object obj)
    {
      Array arr = (Array)myToMap.get(obj);
      if (arr == null) {
        arr = new Array();
        myToMap.add(obj, arr);
      }
      return arr;
    }

/**
 * @req true
 */

  private HashSet _moreAll(object obj)
    {
      HashSet set = (HashSet)myAllFromMap.get(obj);
      if (set == null) {
        // Closure sets are created on first use, with start capacity 47 and load factor 0.75.
        set = new HashSet(new EqualTo(), false, 47, 0.75f);
        myAllFromMap.add(obj, set);
      }
      return set;
    }

/**
 * @req true
 */

  private HashSet _lessAll(object obj)
    {
      HashSet set = (HashSet)myAllToMap.get(obj);
      if (set == null) {
        set = new HashSet(new EqualTo(), false, 47, 0.75f);
        myAllToMap.add(obj, set);
      }
      return set;
    }

 public override string ToString() {
    return "LayoutingQueue ( "
         + "myNotProcessedList = " + myNotProcessedList + ", "
         + "myProcessedList = " + myProcessedList + ", "
         + "myFromMap = " + myFromMap + ", "
         + "myToMap = " + myToMap + ", "
         + "myAllFromMap = " + myAllFromMap + ", "
         + "myAllToMap = " + myAllToMap + " )";
  }

/**
 * @description constructor
 */
  public LayoutingQueue()
    {
      myNotProcessedList  = new DList();
      myProcessedList     = new DList();
      myFromMap           = new HashMap();
      myToMap             = new HashMap();
      myAllFromMap        = new HashMap();
      myAllToMap          = new HashMap();
      myValid             = false;
    }
}
}
