/*
 * An empty class, used only as the entry type of Generator.GetGenerateInfos.
 */
namespace zenveLix.Datas.Sqlites.Orm
{
    public class GenerateInfo
    {
    }
}
