using UnityEngine;

/// <summary>
/// Scatters SpawnNr copies at random positions within a cube of half-size MaxRange, each with a
/// random rotation.
/// </summary>
public class sc_ElephantSpwaner : MonoBehaviour {

    public GameObject Elephant;

    public int SpawnNr = 5;
    public int MaxRange = 250;

    void Awake()
    {
        // spawn x numbers of elephants

        for (int i = 0; i < SpawnNr; i++)
        {
            // The int overload of Random.Range excludes the max, so coordinates run from -250 to
            // 249.
            Instantiate(Elephant, new Vector3(Random.Range(-this.MaxRange, this.MaxRange), Random.Range(-this.MaxRange, this.MaxRange), Random.Range(-this.MaxRange, this.MaxRange)), Random.rotation);
        }
    }

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
