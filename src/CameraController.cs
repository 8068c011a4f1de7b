/*
 * Orbit camera rig. The root object follows the player's position and turns around the vertical
 * axis with the arrow keys. This child sits behind and above the root and keeps looking at the
 * player.
 */
using UnityEngine;

using UnityEngine.InputSystem;

public class CameraController : MonoBehaviour
{
    [SerializeField] private float rotationSpeed = 45;
    [SerializeField] private float distanceY =5;
    [SerializeField] private float distanceZ =5;
    
    private Transform player;

    public void Start()       { 
    
    // Needs an object tagged Player to exist at start.
    player = GameObject.FindWithTag("Player").transform;

     transform.localPosition = new Vector3(0f, distanceY, -distanceZ);

    }

    private void Update()
    {
        if(Input.GetKey(KeyCode.RightArrow))
        {
            // Yaw is wrapped with % 360; for example 359 plus 2 becomes 1.
            transform.root.localEulerAngles = new Vector3(0,(transform.root.localEulerAngles.y + (rotationSpeed * Time.deltaTime)) % 360,0);
        }
        if(Input.GetKey(KeyCode.LeftArrow))
        {
            transform.root.localEulerAngles = new Vector3(0,(transform.root.localEulerAngles.y - (rotationSpeed * Time.deltaTime)) % 360,0);
        }
        transform.root.position = player.position;

        transform.LookAt(player);

    }
    
    
}
