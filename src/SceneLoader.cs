/*
 * Shows streaming progress for the Game scene and moves on to the Logo scene when it completes.
 * Update polls progress every frame into the label and the slider. On reaching 100, isDone stops
 * further polling, and a coroutine swaps the labels for the message, waits 2 seconds, fades the
 * cover to white over 3 seconds and loads Logo.
 */
using UnityEngine;
using System.Collections;

public class SceneLoader : MonoBehaviour
{
	public UILabel message;
	public UILabel loading;
	public UILabel digits;
	public UISlider progressBar;
	public float percentage;
	
	public static GameObject loadMusicObject;
	
	public GameObject coverScreen;

	private bool isDone = false;

	private void Awake()
	{	
		message.gameObject.active = false;
		NGUIHelper.OnUITweenColor(coverScreen, 0, Color.clear, Color.clear);
	}
	
	private void Start()
	{
		// The static field keeps this from creating a second music object while one is still
		// referenced.
		if(loadMusicObject == null)
			loadMusicObject = AudioHelper.CreateGetPlayAudioObject(GameManager.Instance.introMusic, 1, true,GameManager.Instance.audioFadeVolumeMinClip, false);
		
	}
	
	private void Update()
	{
		DownloadGame();
	}
	
	public void DownloadGame()
	{
		if(isDone == false) {
		percentage = Application.GetStreamProgressForLevel("Game") * 100f;
		
		digits.text = Mathf.RoundToInt(percentage) + "%";
		progressBar.sliderValue = Application.GetStreamProgressForLevel("Game");
		}
		
		if(percentage == 100f && isDone == false) {
			
			isDone = true;
			StartCoroutine(LoadLogoScene());
			
		}
	}
	
	private IEnumerator LoadLogoScene()
	{
		loading.gameObject.active = false;
		digits.gameObject.active = false;
		
		message.gameObject.active = true;
		
		yield return new WaitForSeconds(2);
		NGUIHelper.OnUITweenColor(coverScreen, 3, Color.clear, Color.white);
		
		yield return new WaitForSeconds(3);
		
		Application.LoadLevel("Logo");
	}
}
