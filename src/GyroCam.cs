/*
 * Rotates the camera each frame from either the device gyroscope or a mouse or touch drag, and can
 * ease it toward a fixed rotation. Update picks a source rotation, blends from _hardSetQuat to it
 * by _pctFolow, and prefixes _initRotation. HardSetRotation stores a target and clears FollowGyro,
 * so _pctFolow eases to 0; setting FollowGyro true eases it back to 1. SetManualInput seeds the
 * drag angles from the current view, and SetGyroInput starts a one-second fade back to the gyro.
 * Awake forces manual mode on devices without a gyroscope.
 */
using UnityEngine;

public class GyroCam : MonoBehaviour
{
    public bool ManualInput;

    public static GyroCam Instance;
    public GameObject GyroButtonGO;
    
    private bool _followGyro = true;
 
    Quaternion startRot = Quaternion.Euler(0,180,0);
    /// <summary>
    /// Blend weight from 0 to 1: 1 shows the source rotation, 0 shows _hardSetQuat.
    /// </summary>
    float _pctFolow = 1;
    Quaternion _hardSetQuat = Quaternion.identity;
    Vector3 _manualEuler = Vector3.zero;
    Quaternion _initRotation = Quaternion.Euler(0,180,0);
    Quaternion _manualGyro = Quaternion.identity;
    float _stopManualTimer;

    Vector2 _prevInput;

    public bool FollowGyro
    {
        get {
            return _followGyro;
        }

        set {
            _followGyro = value;            
        }
    }

    void Awake()
    {
        Instance = this;
        Input.gyro.enabled = true;
        if (!SystemInfo.supportsGyroscope)
        {
            GyroButtonGO.SetActive(false);
            ManualInput = true;
        }
    }

    private static Quaternion ConvertRotation(Quaternion q)
    {
        // Negating z and w converts the gyro's attitude into Unity's left-handed frame, then the
        // 90° pitch makes an upright phone look forward.
        return Quaternion.Euler(90f, 0f, 0f) * new Quaternion(q.x, q.y, -q.z, -q.w);
    }

    public void HardSetRotation(Quaternion rot)
    {
        // Update multiplies by _initRotation once more when it blends this in.
        _hardSetQuat = _initRotation * rot;
        FollowGyro = false;
    }
    
    public void SetGyroInput()
    {
        if (ManualInput)
        {
            // Update counts this down from 1 and fades from the manual view to the gyro.
            _stopManualTimer = 1;
        }
    }
    
    public void SetManualInput()
    {
        
        if(ManualInput)
        {
            return;
        }
        _stopManualTimer = 0;
        ManualInput = true;
        Vector3 rot = this.transform.rotation.eulerAngles;
        // The extra 180° of yaw cancels the 180° yaw of _initRotation that Update prefixes, so the
        // view does not jump when manual mode starts.
        rot = new Vector3(rot.x, rot.y + 180, rot.z);
        _manualGyro = Quaternion.Euler(rot);
        rot.z = 0;
        _manualEuler = rot;
        // eulerAngles gives 0 to 360, so a pitch above 90 is made negative, e.g. 350 becomes -10,
        // before clamping to -90..90.
        if(_manualEuler.x > 90)
        {
            _manualEuler.x = _manualEuler.x - 360;
        }
        _manualEuler.x = Mathf.Clamp(_manualEuler.x, -90, 90);
        
    }
    
    public void Update()
    {
        // Drag
        if (Input.GetMouseButtonDown(0))
        {
            _prevInput = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0))
        {
            Vector2 pos = Input.mousePosition;
            // The offset is measured from the press point, not the last frame, so it acts like a
            // joystick: 100 px right at 60 fps turns about 0.33° per frame.
            Vector2 input = pos - _prevInput;
            
            // apply input only if we're in manual mode
            if (ManualInput)
            {
                _manualEuler.y += input.x * Time.deltaTime * 0.2f;
                _manualEuler.x -= input.y * Time.deltaTime * 0.2f;
                _manualEuler.x = Mathf.Clamp(_manualEuler.x, -90, 90);
            }
        }

        Quaternion currentRot;
        if (ManualInput)
        {
            // Smooths toward the target by about 5% per frame at 60 fps.
            _manualGyro = Quaternion.Lerp(_manualGyro, Quaternion.Euler(_manualEuler), Time.deltaTime * 3);
            currentRot = _manualGyro;
            if(_stopManualTimer > 0)
            {
                _stopManualTimer -= Time.deltaTime;

                // Without a gyroscope the timer runs out but manual mode stays on.
                if (SystemInfo.supportsGyroscope)
                {
                    if(_stopManualTimer <= 1)
                    {
                        // At a timer value of 0.5 the view is halfway between gyro and manual.
                        currentRot = Quaternion.Lerp(ConvertRotation(Input.gyro.attitude), currentRot, _stopManualTimer);
                    }

                    if (_stopManualTimer <= 0)
                    {
                        ManualInput = false;
                    }
                }
            }
        }
        else
        {
            currentRot = ConvertRotation(Input.gyro.attitude);
        }

        if (FollowGyro && _pctFolow < 1)
        {
            _pctFolow = Mathf.Lerp(_pctFolow, 1, Time.deltaTime * 6);
            // Snapping ends the easing exactly at 1 instead of creeping toward it.
            if (Mathf.Abs(_pctFolow - 1) <= 0.001f)
            {
                _pctFolow = 1;
            }
        }
        else if (!FollowGyro && _pctFolow > 0)
        {
            _pctFolow = Mathf.Lerp(_pctFolow, 0, Time.deltaTime * 6);
            if (Mathf.Abs(_pctFolow) <= 0.001f)
            {
                _pctFolow = 0;
            }
        }
        _pctFolow = Mathf.Clamp01(_pctFolow);

        transform.rotation = _initRotation * Quaternion.Lerp(_hardSetQuat, currentRot, _pctFolow);
    }
}
