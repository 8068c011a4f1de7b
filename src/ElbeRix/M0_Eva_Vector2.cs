using UnityEngine;

namespace ElbeRix
{
    ///<summary>
    /// Evaluates Vector2 values from a start to an end value by the progress.
    ///</summary>
    [System.Serializable]
    public class M0_Eva_Vector2 : M0_Eva_T<Vector2>
    {
        [Tooltip("Value at progress zero.")]
        [SerializeField] private Vector2 _start = Vector2.zero;

        [Tooltip("Value at progress one.")]
        [SerializeField] private Vector2 _end = Vector2.one;

        public override Vector2 Evaluate(float progress)
        {
            return _start + (_end - _start) * progress;
        }
    }
}
