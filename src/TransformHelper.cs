/*
 * Static transform queries: picking the nearest transform, collecting transforms from game
 * objects, and testing whether a transform faces a target within an angle.
 */
using UnityEngine;

public class TransformHelper 
{
	public static Transform ReturnNearestTransform( Transform[] tfms, Transform tfm)
	{
		// Squared distances keep the same order without a square root. An empty array returns
		// null, and on ties the earlier entry wins.
		float minDist = Mathf.Infinity;
		Transform tfmClose=null;
		
		foreach( Transform tf in tfms )
		{
			Vector3 diff = tf.position-tfm.position;
			float currentDist = diff.sqrMagnitude;
			if ( currentDist < minDist)
			{
				tfmClose = tf;
				minDist=currentDist;
			}
		}
		
		
		
		return tfmClose;
	}
	
	public static Transform[] ReturnTransformsFromGameObjects( GameObject[] theObjects )
	{
		Transform[] tfms = new Transform[theObjects.Length];
		
		for( int i=0; i <theObjects.Length; i++)
		{
			tfms[i] = theObjects[i].transform;	
		}
		
		return tfms;
	}
	
	public static bool IsFacingTransform( Transform target, Transform tfm, float minDegree)
	{
		// Vector3.Angle gives 0 to 180 degrees, so minDegree 30 accepts targets within 30 degrees
		// of forward.
		Vector3 dir = target.position - tfm.position;

		Vector3 fwdAngle = tfm.forward;
		//get the angle
		float angleCurrent = Mathf.Abs(Vector3.Angle( dir ,fwdAngle ));
		//if it is within our checked angle range
		if(angleCurrent <= minDegree)
		{
			//return true
			return true;
		}
		
		//otherwise return false
		return false;
		
	}
	
	
}
