// Stand-in of the namespaces the scripts name in `using` lines but take nothing from; a namespace
// exists for a reference only through a type, so each holds one empty internal class.
namespace UnityEngine.EventSystems { internal static class Namespace { } }
namespace UnityEngine.SocialPlatforms { internal static class Namespace { } }
namespace UnityEngine.Audio { internal static class Namespace { } }
