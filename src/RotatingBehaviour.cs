/*
 * Swings the object back and forth about its local z axis, following the sine of a counter that
 * grows at a random speed and direction.
 */
using UnityEngine;

public class RotatingBehaviour : MonoBehaviour {

    float _rotateCounter = 0.0f;


    float _currentRotation = 0.0f;
    float AngleRange = 180.0f;
    float RotateSpeed = 1.0f;

    // Use this for initialization
    void Start ()
    {
        _currentRotation = this.gameObject.transform.rotation.y;
        this.RotateSpeed = Random.Range(-1.0f, 1.0f);
        this.AngleRange = 180.0f;

    }

    // Update is called once per frame
    void Update () {
        _rotateCounter += RotateSpeed * Time.deltaTime;
        // With AngleRange 180 the angle swings between -180 and 180. At speed 1, one cycle takes
        // about 6.3 seconds.
        _currentRotation = Mathf.Sin(_rotateCounter) * AngleRange;
        this.gameObject.transform.localRotation = Quaternion.Euler(0, 0, _currentRotation);
    }
}
