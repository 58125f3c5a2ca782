// Stand-in for the modelling host's property-value converter module (Elrevia.Together.Core.Util): the
// names shown for property values.
namespace Elrevia.Together.Core.Util
{
	/// <summary>Turns property values into the names shown for them: a stereotype is shown as its value.</summary>
	public class PropValueConverter
	{
		public string getObjectStereotypeName(string sStereotype) { return sStereotype; }
		public string getLinkStereotypeName(string sStereotype) { return sStereotype; }
	}

	public class PropValueConverterManager
	{
		private static readonly PropValueConverter s_converter = new PropValueConverter();

		public static PropValueConverter getConverter() { return s_converter; }
	}
}
