using UnityEngine;

/// <summary>
/// Reacts to trigger hits from the player, bullets and big bombs; the prefab's clone name decides
/// what a bullet hit does.
/// </summary>
public class Block : MonoBehaviour
{
	public GameObject exploPrefab;
	public int pointWorth;
	
	private GameObject parentGUI;
	private GameObject pointObj;
	
	private Ship playerShip;
	private GUIManager guiManager;
	
	private void Start()
	{
		parentGUI = GameObject.FindGameObjectWithTag("GUIParent");
		guiManager = GameObject.FindGameObjectWithTag("GUIManager").GetComponent<GUIManager>();
		playerShip = GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>();
	}
	
	private void CollidedWithPlayer()
	{
		// With the shield up the hit costs the shield and destroys this block instead of the
		// player.
		if(playerShip.shieldGO.active == true) {
			
			//[decativate shield
			playerShip.shieldGO.SetActiveRecursively(false);
			//sound
			AudioHelper.CreatePlayAudioObject(GameManager.Instance.shieldDownSound, 1f, false, "Audio-Shield Down");
			//particle
			Instantiate(exploPrefab, transform.position, Quaternion.Euler(-90.0f, 0f, 0f));
			//sound
			AudioHelper.CreatePlayAudioObject(GameManager.Instance.blockDeathSound, 1f, false, "Audio-BlockDestroy");
			//split mesh
			if(GetComponent<SplitMeshIntoTriangles>()) {
				// The split coroutine runs on this object, so the block is not destroyed here when
				// it has a splitter.
				StartCoroutine(GetComponent<SplitMeshIntoTriangles>().SplitMesh());
			} else {
				Destroy(gameObject);
			}
			
			// Clears the collision counter so the next block touch is handled again after a
			// shielded hit.
			GameManager.Instance.InCollision = 0;
			
		} else {
			
			// Without a shield the hit goes out as an entity death event; the counter is not reset
			// on this path.
			GameEventManager.TriggerEntityDeath();
		}
		
		
	}
	
	/// <summary>
	/// Shared by bullet and big bomb hits; the collider is disabled first so one block never scores
	/// or pays out twice.
	/// </summary>
	private void CollidedWithBullet()
	{
		//[deactivate
		collider.enabled = false;
		
		//particle
		Instantiate(exploPrefab, transform.position, Quaternion.Euler(-90.0f,0,0));
		//sound effect
		AudioHelper.CreatePlayAudioObject(GameManager.Instance.blockDeathSound, 1f, false, "Audio-BlockDestroy");
		
		// Matches Unity's "(Clone)" suffix on instantiated prefabs; renaming a prefab or the
		// spawned object drops it out of every case.
		switch(gameObject.name) {
			
		case "Life(Clone)":
			
			//[inc life
			GameEventManager.TriggerGameLivesUpdate(1);
			//[el effect
			StartCoroutine(guiManager.OnAnimateLives(0.1f, 6));
			//sound
			AudioHelper.CreatePlayAudioObject(GameManager.Instance.extraLifeSound, 1f, false, "Audio-ExtraLife");
			//split mesh
			StartCoroutine(GetComponent<SplitMeshIntoTriangles>().SplitMesh());
			break;
		
		case "Lightning(Clone)":
			// A shot shield pickup turns the player's shield on rather than damaging anything.
			playerShip.shieldGO.SetActiveRecursively(true);
			Destroy(gameObject);
			AudioHelper.CreatePlayAudioObject(GameManager.Instance.shieldSound, 1f, false, "Audio-Shield Up");
			break;
			
		case "Bomb(Clone)":
			//add big bomb at block's position
			Instantiate(GameManager.Instance.bigBombPrefab, transform.position, Quaternion.identity);
			Destroy(gameObject);
			break;
		
		case "Block0(Clone)":
			BlockDestroyEffect();
			break;
		case "Block1(Clone)":
			BlockDestroyEffect();
			break;
		case "Block2(Clone)":
			BlockDestroyEffect();
			break;
		case "Block3(Clone)":
			BlockDestroyEffect();
			break;
		}
		
	}
	
	/// <summary>
	/// Points and floating text only appear in points mode; in distance mode a block just splits.
	/// </summary>
	private void BlockDestroyEffect()
	{
		StartCoroutine(GetComponent<SplitMeshIntoTriangles>().SplitMesh());
		
		//[ if game mode is points
		if(GameManager.Instance.gMode == GameManager.GameMode.POINTS) {
		//[ Instantiate points total gui
		pointObj = Instantiate(GameManager.Instance.pointsPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		
		//[ push points to manager
		GameEventManager.TriggerGameScoreUpdate(pointWorth);
			
		// [if point worth is max
		if(pointWorth == 1000)
			AudioHelper.CreatePlayAudioObject(GameManager.Instance.maxPointsSound, 1f, false, "Audio-MaxPoints");
			
		// [if points gui is not NULL
		if(pointObj != null)
		{	
		// parent to the GUI
		pointObj.transform.parent = parentGUI.transform;

		//[ set point gui scale to 20
		NGUIHelper.OnUITweenScale(pointObj, 0f, new Vector2(0,0), new Vector2(20,20), -20);
		
		//floating text
		FloatingText ft = pointObj.GetComponent<FloatingText>();
		
		//floating text target
		ft.target = gameObject;
		
		//[ set point text to pointWorth + "+"
		NGUIHelper.OnUILabelSetText(pointObj, pointWorth + "+");
		
		//[ set point gui color from clear to white
		NGUIHelper.OnUITweenColor(pointObj, 0.5f, Color.clear, Color.white);
		
		//[ if point WORTH is max
		if(pointWorth == 1000)
				NGUIHelper.OnUITweenScale(pointObj, 0f, new Vector2(20,20), new Vector2(90,90), -20);
		
		// Larger worths get a larger pop; any worth other than 50, 500 or 1000 keeps the base
		// scale of 20.
		if(pointWorth == 500)
				NGUIHelper.OnUITweenScale(pointObj, 0f, new Vector2(20,20), new Vector2(70,70), -20);
		
		if(pointWorth == 50)
				NGUIHelper.OnUITweenScale(pointObj, 0f, new Vector2(20,20), new Vector2(50,50), -20);
		
		//[ animate points gui position up from 0,0 to 0,150
		
		NGUIHelper.OnUITweenPosition(pointObj, 1, new Vector2(0,0), new Vector2(0,150), -20);
		
		
		}
		
		}
	}
	
	/// <summary>
	/// Bullets are destroyed on contact, big bombs are not, so one bomb can clear several blocks.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		string tag = other.tag;
		
		switch(tag) {
			
			case "Player":
				// Counts overlapping player contacts so only the first one in a collision is
				// handled.
				GameManager.Instance.InCollision++;
				if(GameManager.Instance.InCollision == 1) {
					CollidedWithPlayer();
				}
			break;
			
			case "Bullet":
				Destroy(other.gameObject);
				CollidedWithBullet();
			break;
			
			case "BigBomb":
				CollidedWithBullet();
			break;
		}
	}
}
