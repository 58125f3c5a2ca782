/*
 * Removes diagram shortcuts from a view while the elements they refer to stay in the model.
 * DoIsApplicable accepts a selection only when every non-null subject has its "Shortcut" property
 * set to true. DoCanApply then also requires each Reference subject to sit in a diagram that is
 * not read-only. DoApply collects the unique IDs of the Reference subjects and passes them to the
 * transaction helper as one batch, which feeds each element to the nested BatchDeleteProcessor.
 */
using System; 
using System.Reflection; 
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.C6;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils; 
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;
using Elrevia.Together.OpenAPI3.Model.Utils.Enums;
using System.Collections;

namespace Elrevia.Together.DiagramBasics.Actions
{
    class DeleteFromViewAction : BaseDiagramAction
    {
        public DeleteFromViewAction(ActionInitializer objInitializer, Assembly objAssembly, 
            string sMenuGroupName, string sToolbarGroupName) : 
            base(objInitializer, objAssembly, sMenuGroupName, sToolbarGroupName)
        {
        }

        /// <summary>
        /// Returns true, if this action can be applied on the given context.
        /// </summary>
        protected override bool DoIsApplicable(IActionContext objContext)
        {
            // Starts false, becomes true only if the enumeration has at least one element, and
            // falls back to false at the first subject whose "Shortcut" value is not "True"; e.g.
            // subjects [shortcut, shortcut, plain] end as false at the third one.
            bool bIsApplicable = false;

            ElementEnumeration iter = objContext.Subjects;
            if (iter != null)
            {
                // An empty selection leaves the result false, so the action is not offered.
                if (iter.hasMoreElements())
                {
                    bIsApplicable = true;
                }

                // The loop ends as soon as a subject fails. A null subject is skipped and keeps
                // the value from the previous subject.
                while (iter.hasMoreElements() && bIsApplicable)
				{
					Element subject = iter.next();

					if (subject != null)
					{
						bIsApplicable = Boolean.TrueString.Equals(subject.getPropertyValue("Shortcut"));
					}
				}
			}
            return bIsApplicable;
		}

		protected override bool DoCanApply(IActionContext objContext)
        {
            bool canApply = false;

            // The diagram checks run only after the shortcut test has passed.
            if (IsApplicable(objContext))
            {
                ElementEnumeration iter = objContext.Subjects;
                if (iter != null)
                {
                    canApply = true;
				
                    while (iter.hasMoreElements())
                    {
                        // Subjects that are not References are skipped and neither block nor allow
                        // the action.
                        Reference objElt = iter.next() as Reference;
                        if (objElt != null)
                        {
                            // check if it really resides in a diagram
                            ReferenceCollection owner = ModelSearchHelper.FindDiagramForReference(objElt);
                            // One subject that has no owning diagram, or whose diagram is marked
                            // ReadOnly, blocks the whole selection.
                            if (owner == null || (Boolean.TrueString.Equals(owner.getPropertyValue("ReadOnly"))))
                            {
                                canApply = false;
                                break;
                            }
                        }
                    }
                }
            }

            return canApply;            
        }

        protected override bool DoApply(IActionContext objContext)
        {
            bool bApplied = false;
            if (CanApply(objContext))
            {
                ElementEnumeration en = objContext.Subjects;
                if (en != null)
                {
                    // Holds unique IDs, because the batch call takes an ID enumeration rather than
                    // the elements themselves.
                    ArrayList objList = new ArrayList();

                    while (en.hasMoreElements())
                    {
                        Reference objElt = en.next() as Reference;
                        if (objElt != null)
                        {
                            objList.Add(objElt.getUniqueName().getID());
                        }
                    }

                    // The batch runs only when at least one Reference was collected.
                    if (objList.Count > 0)
                    {
                        ModelAccess.getInstance().getTransactionHelper().
                            ExecuteBatchProcess(EnumerationConverter.CreateIdEnumeration(objList), new BatchDeleteProcessor());
                    }
                }
            }
            return bApplied;
        }

        protected override bool DoCanProcessSeveralSubjects()
        {
            return true;
        }

        /// <summary>
        /// Handles one element per call: SUCCESS when it can be and is deleted, CANT_PROCESS when
        /// canDelete refuses, and ERROR when delete or canDelete throws.
        /// </summary>
        private class BatchDeleteProcessor : Elrevia.Together.OpenAPI3.Model.Utils.Batch.BatchActionProcessor
        {
            public BatchDeleteProcessor()
            {}

            public BatchActionResult ProcessElement(Element objElement)
            {
                BatchActionResult objResult = BatchActionResult.CANT_PROCESS;
                try
                {
                    if(objElement.canDelete())
                    {
                        objElement.delete();
                        objResult = BatchActionResult.SUCCESS;
                    }
                    else
                    {
                        objResult = BatchActionResult.CANT_PROCESS;
                    }
                }
                catch(Exception)
                {
                    objResult = BatchActionResult.ERROR;
                }
                return objResult;
            }
        }
    }
}
