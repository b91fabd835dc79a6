// Stand-in for DOTween (DG.Tweening): seven skill files import the namespace and use nothing of it.
namespace DG.Tweening
{
}
