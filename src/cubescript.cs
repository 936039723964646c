using UnityEngine;

public class cubescript : MonoBehaviour {

    public GameObject cube;
    public GameObject tone1;

	// Use this for initialization
	void Start () {
        tone1.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
    /// <summary>
    /// Hides the pickup cube and shows tone1. Invoke uses scaled time, so the 3 seconds pause with
    /// the game.
    /// </summary>
    public void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player")
        {
            tone1.SetActive(true);
            cube.SetActive(false);
            Invoke("wait", 3);
        }
    }
    public void wait()
    {
        tone1.SetActive(false);
    }
}
