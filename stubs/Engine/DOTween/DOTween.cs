// Stand-in for the DOTween tweening library: DOTween.To, the Tween handle with SetEase, OnComplete
// and Kill, and the Ease values the game names. A tween has nothing to draw here, so it only lasts:
// once its duration has passed in game time (at the earliest on the next frame) it sets its end value
// and runs its completion callback. The wait keeps the callers' order (a tween is stored before it
// completes, and a completion may start the next tween without recursing).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset,
        Linear
    }

    public class Tween
    {
        private readonly Action mFinish;
        private TweenCallback mOnComplete;
        internal readonly float mEndTime;

        internal Tween(Action finish, float duration = 0f)
        {
            mFinish = finish;
            mEndTime = Time.time + duration;
            TweenRunner.Enqueue(this);
        }

        private bool mActive = true;

        public Tween SetEase(Ease ease)
        {
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            mOnComplete = action;
            return this;
        }

        /// <summary>
        /// Stops the tween; with complete set it first jumps to the end and runs the callback.
        /// </summary>
        public void Kill(bool complete = false)
        {
            if (complete)
            {
                Complete();
            }
            mActive = false;
        }

        internal void Complete()
        {
            if (!mActive)
            {
                return;
            }
            mActive = false;
            if (mFinish != null)
            {
                mFinish();
            }
            if (mOnComplete != null)
            {
                mOnComplete();
            }
        }
    }

    public static class DOTween
    {
        /// <summary>
        /// Tweens a float from getter's value to endValue through setter.
        /// </summary>
        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return new Tween(() => setter(endValue), duration);
        }
    }

    /// <summary>
    /// Completes the tweens made in earlier frames whose time is up; tweens made while completing wait
    /// for the next frame.
    /// A runner that missed a frame (its scene was torn down and a new game started) is replaced,
    /// and the old game's tweens are dropped with it.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner sRunner;
        private static int sLastFrame;
        private static List<Tween> sPending = new List<Tween>();

        internal static void Enqueue(Tween tween)
        {
            if (!sRunner || sLastFrame > Time.frameCount || sLastFrame < Time.frameCount - 1)
            {
                sPending = new List<Tween>();
                sLastFrame = Time.frameCount;
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                sRunner = go.AddComponent<TweenRunner>();
            }
            sPending.Add(tween);
        }

        private void Update()
        {
            if (this != sRunner)
            {
                return;
            }
            sLastFrame = Time.frameCount;
            List<Tween> due = sPending.FindAll(t => t.mEndTime <= Time.time);
            sPending.RemoveAll(t => t.mEndTime <= Time.time);
            foreach (Tween tween in due)
            {
                tween.Complete();
            }
        }
    }
}
