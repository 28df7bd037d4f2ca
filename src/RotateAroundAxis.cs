/*
 * Spins the object at _Speed degrees per second around its local up or forward axis, chosen by
 * _Axis. Any other value leaves it still.
 */
using UnityEngine;

public class RotateAroundAxis : MonoBehaviour
{
    public float _Speed;
    public string _Axis = "up";

    void Start ()
    {
    }

    void Update ()
    {
        if (_Axis.Equals("up"))
        {
            transform.Rotate(Vector3.up * Time.deltaTime * _Speed);
        }

        if (_Axis.Equals("forward"))
        {
            transform.Rotate(Vector3.forward * Time.deltaTime * _Speed);
        }
    }
}
