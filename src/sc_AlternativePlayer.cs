using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Rigidbody variant of the runner; movement and timing mirror sc_Player.
/// </summary>
public class sc_AlternativePlayer : MonoBehaviour
{

    private const float _speedMultiplier = 0.01f;
    Rigidbody _rigidBody; // Rigidbody

    public float MovementSpeed = 0.5f; // forwards speed
    public float JumpHeight = 50f; // height of the jump
    private bool _jumpAir = false; // a flag to indicate whether the character has jumped or not
    private bool _IsGrounded = false; // a flag to indicate whether the character is on the ground or not

    private float _rayDist;
    private float _resetDelay = 1f;

    private bool _canStart = false;

    private float _mobileMultiplier; // how fast should the player be on mobile

    private float _canStartDelay = 0.5f;

    private float _accumulatedSpeed = 1f;

    void Awake()
    {
        _mobileMultiplier = Application.isMobilePlatform ? 3.2f : 1f;
        _rigidBody = GetComponent<Rigidbody>();
        if (_rigidBody == null)
        {
            Debug.Log("Player failed to retrieve the rigid body.");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (_canStart)
        {
            // The jump delay counts down per frame, not per second: 0.5 at 0.01 each frame takes
            // 51 frames.
            _canStartDelay -= _speedMultiplier;

            var forwardMove = transform.forward * _accumulatedSpeed;
            forwardMove *= MovementSpeed;
            forwardMove *= _mobileMultiplier;

            RaycastHit hit = new RaycastHit();

            Debug.DrawRay(transform.position, -transform.up, Color.black);
            float distToGround = 2f;

            // Grounded means something lies within 2 units straight below.
            if (Physics.Raycast(transform.position, -transform.up, out hit, distToGround))
            {
                _IsGrounded = true;
                _rayDist = hit.distance;
            }
            else
            {
                _IsGrounded = false;
            }

            // once the start delay has passed, jump on input
            if (_canStartDelay < 0)
            {
                if (Input.GetKeyDown(KeyCode.Space) || Input.touchCount > 0)
                {
                    this._jumpAir = true;
                }
            }

            if (_jumpAir) // check if the jump air flag is true and moves it in Vertical direction upwards only as long as it have to travel the jump height
            {
                _rigidBody.MovePosition(transform.position + forwardMove + new Vector3(0, this.JumpHeight, 0) * Time.deltaTime); //Jumping

                // Keeps a jump going for 20 frames (1 / 0.05) before landing can end it.
                if (_resetDelay > 0.0f)
                {
                    _resetDelay -= 0.05f;
                }
                else if (_IsGrounded)
                {
                    this._jumpAir = false;
                }
            }
            else
            {
                // Rearms the delay for the next jump.
                _resetDelay = 1f;
                _rigidBody.MovePosition(transform.position + forwardMove); //Moves forward
            }


            // Speed rises by 0.01 each grounded frame and falls by 0.005 each airborne frame,
            // counted per frame, not per second.
            this._accumulatedSpeed += _IsGrounded ? _speedMultiplier : -0.005f;
        }
        else
        {
            // Nothing moves until the first touch or click.
            if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
            {
                this._canStart = true;
            }
        }
        
    }

    public void Reset()
    {
        // Reloads the active scene by name, restarting the level. The editor also calls Reset when
        // the component is added; scenes load only in play mode.
        if (Application.isPlaying)
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public float GetSpeed()
    {
        var v = this.transform.forward * _accumulatedSpeed * MovementSpeed * _mobileMultiplier;
        // Length of the forward step of the next frame.
        return v.magnitude;
    }

}
