using System.Collections.Generic;

namespace zenveLix.Datas.Sqlites.Orm
{
    /// <summary>
    /// Describes a database's data; the row classes live in the generator's namespace.
    /// </summary>
    public abstract class Generator
    {
        public abstract List<GenerateInfo> GetGenerateInfos();
    }
}
