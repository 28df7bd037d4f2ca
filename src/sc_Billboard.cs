/*
 * Plays a chasing light. Awake sets every part to IdleMaterial and starts a coroutine that
 * highlights one part every Delay seconds, returns the previous part to idle, and cycles through
 * BillboardParts in order.
 */
using UnityEngine;
using System.Collections;

public class sc_Billboard : MonoBehaviour {

    public Material IdleMaterial;
    public Material HighlightedMaterial;

    public GameObject[] BillboardParts;
    public float Delay = 1;

    int hiIdx = 0;

    void Awake()
    {
        foreach (var b in BillboardParts)
        {
            var targetRenderer = b.GetComponent<Renderer>();
            targetRenderer.material = IdleMaterial;
        }

        // The delay is passed in once, so later changes to Delay do not affect the running
        // coroutine.
        StartCoroutine(BillboardFlash(Delay));
    }

	// Use this for initialization
	void Start ()
    {

    }

    IEnumerator BillboardFlash(float delay)
    {
        while (true)
        {
            Debug.Log(hiIdx);

            var light = BillboardParts[hiIdx];
            var targetRenderer = light.GetComponent<Renderer>();
            targetRenderer.material = HighlightedMaterial;

            // Part 0's previous part is the last one, so with 4 parts, lighting part 0 clears part
            // 3.
            if (hiIdx > 0)
            {
                var lastLightRenderer = BillboardParts[hiIdx - 1].GetComponent<Renderer>();
                lastLightRenderer.material = IdleMaterial;
            }
            else
            {
                var lastLightRenderer = BillboardParts[BillboardParts.Length - 1].GetComponent<Renderer>();
                lastLightRenderer.material = IdleMaterial;
            }

            // Moves to the next index and goes back to 0 after the last one.
            hiIdx = hiIdx < BillboardParts.Length - 1 ? hiIdx + 1 : 0;

            
            yield return new WaitForSeconds(delay);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
