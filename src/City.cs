/*
 * Declares a city record that maps to the "City" table through attributes, together with an enum
 * of settlement sizes. Each property wraps a private field and names its column and DbType. The
 * County reference maps through the "CountyId" column and gives no DbType.
 */
using System;
using System.Data;

using Loc.HibernateMini;
using Loc.HibernateMini.Attributes;
using Loc.HibernateMini.IFaces;

namespace EasyPersist.Demo.Core
{
    /// <summary>
    /// The values are numbered explicitly, and Type declares its column as Int32, so changing a
    /// number would change what an already stored value reads back as.
    /// </summary>
    public enum SettlementType
    {
        Hamlet = 0,
        Village = 1,
        Town = 2,
        City = 3,
        Megalopolis = 4
    }

    [PersistentClass("City")]
    public class City : IPersistent
    {
        private int _id;
        [PersistentProperty("CityId", DbType.Int32)]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name;
        [PersistentProperty("Name", DbType.String)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Nullable, so a city can have no change date.
        /// </summary>
        private DateTime? _changeDate;
        [PersistentProperty("ChangeDate", DbType.DateTime)]
        public DateTime? ChangeDate
        {
            get { return _changeDate; }
            set { _changeDate = value; }
        }

        private bool _isActive;
        [PersistentProperty("IsActive", DbType.Boolean)]
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        /// <summary>
        /// Null until a county is assigned.
        /// </summary>
        private County _county = null;
        [PersistentProperty( "CountyId" )]
        public County County
        {
            get { return _county; }
            set { _county = value; }
        }

        /// <summary>
        /// A new city is a Hamlet (0) until set.
        /// </summary>
        private SettlementType _type = SettlementType.Hamlet;
        [PersistentProperty("SettlementType", DbType.Int32)]
        public SettlementType Type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
