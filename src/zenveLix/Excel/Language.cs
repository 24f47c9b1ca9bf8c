/*
 * A localized text row keyed by textName; its english, chinese and chinesetr columns are all
 * marked as overwritable on config upgrade.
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
    public class Language :Datas.Sqlites.Orm.IDataItem<string>
    {
        [Column(IsPrimaryKey = true)]
        public string textName;
        [Column(Upgrade = true)]//配置表(excel)升级时,当前列可以覆盖
        public string english;
        [Column(Upgrade = true)]//配置表(excel)升级时,当前列可以覆盖
        public string chinese;
        [Column(Upgrade = true)]//配置表(excel)升级时,当前列可以覆盖
        public string chinesetr;

        public Language()
        {
        }
        public override bool Equals(object obj)
        {
            // Compares textName only, and the cast throws for any other type.
            return this.textName.Equals(((Language)obj).textName);
        }

        [Column(Ignore = true)]
        public virtual string DataId { get { return this.textName; } set { this.textName = value; } }
    }
}
