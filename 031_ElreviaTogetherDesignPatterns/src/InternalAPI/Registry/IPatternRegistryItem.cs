namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry
{
	/// <summary>
	/// Indicates pattern goal.
	/// </summary>
	internal enum PatternGoal
	{
		SourceCode,// Designed for generation source code
		Design// Designed for generation model elements
	}
	
	/// <summary>
	/// Indicates pattern type.
	/// </summary>
	internal enum PatternType
	{
		CodeTemplate,
		DesignTemplate,
		CodePattern
	}

	/// <summary>
	/// This is public while its siblings are internal, because the public-facing API uses it.
	/// </summary>
	public enum PatternCategory
	{
		/// <summary>
		/// Unused is 0 and is the default when no category is given.
		/// </summary>
		Unused = 0,
		/// <summary>
		/// No category given: the wizard lists the patterns of every category.
		/// </summary>
		ALL = Unused,
		Class,
		Link,
		Member
	}

	/// <summary>
	/// Indicates pattern item status.
	/// </summary>
	internal enum PatternStatus
	{
		/// <summary>
		/// Pattern item does not registered yet.
		/// </summary>
		NonRegistered = 1,
		/// <summary>
		/// Pattern item already registered.
		/// </summary>
		Registered = 2,
		/// <summary>
		/// Pattern item new.
		/// </summary>
		New = 4,
		/// <summary>
		/// Pattern item removed.
		/// </summary>
		Removed = 8
	}

	/// <summary>
	/// This interface represents level item file store structure
	/// end to end interface for all file meta objects.
	/// ALL DEVELOPERS SHOULD WORK WITH ITS CODE AS THEM OWN.
	/// ANY CHANGES CAN AFFECT FUTURE RELEASES.
	/// ANY CHANGES CAN AFFECT ALL SORUCE CODE, WHICH ALREADY WRITTEN.
	/// </summary>
	internal interface IPatternRegistryItem
	{
		// Mandatory properties.
		// Exists in all
		string UPID { get; }
		string Parent { get; }
		string Name { get; }
		string Description { get; }
		string Path { get; }

		// Optional properties.
		// exist only in specific pattern files
		PatternGoal Goal { get; }
		PatternType Type { get; }
		PatternCategory Category { get; }
		
		string Language { get; }
		bool IsLanguageSpecific { get; }
		bool IsDefault { get; }

		bool Enabled { get; }

		/// <summary>
		/// This is an int, not PatternStatus, so statuses can be combined. The values 1, 2, 4 and 8
		/// are bit flags, e.g. New | Registered = 6.
		/// </summary>
		int Status { get; }
		
		/// <summary>
		/// The argument is a metaclass name in both methods, even for IsSupportShapetype.
		/// </summary>
		bool IsSupportDiagram(string sMetaclass);
		bool IsSupportShapetype(string sMetaclass);
		string Diagram { get; }
		string ShapeType { get; }
		
	} // end of interface IPatternRegistryItem

} // end of namespace
