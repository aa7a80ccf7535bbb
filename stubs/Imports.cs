// Stand-ins for outside code that the game's files only import or name, and never call: the touch
// rig's namespace is in ControlFreak2.cs; these are the smallest declarations that let the files
// compile (Google Mobile Ads, Unity Purchasing, Social Platforms, DOTween, the virtual texturing
// debug type, and the FreeParallax package's two classes).
namespace GoogleMobileAds.Api { public static class MobileAds { } }
namespace UnityEngine.Purchasing { public static class UnityPurchasing { } }
namespace UnityEngine.SocialPlatforms { public static class Range { } }
namespace DG.Tweening { public static class DOTween { } }
namespace UnityEngine.Rendering.VirtualTexturing { public static class Debugging { } }

public class FreeParallax : UnityEngine.MonoBehaviour { }
public class FreeParallaxElement { }
