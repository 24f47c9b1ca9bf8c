/*
 * A row type whose id is a readable and settable DataId of type T.
 */
namespace zenveLix.Datas.Sqlites.Orm
{
    public interface IDataItem<T>
    {
        T DataId { get; set; }
    }
}
