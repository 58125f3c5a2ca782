/*
 * A factory turns a .NET object into an IContent, and CreateContentFailed receives both the
 * content and the source object. IContent and ILoopBack both read and write members by integer
 * index and yield an IObject.
 */
namespace Elrevia.Eco.ObjectImplementation
{
	public interface ILoopBack : Elrevia.Eco.ObjectRepresentation.IObjectProvider
	{
		object get_MemberByIndex(int index);
		void set_MemberByIndex(int index, object value);
	}
	public interface IInternalObjectContentFactory
	{
		Elrevia.Eco.ObjectImplementation.IContent CreateContent(object dotNetObject);
		void CreateContentFailed(Elrevia.Eco.ObjectImplementation.IContent obj, object dotNetObject);
	}
	public interface IContent
	{
		object get_MemberByIndex(int index);
		void set_MemberByIndex(int index, object value);
		Elrevia.Eco.ObjectRepresentation.IObject AsIObject();
	}
}
