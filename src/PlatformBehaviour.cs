using UnityEngine;

public class PlatformBehaviour : MonoBehaviour {

    public bool IsFriendly;

    void Start()
    {
        // Unfriendly platforms become triggers, and touching one reloads the scene through the
        // main camera's sc_Player.
        if (!IsFriendly)
        {
            GetComponent<BoxCollider>().isTrigger = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        Camera.main.GetComponent<sc_Player>().Reset();
    }
}
