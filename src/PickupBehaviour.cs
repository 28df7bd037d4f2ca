/*
 * Any collider entering this trigger adds a HUD point through GameInfo and removes the pickup.
 */
using UnityEngine;

public class PickupBehaviour : MonoBehaviour {

    public GameObject GameInfo;

    void OnTriggerEnter(Collider other)
    {
        GameInfo.GetComponent<HudBehaviour>().AddPoint();
        Destroy(this.gameObject);
    }
}
