/*
 * Node and link metadata base classes that add one property for each default tagged value defined
 * for a model metaclass. Subclasses call AddTaggedValues from their constructors. It asks the
 * DefaultTaggedValues store for that metaclass's definitions and registers each tag as a property
 * whose name starts with "[TV]", optionally followed by a bracketed sub-name. The node class and
 * the link class each carry an identical copy of this helper.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Metamodel;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Util;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.EcoPerformers
{
    public class EcoNodeMetaData : NodeMetaData
    {
        public EcoNodeMetaData(string metaclass) : base(metaclass)
        {
        }

        /// <summary>
        /// Example: subname "Client" with tag "testTag" gives "[TV][Client]testTag", and an empty
        /// subname gives "[TV]testTag". Properties are added in Hashtable enumeration order, which
        /// is unspecified.
        /// </summary>
        protected void AddTaggedValues(string metaclass, string subname)
        {
            // retrieve tagged values definitions from DTV store
            Hashtable defs = EcoSourceModel.DefaultTaggedValues.Instance.GetDefinitions(metaclass);

            // add properties
            String tagName = "[TV]";
            if (subname != "")
            {
                tagName += "[" + subname + "]";  // e.g. [TV][Client]testTag
            }

            foreach (System.Collections.DictionaryEntry de in defs)
            {
                // retrieve value of current key
                EcoSourceModel.TaggedValueDefinition tvDef = (EcoSourceModel.TaggedValueDefinition)de.Value;

                // e.g. [TV]testTag
                addProperty(tagName + tvDef.Tag, false);
            }
        }
    }

    public class EcoLinkMetaData : LinkMetaData
    {
        public EcoLinkMetaData(string metaclass) : base(metaclass)
        {
        }

        /// <summary>
        /// Naming works as in the node version; a link can call this once per sub-name so that each
        /// association end gets its own set of tag properties.
        /// </summary>
        protected void AddTaggedValues(string metaclass, string subname)
        {
            // retrieve tagged values definitions from DTV store
            Hashtable defs = EcoSourceModel.DefaultTaggedValues.Instance.GetDefinitions(metaclass);

            // add properties
            String tagName = "[TV]";
            if (subname != "")
            {
                tagName += "[" + subname + "]";  // e.g. [TV][Client]testTag
            }

            foreach (System.Collections.DictionaryEntry de in defs)
            {
                EcoSourceModel.TaggedValueDefinition tvDef = (EcoSourceModel.TaggedValueDefinition)de.Value;

                // e.g. [TV]testTag
                addProperty(tagName + tvDef.Tag, false);
            }
        }
    }
}
