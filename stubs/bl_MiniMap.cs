// Stand-in for bl_MiniMap, the minimap asset: nothing is drawn; it keeps the object the map follows.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}
