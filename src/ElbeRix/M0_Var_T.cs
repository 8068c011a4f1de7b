using UnityEngine;
using UnityEngine.Events;

namespace ElbeRix
{
    ///<summary>
    /// Varies values of T: evaluates them for a progress and hands them on to SetValue.
    ///</summary>
    [System.Serializable]
    public abstract class M0_Var_T<T, TEva> where TEva : M0_Eva_T<T>
    {
        [Tooltip("Evaluates the value for a progress.")]
        [SerializeField] private TEva _evaluatable;

        ///<summary>
        /// Passes the final value.
        ///</summary>
        public UnityEvent<T> OnUpdate = new UnityEvent<T>();

        public M0_Var_T(TEva customEvaluatable)
        {
            _evaluatable = customEvaluatable;
        }

        public void Vary(float progress)
        {
            SetValue(_evaluatable.Evaluate(progress), progress);
        }

        protected abstract void SetValue(T evaluatedValue, float progress);
    }
}
