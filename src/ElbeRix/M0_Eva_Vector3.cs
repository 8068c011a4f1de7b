using UnityEngine;

namespace ElbeRix
{
    ///<summary>
    /// Evaluates Vector3 values from a start to an end value by the progress.
    ///</summary>
    [System.Serializable]
    public class M0_Eva_Vector3 : M0_Eva_T<Vector3>
    {
        [Tooltip("Value at progress zero.")]
        [SerializeField] private Vector3 _start = Vector3.zero;

        [Tooltip("Value at progress one.")]
        [SerializeField] private Vector3 _end = Vector3.one;

        public override Vector3 Evaluate(float progress)
        {
            return _start + (_end - _start) * progress;
        }
    }
}
