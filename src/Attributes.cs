/*
 * Map a class to a table and properties to columns; a collection names the column in the item
 * type's table that holds the owner's id.
 */
using System;
using System.Data;

namespace Loc.HibernateMini.Attributes
{
    public class PersistentClassAttribute : Attribute
    {
        public string TableName { get; }

        public PersistentClassAttribute(string tableName)
        {
            TableName = tableName;
        }
    }

    public class PersistentPropertyAttribute : Attribute
    {
        public string ColumnName { get; }

        public PersistentPropertyAttribute(string columnName, DbType dbType = DbType.Object)
        {
            ColumnName = columnName;
        }
    }

    public class PersistentCollectionAttribute : Attribute
    {
        public string ColumnName { get; }
        public Type ItemType { get; }

        /// <summary>
        /// itemType needs a table attribute and a mapped Id property, because Load selects its
        /// table and reads its id column.
        /// </summary>
        public PersistentCollectionAttribute(string columnName, Type itemType)
        {
            ColumnName = columnName;
            ItemType = itemType;
        }
    }
}
