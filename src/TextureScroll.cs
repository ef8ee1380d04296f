using UnityEngine;

public class TextureScroll : MonoBehaviour {
	
	private Renderer	ren;					// local reference to the object renderer	
	
	public float		scrollSpeed = 0.25f;				// Scroll speed of the Texture
	

	/// <summary>
	/// Falls back to a child renderer when this object has none.
	/// </summary>
	void Start()
	{
		// Cache the local object Renderer since we'll be using it almost every frame
		ren = this.GetComponent<Renderer>();
		if(ren == null)
		{
			ren = this.GetComponentInChildren<Renderer>();	
		}
	}
	
	/// <summary>
	/// Offset grows from game time, so the scroll is steady; e.g. speed 0.25 moves one full texture
	/// every 4 seconds.
	/// </summary>
	void FixedUpdate() {
		// Calculate the new local offset in the Texture
		float offset = Time.time * scrollSpeed;
		
		ren.material.mainTextureOffset = new Vector2(offset, offset);
	}
}
