/*
 * At Start, hides every MeshRenderer and disables every Collider on this object and its children,
 * then destroys the object after aliveTime seconds, five by default.
 */
using UnityEngine;

public class DestroyAfterSeconds : MonoBehaviour
{
	public float aliveTime = 5f;
	public bool disableRenderer = true;
	public bool disableCollider = true;
	
	private void Start( )
	{
		if( disableRenderer )
		{
			MeshRenderer[] MRs = GetComponentsInChildren < MeshRenderer > ();
			foreach( MeshRenderer MR in MRs )
			{
				MR.enabled = false;
			}
		}
		
		if( disableCollider )
		{
			Collider[] CLs = GetComponentsInChildren < Collider > ();
			foreach( Collider CL in CLs )
			{
				CL.enabled = false;
			}
		}
		
		Destroy( gameObject, aliveTime );
	}
}
