/*
 * Lists data providers and, for each provider name, its connections and object types.
 */
using System;
namespace Elrevia.Data.Schema {
	public interface ISQLDataSource
	{
		String[] GetProviders();

		String[] GetConnections(string ProviderName);

		String[] GetDbObjectTypes(string ProviderName);
	}
}
