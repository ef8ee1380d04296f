/*
 * Moves the ship one grid cell left or right at a time: Update reads a direction from the
 * horizontal axis, or from OnMoveLeft and OnMoveRight on iPhone, and starts the move coroutine,
 * which lerps to the next cell and clears input. isMoving keeps a second step from starting
 * mid-move, and doMovement lets Ship freeze stepping while dying.
 */
using UnityEngine;
using System.Collections;

class GridMove : MonoBehaviour {
    private enum Orientation { Horizontal, Vertical };
	private float moveSpeed = 3f;
	private float gridSize = 2f;
	private Orientation gridOrientation = Orientation.Horizontal;
	private bool allowDiagonals = false;
	private bool correctDiagonalSpeed = true;
	
	[HideInInspector]
	public Vector2 input;
	[HideInInspector]
	public bool isMoving = false;
	[HideInInspector]
	public bool doMovement = true;
	
	private Vector3 startPosition;
	private Vector3 endPosition;
	private float t;
	private float factor;
	
	private float touchDirection;
    public AnimationClip moveLeftClip;
    public AnimationClip moveRightClip;
	private Animation aComponent;
	
    void Start() {
		// Speed is read once here, so a speed changed later applies only to ships started
		// afterwards.
		if( GameManager.Instance.gSpeed == GameManager.GameSpeed.NORMAL )
		{
			moveSpeed = 3f;
		}
		if( GameManager.Instance.gSpeed == GameManager.GameSpeed.FAST ) 
		{
			moveSpeed = 5f;
		}
		
        aComponent = this.GetComponent < Animation > ();
        aComponent["ShipRollLeft"].speed = 2f;
        aComponent["ShipRollRight"].speed = 2f;
    }
    
	public void Update() 
	{
		if (!isMoving && doMovement) 
		{
            if( Application.platform == RuntimePlatform.IPhonePlayer ) 
			{
				input = new Vector2( touchDirection, 0.0f );
            }
            else 
			{
            	input = new Vector2( Input.GetAxis( "Horizontal" ), 0.0f);
            }
			
			if ( !allowDiagonals ) 
			{
				if ( Mathf.Abs(input.x) > Mathf.Abs(input.y) )
				{
					input.y = 0;
				} 
				else
				{
					input.x = 0;
				}
			}
			
			// Prevent Movement off screen
			input.x = !(input.x < 0 && transform.position.x == -6.0f) ? input.x : 0;
			// Exact equality works because Vector3.Lerp clamps t at 1, so each step ends exactly
			// on startPosition.x ± 2; at the -6 and 6 edges, input toward the edge is zeroed.
			input.x = !(input.x > 0 && transform.position.x == 6.0f) ? input.x : 0;
			if ( input != Vector2.zero ) 
			{
				StartCoroutine( move(transform) );
			}
		}
	}
	
	public IEnumerator move(Transform transform)
	{
		isMoving = true;
		startPosition = transform.position;
		t = 0;
		
		if ( gridOrientation == Orientation.Horizontal )
		{
			endPosition = new Vector3( startPosition.x + System.Math.Sign( input.x ) * gridSize, startPosition.y, startPosition.z + System.Math.Sign( input.y ) * gridSize); 
		} 
		else
		{
			endPosition = new Vector3( startPosition.x + System.Math.Sign( input.x ) * gridSize, startPosition.y + System.Math.Sign( input.y ) * gridSize, startPosition.z); 
		}
		
		if ( allowDiagonals && correctDiagonalSpeed && input.x != 0 && input.y != 0)
		{
			factor = 0.7071f;
		} 
		else
		{
			factor = 1f;
		}
		
		aComponent.Stop();
        aComponent.clip = (input.x < 0) ? moveLeftClip : moveRightClip;
	    aComponent.Play();
		
		while ( t < 1f )
		{
			// The rate is moveSpeed / gridSize per second: 3 / 2 reaches t 1 after about 0.67 s, 5
			// / 2 after 0.4 s; factor stays 1 because allowDiagonals is false.
			t += Time.deltaTime * (moveSpeed/gridSize) * factor;
			transform.position = Vector3.Lerp(startPosition, endPosition, t);
			
			yield return null; // allow the rest of the game to run
		}
		// Clearing input and touchDirection makes one touch produce one step.
		input = Vector2.zero;
		touchDirection = 0f;
		isMoving = false;
		
		yield return 0;
	}
	
	void OnMoveLeft()
	{
		touchDirection = -1;
	}
	
	void OnMoveRight()
	{
		touchDirection = 1;
	}
}
