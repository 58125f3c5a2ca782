using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Utils.Enums;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.EcoDiagram.Util
{
    /// <summary>
    /// Maps a source ID to a set of supplier IDs. Each supplier is its own key, so storing the same
    /// pair twice keeps one entry.
    /// </summary>
    public class DependenciesStorage: IDependenciesStorage
    {
        Hashtable mStorage = new Hashtable();

        #region IDependenciesStorage Members
        /// <summary>
        /// Get id's array by key
        /// </summary>
        /// <param name="key">source id</param>
        /// <returns>Array of suppliers ids</returns>
        public IdEnumeration Get(int key)
        {
            // An unknown key yields an empty enumeration rather than null.
            ArrayList result = new ArrayList();
            Hashtable links=mStorage[key] as Hashtable ;
            if (links!=null)
            {
                result.AddRange(links.Keys) ;
            }
            return EnumerationConverter.CreateIdEnumeration(result);
        }
        /// <summary>
        /// Associate val to key in the storage
        /// </summary>
        /// <param name="key">source id</param>
        /// <param name="val">id to store</param>
        public void Put(int key, int val)
        {
            Hashtable links=mStorage[key] as Hashtable;
            if (links==null)
            {
                links = new Hashtable();
                mStorage[key] = links;
            }
            links[val]=val;
        }
        /// <summary>
        /// Remove all suppliers id's by key
        /// </summary>
        /// <param name="key">source id</param>
        public void Remove(int key)
        {
            mStorage.Remove(key);
        }
        /// <summary>
        /// Remove val from list of key 
        /// </summary>
        /// <param name="key">source id</param>
        /// <param name="val">value to remove</param>
        public void Remove(int key, int val)
        {
            Hashtable links=mStorage[key] as Hashtable;
            if (links!=null)
            {
                links.Remove(val);
                // The key goes once its last value is removed, so Get on it then returns empty,
                // just as for a key never added.
                if (links.Keys.Count==0)
                {
                    mStorage.Remove(key);
                }
            }
        }
        #endregion
    }
}
