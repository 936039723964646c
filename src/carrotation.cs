using UnityEngine;

public class carrotation : MonoBehaviour {
    public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // speed is in degrees per frame, not per second, so the spin rate follows the frame rate.
        transform.Rotate(Vector3.down * speed);
	}
}
