using UnityEngine;

/// <summary>
/// GameController keeps a field of this type and calls nothing on it.
/// </summary>
public class DoubleParking : MonoBehaviour
{
}
