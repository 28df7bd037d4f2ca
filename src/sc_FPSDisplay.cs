/*
 * Draws the last frame's time and frame rate in the top-left corner on each GUI pass.
 */
using UnityEngine;

public class sc_FPSDisplay : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;
        GUIStyle style = new GUIStyle();

        // The height is 2% of the screen height using integer division, so 1080 gives 21 pixels.
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
        float ms = Time.deltaTime * 1000.0f;
        float fps = 1f / Time.deltaTime;
        // For example, a deltaTime of 0.02 shows "20.0 ms (50 fps)".
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", ms, fps);
        GUI.Label(rect, text, style);
    }
}
