/*
 * A daily reward row for the ORM: id is the primary key, reward_id and reward_num are Upgrade
 * columns, and DataId is the same id under the IDataItem interface, marked Ignore.
 */
using System;
using zenveLix.Datas.Sqlites.Orm.Attributes;

namespace zenveLix.Excel
{
    [System.Serializable]
    public class DaliyRewardConfig :Datas.Sqlites.Orm.IDataItem<int>
    {
        /// <summary>
        /// day index, 0..6
        /// </summary>
        [Column(IsPrimaryKey = true)]
        public int id;
        /// <summary>
        /// "coin" or an item id
        /// </summary>
        [Column(Upgrade = true)]
        public string reward_id;
        [Column(Upgrade = true)]
        public int reward_num;

        [Column(Ignore = true)]
        public virtual int DataId { get { return this.id; } set { this.id = value; } }
    }
}
