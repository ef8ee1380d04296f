/*
 * Plays a timed sequence of three splash screens and then loads the Menu scene. Awake hides every
 * screen and button and makes the full-screen cover opaque white at once. Start then shows each
 * screen in turn: it fades the cover to clear over 2 seconds, holds, fades it back to white over 2
 * seconds, and waits 3 more before swapping screens.
 */
using UnityEngine;
using System.Collections;

public class LogoLoader : MonoBehaviour
{
	public GameObject ulsScreen;
	public GameObject ulsButton;
	public GameObject lanlaZaScreen;
	public GameObject lanlaZaButton;
	public GameObject jaldeviaScreen;
	public GameObject jaldeviaButton;
	
	public GameObject coverScreen;

    private void Awake()
	{
		//[ reset
		ulsScreen.active = false;
		ulsButton.SetActiveRecursively(false);
		lanlaZaScreen.active = false;
		lanlaZaButton.SetActiveRecursively(false);
		jaldeviaScreen.active = false;
		jaldeviaButton.SetActiveRecursively(false);
		//[ hide cover
		NGUIHelper.OnUITweenColor(coverScreen, 0f, Color.white, Color.white);
	}
	
	private IEnumerator Start()
	{		
		//[ unlimited screen
		ulsScreen.active = true;
		// Only the first screen also grows from zero to full scale, over the same 2 seconds as the
		// uncover.
		NGUIHelper.OnUITweenScale(ulsScreen, 2.0f, Vector2.zero, Vector2.one);
		ulsButton.SetActiveRecursively(true);
	
		//[ uncover screen
		NGUIHelper.OnUITweenColor(coverScreen, 2, Color.white, Color.clear);
		
		//[ 7sec!!
			yield return new WaitForSeconds(7);
		//[ cover screen
		NGUIHelper.OnUITweenColor(coverScreen, 2, Color.clear, Color.white);
		
		//[ wait
		yield return new WaitForSeconds(3);
		// Hidden after the 3-second wait, by which time the 2-second fade to white has finished.
		ulsScreen.active = false;
		
		//[ shooter 3d screen
		lanlaZaScreen.active = true;
		lanlaZaButton.SetActiveRecursively(true);
		
		//[ uncover screen
		NGUIHelper.OnUITweenColor(coverScreen, 2, Color.white, Color.clear);
		
		//[ 5sec!!
			yield return new WaitForSeconds(5);
		//[ cover screen
		NGUIHelper.OnUITweenColor(coverScreen, 2, Color.clear, Color.white);
		
		//[ wait
		yield return new WaitForSeconds(3);
		lanlaZaScreen.active = false;
		
		//[ jaldevia screen
		jaldeviaScreen.active = true;
		// The last screen is held 5 seconds and covered, and 3 seconds later the Menu scene loads,
		// about 26 seconds after Start began.
		jaldeviaButton.SetActiveRecursively(true);
		//[ uncover cover
		NGUIHelper.OnUITweenColor(coverScreen, 2, Color.white, Color.clear);
		
		//[ 5sec!!
			yield return new WaitForSeconds(5);
		//[ cover screen
		NGUIHelper.OnUITweenColor(coverScreen, 2, Color.clear, Color.white);
		
		//[ wait	
		yield return new WaitForSeconds(3);
		
		//[ load main menu
		Application.LoadLevel("Menu");
	}
}
