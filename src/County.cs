/*
 * Maps a county to the "County" table. It links up to its State through the "StateId" column and
 * down to its cities through a collection keyed on "CountyId".
 */
using System;
using System.Data;
using System.Collections;

using Loc.HibernateMini;
using Loc.HibernateMini.Attributes;
using Loc.HibernateMini.IFaces;

namespace EasyPersist.Demo.Core
{
    [PersistentClass("County")]
    public class County : IPersistent
    {
        private int _id;
        [PersistentProperty("CountyId", DbType.Int32)]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name;
        /// <summary>
        /// Unlike Id, this gives no DbType.
        /// </summary>
        [PersistentProperty("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private State _state;
        [PersistentProperty("StateId")]
        public State State
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// An untyped list whose attribute declares City elements; it stays null until set.
        /// </summary>
        private ArrayList _cities;
        [PersistentCollection("CountyId", typeof(City))]
        public ArrayList Cities
        {
            get { return _cities; }
            set { _cities = value; }
        }
    }
}
