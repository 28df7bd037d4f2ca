/*
 * Counts elapsed time, starting at the first touch or click or when Go is called, and shows it as
 * minutes, seconds and hundredths. When DisplayPoints is set it also shows the points added
 * through AddPoint.
 */
using UnityEngine;

public class HudBehaviour : MonoBehaviour {

    TextMesh _textElement;
    bool _shouldCount;
    public bool DisplayPoints = true;
    float _time;
    int _minutes;
    int _seconds;
    int _hundredths;
    int _points;

    // Use this for initialization
    void Start ()
    {
        _textElement = GetComponent<TextMesh>();
    }

    // Update is called once per frame
    void Update ()
    {
        if (_shouldCount)
        {
            _time += Time.deltaTime;
            // This turns the elapsed seconds into whole hundredths and keeps the remainder, e.g.
            // 0.035 s adds 3 and leaves 0.005.
            while (_time >= .01)
            {
                _hundredths += 1;
                _time -= .01f;
            }
            if (_hundredths >= 100)
            {
                _seconds += 1;
                _hundredths = 0;
            }
            if (_seconds >= 60)
            {
                _minutes += 1;
                _seconds = 0;
            }
        }
        else if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
        {
            _shouldCount = true;
        }
            
        _textElement.text = this.GetInfo();
    }

    string GetSeconds()
    {
        // Pads the value to two digits, so 7 becomes "07".
        return _seconds < 10 ? "0" + _seconds : "" + _seconds;
    }

    string GetMinutes()
    {
        return _minutes < 10 ? "0" + _minutes : "" + _minutes;
    }

    string GetHundredths()
    {
        return _hundredths < 10 ? "0" + _hundredths : "" + _hundredths;
    }

    string GetInfo()
    {
        var time = "Time: " + this.GetMinutes() + ":" + this.GetSeconds() + ":" + this.GetHundredths();
        var points = "Points: " + _points;
        return this.DisplayPoints ? time + "\n" + points : time;
    }

    public void Go()
    {
        _shouldCount = true;
    }

    public void AddPoint()
    {
        _points += 1;
    }

}
