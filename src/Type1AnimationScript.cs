/*
 * On start, slides the object in from x 1000 to its placed position over 0.5 s, then gives it a
 * small -10 shake on x.
 */
using UnityEngine;

public class Type1AnimationScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		iTween.MoveFrom (this.gameObject, iTween.Hash ("x", 1000, "easeType", "easeInOutElastic", "loopType", "none", "time", 0.5f,"oncomplete","punchImage"));
       
        
	}


    void punchImage()
    {
        iTween.PunchPosition(this.gameObject, iTween.Hash("x",  -10, "easeType", "easeInOutElastic", "loopType", "none", "delay",0.1));
    }

    

  
}
