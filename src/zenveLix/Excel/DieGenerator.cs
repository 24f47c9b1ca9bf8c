using System.Diagnostics;

using UnityEngine; // Debug, etc..

using zenveLix.Datas;
using zenveLix.Datas.Excels;

using zenveLix.M3.Base; // Die, etc...


namespace zenveLix.Excel {
	public partial class DieGenerator : Datas.Sqlites.Orm.Generator {
	}
}
