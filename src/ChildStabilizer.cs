/*
 * Forces this object's world rotation back to identity every physics step, whatever its parent
 * does.
 */
using UnityEngine;

public class ChildStabilizer : MonoBehaviour
{

    private void FixedUpdate()
    {
        transform.rotation = Quaternion.identity;
    }
}
