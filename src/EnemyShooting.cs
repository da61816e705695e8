/*
 * Fires bullets from a standing enemy on every frame that its Animator's isStandingFire flag is
 * true. Shots come at most once per 0.2 s of firing time, and each one toggles a muzzle flash and
 * plays the gun sound.
 */
using UnityEngine;

public class EnemyShooting : MonoBehaviour {
    float fireRate=0.2f;
    public GameObject spawnPoint;
    float timer;
    public GameObject bulletPrefab;
    public GameObject muzzelFlash;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (GetComponent<Animator>().GetBool("isStandingFire"))
        {
                bulletFired();
         }
  }

     void bulletFired()
     {
        timer += Time.deltaTime;

        if (timer > fireRate)
        {
            muzzelFlash.SetActive(true);
            GameObject AK47bullet = (GameObject)Instantiate(bulletPrefab, spawnPoint.transform.position, spawnPoint.transform.rotation);
            // The velocity is negated, so the bullet travels at 200 units per second opposite to
            // the spawn point's forward axis.
            AK47bullet.GetComponent<Rigidbody>().velocity = -(AK47bullet.transform.forward * 200);
            Destroy(AK47bullet, 1f);
            timer = 0f;
            SoundManager.instance.ak47Fire.Play();
        }
        else
        {
            muzzelFlash.SetActive(false);
        }
        }
}
