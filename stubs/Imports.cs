// Stand-ins for DOTween, Firebase Analytics and SRDebugger: the scripts only import them.
namespace DG.Tweening { }
namespace Firebase.Analytics { }
namespace SRF { }
