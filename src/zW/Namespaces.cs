// Namespaces of the maker's older framework that the scripts import but take no type from.
namespace zW.Cs { }
namespace zW.Unity { }
