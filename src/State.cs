/*
 * Maps a state to the "State" table with an Int32 key column "StateId" and a name. County refers
 * to it by that same column name.
 */
using System;
using System.Data;

using Loc.HibernateMini;
using Loc.HibernateMini.Attributes;
using Loc.HibernateMini.IFaces;

namespace EasyPersist.Demo.Core
{
    [PersistentClass("State")]
    public class State : IPersistent
    {
        private int _id;
        [PersistentProperty("StateId", DbType.Int32)]
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name;
        [PersistentProperty("Name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
