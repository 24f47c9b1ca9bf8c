// Namespaces of the maker's framework that the scripts import but take no type from.
namespace zenveLix.Cs.Data { }
namespace zenveLix.CsUtils { }
namespace zenveLix.Update { }
namespace zenveLix.GameLogic { }
namespace zenveLix.Datas.Excels { }
namespace zenveLix.Datas.Sqlites.SqliteNet { }
namespace zenveLix.M3.Base { }
