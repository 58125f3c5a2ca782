/*
 * Links one subclass EcoClass to its superclass and keeps both sides of that link in step: the
 * superclass's fvSubClasses list holds the subclass, and the subclass's fvGeneralization points
 * back here. Reassigning either end through the properties detaches the old end before attaching
 * the new one, and Delete removes the list entry and clears the back-pointer.
 */
using Elrevia.SCI;
using Elrevia.Studio.ToolsAPI;
using System.CodeDom;
using Elrevia.Studio.Languages;
using System.CodeDom.Compiler;

namespace Elrevia.Together.EcoSourceModel
{  
    public class EcoGeneralization : EcoElement
    {
        EcoClass superclass;
        EcoClass subclass;

        public EcoGeneralization(SciElement el, EcoClass superclass, EcoClass subclass)
            : base(el)
        {
            this.superclass = superclass;
            this.subclass = subclass;
            // Only the superclass list is updated at construction; the subclass's fvGeneralization
            // is set here only by the property setters.
            SuperClass.fvSubClasses.Add(SubClass);
        }

        public override void Delete()
        {
            SubClass.fvGeneralization = null;
            SuperClass.fvSubClasses.Remove(SubClass);
        }

        public EcoClass SuperClass
        {
            get
            {
                return superclass;
            }
            set
            {
                EcoClass subclass = SubClass;
                // The null checks let the superclass be cleared or set from nothing, while the
                // subclass is pointed at this generalization in either case.
                if (superclass != null)
                    superclass.fvSubClasses.Remove(subclass);
                superclass = value;
                subclass.fvGeneralization = this;
                if (superclass != null)
                    superclass.fvSubClasses.Add(subclass);
            }
        }

        public EcoClass SubClass
        {
            get
            {
                return subclass;
            }
            set
            {
                EcoClass superclass = SuperClass;
                // The old subclass is removed from the current superclass's list and loses its
                // back-pointer before the new one takes its place in both.
                superclass.fvSubClasses.Remove(subclass);
                subclass.fvGeneralization = null;
                subclass = value;
                subclass.fvGeneralization = this;
                superclass.fvSubClasses.Add(subclass);
            }
        }
    }
}
