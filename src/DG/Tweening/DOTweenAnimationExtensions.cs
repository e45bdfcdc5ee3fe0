/*
 * Adds an extension on Component that reports whether it is of type T.
 */
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public static class DOTweenAnimationExtensions
    {
        public static bool IsSameOrSubclassOf<T>(this Component t)
        {
            return t is T;
        }
    }
}
