// Stand-in for the RCC car-controller asset, not the asset: it holds the steering flags the scripts set and whether the car is reversing, and drives nothing.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool useAccelerometerForSteer;
    public bool steeringWheelControl;
    public bool reversing;
}
