/*
 * Spins the splash logo around its z axis at speed degrees per second while MainMenu loads in the
 * background. The MainMenu scene is allowed to activate after 4 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashLogoRotate : MonoBehaviour
{

    bool play;
    public int speed;
 

 
    // Use this for initialization
    void Start()
    {
        play = true;

       
               StartCoroutine(Splashtime());
            StartCoroutine(ASynchronous_Scene("MainMenu"));

        


    }

    AsyncOperation ao;


    // Update is called once per frame
    void Update()
    {

        if (play)
        {



            this.transform.Rotate(0, 0, Time.deltaTime * speed);




        }
    }


    IEnumerator Splashtime()
    {
        play = true;
        yield return new WaitForSeconds(4);
        // ao is assigned one frame after Start, so it already exists by the end of this 4-second
        // wait.
        ao.allowSceneActivation = true;
        play = false;

    }

    IEnumerator ASynchronous_Scene(string scene)
    {
        yield return null;
        print("called");
        ao = SceneManager.LoadSceneAsync(scene);
        ao.allowSceneActivation = false;
        while (!ao.isDone)
        {


            // Loading pauses at 0.9 while activation is held, so dividing by 0.9 maps that point
            // to 100%; a progress of 0.45 logs 50%.
            float progress = Mathf.Clamp01(ao.progress / 0.9f);



            Debug.Log("Loading Progress: " + progress * 100f + "%");

            if (ao.progress == 0.9f)
            {
                Debug.Log("press any key");


            }

            yield return null;
        }

    }





}
