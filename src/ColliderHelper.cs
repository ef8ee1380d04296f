/*
 * Casts a ray straight down from a transform, up to 100 units, and returns a position above the
 * hit at the same x and z, which the caller must apply. The zero vector is the miss result and is
 * logged, so a computed position equal to zero logs too. The character-controller version lifts by
 * half the controller height, the collider versions by the full world-bounds height plus an
 * offset.
 */
using UnityEngine;

public class ColliderHelper : MonoBehaviour
{
	// character controller places it's bottom on the surface
	public static Vector3 PlaceCharacterControllerOnSurface( Transform TFM, CharacterController cController )
	{
		RaycastHit hit;
		Vector3 tmpV = Vector3.zero;
		
		if( Physics.Raycast( TFM.position, -Vector3.up, out hit, 100 ) )
		{
			// Example: ground hit at y 1, height 2, center.y 0 gives 1 + 1 - 0 = 2, which puts the
			// capsule bottom on the ground.
			float heightDist = ( hit.point.y + (cController.height / 2) ) - cController.center.y;
			tmpV = new Vector3( TFM.position.x, heightDist, TFM.position.z );
		}
		
		if( tmpV.Equals( Vector3.zero ) )
		{
			Debug.Log( "No hit point returned" );
		}
		
		return tmpV;
	}
	
	
	// this one puts it centered based on object bound
	public static Vector3 PlacePrimitiveColliderOnSurface( Transform TFM, Collider pCollider, float pColliderOffset )
	{
		RaycastHit hit;
		Vector3 tmpV = Vector3.zero;
        
		if( Physics.Raycast( TFM.position, -Vector3.up, out hit, 100 ) )
		{
			float heightDist = ( hit.point.y + ( pCollider.bounds.size.y + pColliderOffset ) );
			tmpV = new Vector3( TFM.position.x, heightDist, TFM.position.z );
		}
		
		if( tmpV.Equals( Vector3.zero ) )
		{
			Debug.Log( "ColliderHelper: No hit point returned" );
		}
		
		return tmpV;
	}
	
	public static Vector3 PlacePrimitiveColliderOnSurface( Transform TFM, Collider pCollider, float pColliderOffset, bool snapToAngle )
	{
		RaycastHit hit;
		Vector3 tmpV = Vector3.zero;
        
		if( Physics.Raycast( TFM.position, -Vector3.up, out hit, 100 ) )
		{
			if( snapToAngle )
			{
				// Replaces the whole rotation, so any previous heading is lost when aligning up
				// with the surface normal.
				TFM.rotation = Quaternion.FromToRotation( Vector3.up, hit.normal );
			}
			
			float heightDist = ( hit.point.y + ( pCollider.bounds.size.y + pColliderOffset ) );
			tmpV = new Vector3( TFM.position.x, heightDist, TFM.position.z );
		}
		
		if( tmpV.Equals( Vector3.zero ) )
		{
			Debug.Log( "ColliderHelper: No hit point returned" );
		}
		
		return tmpV;	
	}
}
