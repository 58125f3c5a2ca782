namespace Elrevia.Vcl.Design.DrpCtrls
{
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.TypInfo;
	using Elrevia.Vcl.Design.DesignIntf;
	
	/// <summary>A list of form components.</summary>
	/// <remarks><c>TCandidateList</c> stores form components. Given a base class, <c>TCandidateList</c> adds all form components that descend from that class to the list.</remarks>
	public class TCandidateList : TList
	{
		
		internal IDesigner designer;
		
		internal void AddComponentByName(string Name)
		{
			// A name that the designer cannot resolve still adds its lookup result to the list.
			Add(((IDesigner60)designer).GetComponent(Name));
		}
		
		/// <summary>Creates the list of candidate components.</summary>
		/// <param name="CandidateClass">The base class used for the candidate components.</param>
		/// <param name="Designer">The form designer.</param>
		/// <remarks>
		/// <para>The <c>Create</c> constructor creates the list of form components based on the class specified in <paramref name="CandidateClass"/>.</para>
		/// </remarks>
		public TCandidateList([Elrevia.Delphi.System.TAliasType(typeof(TComponentClass))] Elrevia.Delphi.System.ClassReference CandidateClass, IDesigner Designer)
		{
			// The designer must be stored before GetComponentNames runs, because the
			// AddComponentByName callback reads it.
			designer = Designer;
			
			((IDesigner60)Designer).GetComponentNames(Elrevia.Vcl.TypInfo.Unit.GetTypeData(Elrevia.Delphi.System.TObjectHelper.ClassInfo(CandidateClass)), AddComponentByName);
		}
	}
}
