using UnityEngine;

public class ObjectRotator : MonoBehaviour
{

	/// <summary>
	/// Use this script to make an object rotate at a defined speed.
	/// You can choose from three defined axis (x, y and z) of rotation or a combination between 2 axis.
	/// It can be local or global rotation.
	/// Either way, don't forget to uncheck static on the Object!
	/// </summary>

	public enum RotateAxis
	{
		RotateX,
		RotateY, 
		RotateZ,
		RotateXY,
		RotateXZ,
		RotateYZ
	}
	
	private Transform TFM;
	private float tempSpeed;
	public float rotateSpeed = 45;
	public bool isLocal = true;
	public RotateAxis rAxis = RotateAxis.RotateY;
	
	// Use this for initialization
	void Start () {
		
		// Cached once here because Update uses it every frame.
		TFM = transform;
		
		// Game speed overrides the inspector value: NORMAL turns at 45 and FAST at 90.
		if(GameManager.Instance)
		{	
			if(GameManager.Instance.gSpeed == GameManager.GameSpeed.NORMAL)
			{
				rotateSpeed = 45;
			}
			
			if(GameManager.Instance.gSpeed == GameManager.GameSpeed.FAST)
			{
				rotateSpeed = 90;
			}
			
		}
		
		// Keeps the speed set above so ResumeRotate can restore it.
		tempSpeed = rotateSpeed;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Speed is in degrees per second; e.g. 45 at 60 fps turns 0.75 degrees per frame. Combined
		// cases turn both axes by the same amount.
		switch (rAxis)
		{
		case RotateAxis.RotateX:
			if(isLocal)
			TFM.Rotate(rotateSpeed * Time.deltaTime, 0 ,0 , Space.Self);
			else
			TFM.Rotate(rotateSpeed * Time.deltaTime, 0 ,0 , Space.World);
			break;
			
		case RotateAxis.RotateY:
			if(isLocal)
			TFM.Rotate(0, rotateSpeed * Time.deltaTime, 0, Space.Self);
			else
			TFM.Rotate(0, rotateSpeed * Time.deltaTime, 0, Space.World);
			break;
			
		case RotateAxis.RotateZ:
			if(isLocal)
			TFM.Rotate(0, 0, rotateSpeed * Time.deltaTime , Space.Self);
			else
			TFM.Rotate(0, 0, rotateSpeed * Time.deltaTime , Space.World);
			break;
			
		case RotateAxis.RotateXY:
			if(isLocal)
			TFM.Rotate(rotateSpeed * Time.deltaTime, rotateSpeed * Time.deltaTime, 0, Space.Self);
			else
			TFM.Rotate(rotateSpeed * Time.deltaTime, rotateSpeed * Time.deltaTime, 0, Space.World);
			break;
			
		case RotateAxis.RotateXZ:
			if(isLocal)
			TFM.Rotate(rotateSpeed * Time.deltaTime, 0, rotateSpeed * Time.deltaTime , Space.Self);
			else
			TFM.Rotate(rotateSpeed * Time.deltaTime, 0, rotateSpeed * Time.deltaTime , Space.World);
			break;
			
		case RotateAxis.RotateYZ:
			if(isLocal)
			TFM.Rotate(0, rotateSpeed * Time.deltaTime, rotateSpeed * Time.deltaTime , Space.Self);
			else
			TFM.Rotate(0, rotateSpeed * Time.deltaTime, rotateSpeed * Time.deltaTime , Space.World);
			break;
			
		}
	}
	
	/// <summary>
	/// Update runs only while some camera sees the renderer, so hidden objects stop turning and
	/// resume from their last angle.
	/// </summary>
	void OnBecameVisible()
	{
		enabled = true;
	}
	
	void OnBecameInvisible()
	{
		enabled = false;
	}
	
	/// <summary>
	/// Zeroes speed rather than disabling, so becoming visible again does not restart motion.
	/// </summary>
	public void StopRotate()
	{
		rotateSpeed = 0;
	}
	
	public void ResumeRotate()
	{
		rotateSpeed = tempSpeed;	
	}
}
