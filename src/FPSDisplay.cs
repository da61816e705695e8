/*
 * Smooths frame time with a 10% moving average and shows it on this Text; for example, 0.02 s
 * shows as "20.0 ms (50 fps)".
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour {
    float deltaTime = 0.0f;

    // Update is called once per frame
    void Update () {
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void FixedUpdate()
    {
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
      GetComponent<Text>().text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
    }
}
