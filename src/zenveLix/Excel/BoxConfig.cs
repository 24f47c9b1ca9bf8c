/*
 * A config row keyed only by the string id, its primary key; DataId reads and writes that same
 * field.
 */
using System;
using zenveLix.Datas.Sqlites.Orm.Attributes;

namespace zenveLix.Excel
{
    [System.Serializable]
    public class BoxConfig :Datas.Sqlites.Orm.IDataItem<string>
    {
        [Column(IsPrimaryKey = true)]
        public string id;

        [Column(Ignore = true)]
        public virtual string DataId { get { return this.id; } set { this.id = value; } }
    }
}
