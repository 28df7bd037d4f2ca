using UnityEngine;
using UnityEngine.SceneManagement;

public class PortalBehaviour : MonoBehaviour {

    public int LevelNumber;

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Partyyy");
        // Loads the scene at build index LevelNumber when any collider enters.
        SceneManager.LoadScene(LevelNumber);
    }
}
