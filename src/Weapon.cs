/*
 * Fires from the ship on a timer while it moves, lives remain and it rests on a grid column: a
 * muzzle flash first, then a bullet 0.25 s later if still on a column. Game speed sets the
 * interval and bullet force.
 */
using UnityEngine;
using System.Collections;

public class Weapon: MonoBehaviour {

	public Transform fireSpawnMid;
	
	public Rigidbody bullet;
	public GameObject muzzleFlash;
	
	private Transform tfm;
	private Ship ship;

    [HideInInspector]
    public float nextFireTime = 0.0F;
	
	public float fireRate = 2f;
	private float bulletSpeed = 200f;
	
	void Awake ()
	{
		tfm = transform;
	}

	void Start ()
	{
        ship = gameObject.GetComponent < Ship > ();

	    if( GameManager.Instance.gSpeed == GameManager.GameSpeed.NORMAL )
		{
			fireRate = 1.5f;
			bulletSpeed = 200f;
		}
	    if( GameManager.Instance.gSpeed == GameManager.GameSpeed.FAST ) 
		{
			fireRate = 1f;
			bulletSpeed = 300f;
		}
	}
	
	void Update () {

        if ((Time.time > nextFireTime) && ship.startMovement == true && GetValidFirePositions() == true && GameManager.Instance.PlayerLives != 0 )
        {
            StartCoroutine(FireBullet());
        }

	}

    public IEnumerator FireBullet()
    {
        // Set before the wait, so Update starts no other coroutine during the delay; fireRate is
        // the interval, 1.5 s normal or 1 s fast.
        nextFireTime = Time.time + fireRate;
        
		if( GetValidFirePositions() )
		{
	        GameObject flash = Instantiate( muzzleFlash, fireSpawnMid.position, Quaternion.identity ) as GameObject;
	        flash.transform.parent = tfm;
	        Destroy( flash, 2.0f );
		}
		
		yield return new WaitForSeconds( 0.25f );
		
		// Rechecked after the wait, so a step started in between cancels the bullet.
		if( GetValidFirePositions() )
		{
	        Rigidbody rbBullet = Instantiate( bullet, fireSpawnMid.position, Quaternion.identity ) as Rigidbody;
	        rbBullet.AddForce( 0, 0, bulletSpeed );
			AudioHelper.CreatePlayAudioObject( GameManager.Instance.shipFireSound, 0.5f, false, "Audio-ShipFire" );
		}
    }
	
	bool GetValidFirePositions()
	{
        // Exact matches hold only at rest, after GridMove has ended a step on an even x from -6 to
        // 6.
        return ( tfm.position.x == -6.0f || tfm.position.x == -4.0f || tfm.position.x == -2.0f || tfm.position.x == 0.0f || tfm.position.x == 2.0f || tfm.position.x == 4.0f || tfm.position.x == 6.0f );
	}
}
