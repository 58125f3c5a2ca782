/*
 * Holds fixed lists of metaclass names used by the pattern code: the diagram kinds and container
 * node kinds that CreateByPatternAction registers, and a dictionary of metaclass names. Both array
 * properties return a new array on every read, so a caller that changes its copy affects no one
 * else. The dictionary is built once, and the same instance is returned on every later read.
 */
using System;
using System.Collections;

using Elrevia.Together.OpenAPI3.Model.Elements;

using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

namespace Elrevia.Together.DesignPatterns
{
    class PatternConstants
    {
        /// <summary>
        /// These strings are passed unchanged as diagram and subject filters, so each entry matches
        /// only that exact metaclass name.
        /// </summary>
        public static string[] DiagramMetaclasses
        {
            get
            {
                return new string[]
                {
                    "Class Diagram", 
                    "Package Diagram", 
                    "Activity Diagram",
                    "Component Diagram",
                    "Deployment Diagram",
                    "Interaction Diagram",
                    "State Diagram",
                    "Use Case Diagram",
                };
            }
        }
        /// <summary>
        /// Node metaclasses on which the create-by-pattern command is offered.
        /// CreateByPatternAction adds each one as a subject but not as a diagram.
        /// </summary>
        public static string[] ContainerNodeMetaclasses
        {
            get
            {
                return new string[]
                {
                    "Project", "Package", "Class", "Interface", "Subsystem", "Component", "System Boundary",
                    "State", "Node", "Swimlane", "Use Case", "Activation"
                };
            }
        }

        /// <summary>
        /// Built on first read, with 47 names as keys and an empty string as every value.
        /// Hashtable.Add throws on a key that is already present, so listing a name twice here
        /// would make that first read fail with an exception.
        /// </summary>
        public static IDictionary CreatedMetaclasses
        {
            get
            {
                if (s_createdMetaclasses == null)
                {
                    s_createdMetaclasses = new Hashtable();
                    s_createdMetaclasses.Add("Project", "");
                    s_createdMetaclasses.Add("Package", "");
                    s_createdMetaclasses.Add("Class", "");
                    s_createdMetaclasses.Add("Interface", "");
                    s_createdMetaclasses.Add("Attribute", "");
                    s_createdMetaclasses.Add("Operation", "");
                    s_createdMetaclasses.Add("Property", "");
                    s_createdMetaclasses.Add("Generalization Link", "");
                    s_createdMetaclasses.Add("Implementation Link", "");
                    s_createdMetaclasses.Add("Association Link", "");
                    s_createdMetaclasses.Add("Dependency Link", "");
                    s_createdMetaclasses.Add("Note", "");
                    s_createdMetaclasses.Add("Object", "");
                    s_createdMetaclasses.Add("Actor", "");
                    s_createdMetaclasses.Add("Use Case", "");
                    s_createdMetaclasses.Add("System Boundary", "");
                    s_createdMetaclasses.Add("State", "");
                    s_createdMetaclasses.Add("Start State", "");
                    s_createdMetaclasses.Add("Extension Point", "");
                    s_createdMetaclasses.Add("Internal Transition", "");
                    s_createdMetaclasses.Add("Deferred Event", "");
                    s_createdMetaclasses.Add("End State", "");
                    s_createdMetaclasses.Add("History", "");
                    s_createdMetaclasses.Add("Synchronization Bar", "");
                    s_createdMetaclasses.Add("Activity", "");
                    s_createdMetaclasses.Add("Decision", "");
                    s_createdMetaclasses.Add("Signal Receipt", "");
                    s_createdMetaclasses.Add("Signal Sending", "");
                    s_createdMetaclasses.Add("Swimlane", "");
                    s_createdMetaclasses.Add("Subsystem", "");
                    s_createdMetaclasses.Add("Component", "");
                    s_createdMetaclasses.Add("Node", "");
                    s_createdMetaclasses.Add("Conditional Block", "");
                    s_createdMetaclasses.Add("Activation", "");   
                    s_createdMetaclasses.Add("Note Link", ""); 
                    s_createdMetaclasses.Add("Communicates Link", "");    
                    s_createdMetaclasses.Add("Extends Link", "");    
                    s_createdMetaclasses.Add("Includes Link", "");    
                    s_createdMetaclasses.Add("Message Link", "");    
                    s_createdMetaclasses.Add("Collaboration Link", ""); 
                    s_createdMetaclasses.Add("Aggregates Link", ""); 
                    s_createdMetaclasses.Add("Transition", "");
                    s_createdMetaclasses.Add("Object Flow", "");
                    s_createdMetaclasses.Add("Supports Link", ""); 
                    s_createdMetaclasses.Add("Return Link", ""); 
                    // These two keys are the same names that PatternMetaclass declares.
                    s_createdMetaclasses.Add("Pattern", ""); 
                    s_createdMetaclasses.Add("Pattern Link", ""); 
                }
                return s_createdMetaclasses;
            }
        }

        /// <summary>
        /// Null until CreatedMetaclasses is first read; after that the getter reuses the filled
        /// table.
        /// </summary>
        private static Hashtable s_createdMetaclasses = null;
    }
}
