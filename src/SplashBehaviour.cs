/*
 * Grows a UI element's width and height by ScalingFactor units per second, then loads build index
 * 1 once SplashLimit seconds have passed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashBehaviour : MonoBehaviour {

    RectTransform _transform;
    float _time;

    public float SplashLimit;
    public int ScalingFactor;

    // Use this for initialization
    void Start () {
        _transform = GetComponent<RectTransform>();

    }

    // Update is called once per frame
    void Update () {
        _time += Time.deltaTime;

        if (_time >= SplashLimit)
        {
            SceneManager.LoadScene(1);
        }

        // For example, a ScalingFactor of 60 at 60 fps adds 1 unit per frame.
        var x = _transform.sizeDelta.x + Time.deltaTime * ScalingFactor;
        var y = _transform.sizeDelta.y + Time.deltaTime * ScalingFactor;

        _transform.sizeDelta = new Vector2(x, y);
    }
}
