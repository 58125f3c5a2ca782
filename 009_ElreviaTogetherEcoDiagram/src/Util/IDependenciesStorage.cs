using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.EcoDiagram.Util
{
    /// <shortdesc>
    /// Interface of dependencies (there are 2 types of dependencies: <code>AssociationDependency</code>
    /// and <code>GeneralizationDependency</code>) storages.
    /// </shortdesc>
    /// <semantics>It is used for import commands.
    /// <p/>
    /// It supplies two maps: one is a map from javachild to it's parents, second
    /// is a map from javaparent to it's children;
    /// </semantics>
    public interface IDependenciesStorage
    {
        /// <param name="key">this refers to a child</param>
        /// <param name="val">this refers to parent of the child (reverse dependency)</param>
        /// <summary>
        /// Puts new relation of type parent-child in the storage.
        /// </summary>
        void Put(int key, int val);

        /// <summary>
        /// Gets the array of dependencies for the given source model element
        /// </summary>
        IdEnumeration Get(int key);

        /// <param name="val">the child that must be removed from the dependency list of key(parent)</param>
        /// <summary>
        /// Removes a relation between a parent(key) and a child(val) from the storage.
        /// </summary>
        void Remove(int key, int val);

        /// <gendoc>This method removes all relations defined with this element as parent</gendoc>
        void Remove(int key);
    }
}
