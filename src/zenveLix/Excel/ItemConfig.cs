/*
 * A row of an item table keyed by id. The desc and price columns carry the upgrade mark, while
 * count and soldout lack it.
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
    public class ItemConfig :Datas.Sqlites.Orm.IDataItem<string>
    {
        [Column(IsPrimaryKey = true)]
        public string id;
        /// <summary>
        /// 道具描述
        /// </summary>
        [Column(Upgrade = true)]//配置表(excel)升级时,当前列可以覆盖
        public string desc;
        public int count;
        /// <summary>
        /// 商店售价
        /// </summary>
        [Column(Upgrade = true)]//配置表(excel)升级时,当前列可以覆盖
        public int price;
        public bool soldout;

        public ItemConfig()
        {
        }
        /// <summary>
        /// Equality uses id alone. A non-ItemConfig argument throws InvalidCastException, and a
        /// null argument or id throws NullReferenceException.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.id.Equals(((ItemConfig)obj).id);
        }

        [Column(Ignore = true)]
        public virtual string DataId { get { return this.id; } set { this.id = value; } }
    }
}
