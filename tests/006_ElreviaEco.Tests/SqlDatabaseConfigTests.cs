/*
 * Tests the SQL database configuration. AssignConfig copies plain settings and persistence mapper
 * definitions, and the copied definitions are new objects. Empty settings either fall back to a
 * default or stay empty, depending on the setting. The mapper collection keeps names unique:
 * SetPMapper replaces a mapper of the same name, and adding or renaming to a taken name is
 * refused.
 */
using System;
using Elrevia.Eco.Persistence.Configuration;
using Xunit;

namespace Elrevia.Eco.Tests
{
    public class SqlDatabaseConfigTests
    {
        [Fact]
        public void AssignConfigCopiesSettingsAndMapperDefinitions()
        {
            SqlDatabaseConfig source = new SqlDatabaseConfig();
            source.SystemTablePrefix = "APP";
            source.FetchBlockSize = 100;
            source.UseClockLog = true;
            // The template's <TableName> and <ColumnName> placeholders are filled by
            // GetDropColumnQuery, as the assertion on the copy shows.
            source.DropColumnTemplate = "ALTER TABLE <TableName> DROP COLUMN <ColumnName>";
            source.SetPMapper("Default", typeof(string));
            source.SetPMapper("Money", typeof(decimal));

            SqlDatabaseConfig copy = new SqlDatabaseConfig();
            copy.AssignConfig(source);
            Assert.Equal("APP", copy.SystemTablePrefix);
            Assert.Equal(100, copy.FetchBlockSize);
            Assert.True(copy.UseClockLog);
            Assert.Equal("ALTER TABLE T DROP COLUMN C", copy.GetDropColumnQuery("T", "C"));
            // A new config is not valid (see the second test), so the copy becomes valid through
            // AssignConfig.
            Assert.True(copy.ConfigValid);
            Assert.Equal(2, copy.PersistenceMappers.Count);
            PersistenceMapperDefinition money = copy.PersistenceMappers.FindByName("Money");
            Assert.Equal(typeof(decimal), money.Mapper);
            // The copy holds its own definition objects, so changing one side's mappers leaves the
            // other alone.
            Assert.NotSame(source.PersistenceMappers.FindByName("Money"), money);
            Assert.Equal("Money -> System.Decimal", money.ToString());
        }

        [Fact]
        public void EmptySettingsFallBack()
        {
            SqlDatabaseConfig config = new SqlDatabaseConfig();
            // A config that has only been constructed reports itself invalid.
            Assert.False(config.ConfigValid);
            config.SystemTablePrefix = "";
            // An empty prefix is not kept: reading it back gives the ECO default.
            Assert.Equal("ECO", config.SystemTablePrefix);
            config.SQLforNotNull = "";
            // Unlike the prefix, an empty NOT NULL clause stays empty, and AssignConfig carries it
            // over empty.
            Assert.Equal("", config.EffectiveSQLForNotNull);
            SqlDatabaseConfig copy = new SqlDatabaseConfig();
            copy.AssignConfig(config);
            Assert.Equal("", copy.EffectiveSQLForNotNull);
        }

        [Fact]
        public void MapperNamesStayUnique()
        {
            SqlDatabaseConfig config = new SqlDatabaseConfig();
            config.SetPMapper("Default", typeof(string));
            config.SetPMapper("Default", typeof(int)); // replaces the mapper of the same name
            PersistenceMapperDefinitionCollection mappers = config.PersistenceMappers;
            Assert.Equal(1, mappers.Count);
            Assert.Equal(typeof(int), mappers[0].Mapper);

            PersistenceMapperDefinition unnamed = new PersistenceMapperDefinition();
            mappers.Add(unnamed);
            // A definition added without a name gets this placeholder name.
            Assert.Equal("TypeName or MemberName", unnamed.Name);
            unnamed.Name = "Default"; // taken: ignored
            Assert.Equal("TypeName or MemberName", unnamed.Name);
            // ToString joins the name and the mapper with an arrow, and shows <No Mapper> when no
            // mapper type is set.
            Assert.Equal("TypeName or MemberName -> <No Mapper>", unnamed.ToString());

            PersistenceMapperDefinition twin = new PersistenceMapperDefinition();
            twin.Name = "Default";
            mappers.Add(twin); // duplicate name: not added
            // The count is still two, the replaced Default and the unnamed definition.
            Assert.Equal(2, mappers.Count);
        }
    }
}
