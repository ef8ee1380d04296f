/*
 * Pins this GUI object over a world target each frame and removes itself 0.75 seconds after Start.
 */
using System;
using UnityEngine;

public class FloatingText : MonoBehaviour
{
	public GameObject target;
	public Camera worldCamera; 
	public Camera guiCamera;
    private Transform tfm;

	private void Awake( )
	{
		tfm = transform;
	}
	
	private void Start( ) 
	{
		worldCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		guiCamera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Camera>();
		Destroy( gameObject, 0.75f );
	}
	
	// place the text Object
	public void LateUpdate( )
	{
		if( target != null )
		{
			// The cameras found by tag in Start are replaced here by the ones that render each
			// layer.
			worldCamera = NGUITools.FindCameraForLayer( target.layer );
			guiCamera = NGUITools.FindCameraForLayer( gameObject.layer );
			
			// The position passes through viewport space to map the target's screen spot into GUI
			// camera space, and z is zeroed to keep the text on the GUI plane.
			Vector3 worldPos = worldCamera.WorldToViewportPoint( target.transform.position );
			worldPos = guiCamera.ViewportToWorldPoint( worldPos );
			worldPos.z = 0f;
			tfm.position = worldPos;
		}
	}
}
