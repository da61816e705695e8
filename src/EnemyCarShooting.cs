/*
 * Makes an enemy gunner shoot at whichever player vehicle is active, checked each frame in the
 * order helicopter, Robot, then the car body. Within 30 units the gunner fires, turns to face the
 * target and pauses the splineMove on its grandparent; farther away it resumes that splineMove.
 * Firing is throttled by a timer that only advances while a target is in range, and each shot
 * spawns a physics bullet and toggles the muzzle flash.
 */
using UnityEngine;
using SWS;

public class EnemyCarShooting : MonoBehaviour
{

    float fireRate = 0.2f;
    public GameObject spawnPoint;
    float timer;
    public GameObject bulletPrefab;
    public GameObject muzzelFlash;
    public GamePlayManager gpManager;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Each branch measures from this transform, so the 30-unit range is centred on the gunner
        // rather than on the object that moves it.
        float distanceToOpponent;

        if (gpManager.heliCopter.activeSelf)
        {
            distanceToOpponent = Vector3.Distance(transform.position, gpManager.heliCopter.transform.position);

            if (distanceToOpponent < 30)
            {
                bulletFired();

                // The splineMove sits two levels up the hierarchy, and the null check lets a
                // gunner whose grandparent has none still aim and fire.
                if (transform.parent.parent.gameObject.GetComponent<splineMove>() != null)
                {
                    transform.parent.parent.gameObject.GetComponent<splineMove>().Pause(0);
                }
                transform.LookAt(gpManager.heliCopter.transform.position);
            }
            else
            {
                if (transform.parent.parent.gameObject.GetComponent<splineMove>() != null)
                {
                    transform.parent.parent.gameObject.GetComponent<splineMove>().Resume();
                }
            }
        }
        else
        if (gpManager.Robot.activeSelf)
        {
            distanceToOpponent = Vector3.Distance(transform.position, gpManager.Robot.transform.position);

            if (distanceToOpponent < 30)
            {
                bulletFired();

                if (transform.parent.parent.gameObject.GetComponent<splineMove>() != null)
                {
                    transform.parent.parent.gameObject.GetComponent<splineMove>().Pause(0);
                }
                transform.LookAt(gpManager.Robot.transform.position);
            }
            else
            {
                if (transform.parent.parent.gameObject.GetComponent<splineMove>() != null)
                {
                    transform.parent.parent.gameObject.GetComponent<splineMove>().Resume();
                }
            }

        }
        else
        {
            distanceToOpponent = Vector3.Distance(transform.position, gpManager.superCarBody.transform.position);

            if (distanceToOpponent < 30)
            {
                bulletFired();

                if (transform.parent.parent.gameObject.GetComponent<splineMove>() != null)
                {
                    transform.parent.parent.gameObject.GetComponent<splineMove>().Pause(0);
                }
                transform.LookAt(gpManager.superCarBody.transform.position);
            }
            else
            {
                if (transform.parent.parent.gameObject.GetComponent<splineMove>() != null)
                {
                    transform.parent.parent.gameObject.GetComponent<splineMove>().Resume();
                }
            }

        }

    }


    void bulletFired()
    {



        // Time only builds up on frames where this is called, so at 60 fps a shot comes roughly
        // every 12 to 13 in-range frames.
        timer += Time.deltaTime;

        if (timer > fireRate)
        {
            muzzelFlash.SetActive(true);
            GameObject AK47bullet = (GameObject)Instantiate(bulletPrefab, spawnPoint.transform.position, spawnPoint.transform.rotation);
            // The bullet flies along the spawn point's forward axis at 200 units per second and is
            // destroyed after one second, so it covers about 200 units at most.
            AK47bullet.GetComponent<Rigidbody>().velocity = AK47bullet.transform.forward * 200;
            Destroy(AK47bullet, 1f);
            timer = 0f;
            SoundManager.instance.ak47Fire.Play();
        }
        else
        {
            // The flash lights on a frame that fires and is switched off by the next call that
            // does not fire.
            muzzelFlash.SetActive(false);
        }
    }
}
