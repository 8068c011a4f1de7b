/*
 * Serializable variation that turns values from a Vector3 evaluator into outputs. Each evaluated
 * value is combined with a multiplier and then shifted by a base value, and the result is sent to
 * OnUpdate listeners. The base class decides when SetValue runs.
 */
using UnityEngine;

namespace ElbeRix
{
    ///<summary>
    /// Varies Vector3 values both ways.
    ///</summary>
    [System.Serializable]
    public class M0_Var_Vector3 : M0_Var_T<Vector3, M0_Eva_Vector3>
    {
        ///<summary>
        /// The base add on top of all evaluated values.
        ///</summary>
        [Tooltip("Base value is always added on top of the evaluated value.")]
        [SerializeField] private Vector3 _baseValue;

        ///<summary>
        /// The multiplier for evaluated values.
        ///</summary>
        [Tooltip("Multiplier for the evaluated value.")]
        [SerializeField] private Vector3 _multiplier;

        /// <summary>
        /// Defaults are a multiplier of one, a base of zero and a fresh evaluator.
        /// </summary>
        public M0_Var_Vector3() : this(Vector3.one, Vector3.zero, new M0_Eva_Vector3()) {}


        public M0_Var_Vector3(Vector3 multiplier, Vector3 baseValue, M0_Eva_Vector3 customEvaluatable) : base(customEvaluatable)
        {
            _multiplier = multiplier;
            _baseValue = baseValue;
        }


        public Vector3 BaseValue
        {
            get
            {
                return _baseValue;
            }
            set 
            {
                _baseValue = value;
            }
        }
        public Vector3 Multiplier 
        {
            get
            {
                return _multiplier;
            }
            set 
            {
                _multiplier = value;
            }
        }

        /// <summary>
        /// The progress argument is not used here. The base is added after the multiplier is
        /// applied, so the multiplier never scales the base.
        /// </summary>
        protected override void SetValue(Vector3 evaluatedValue, float progress)
        {
            OnUpdate.Invoke(BaseValue + evaluatedValue.Multiply(Multiplier));
        }
    }
}
