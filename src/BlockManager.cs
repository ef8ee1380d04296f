/*
 * Keeps a row of three obstacles or pickups in random lanes ahead of the player, and rebuilds it
 * further along once it is reached. Start records the row's local position, finds the
 * LevelManager-tagged object and the player Ship, and builds the first row. Each frame, Update
 * compares positions and may call RecycleBlocks, which moves this transform, destroys everything
 * in the blocks list and calls BuildGameBlocks. The GameReset event runs the same recycle back at
 * the starting position.
 */
using UnityEngine;
using System.Collections.Generic;



public class BlockManager : MonoBehaviour
{
	public GameObject[] blockPrefabs;
	public GameObject[] pickupPrefabs;
	
	public bool drawDebugLine;
	
	private Transform tfm;
	/// <summary>
	/// Holds every object spawned by BuildGameBlocks, blocks and pickups alike, so RecycleBlocks
	/// can destroy the whole row before rebuilding it.
	/// </summary>
	private List<GameObject> blocks;
	private Transform[] blockPositions;
	private GameObject lmTransform;
	private RaycastHit hit;
	
	private Ship ship;
	
	/// <summary>
	/// Set just before recycling and cleared again at the end of BuildGameBlocks, within the same
	/// call.
	/// </summary>
	private bool reset = false;
	
	private Vector3 startPosition = Vector3.zero;
	
	private void OnEnable()
	{
		//subscribe function handler to game event
    	GameEventManager.GameReset += OnGameReset;
		
	}
	
	private void OnDisable()
	{
		//unsubscribe function handler to game event
    	GameEventManager.GameReset -= OnGameReset;
	}
	
	private void Awake()
	{
		tfm = transform;
	}
	
	private void Start()
	{
		startPosition = tfm.localPosition;
		lmTransform = GameObject.FindGameObjectWithTag("LevelManager");
		ship = GameObject.FindGameObjectWithTag("Player").GetComponent<Ship>();
		
		blocks = new List<GameObject>();
		BuildGameBlocks();
	}
	
	private void Update()
	{
		// Only the z gap matters here. Once the ship is moving and the LevelManager object comes
		// within 2 units of this row, the row jumps 32 units ahead of its local z, for example
		// from 10 to 42. That puts it out of range, so it does not fire again next frame.
		Vector3 blockPos = lmTransform.transform.position - tfm.position;
		
		//block will be destroyed/recreated if passed this point
		if(ship.startMovement == true && reset == false && Mathf.Abs(blockPos.z) < 2) {
			reset = true;
			RecycleBlocks(new Vector3(0, 0, 32 + tfm.localPosition.z));			
		}
			
	}
	
	private void OnGameReset()
	{
		RecycleBlocks(startPosition);
	}
	
	private void RecycleBlocks(Vector3 floorPosition)
	{
		tfm.localPosition = floorPosition;
		
		// Going through the list also removes pickups, even though they are not children of this
		// transform.
		for(int i = 0; i < blocks.Count; i++)
			Destroy(blocks[i]);
		
		blocks.Clear();
		BuildGameBlocks();
	}
	
	/// <summary>
	/// Draws totalIndexes distinct values without replacement by removing each pick from ranList,
	/// so the caller's list shrinks. totalIndexes must not exceed the list's count, or the indexing
	/// throws.
	/// </summary>
	private int[] GetRandomIndexes(int totalIndexes, List<int> ranList)
	{
		int[] ranArray = new int[totalIndexes];
		
		for(int i = 0; i < totalIndexes; i++)
		{
			//[ get a random number
			int newRan = Random.Range(0, ranList.Count);
			//[ get a number using the random number from the List
			ranArray[i] = ranList[newRan];
			//[ remove new randomLineIndex from list
			ranList.RemoveAt(newRan);
		}
		
		return ranArray;
	}
	
	
	private void BuildGameBlocks()
	{
		// Seven lanes two units apart; three distinct ones are picked per row, so no two objects
		// share a lane.
		List<int> posList = new List<int>();
		posList.Add(-6);
		posList.Add(-4);
		posList.Add(-2);
		posList.Add(0);
		posList.Add(2);
		posList.Add(4);
		posList.Add(6);
		
		int[] ranIndexes = GetRandomIndexes(3, posList);
		
		for(int i = 0; i < 3; i++) {
			
			// The checks run from the highest threshold down, giving about 1% pickupPrefabs[2], 3%
			// pickupPrefabs[1], 2% pickupPrefabs[0], 14% blockPrefabs[3], 25% blockPrefabs[2], 15%
			// blockPrefabs[1] and 40% blockPrefabs[0]. For example, 0.95 falls in the 0.94 band.
			float newRandom = Random.value;
			
			if(newRandom >= 0.99f) {
				// The row's local z is used as the world z of the spawn, at a fixed height of
				// 0.55.
				GameObject lifePickup = Instantiate(pickupPrefabs[2], new Vector3(ranIndexes[i],0.55f, tfm.localPosition.z), Quaternion.identity) as GameObject;
			
				if(lifePickup != null) {
					// Pickups go under the scene root, so unlike blocks they do not follow this
					// transform.
					lifePickup.transform.parent = tfm.root;
					blocks.Add(lifePickup);
				}
			}
			else if(newRandom >= 0.96f) {
				GameObject shieldPickup = Instantiate(pickupPrefabs[1], new Vector3(ranIndexes[i],0.55f, tfm.localPosition.z), Quaternion.identity) as GameObject;
			
				if(shieldPickup != null) {
					shieldPickup.transform.parent = tfm.root;
					blocks.Add(shieldPickup);
				}
			}
			else if(newRandom >= 0.94f) {
				GameObject bombPickup = Instantiate(pickupPrefabs[0], new Vector3(ranIndexes[i],0.55f, tfm.localPosition.z), Quaternion.identity) as GameObject;
			
				if(bombPickup != null) {
					bombPickup.transform.parent = tfm.root;
					blocks.Add(bombPickup);
				}
			}			
			else if(newRandom >= 0.8) {
				GameObject block = Instantiate(blockPrefabs[3], new Vector3(ranIndexes[i],0.55f, tfm.localPosition.z), Quaternion.identity) as GameObject;
			
				if(block != null) {
					// Blocks are children of this transform and move with it.
					block.transform.parent = tfm;
					blocks.Add(block);
				}
			}
			else if(newRandom >= 0.55f) {
				GameObject block = Instantiate(blockPrefabs[2], new Vector3(ranIndexes[i],0.55f, tfm.localPosition.z), Quaternion.identity) as GameObject;
			
				if(block != null) {
					block.transform.parent = tfm;
					blocks.Add(block);
				}
			}
			
			else if(newRandom >= 0.4) {
				GameObject block = Instantiate(blockPrefabs[1], new Vector3(ranIndexes[i],0.55f, tfm.localPosition.z), Quaternion.identity) as GameObject;
			
				if(block != null) {
					block.transform.parent = tfm;
					blocks.Add(block);
				}
			}
			else {
				GameObject block = Instantiate(blockPrefabs[0], new Vector3(ranIndexes[i],0.55f, tfm.localPosition.z), Quaternion.identity) as GameObject;
			
				if(block != null) {
					block.transform.parent = tfm;
					blocks.Add(block);
				}
				
				
			}
			
			
		}
		
		reset = false;
		
	}
}
