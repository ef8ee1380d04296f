using UnityEngine;
using System.Collections;
/// <summary>
/// Screen overlay fed by GameEventManager. It keeps its own running totals rather than reading
/// GameManager.
/// </summary>
public class GUIManager : MonoBehaviour
{
	// references to NGUI (UI) game objects
	public GameObject resetButton;
	public GameObject pauseButton;
	public GameObject popupButton;
	public Transform popupArrow;
	public UILabel txtScore;
	public UILabel txtDistance;
	public UILabel txtCargo;
	public UILabel txtCargoMax;
	public UILabel txtLevel;
	public UILabel txtLives;
	public UILabel txtTimes;
	public UILabel txtCoins;
	public GameObject txtGameMessage;
	public GameObject[] lives;
	
	// local class variables
	private int gLevel = 0;
	private int gLives = 0;
	private int gScore = 0;
	private int gDistance = 0;
	private int gTimes = 0;
	private int gCoins = 0;
	private int gCargo = 0;
	private int gCargoMax = 0;
	private System.TimeSpan dispTime = System.TimeSpan.FromSeconds(0);
	private float scoreCount = 0;
	private Collider[] popupColliders;
	private int originalLives = 0;
	private int popupMenuCtr = 0;
	
	// Tutorial settings
	public bool animateLives = true;
	
	
	// called when script gets active
	void OnEnable()
	{
		// Score events go to OnAnimateScore, not OnScoreUpdate, so the score ticks up over frames.
		// Every handler added here must be removed in OnDisable, or the static event keeps calling
		// a disabled or destroyed overlay.
		GameEventManager.GameRestart += OnGameRestart;
		GameEventManager.GameOver += OnGameOver;
		GameEventManager.GamePopupMenu += OnPopupMenu;
		GameEventManager.GameDistanceUpdate += OnDistanceUpdate;
		GameEventManager.GameCargoUpdate += OnCargoUpdate;
		GameEventManager.GameCargoMaxUpdate += OnCargoMaxUpdate;
		GameEventManager.GameScoreUpdate += OnAnimateScore;
		GameEventManager.GameLivesUpdate += OnLivesUpdate;
		GameEventManager.GameTimesUpdate += OnTimeUpdate;
		GameEventManager.GameCoinsUpdate += OnCoinsUpdate;
	}
	
	// called when script is disabled
	void OnDisable()
	{
		GameEventManager.GameRestart -= OnGameRestart;
		GameEventManager.GamePopupMenu -= OnPopupMenu;
		GameEventManager.GameOver -= OnGameOver;
		GameEventManager.GameDistanceUpdate -= OnDistanceUpdate;
		GameEventManager.GameCargoUpdate -= OnCargoUpdate;
		GameEventManager.GameCargoMaxUpdate -= OnCargoMaxUpdate;
		GameEventManager.GameScoreUpdate -= OnAnimateScore;
		GameEventManager.GameLivesUpdate -= OnLivesUpdate;
		GameEventManager.GameTimesUpdate -= OnTimeUpdate;
		GameEventManager.GameCoinsUpdate -= OnCoinsUpdate;
	}
	
	// Use this for initialization
	void Start ()
	{
		// get popup button colliders
		popupColliders = popupButton.GetComponentsInChildren<Collider>();
		// Enabled at start so the popup button answers clicks before any tween has run.
		SetPopupcollidersActive(true);
	}
	
	/// <summary>
	/// Raises the game reset event
	/// </summary>
	public void OnGameRestart()
	{
		// reset for popup menus
		NGUIHelper.OnUITweenPosition(popupButton, 0f, 
										new Vector2(-576f, 0f), 
										new Vector2(-576f, 0f), 
										-1);
		
		gLevel = 0;
		gLives = 0;
		gScore = 0;
		gTimes = 0;
		gCoins = 0;
		gCargo = 0;
		gCargoMax = 0;
		originalLives = 0;
		// Rebuilt from the zeroed gTimes so the label reads 00:00.
		dispTime = System.TimeSpan.FromSeconds(gTimes);
		scoreCount = 0;
		
		// get life icons
		if (lives.Length > 0)
		{
			// The life count starts at the number of icons assigned, e.g. three icons give three
			// lives. With no icons it stays zero.
			gLives = lives.Length;
			
			for (int iLifeCount = 0; iLifeCount < lives.Length; iLifeCount ++)
			{
				lives[iLifeCount].active = true;
			}
		}
		
	    // reset the numbers
		if (txtScore != null)
			txtScore.text = "0";
		
		if (txtLives != null)
			txtLives.text = gLives.ToString();
		
		if (txtLevel != null)
			txtLevel.text = "0";

		if (txtTimes != null)
			txtTimes.text = string.Format("{0:00}" + ":" +"{1:00}", dispTime.Minutes, dispTime.Seconds);
	}
	
	/// <summary>
	/// Raises the score update event
	/// </summary>
	public void OnScoreUpdate(int amount)
	{
		// Negative amounts subtract, and the total never drops below zero.
		gScore += amount;
		
		// update text score
		if (gScore <= 0) gScore = 0;
		if (txtScore) txtScore.text = gScore.ToString();
	}
	
	/// <summary>
	/// Raises the distance update event
	/// </summary>
	public void OnDistanceUpdate(int amount)
	{
		gDistance = amount;
		
		// update text score
		if (gDistance <= 0) gDistance = 0;
		txtDistance.text = gDistance.ToString();
	}
	
	/// <summary>
	/// Raises the level update event
	/// </summary>
	public void OnLevelUpdate(int amount)
	{
		// After any update the level is never below 1, even from the reset value of zero.
		gLevel += amount;
		
		// update text level
		if (gLevel <= 0) gLevel = 1;
		txtLevel.text = gLevel.ToString();
	}
	
	/// <summary>
	/// Raises the lives update event
	/// </summary>
	public void OnLivesUpdate(int amount)
	{
		originalLives = gLives;
		// The previous count is kept for OnAnimateLives to pick the icon to blink. The new count
		// is then held to 0..3, one per icon.
		gLives += amount;
		
		// Clamp the lives with allowable values
		gLives = Mathf.Clamp(gLives, 0, 3);
		
		// display UI icons
		if (Mathf.Min(originalLives, gLives) <= lives.Length - 1 && animateLives == false)
		{
			// With animateLives off, only the icon at the lower of the old and new counts changes:
			// shown on a gain, hidden on a loss. The check above skips indexes past the icon array.
			lives[Mathf.Min(originalLives, gLives)].active = amount > 0;
		}

		// update text 
		if (txtLives) txtLives.text = gLives.ToString();
	}
	
	/// <summary>
	/// Raises the cargo update event
	/// </summary>
	public void OnCargoUpdate(int amount)
	{
		gCargo += amount;
		
		// update text amount
		if (txtCargo) txtCargo.text = gCargo.ToString();
	}
	
	/// <summary>
	/// Raises the cargo max update event
	/// </summary>
	public void OnCargoMaxUpdate(int amount)
	{
		gCargoMax += amount;
		
		// update text amount
		if (txtCargoMax) txtCargoMax.text = gCargoMax.ToString();
	}
	
	/// <summary>
	/// Raises the time update event
	/// </summary>
	public void OnTimeUpdate(int amount)
	{
		gTimes += amount;
		// 720 seconds is 12:00, so two minute digits always suffice. For example, 95 seconds shows
		// 01:35.
		gTimes = Mathf.Clamp(gTimes, 0, 720); // restrict to 12 minutes max
		dispTime = System.TimeSpan.FromSeconds(gTimes);
		
		// update text amount
		txtTimes.text = string.Format("{0:00}" + ":" +"{1:00}", dispTime.Minutes, dispTime.Seconds);
	}
	
	/// <summary>
	/// Raises the coins update event
	/// </summary>
	public void OnCoinsUpdate(int amount)
	{
		gCoins += amount;
		
		// restrict to zero 
		if (gCoins < 0)
		{
			gCoins = 0;
		}
		
		// update text amount
		txtCoins.text = gCoins.ToString();
	}
	
	/// <summary>
	/// Raises the game over event
	/// </summary>
	public void OnGameOver()
	{
		// optionally show game over text with animation
		NGUIHelper.OnUILabelSetText(txtGameMessage, "Game Over!");
		// Game over slides in from y 450 to -20 and is not moved back out.
		NGUIHelper.OnUITweenPosition(txtGameMessage, 1f, 
										new Vector2(0f, 450f), 
										new Vector2(0f, -20f), 
										-1);
	}
	
	/// <summary>
	/// Toggles icon active between on/off
	/// </summary>
	public void ToggleIconActive(GameObject iconOn, GameObject iconOff)
	{
		// If neither icon is active, nothing changes.
		if (iconOn.active)
		{
			iconOn.SetActiveRecursively(false);
			iconOff.SetActiveRecursively(true);
		}
		else if (iconOff.active)
		{
			iconOff.SetActiveRecursively(false);
			iconOn.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Raises the animate game message event
	/// </summary>
	public void OnAnimateGameMessage(string message)
	{		
		// Each call starts a separate coroutine, so overlapping messages tween the same label at
		// once.
		StartCoroutine(AnimateGameMessage(message));
	}
	
	// show player message
	private IEnumerator AnimateGameMessage(string message)
	{	
		// show message
		NGUIHelper.OnUILabelSetText(txtGameMessage, message);
		NGUIHelper.OnUITweenPosition(txtGameMessage, 1f, 
										new Vector2(0f, 450f), 
										new Vector2(0f, 100f));
		// The wait equals the tween's 1f duration argument, so sliding out starts as the label
		// reaches y 100.
		yield return new WaitForSeconds(1f);
		
		// animate out
		NGUIHelper.OnUITweenPosition(txtGameMessage, 1f, 
										new Vector2(0f, 100f), 
										new Vector2(0f, 450f));

	}
	
	/// <summary>
	/// Raises the animate score event
	/// </summary>
	public void OnAnimateScore(int amount)
	{		
		// Each event starts its own coroutine; the total changes at once and only the label lags
		// behind it.
		StartCoroutine(AnimateScore(amount));
	}
	
	// method to tick score text
	private IEnumerator AnimateScore(int amount)
	{
		// add new amount to current count
		gScore += amount;
		if (gScore <= 0) gScore = 0;
		
		while (true)
		{
			// animate score count up
			if (scoreCount < gScore - 1)
			{
				// Eases a tenth of the remaining gap each frame: from 0 toward 100 the label shows
				// 10, 19, 27 and so on, and easing stops once within 1 of the total.
				scoreCount -= (scoreCount - gScore) * 0.1f;
				txtScore.text = Mathf.Round(scoreCount).ToString();
			}
			// clean up at the end
			else
			{
				// The last frame shows the exact total, so no rounding from the easing is left on
				// screen.
				txtScore.text = gScore.ToString();
				break;
			}

			yield return new WaitForEndOfFrame();
			
		}
		
	}	
	
	/// <summary>
	///  Raises the animate object event
	/// </summary>
	public IEnumerator AnimateObjectActive(GameObject go, float delay,
										   int count, bool endState,
										   bool setsActiveRecursive)
	{
		// Toggles count times, delay seconds apart, then forces endState. A count of zero or less
		// only sets endState.
		int startCount = 0;
		// Starts true, so the first recursive toggle hides the object whatever its current state.
		bool stateBool = true;
		
		// stop when count threshold is reached
		while (startCount < count)
		{			
			// animate with 'SetActiveRecursively' for UI
			if (setsActiveRecursive)
			{
				stateBool = !stateBool;
				go.SetActiveRecursively(stateBool);
			}
			// animate with 'active' property for game objects with meshes
			else
			{
				// This branch toggles from the object's current state instead.
				go.active = !go.active;
			}
			
			// update loop
			yield return new WaitForSeconds(delay);
			startCount ++;
		}
		
		// set activity explictly again after coroutine is done
		if (setsActiveRecursive) go.SetActiveRecursively(endState);
		else go.active = endState;
		
	}	
	
	/// <summary>
	/// Raises the animate lives event
	/// </summary>
	/// <param name='delay'>
	/// Delay.
	/// </param>
	/// <param name='count'>
	/// Count.
	/// </param>
	public IEnumerator OnAnimateLives(float delay, int count)
	{
		// Blinks the changed icon count times, delay seconds apart, using originalLives from
		// OnLivesUpdate. It then rebuilds the icons to show exactly gLives. It needs at least
		// three icons, since indexes 0 to 2 are used directly.
		int startCount = 0;
		
		// blink UI icons
		while (startCount < count)
		{
			if (originalLives == 3 && gLives == 3)
			{
				lives[2].active = !lives[2].active;
			}
			
			if (originalLives == 3 && gLives == 2)
			{
				lives[2].active = !lives[2].active;
			}
			
			if (originalLives == 2 && gLives == 3)
			{
				lives[2].active = !lives[2].active;
			}
			
			if (originalLives == 2 && gLives == 1)
			{
				lives[1].active = !lives[1].active;
			}
			
			if (originalLives == 1 && gLives == 2)
			{
				lives[1].active = !lives[1].active;
			}
			
			if (gLives == 0)
			{
				lives[0].active = !lives[0].active;
			}
			
			// update loop
			yield return new WaitForSeconds(delay);
			startCount ++;
		}
		
		// hide all icons after loop
		for (int iLifeCount = 0; iLifeCount < lives.Length; iLifeCount ++)
		{
			// Everything is hidden first, so the final icons match gLives whatever state the
			// blinking left them in.
			lives[iLifeCount].active = false;
		}
		
		// show correct lives at end of blinking
		if (gLives == 1)
		{
			lives[0].active = true;
		}
		
		if (gLives == 2)
		{
			lives[0].active = true;
			lives[1].active = true;
		}
		
		if (gLives == 3)
		{
			lives[0].active = true;
			lives[1].active = true;
			lives[2].active = true;
		}
	}
	
	/// <summary>
	/// Raises the popup complete event
	/// </summary>
	private void OnPopupComplete()
	{
		// Colliders come back on here. The arrow is set to 90 degrees in state 0 and 270 in state
		// 1.
		SetPopupcollidersActive(true);
		
		// flip arrow
		if (popupMenuCtr == 0)
		{	
			popupArrow.localEulerAngles = new Vector3(0, 0, 90);
		}
		else if (popupMenuCtr == 1)
		{
			popupArrow.localEulerAngles = new Vector3(0, 0, 270);
		}
	}
	
	/// <summary>
	/// Raises the popup menu event
	/// </summary>
	private void OnPopupMenu()
	{
		// popup button
		if (popupMenuCtr == 0)
		{
			// popupMenuCtr flips between 0 and 1. State 1 means the button has slid from y 110
			// down to -210.
			popupMenuCtr = 1;
			NGUIHelper.OnUITweenPosition(popupButton, 1f, 
											new Vector2(-750f, 110f), 
											new Vector2(-750f, -210f), 
											-10);
			// Colliders stay off while the button moves, so another press cannot start a competing
			// tween.
			SetPopupcollidersActive(false);
		}
		else if (popupMenuCtr == 1)
		{
			popupMenuCtr = 0;
			NGUIHelper.OnUITweenPosition(popupButton, 1f, 
											new Vector2(-750f, -210f), 
											new Vector2(-750f, 110f), 
											-1);
			SetPopupcollidersActive(false);
		}
	}
	
	/// <summary>
	/// Sets the popupColliders active property
	/// </summary>
	public void SetPopupcollidersActive(bool isActive)
	{
		// Start must have run first, because popupColliders is null until then.
		for(int i = 0; i < popupColliders.Length; i++)
		{
			popupColliders[i].enabled = isActive;
		}
	}

}
