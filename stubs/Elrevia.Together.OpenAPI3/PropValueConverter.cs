// Stand-in for the modelling host's property-value converter module (Elrevia.Together.Core.Util): the
// names shown for property values.
namespace Elrevia.Together.Core.Util
{
	/// <summary>Turns property values into the names shown for them: a stereotype is shown as its value.</summary>
	/// <summary>What a module's converter of property values implements.</summary>
	public interface IPropValueConverter
	{
		string getObjectStereotypeName(string sStereotype);
		string getLinkStereotypeName(string sStereotype);
	}

	public class PropValueConverter : IPropValueConverter
	{
		public string getObjectStereotypeName(string sStereotype) { return sStereotype; }
		public string getLinkStereotypeName(string sStereotype) { return sStereotype; }
		public string getClassStereotypeName(string sStereotype) { return sStereotype; }
		public string getPackageStereotypeName(string sStereotype) { return sStereotype; }
		public string getLinkCardinalityName(string sCardinality) { return sCardinality; }
	}

	public class PropValueConverterManager
	{
		private static readonly PropValueConverter s_converter = new PropValueConverter();

		public static PropValueConverter getConverter() { return s_converter; }
	}
}
