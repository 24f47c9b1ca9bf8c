using System;

namespace zenveLix.Datas.Sqlites.Orm.Attributes
{
    /// <summary>
    /// Marks a row field: the primary key, a column the shipped data overwrites on a data upgrade, or a
    /// member that is no column.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        public bool IsPrimaryKey { get; set; }
        public bool Upgrade { get; set; }
        public bool Ignore { get; set; }
    }
}
