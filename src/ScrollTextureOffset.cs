using UnityEngine;

public class ScrollTextureOffset : MonoBehaviour {
	//variables which set the values of offsets
	//these should be kept in the inspector
	//to edit in case the values when working need changing
	//without going back to the script
	public float offsetMin=-10f;
	/// <summary>
	/// A new random offset each frame makes the texture jitter rather than scroll; e.g. rnd 5 at 60
	/// fps gives an offset near 0.083.
	/// </summary>
	public float offsetMax=10f;
	
	// Update is called once per frame
	void Update () {
		//rnd which will generate a random number between min and max offset range
		float rnd=Random.Range(offsetMin,offsetMax);
		//fetch the object which will get the texture offset
		//and give it the rnd offset
		renderer.material.mainTextureOffset= new Vector2(rnd * Time.deltaTime,rnd * Time.deltaTime);
	}
}
