/*
 * Keeps an ArrayList of PageStateManager objects that refuses duplicates on Add and finds the
 * manager tied to a given page.
 */
namespace Elrevia.Data.Web 
{ 
 using System.Collections;
 using System.Web.UI;

#region PageStateManagerCollection Class
public class PageStateManagerCollection: ArrayList 
 {
    public int Add(PageStateManager o)
     {
       // IndexOf compares with Equals. A manager already present is not added again, and -1 is
       // returned instead of an index.
       if (IndexOf(o) < 0)
         return base.Add(o);
       else
         return -1;
     }
    public PageStateManager this[int index]
     {
      get
        {
          return base[index] as PageStateManager;
        }

      set
        {
          base[index] = value;
        }
     }
   /// <summary>
   /// Returns the first manager, in insertion order, whose CheckPage accepts the page, or null when
   /// none does.
   /// </summary>
   public PageStateManager FindPageStateManager(Page page)
     {
       for (int i = 0; i < Count; i++)
           {
            if(this[i].CheckPage(page))
               return this[i];
           }
      return null;
     }
 }
#endregion
}
