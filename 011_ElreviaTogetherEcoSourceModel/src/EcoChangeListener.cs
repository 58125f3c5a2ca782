/*
 * Turns source-code change notifications into model updates. HandleChanges walks each modified
 * project's delta and decides whether namespaces, classes or packages were added or deleted, which
 * calls for a full update. Otherwise it collects the ECO elements found through each object's
 * UserData["ECO"] entry. AddModifiedElement keeps that collection free of elements whose ancestor
 * along the SourceParent chain is already present. The result goes to the model's ProcessChanges.
 */
using System.Collections;
using Elrevia.SCI;

namespace Elrevia.Together.EcoSourceModel
{
	public class EcoChangeListener
	{
		EcoElementChanged _callback;

		public EcoChangeListener(EcoElementChanged callback)
		{
			_callback = callback;
		}

		/// <summary>
		/// Returns true only when possibleOwner is a strict ancestor of member; member itself does
		/// not count.
		/// </summary>
		private bool IsOwnerOrOwningPackage(EcoElement possibleOwner, EcoElement member)
		{
			if (member == null || possibleOwner == null)
				return false;
			EcoElement owner = member.SourceParent;
			return possibleOwner == owner || IsOwnerOrOwningPackage(possibleOwner, owner);
		}

		/// <summary>
		/// Returns true when any ancestor of member has a non-null entry in modified.
		/// </summary>
		private bool HasOwnerOrOwningPackage(Hashtable modified, EcoElement member)
		{
			if (member == null)
				return false;
			EcoElement owner = member.SourceParent;
			return owner != null && (modified[owner] != null || HasOwnerOrOwningPackage(modified, owner));
		}

		/// <summary>
		/// If a class is already present, an attribute of it is skipped. Adding the class's package
		/// instead pushes out the class.
		/// </summary>
		private void AddModifiedElement(Hashtable modified, EcoElement ecoElement)
		{
			if (ecoElement == null || modified[ecoElement] != null)
				return;
			if (HasOwnerOrOwningPackage(modified, ecoElement))
				return;
			ArrayList toBeRemoved = new ArrayList();
			foreach (EcoElement possibleOwner in modified.Values)
				if (IsOwnerOrOwningPackage(ecoElement, possibleOwner))
					toBeRemoved.Add(possibleOwner);
			modified[ecoElement] = ecoElement;
			// Covered descendants are set to null rather than removed. A null value counts as
			// absent in the checks above and is dropped when the list is built.
			foreach (EcoElement r in toBeRemoved)
				modified[r] = null;
		}

		private bool IsSciObjectPackage(SciObject scObj, EcoModel model)
		{
			return scObj is SciClass && SciHelper.IsPackage(DomHelper.GetCodeDomType((SciClass)scObj, model.Project));
		}

		/// <summary>Collects the modified elements of each changed project and passes them to its model, with a flag whether a full update is necessary (new or deleted elements).</summary>
		public void HandleChanges(IEnumerable updates)
		{
			// Only sckModified changes are handled, and projects without a model are skipped.
			foreach (SciProjectChange change in updates)
			{
				EcoModel model = EcoModel.GetEcoModelForSciProject(change.Project);
				if (model == null)
					continue;
				bool haveAddedOrDeletedElements = false;
				switch (change.Kind)
				{
					case SciChangeKind.sckModified :
						SciDelta scDelta = change.Delta;
						Hashtable modifiedEcoElements = new Hashtable();
						if (scDelta != null)
						{
							#region Added SciObjects
							// New namespaces, packages or classes force a full update; new members only
							// mark their containing class.
							foreach (SciObject scObj in scDelta.Added(SciDeltaObjectKind.sdoTop))
							{	// need to be careful since members may have been added to classes (not a structural change)!
								if (scObj is SciNamespace)
								{
									haveAddedOrDeletedElements = true;
									// Scanning stops once a full update is needed.
									break;
								}
								else if (scObj is SciMember)
									this.AddModifiedElement(modifiedEcoElements, ((SciMember)scObj).ContainingClass.UserData["ECO"] as EcoElement);
								else if (scObj is SciClass || IsSciObjectPackage(scObj, model))
								{
									haveAddedOrDeletedElements = true;
									break;
								}
							}
							#endregion

							#region Deleted SciObjects
							if (!haveAddedOrDeletedElements)
							{
								foreach (SciObject scObj in scDelta.Deleted(SciDeltaObjectKind.sdoTop))
								{
									if (scObj is SciNamespace)
									{
										haveAddedOrDeletedElements = true;
										break;
									}

									EcoElement ecoElement = scObj.UserData["ECO"] as EcoElement;
									if (ecoElement != null)
									{
										// A deleted element marks its parent. A deleted package
										// with no parent forces a full update.
										if (ecoElement.SourceParent != null)
											this.AddModifiedElement(modifiedEcoElements, ecoElement.SourceParent);
										else if (ecoElement is EcoPackage)
										{
											haveAddedOrDeletedElements = true;
											break;
										}
									}
								}
							}
							#endregion

							#region Changed SciObjects
							if (!haveAddedOrDeletedElements)
							{
								foreach (SciObject scObj in scDelta.Changed(SciDeltaObjectKind.sdoTop))
									this.AddModifiedElement(modifiedEcoElements, scObj.UserData["ECO"] as EcoElement);
							}
							#endregion
						}
						ArrayList elements = new ArrayList();
						foreach (EcoElement ecoElement in modifiedEcoElements.Values)
							if (ecoElement != null)
								elements.Add(ecoElement);
						// With a null delta, an empty list and false are still passed.
						model.ProcessChanges(haveAddedOrDeletedElements, elements, new ArrayList());
						break;
				}
			}
		}
	}
}
