/*
 * Spins a coin about its Y axis at coinSpeed degrees per second. When the player or its shield
 * touches it, the collider is turned off so it triggers once. It then spins faster, rises two
 * units, fades over 1.5 seconds and is destroyed after 2.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
	private Transform tfm;
	private float coinSpeed = 4f;

	private void Start()
	{
		tfm = transform;
		coinSpeed = 4f;
	}
	
	private void Update()
	{
		tfm.Rotate(0, coinSpeed * Time.deltaTime, 0);
	}

	private void OnTriggerEnter(Collider other)
	{
		//[ if the player hits the coin
		if(other.tag == "Player" || other.tag == "PlayerShield")
		{		
			//[ deactivate
			collider.enabled = false;
			coinSpeed = 8f;
			//[ position anim
			NGUIHelper.OnUITweenPosition(gameObject, 1.5f, new Vector2(tfm.position.x, tfm.position.y), new Vector2(tfm.position.x, (tfm.position.y + 2)), 0);
			
			//[ color
			NGUIHelper.OnUITweenColor(gameObject, 1.5f, Color.white, Color.clear);
			
			//[ destroy
			Destroy(gameObject, 2);
		}
	}
}
