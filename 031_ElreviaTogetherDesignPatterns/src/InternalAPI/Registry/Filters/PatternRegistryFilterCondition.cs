namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry.Filters
{
	/// <summary>
	/// Definition valid pattern registry filter parameters.
	/// </summary>
	internal struct PatternRegistryFilterCondition
	{
		/// <summary>
		/// These keys name the filter conditions. The values are matched as lowercase text, so
		/// changing one breaks any filter that uses the old key.
		/// </summary>
		public const string GOAL	= "goal";
		public const string TYPE	= "type";
        public const string CATEGORY = "category";
		public const string LANGUAGE= "language";
		public const string LANGUAGESPECIFIC = "languagespecific";
		public const string DEFAULT	= "default";
		public const string ENABLED = "enabled";
		public const string DIAGRAM	= "diagram";
		public const string SHAPETYPE	= "shapetype";
		public const string CONNECT	= "connect";
		public const string NEW = "new";
		public const string REMOVED = "removed";

	} // end of struct PatternRegistryFilterCondition

} // end of namespace
