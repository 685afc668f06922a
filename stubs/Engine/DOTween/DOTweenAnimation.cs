// Stand-in for the DOTween tweening library: DOTweenAnimation, the component that plays a tween set up
// in the editor. The scene stand-in gives it no target or end value, so there is nothing to move:
// every play, rewind or kill is complete as soon as it is called.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public void DOPlay()
        {
        }

        public void DOPlayForward()
        {
        }

        public void DOPlayBackwards()
        {
        }

        public void DORestart(bool fromHere = false)
        {
        }

        public void DORewind()
        {
        }

        public void DOKill()
        {
        }
    }
}
