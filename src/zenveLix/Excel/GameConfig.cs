/*
 * Tuning values for one game entry in the ORM: id is the primary key, every other field is an
 * Upgrade column, and DataId reads and writes id for IDataItem and is marked Ignore.
 */
using System;
using zenveLix.Datas.Sqlites.Orm.Attributes;

namespace zenveLix.Excel
{
    [System.Serializable]
    public class GameConfig :Datas.Sqlites.Orm.IDataItem<int>
    {
        /// <summary>
        /// level * 100 + kind
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int id;
        /// <summary>
        /// Under the rule stated on id, level 3 with kind 2 gives id 302.
        /// </summary>
        [Column(Upgrade = true)]
        public int kind;
        [Column(Upgrade = true)]
        public int level;
        [Column(Upgrade = true)]
        public float time;
        [Column(Upgrade = true)]
        public float DoorNumber;
        [Column(Upgrade = true)]
        public float TouchRunSpeed;
        [Column(Upgrade = true)]
        public float MoveBackSpeed;

        [Column(Ignore = true)]
        public virtual int DataId { get { return this.id; } set { this.id = value; } }
    }
}
