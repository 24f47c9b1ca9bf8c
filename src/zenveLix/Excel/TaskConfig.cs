/*
 * A task row keyed by id. Columns title through target_times carry the upgrade mark, while times,
 * got and unlocked lack it.
 */
using System;
using XLua;
using zenveLix.Cs;
using zenveLix.CsUtils;
using zenveLix.Datas.Sqlites.Orm.Attributes;
using zenveLix.Datas.Sqlites.SqliteNet;

namespace zenveLix.Excel
{
    [System.Serializable]
    public class TaskConfig :Datas.Sqlites.Orm.IDataItem<string>
    {
        [Column(IsPrimaryKey = true)]
        public string id;
        [Column(Upgrade = true)]
        public string title;
        [Column(Upgrade = true)]
        public string description;
        [Column(Upgrade = true)]
        public string task;
        [Column(Upgrade = true)]
        public int reward;
        [Column(Upgrade = true)]
        public int target_times;
        public int times;
        public bool got;
        public bool unlocked;

        public TaskConfig()
        {
        }
        public override bool Equals(object obj)
        {
            // Equality is by id only, so times, got and unlocked do not affect it; the cast throws
            // for other types.
            return this.id.Equals(((TaskConfig)obj).id);
        }

        /// <summary>
        /// Reads and writes id, and Ignore keeps it out of the table columns.
        /// </summary>
        [Column(Ignore = true)]
        public virtual string DataId { get { return this.id; } set { this.id = value; } }
    }
}
