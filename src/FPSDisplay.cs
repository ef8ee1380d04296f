/*
 * Writes smoothed frames per second to the GUIText each frame, even in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FPSDisplay : MonoBehaviour
{
	private void Update()
	{
		float fps = 1.0f / Time.smoothDeltaTime;
		guiText.text = "FPS: " + fps.ToString( "#,##0.0" );
	}
}
