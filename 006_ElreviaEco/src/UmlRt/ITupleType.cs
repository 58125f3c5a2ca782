namespace Elrevia.Eco.UmlRt
{
    /// <summary>
    /// Type of a tuple (ClassifierType.Tuple); its parts are the classifier's Features.
    /// </summary>
    public interface ITupleType : IDataType, IClassifier, IModelElement
    {
    }
}
