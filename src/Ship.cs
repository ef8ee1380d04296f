/*
 * Drives the ship forward along z while moving is enabled and lives remain, reports distance each
 * frame and announces a new best distance or score once per ship. On EntityDeath, PlayerDeath
 * hides and stops the ship, then respawns it after delays or triggers game over. startMovement is
 * the switch Weapon reads and the popup event flips.
 */
using UnityEngine;
using System.Collections;

public class Ship : MonoBehaviour
{
	[HideInInspector]
	public bool startMovement = false;
	private Transform tfm;
	private GridMove gMove;
	private float zDist;
	public Transform spawnPosition;
	
	public GameObject deathPrefab;
	public AudioClip deathSound;
	
	public float shipSpeed = 3.0f;
	
	// fx on the ship
	public MeshRenderer mRenderer;
	public GameObject leftFlames;
	public GameObject rightFlames;
	
	// gui stuff
	private GUIManager guiManager;
	[HideInInspector]
	public GameObject shieldGO;
	private float curDistance;
	
	// keep track of records
	private int tempScore;
	private int tempDistance;
	private bool displayBestDistance = false;
	private bool displayBestScore = false;
	
	private void OnEnable( )
	{
		// Removal in OnDisable with a new delegate works because delegates compare equal by target
		// and method.
		GameEventManager.EntityDeath += new GameEventManager.GameEvent( OnEntityDeath );
		GameEventManager.GamePopupMenu += new GameEventManager.GameEvent( OnPopupMenu );
	}
	
	private void OnDisable( )
	{
		GameEventManager.EntityDeath -= new GameEventManager.GameEvent( OnEntityDeath );
		GameEventManager.GamePopupMenu -= new GameEventManager.GameEvent( OnPopupMenu );
	}
	
	private void Awake( )
	{
		tfm = transform;
	}
	
	private void Start( )
	{
		gMove = gameObject.GetComponent < GridMove > ();
		guiManager = GameObject.FindGameObjectWithTag( "GUIManager" ).GetComponent < GUIManager > ();
		shieldGO = GameObject.FindGameObjectWithTag( "PlayerShield" );
		shieldGO.SetActiveRecursively( false );
		shieldGO.collider.enabled = false;
		
		zDist = 0f;
		curDistance = 0f;
		// Records are read once: "dScore" + 0 builds the key dScore0, and sScore0 likewise; a
		// missing key gives 0, which disables the new-record message.
		tempDistance = PlayerPrefs.GetInt( "dScore" + 0 );
		tempScore = PlayerPrefs.GetInt( "sScore" + 0 );
		displayBestDistance = false;
		displayBestScore = false;
		
	    if( GameManager.Instance.gSpeed == GameManager.GameSpeed.NORMAL )
		{
			shipSpeed = 3f;
		}
		if( GameManager.Instance.gSpeed == GameManager.GameSpeed.FAST ) 
		{
			shipSpeed = 5f;
		}
	}
	
	private void Update( )
	{
		if( startMovement && GameManager.Instance.PlayerLives != 0 )
		{
			zDist = tfm.position.z;
			// The cast applies before the multiply: z 12.7 becomes 12 and reports 1200.
			GameEventManager.TriggerGameDistanceUpdate( (int)zDist * 100 );
			
			// curDistance holds distance from earlier lives, because each respawn moves z back to
			// spawn; with 30 banked and z 12.7, (12 + 30) * 100 = 4200 is compared to the record.
			if( GameManager.Instance.gMode == GameManager.GameMode.METERS && ((int)zDist + (int)curDistance) * 100 > tempDistance && tempDistance != 0 && !displayBestDistance ) 
			{
				displayBestDistance = true;
				guiManager.OnAnimateGameMessage( "New Best Distance!"  );
				AudioHelper.CreatePlayAudioObject( GameManager.Instance.highScoreSound );
			}
			
			if( GameManager.Instance.gMode == GameManager.GameMode.POINTS && GameManager.Instance.GameScore > tempScore && tempScore != 0 && !displayBestScore ) 
			{
				displayBestScore = true;
				guiManager.OnAnimateGameMessage( "New High Score!" );
				AudioHelper.CreatePlayAudioObject( GameManager.Instance.highScoreSound );
			}
			
			// Translate moves in local space, so this follows the ship's own forward axis.
			tfm.Translate( 0.0f, 0.0f, shipSpeed * Time.deltaTime );
		}
	}
	
	// death and respawn routines
	private void OnEntityDeath( )
	{
	    StartCoroutine( PlayerDeath() );
	}
	
	public IEnumerator PlayerDeath( )
	{
		guiManager.SetPopupcollidersActive( false );
		GameEventManager.TriggerGameLivesUpdate( -1 );
		StartCoroutine( guiManager.OnAnimateLives( 0.1f, 6 ) );
		// Forward motion, grid stepping, the collider and the visuals all stop before the wait, so
		// the ship takes no collisions while dying.
		SetMovementState( false );
		gMove.doMovement = false;
		collider.enabled = false;
		mRenderer.enabled = false;
		leftFlames.SetActiveRecursively( false );
		rightFlames.SetActiveRecursively( false );
		Instantiate( deathPrefab, tfm.position, Quaternion.identity );

		AudioHelper.CreatePlayAudioObject( deathSound, 0.5f, false, "Audio-ShipDestroy" );
		
		yield return new WaitForSeconds( 2.0f ); // wait for death animation to finish
		
	    if( GameManager.Instance.PlayerLives != 0 )
	    {
			// Distance is banked before moving back to spawn; otherwise this life's travel would
			// be lost from the best-distance check.
			curDistance += zDist;
			tfm.position = spawnPosition.position; // respawn player
			yield return new WaitForSeconds( 0.01f );
			GameEventManager.TriggerGameReset(); // reset enemies
			collider.enabled = true;
			mRenderer.enabled = true;
			leftFlames.SetActiveRecursively( true );
			rightFlames.SetActiveRecursively( true );
			gMove.doMovement = true;
			
			yield return new WaitForSeconds( 2.0f ); // let enemies clear
			
			// so we can't be instantly killed
			SetMovementState( true );
			guiManager.SetPopupcollidersActive( true );
			GameManager.Instance.InCollision = 0;
	    }
	    else 
	    {
	        // out of lives
	        GameEventManager.TriggerGameOver();
			GameEventManager.TriggerGameHighScores();
	    }
	}
	
	// shield animations
	public IEnumerator AnimateShieldObject( float delay, int count, bool endState, bool setsActiveRecursive )
	{
		// Flashes the shield count times, one toggle per delay, then sets it and its collider to
		// endState. Example: count 6, delay 0.1 gives six toggles over 0.6 s, and starting shown,
		// the last toggle leaves it shown before endState applies.
		int startCount = 0;
		bool stateBool = true;
		
		shieldGO.SetActiveRecursively( stateBool );
		
		while( startCount < count )
		{
			if( setsActiveRecursive )
			{
				stateBool = !stateBool;
				shieldGO.SetActiveRecursively( stateBool );
			} 
			else
			{
				// Without recursion only the root's active flag flips, so children keep their own
				// state.
				shieldGO.active = !shieldGO.active;
			}
			yield return new WaitForSeconds( delay );
			startCount++;
		}
		
		if( setsActiveRecursive )
		{
			shieldGO.SetActiveRecursively( endState );
			shieldGO.GetComponent<Collider>().enabled = endState;
		} 
		else
		{
			shieldGO.SetActiveRecursively( endState );
			shieldGO.GetComponent<Collider>().enabled = endState;			
		}
	}
	
	// movement routines
	public void SetMovementState( bool doesMove )
	{
		startMovement = doesMove;
	}
	
	private void OnPopupMenu( )
	{
		// Each popup event flips forward motion, so one open and one close return to the earlier
		// state.
		startMovement = ! startMovement;
		SetMovementState( startMovement );
	}
}
