using UnityEngine;

/// <summary>
/// Shows the light object while the car controller reports reversing. It needs RCCCarControllerV2
/// on the same GameObject, or Update throws.
/// </summary>
public class breaklights : MonoBehaviour {
    public GameObject breaklight;

    private RCCCarControllerV2 carController;

    // Use this for initialization
    void Start()
    {
        carController = GetComponent<RCCCarControllerV2>();
    }

    // Update is called once per frame
    void Update()
    {
        if (carController.reversing == true)
        {

            breaklight.SetActive(true);
        }
        else
        {

            breaklight.SetActive(false);
        }
    }
}
