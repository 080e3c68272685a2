// Stand-in for SteeringWheel, the on-screen steering wheel UI script: the host sets the angle the
// wheel is turned to and held, as a touch would.
using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
    public float maximumSteeringAngle = 200f;
    public float wheelAngle;

    public float GetClampedValue()
    {
        return Mathf.Clamp(wheelAngle / maximumSteeringAngle, -1f, 1f);
    }
}
