/*
 * Tests Dao against an in-memory SQLite database built from schema.sql, checking loaded objects
 * and raw SQL results.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;
using EasyPersist.Demo.Core;
using Loc.HibernateMini;

namespace EasyPersist.Demo.Tests
{
    public class DaoTests
    {
        private SqliteConnection _connection = new("Data Source=:memory:");
        private Dao _dao;

        public DaoTests()
        {
            _connection.Open();
            Query(File.ReadAllText(AppContext.BaseDirectory + "schema.sql"));
            _dao = new Dao(_connection);
        }

        private object Query(string sql)
        {
            return new SqliteCommand(sql, _connection).ExecuteScalar();
        }

        [Fact]
        public void CountyLoadsWithStateAndCities()
        {
            var county = new County { State = new State { Name = "Ohio" } };
            _dao.Save(county.State);
            _dao.Save(county);
            _dao.Save(new City { County = county });
            _dao.Save(new City { County = county, Type = SettlementType.Town, IsActive = true, ChangeDate = DateTime.MinValue });
            // A fresh Dao has an empty cache, so this load reads the database; Cities[1] is the
            // second city saved.
            county = (County)new Dao(_connection).Load(typeof(County), 1);
            var city = (City)county.Cities[1];
            // city.County must be the same county instance, and the enum is stored as the integer
            // 2.
            Assert.Equal(("Ohio", SettlementType.Town, true, DateTime.MinValue, county, 2L),
                (county.State.Name, city.Type, city.IsActive, city.ChangeDate, city.County, Query("SELECT SettlementType FROM City WHERE CityId = 2")));
        }

        [Fact]
        public void SaveOfLoadedStateUpdatesItsRow()
        {
            _dao.Save(new State());
            _dao.Save(new State());
            var state = (State)_dao.Load(typeof(State), 2);
            state.Name = "Iowa";
            _dao.Save(state);
            // Row 1 has a NULL Name, so its concatenation is NULL and group_concat skips it;
            // "2Iowa" shows row 2 was updated and no third row was inserted.
            Assert.Equal("2Iowa", Query("SELECT group_concat(StateId || Name) FROM State"));
        }

        [Fact]
        public void MissingCountyDateAndRowLoadAsNull()
        {
            _dao.Save(new City());
            var city = (City)_dao.Load(typeof(City), 1);
            // Null references and dates are written as NULL and read back as null; id 2 has no
            // row, so Load returns null.
            Assert.Equal((1L, null, null, null), (Query("SELECT COUNT(*) FROM City WHERE CountyId IS NULL AND ChangeDate IS NULL"), city.County, city.ChangeDate, _dao.Load(typeof(City), 2)));
        }
    }
}
