/*
 * A store offer row keyed by skuid; every other column, adfree included, carries the upgrade mark.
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
    public class ShopConfig :Datas.Sqlites.Orm.IDataItem<string>
    {
        [Column(IsPrimaryKey = true)]
        public string skuid;
        [Column(Upgrade = true)]//配置表(excel)升级时,当前列可以覆盖
        public int order_number;
        [Column(Upgrade = true)]//配置表(excel)升级时,当前列可以覆盖
        public string dollars;
        [Column(Upgrade = true)]//配置表(excel)升级时,当前列可以覆盖
        public int count;
        [Column(Upgrade = true)]
        public bool adfree;

        public ShopConfig()
        {
        }
        /// <summary>
        /// Matches on skuid only, so two rows with the same SKU but different dollars or count
        /// values compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.skuid.Equals(((ShopConfig)obj).skuid);
        }

        [Column(Ignore = true)]
        public virtual string DataId { get { return this.skuid; } set { this.skuid = value; } }
    }
}
