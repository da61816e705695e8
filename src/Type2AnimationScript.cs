/*
 * On start, slides the object in from x 1000 over 1 s, then punches it -10 on x after a 0.1 s
 * delay.
 */
using UnityEngine;

public class Type2AnimationScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		iTween.MoveFrom (this.gameObject, iTween.Hash ("x", 1000, "easeType", "easeInOutElastic", "loopType", "none", "time", 1f,"oncomplete","punchImage"));
       
        
	}


    void punchImage()
    {
        iTween.PunchPosition(this.gameObject, iTween.Hash("x", -10, "easeType", "easeInOutElastic", "loopType", "none", "delay",  0.1));
    }

    

  
}
