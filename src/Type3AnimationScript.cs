/*
 * Drops the object in from y 1000 over 1 s each time it is enabled, then punches it -10 on y.
 */
using UnityEngine;

public class Type3AnimationScript : MonoBehaviour
{

    void OnEnable()
    {
        iTween.MoveFrom(this.gameObject, iTween.Hash("y", 1000, "easeType", "easeInOutExpo", "loopType", "none", "time", 1f, "oncomplete", "punchImage"));
       
    }


    void punchImage()
    {
        iTween.PunchPosition(this.gameObject, iTween.Hash("y", -10, "easeType", "easeInOutElastic", "loopType", "none", "delay", 0.1));
       
    }



}
