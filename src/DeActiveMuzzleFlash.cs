using UnityEngine;

public class DeActiveMuzzleFlash : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        // Hides the flash a hundredth of a second after it appears; Start runs once per component.
        Invoke("disableFlash", 0.01f);
    }

    void disableFlash()
    {
        gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
