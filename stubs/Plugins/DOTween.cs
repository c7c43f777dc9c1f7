// Stand-in for DOTween (DG.Tweening): CameraManager only has the using, so the namespace alone.
namespace DG.Tweening { }
