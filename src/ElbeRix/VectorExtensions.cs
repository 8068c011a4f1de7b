/*
 * Adds component-wise multiplication to Vector2 and Vector3: (2, 3) times (4, 5) gives (8, 15).
 */
using UnityEngine;

namespace ElbeRix
{
    public static class VectorExtensions
    {
        ///<summary>
        /// The component-wise product.
        ///</summary>
        public static Vector2 Multiply(this Vector2 a, Vector2 b)
        {
            return new Vector2(a.x * b.x, a.y * b.y);
        }

        public static Vector3 Multiply(this Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }
    }
}
