// Stand-in for the modelling host's selection module (Elrevia.Together.Core.Selection): the current
// selection context is the active diagram's selection, as the model ids of its elements.
using System.Collections;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;

namespace Elrevia.Together.Core.Selection
{
	public interface ISelectionContext
	{
		int SelectedCount { get; }
		int getSelectedId(int nIndex);
	}

	public class SelectionControllerImpl
	{
		private static SelectionControllerImpl s_instance;

		public SelectionControllerImpl() { s_instance = this; }

		public static SelectionControllerImpl getInstance() { return s_instance ?? new SelectionControllerImpl(); }

		/// <summary>Null when no diagram is active.</summary>
		public ISelectionContext getCurrentContext()
		{
			IDiagram diagram = DiagramManagerAccess.Manager == null ? null : DiagramManagerAccess.Manager.ActiveDiagram;
			if (diagram == null)
				return null;
			ArrayList ids = new ArrayList();
			IEnumerator selected = diagram.DiagramSelection.SelectedEnumerator;
			while (selected.MoveNext())
				ids.Add(((IDiagramElement)selected.Current).ElementReference.getUniqueName().getID());
			return new Context(ids);
		}

		private class Context : ISelectionContext
		{
			private readonly ArrayList m_ids;

			internal Context(ArrayList ids) { m_ids = ids; }

			public int SelectedCount { get { return m_ids.Count; } }
			public int getSelectedId(int nIndex) { return (int)m_ids[nIndex]; }
		}
	}
}
