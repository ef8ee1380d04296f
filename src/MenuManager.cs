/*
 * Sets up the main menu: Start mirrors GameManager's mode and speed in two pairs of toggle
 * objects, destroys the cover screen when didShowCoverScreen is true, fades out game and loader
 * music, and starts looping menu music. The four toggle handlers each play a click, swap which
 * object of their pair is active and store the choice in GameManager, where Ship, GridMove and
 * Weapon read speed in their Start.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	
	public GameObject gModeNormalToggle;
	public GameObject gModeFastToggle;
	public GameObject gModePointsToggle;
	public GameObject gModeMetersToggle;
	
	private GameObject coverScreen;
	public static bool didShowCoverScreen = false;
	public static GameObject menuMusicObject = null;
	
	private void Start () 
	{
		coverScreen = GameObject.FindGameObjectWithTag( "CoverScreen" );
		
	    // specific to main menu
	    if( GameManager.Instance.gMode == GameManager.GameMode.POINTS )
	    {
			gModeMetersToggle.active = false;
			gModePointsToggle.active = true;
	    }
		
	    if( GameManager.Instance.gMode == GameManager.GameMode.METERS )
	    {
			gModeMetersToggle.active = true;
			gModePointsToggle.active = false;
	    }

	    if( GameManager.Instance.gSpeed == GameManager.GameSpeed.NORMAL )
	    {
			gModeFastToggle.active = false;
			gModeNormalToggle.active = true;
	    }
	
	    if( GameManager.Instance.gSpeed == GameManager.GameSpeed.FAST ) 
	    {
			gModeFastToggle.active = true;
			gModeNormalToggle.active = false;
	    }
	
	    if( didShowCoverScreen )
	    {
	        Object.Destroy( coverScreen );
	    }

	    // check for game music, if exists fade
	    if( GameControl.gameMusicObject != null )
	    {
	        // A rate of -2 is used for leftover music here, against +2 for the new menu music
	        // below.
	        StartCoroutine( AudioHelper.FadeAudioObject( GameControl.gameMusicObject, -2f ) );
	    }
	    
	    // check for loader music, if exists fade
	    if( SceneLoader.loadMusicObject != null )
	    {
	        StartCoroutine( AudioHelper.FadeAudioObject( SceneLoader.loadMusicObject, -2f ) );
	    }

		// play music for main menu that will loop
		if( menuMusicObject == null ) 
		{
			menuMusicObject = AudioHelper.CreateGetPlayAudioObject( GameManager.Instance.menuMusic, 0.5f, true, GameManager.Instance.audioFadeVolumeMinClip, true);
		    StartCoroutine( AudioHelper.FadeAudioObject( menuMusicObject, 2f ) );	        
	    }
	}
	
	void OnToggleNormal()
	{
	    AudioHelper.CreatePlayAudioObject( GameManager.Instance.toggleSound, 1f, false, "Toggle Button Sound" );
	    gModeFastToggle.active = false;
	    gModeNormalToggle.active = true;
		GameManager.Instance.gSpeed = GameManager.GameSpeed.NORMAL;
	}

	void OnToggleFast()
	{
	    AudioHelper.CreatePlayAudioObject( GameManager.Instance.toggleSound, 1f, false, "Toggle Button Sound" );
	    gModeFastToggle.active = true;
	    gModeNormalToggle.active = false;
		GameManager.Instance.gSpeed = GameManager.GameSpeed.FAST;
	}
	void OnTogglePoints()
	{
	    AudioHelper.CreatePlayAudioObject( GameManager.Instance.toggleSound, 1f, false, "Toggle Button Sound" );
	    gModeMetersToggle.active = false;
	    gModePointsToggle.active = true;
		GameManager.Instance.gMode = GameManager.GameMode.POINTS;
	}
	void OnToggleMeters()
	{
	    AudioHelper.CreatePlayAudioObject( GameManager.Instance.toggleSound, 1f, false, "Toggle Button Sound" );
	    gModeMetersToggle.active = true;
	    gModePointsToggle.active = false;
		GameManager.Instance.gMode = GameManager.GameMode.METERS;
	}
}
