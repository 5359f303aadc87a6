// Stand-ins for two libraries that the scripts only name in `using` lines: the tween library
// DG.Tweening and Unity's ads package. Nothing in them is called, so the namespaces stay empty.
namespace DG.Tweening { }

namespace UnityEngine.Advertisements { }
