// Stand-ins for libraries the code imports but never uses (Facebook SDK, DOTween, xLua, Unity's
// assertions): an empty namespace each, so the `using` lines compile. A namespace only reaches
// another assembly through a type in it, so each holds one unused internal marker.
namespace Facebook.Unity { internal static class Marker { } }

namespace DG.Tweening { internal static class Marker { } }

namespace XLua { internal static class Marker { } }

namespace UnityEngine.Assertions { internal static class Marker { } }
