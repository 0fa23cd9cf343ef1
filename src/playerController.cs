/*
 * Drives a first-person Rigidbody player: Update samples the ground sphere, reads keys and mouse,
 * adjusts speed and drag, turns camera and body, and may jump, while FixedUpdate turns the stored
 * direction into forces. isGrounded, moveDir and slopeMoveDir pass from Update to FixedUpdate.
 * slopeHit is refreshed only by onSlope inside movePlayer, so Update projects onto the normal
 * found in the last physics step.
 */
using UnityEngine;

public class playerController : MonoBehaviour
{
    [Header("Camera Controller")]
    public float sensX = 250f;
    public float sensY = 200f;
    /// <summary>
    /// Scales raw mouse deltas to degrees: sensX 250 gives 2.5 degrees of yaw per unit.
    /// </summary>
    float sensMultipler = 0.01f;
    public Transform cam;
    float mouseX;
    float mouseY;
    float xRotation;
    float yRotation;

    [Header("Movement")]
    public float moveSpeed = 6f;
    public float moveMultiplier = 10f;
    float moveHorizontal;
    float moveVertical;
    public float groundDrag = 6f;
    Vector3 moveDir;

    [Header("Sprinting")]
    public float walkSpeed = 4f;
    public float sprintSpeed = 6f;
    public float acceleration = 10f;

    [Header("Jumping / Gravity")]
    public float jumpForce = 5f;
    public float airDrag = 2f;
    public float airMultiplier = 0.4f;
    float groundDistance = 1.4f;
    int playerHeight = 3;

    [Header("Slopes")]
    RaycastHit slopeHit;
    Vector3 slopeMoveDir;

    [Header("Misc")]
    [SerializeField] LayerMask groundLayer;
    public Rigidbody rb;
    public Transform orientation;
    public Transform groundCheck;
    bool isGrounded;



    [Header("Keybinds")]
    public KeyCode jumpKey = KeyCode.Space;
    public KeyCode sprintKey = KeyCode.LeftShift;
    public KeyCode crouchKey = KeyCode.C;

    #region Slope Control
    bool onSlope()
    {
        // Ray length is playerHeight / 2 + 0.5 with integer division: 3 / 2 = 1, so the ray
        // reaches 1.5 units below the centre, and any normal not equal to straight up counts as a
        // slope.
        if (Physics.Raycast(transform.position, Vector3.down, out slopeHit, playerHeight / 2 + 0.5f))
        {
            if (slopeHit.normal != Vector3.up)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
    #endregion

    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundLayer);

        //control
        playerInput();
        controlSpeed();
        controlDrag();

        //Camera control
        cam.transform.localRotation = Quaternion.Euler(xRotation, yRotation, 0);
        transform.rotation = Quaternion.Euler(0, yRotation, 0);

        //Slope control
        slopeMoveDir = Vector3.ProjectOnPlane(moveDir, slopeHit.normal);

        if (Input.GetKeyDown(jumpKey) && isGrounded)
        {
            Jump();
        }
    }

    void FixedUpdate()
    {
        movePlayer();
    }

    void playerInput()
    {
        //Movement
        moveHorizontal = Input.GetAxisRaw("Horizontal");
        moveVertical = Input.GetAxisRaw("Vertical");
        moveDir = orientation.forward * moveVertical + orientation.right * moveHorizontal;

        //Camera
        mouseX = Input.GetAxisRaw("Mouse X");
        mouseY = Input.GetAxisRaw("Mouse Y");

        yRotation += mouseX * sensX * sensMultipler;
        xRotation -= mouseY * sensY * sensMultipler;

        // Pitch is clamped to ±90 degrees so the camera cannot turn past straight up or straight
        // down.
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);

        cam.transform.rotation = Quaternion.Euler(xRotation, yRotation, 0);
        orientation.transform.rotation = Quaternion.Euler(0, yRotation, 0);
    }

    void movePlayer()
    {
        if (isGrounded && !onSlope())
        {
            rb.AddForce(moveDir.normalized * moveSpeed * moveMultiplier, ForceMode.Acceleration);
        }
        else if (isGrounded && onSlope())
        {
            // On slopes the force follows the move direction projected onto the ground plane.
            rb.AddForce(slopeMoveDir.normalized * moveSpeed * moveMultiplier, ForceMode.Acceleration);
        }
        else
        {
            // In the air the force is scaled by airMultiplier: 6 * 10 * 0.4 = 24 instead of 60.
            rb.AddForce(moveDir.normalized * moveSpeed * moveMultiplier * airMultiplier, ForceMode.Acceleration);
        }
    }

    void controlSpeed()
    {
        if (Input.GetKey(sprintKey) && isGrounded)
        {
            // Eases moveSpeed toward the target speed; at 60 fps with acceleration 10, each frame
            // closes about a sixth of the gap, so the default 6 easing toward walkSpeed 4 is about
            // 5.67 after one frame.
            moveSpeed = Mathf.Lerp(moveSpeed, sprintSpeed, acceleration * Time.deltaTime);
        }
        else
        {
            moveSpeed = Mathf.Lerp(moveSpeed, walkSpeed, acceleration * Time.deltaTime);
        }
    }

    void Jump()
    {
        // Vertical velocity is zeroed first, so the jump starts from zero vertical speed and its
        // height does not depend on earlier rising or falling.
        rb.velocity = new Vector3(rb.velocity.x, 0f, rb.velocity.z);
        rb.AddForce(transform.up * jumpForce, ForceMode.Impulse);
    }

    void controlDrag()
    {
        // Ground drag 6 against air drag 2 brakes the body hard on the ground and lets it keep
        // more speed in the air.
        if (isGrounded)
        {
            rb.drag = groundDrag;
        }
        else
        {
            rb.drag = airDrag;
        }
    }
}
