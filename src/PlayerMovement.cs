/*
 * Drives the player bubble. Update reads input and raycasts down to set the bubble's grounded
 * flag. FixedUpdate applies the movement force, counts down any speed boost and applies a pending
 * jump. The horizontal force comes from an InputAction's 2D value rotated by the camera rig's
 * facing. Because input is read per frame and physics runs per step, a jump is stored as a flag
 * that the next physics step consumes.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerMovement : MonoBehaviour
{


    [SerializeField] private PlayerBubble playerBubble;
    [SerializeField] private LayerMask groundLayer;
    [SerializeField] private float moveSpeed = 5;
    [SerializeField] private float Speedboost = 5;
    /// <summary>
    /// Current force scale: moveSpeed, or moveSpeed plus Speedboost while a boost lasts.
    /// </summary>
    private float totalSpeed = 5;
    [SerializeField] private float jumpForce = 5;
    [SerializeField] private float groundCheckDistance = 0.1f;
    [SerializeField] private InputAction playerControls;

    private Vector2 moveDirection = Vector2.zero;
    private Vector3 moveDirectionGlobal = Vector3.zero;
    private Vector3 movement;

    private Transform camera;


    private bool jumpRequested = false;
    private float moveHorizontal;
    private float moveVertical;

    private float timer;

    public void SetJumpForce(float Force)
    {
        jumpForce = Force;
    }



    private void Start()
    {
        if (playerBubble == null)
        {
            playerBubble = GetComponent<PlayerBubble>();
        }
        totalSpeed = moveSpeed;

        // Assumes a camera tagged MainCamera exists.
        camera = Camera.main.transform;
    }

    private void OnEnable()
    {
        playerControls.Enable();

    }
    private void OnDisable()
    {
        playerControls.Disable();

    }

    void MoveInput()
    {
        moveHorizontal = 0;
        moveVertical = 0;

        if (Input.GetKey(KeyCode.A))
        {
            moveHorizontal = -1;
        }

        if (Input.GetKey(KeyCode.D))
        {
            moveHorizontal = 1;
        }

        if (Input.GetKey(KeyCode.W))
        {
            moveVertical = 1;
        }

        if (Input.GetKey(KeyCode.S))
        {
            moveVertical = -1;
        }

        movement = new Vector3(moveHorizontal, 0, moveVertical).normalized;

        // A jump is only requested while grounded, and the flag stays set until the next physics
        // step applies it.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (playerBubble.IsGrounded)
            {
                jumpRequested = true;
            }
        }

        moveDirection = playerControls.ReadValue<Vector2>();
        moveDirectionGlobal = new Vector3(moveDirection.x, 0, moveDirection.y);
        // Rotating by the rig's yaw makes input relative to the camera; with the rig turned 90
        // degrees, input (0,1) becomes world +x.
        moveDirectionGlobal = Quaternion.LookRotation(camera.root.forward, Vector3.up) * moveDirectionGlobal;
    }

    private void Update()
    {
        MoveInput();
        // Runs after MoveInput, so the jump check uses the previous frame's grounded value.
        playerBubble.IsGrounded = Physics.Raycast(transform.position, Vector3.down, groundCheckDistance, groundLayer);
    }


    void FixedUpdate()
    {

        // Move the ball
        playerBubble.Rb.AddForce(moveDirectionGlobal.x * totalSpeed, 0, moveDirectionGlobal.z * totalSpeed, ForceMode.Force);

        // Counts down in physics time; the boost ends on the step the timer reaches zero.
        if (timer > 0)
        {
            timer -= Time.fixedDeltaTime;
            if (timer <= 0)
            {
                EndSpeedBoost();
            }
        }

        if (jumpRequested)
        {
            // Impulse applies jumpForce at once as a velocity change scaled by mass, not as a
            // per-second force.
            playerBubble.Rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
            jumpRequested = false;
        }
    }

    /// <summary>
    /// Calling again mid-boost restarts the countdown with the new duration. Boosts do not stack
    /// because totalSpeed is set, not added to.
    /// </summary>
    public void OnSpeedBoost(float duration)
    {
        totalSpeed = moveSpeed + Speedboost;
        timer = duration;
        UiManager.instance?.EnableBoost(0);
    }

    private void EndSpeedBoost()
    {
        totalSpeed = moveSpeed;
        UiManager.instance?.DisableBoost(0);
    }
}
