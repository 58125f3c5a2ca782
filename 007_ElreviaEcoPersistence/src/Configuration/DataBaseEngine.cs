/*
 * Lists the database engines a configuration can name; dbeUnknown comes first, so it is the enum's
 * default value.
 */
namespace Elrevia.Eco.Persistence.Configuration
{ 
	public enum DataBaseEngine
	{
		dbeUnknown,
		dbeInterbaseSQLDialect1,
		dbeInterbaseSQLDialect3,
		dbeGenericANSISQL92,
		dbeSQLServer,
		dbeDBISAM,
		dbeOracle,
		dbeAdvantage,
		dbeInformix,
		dbeDB2,
		dbeSQLServerMBCS,
		dbeOracleMBCS,
		dbeInterbaseSQLDialect3MBCS,
		dbeDB2MBCS
	}
}
