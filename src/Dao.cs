/*
 * Writes and reads attribute-mapped objects in SQLite, building SQL from reflected property
 * attributes. Save inserts when Id is zero and stores the new rowid, otherwise it updates;
 * references are written as their Id, so they must be saved first. Load reads a row, follows
 * references and collections through recursive Load calls, and caches objects by type and id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Data.Sqlite;
using Loc.HibernateMini.Attributes;
using Loc.HibernateMini.IFaces;

namespace Loc.HibernateMini
{
    public class Dao
    {
        private SqliteConnection _connection;
        /// <summary>
        /// Entries are added before properties are filled, so a cycle such as item back to owner
        /// reuses the half-built instance rather than recursing.
        /// </summary>
        private Dictionary<(Type, int), IPersistent> _loaded = new();

        public Dao(SqliteConnection connection)
        {
            _connection = connection;
        }

        public void Save(IPersistent obj)
        {
            var type = obj.GetType();
            var command = _connection.CreateCommand();
            var columns = new List<string>();
            foreach (var property in type.GetProperties())
            {
                var column = property.GetCustomAttribute<PersistentPropertyAttribute>()?.ColumnName;
                if (column != null && property.Name != "Id")
                {
                    var value = property.GetValue(obj);
                    // References are stored as their Id, and null as DBNull.
                    command.Parameters.AddWithValue("@" + column, (value as IPersistent)?.Id ?? value ?? DBNull.Value);
                    columns.Add(column);
                }
            }
            command.Parameters.AddWithValue("@id", obj.Id);
            // With columns A and B this yields "(A, B) VALUES (@A, @B)" or "SET (A, B) = (@A,
            // @B)".
            command.CommandText = string.Format(obj.Id == 0 ? "INSERT INTO {0} ({1}) VALUES (@{2}); SELECT last_insert_rowid()"
                : "UPDATE {0} SET ({1}) = (@{2}) WHERE {3} = @id", type.GetCustomAttribute<PersistentClassAttribute>().TableName, string.Join(", ", columns), string.Join(", @", columns), IdColumn(type));
            // An update returns null, so the Id is kept; an insert returns the new rowid.
            obj.Id = Convert.ToInt32(command.ExecuteScalar() ?? obj.Id);
        }

        public IPersistent Load(Type type, int id)
        {
            using var reader = Select(type, IdColumn(type), id);
            // With no cache entry and no row, obj is still null and null is returned.
            if (_loaded.TryGetValue((type, id), out var obj) || !reader.Read())
            {
                return obj;
            }
            obj = _loaded[(type, id)] = (IPersistent)Activator.CreateInstance(type);
            foreach (var property in type.GetProperties())
            {
                if (property.GetCustomAttribute<PersistentCollectionAttribute>() is { } collection)
                {
                    var items = new ArrayList();
                    // Items are the rows whose collection column equals this object's id.
                    using var rows = Select(collection.ItemType, collection.ColumnName, id);
                    while (rows.Read())
                    {
                        items.Add(Load(collection.ItemType, Convert.ToInt32(rows[IdColumn(collection.ItemType)])));
                    }
                    property.SetValue(obj, items);
                }
                else if (property.GetCustomAttribute<PersistentPropertyAttribute>() is { } attribute && reader[attribute.ColumnName] is not DBNull and var cell)
                {
                    // NULL cells were skipped above, leaving the default; Nullable properties
                    // convert to their underlying type.
                    var target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(obj, typeof(IPersistent).IsAssignableFrom(target) ? Load(target, Convert.ToInt32(cell)) : Convert.ChangeType(cell, Type.GetTypeCode(target)));
                }
            }
            return obj;
        }

        private SqliteDataReader Select(Type type, string column, int id)
        {
            var command = new SqliteCommand("SELECT * FROM " + type.GetCustomAttribute<PersistentClassAttribute>().TableName + " WHERE " + column + " = @id", _connection);
            command.Parameters.AddWithValue("@id", id);
            return command.ExecuteReader();
        }

        private static string IdColumn(Type type)
        {
            // Requires an Id property carrying PersistentPropertyAttribute.
            return type.GetProperty("Id").GetCustomAttribute<PersistentPropertyAttribute>().ColumnName;
        }
    }
}
