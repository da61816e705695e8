// Stand-ins for the minimap asset (bl_MiniMap: the target it follows) and the helicopter asset
// (HelicopterController: on the ground at height 0 or below). No drawing, no flight model.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class HelicopterController : MonoBehaviour
{
    public bool IsOnGround => transform.position.y <= 0;
}
