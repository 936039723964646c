using UnityEngine;
using UnityEngine.UI;

public class coinsvalue : MonoBehaviour {

	public Text money;

	// Use this for initialization
	void Start () {
		
	
	}
	
	// Update is called once per frame
	void Update () {
		// Read every frame so coins saved by other scripts appear at once; an unset key shows 0.
		money.text = PlayerPrefs.GetInt("TotalAmount").ToString();
	}
}
