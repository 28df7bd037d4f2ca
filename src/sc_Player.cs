using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runner driven by a CharacterController: moves forward, speeds up on the ground, jumps on input.
/// </summary>
[RequireComponent(typeof(CharacterController))] // Adding the component as a dependency. Have to have this component in order to work
public class sc_Player : MonoBehaviour {

    private const float _speedMultiplier = 0.01f;
    CharacterController _charCtrl; // Character controller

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

	// Use this for initialization
	void Awake ()
    {
        _mobileMultiplier = Application.isMobilePlatform ? 3.2f : 1f;
        _charCtrl = GetComponent<CharacterController>();
        if (_charCtrl == null)
        {
            Debug.Log("Failed to retrieve character controller.");
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (_canStart)
        {
            // Counted per frame: 0.5 at 0.01 per frame gives 51 frames before jumping is allowed.
            _canStartDelay -= _speedMultiplier;

            var forwardMove = transform.forward * _accumulatedSpeed;
            forwardMove *= MovementSpeed;
            forwardMove *= _mobileMultiplier;
            
            // A zero move still lets SimpleMove apply gravity each frame.
            _charCtrl.SimpleMove(Vector3.zero);

            RaycastHit hit = new RaycastHit();

            Debug.DrawRay(transform.position, -transform.up, Color.black);
            float distToGround = 2f;

            // Grounded when something lies within 2 units below the player.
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
                // Touch input stays true while held, so holding the screen keeps jumping.
                if (Input.GetKeyDown(KeyCode.Space) || Input.touchCount > 0 || this.BluetoothControllerInput())
                {
                    this._jumpAir = true;
                }
            }

            if (_jumpAir) // check if the jump air flag is true and moves it in Vertical direction upwards only as long as it have to travel the jump height
            {
                // Only the rise is scaled by frame time, so forward speed depends on frame rate
                // while the climb does not.
                _charCtrl.Move(forwardMove + new Vector3(0, this.JumpHeight, 0) * Time.deltaTime); //Jumping

                // Lasts 20 frames (1 / 0.05) before a landing may clear the jump.
                if(_resetDelay > 0.0f)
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
                _resetDelay = 1f;
                _charCtrl.Move(forwardMove); //Moves forward
            }


            // Grounded frames add 0.01 to the speed factor and airborne frames take 0.005, so long
            // jumps slow the player.
            this._accumulatedSpeed += _IsGrounded ? _speedMultiplier : -0.005f;
        }
        else
        {
            // Any horizontal axis input also starts the run.
            if(Input.touchCount > 0 || Input.GetMouseButtonDown(0) || Input.GetAxis("Horizontal") != 0)
            {
                this._canStart = true;
            }
        }
	}

    public void Reset()
    {
        // The editor also calls Reset when the component is added; scenes load only in play mode.
        if (Application.isPlaying)
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public float GetSpeed()
    {
        var v = this.transform.forward * _accumulatedSpeed * MovementSpeed * _mobileMultiplier;
        // Length of the forward step of the next frame.
        return v.magnitude;
    }

    bool BluetoothControllerInput()
    {
        if(Input.GetAxis("Horizontal") != 0)
        {
            return true;
        }

        return false;
    }

}
