using UnityEngine;


/// <summary>
/// Cycles colour and emission hue back and forth across the full range.
/// </summary>
public class HueShifter : MonoBehaviour {

    public float Speed = 1f;
    Renderer rend;
	// Use this for initialization
	void Start () {
        rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
        // PingPong sends the hue 0 to 1 and back; Speed 1 gives a full sweep each second.
        var color = HSBColor.ToColor(new HSBColor(Mathf.PingPong(Time.time * Speed, 1), 1, 1));
        // rend.material makes a per-object material copy.
        rend.material.SetColor("_EmissionColor", color);
        rend.material.SetColor("_Color", color);
	}
}
