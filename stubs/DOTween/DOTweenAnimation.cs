// Stand-in for DOTween Pro (DG.Tweening.DOTweenAnimation): a component whose tween is set in the editor; none is set here.
namespace DG.Tweening
{
    public class DOTweenAnimation : UnityEngine.MonoBehaviour
    {
        /// <summary>Plays the tweens that target this component (no tween is authored without the editor's data).</summary>
        public void DOPlay() => DOTween.PlayTarget(this);
    }
}
