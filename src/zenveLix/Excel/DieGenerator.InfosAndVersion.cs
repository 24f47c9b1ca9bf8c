/*
 * Returns null from GetGenerateInfos and reports version 7 through a virtual GetVersion that
 * subclasses may override.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;
using zenveLix.Cs;
using zenveLix.CsUtils;
using zenveLix.Datas.Sqlites.Orm.Attributes;
using zenveLix.Datas.Sqlites.SqliteNet;
using zenveLix.Datas.Sqlites.Orm;
using zenveLix.Update;

namespace zenveLix.Excel
{
    public partial class DieGenerator : Generator
    {

        public override List<GenerateInfo> GetGenerateInfos()
        {
            return null;
        }
		public virtual int GetVersion(){
			return 7;
		}
    }
}
