/*
 * Moves a short-lived shadow along a NavMeshAgent path toward a target while the player object is
 * hidden and the main camera follows the shadow. MoveToTarget hides the player and starts the
 * path; player must be assigned before then. Update ends the shadow on arrival with an attack,
 * without one after MAX_LIFE_TIME, or after one second if it stalls or stays touching one object
 * too long. DestroyShadow shows the player again, reports the end position to the player's actions
 * and destroys the shadow.
 */
using UnityEngine;

public class ShadowPlayer : MonoBehaviour
{
	protected const float MAX_LIFE_TIME = 6f;
	
	[HideInInspector]
	public Player player;
	
	protected Transform myTransform;
	protected NavMeshAgent myNavMesh;
	
	protected float currentLifeTime;
	
	/// <summary>
	/// Time spent touching the same object; it restarts when a contact begins or the touched object
	/// changes.
	/// </summary>
	protected float collisionTimer;
	protected GameObject collisionObject;
	
	[HideInInspector]
	public Vector3 currentCameraVelocity = new Vector3(0.0f, 0.0f, 0.0f);
	
	protected Transform _tTarget;
	protected Vector3 destiny;
	
	void Awake()
	{
		myTransform = gameObject.transform;
		myNavMesh = gameObject.GetComponent<NavMeshAgent>();
	}
	
	void Update()
	{
		currentLifeTime += Time.deltaTime;
		
		if(currentLifeTime > 0)
		{
			if(myNavMesh.remainingDistance <= 0.5f)
			{
				DestroyShadow(true);
				return;
			}	
		}
		
		if(currentLifeTime > MAX_LIFE_TIME)
		{
			DestroyShadow(false);
			return;
		}
		
		float moveSpeed = myNavMesh.velocity.magnitude / myNavMesh.speed;

		if(currentLifeTime >= 1)
		{
			if(moveSpeed <= 0.01f || collisionTimer >= Player.MIN_COLLISION_TIME_TO_STAY)
			{
				DestroyShadow(false);
				return;
			}
		}
		
		
		// The path is recomputed only when the target has moved.
		if(destiny != _tTarget.position)
		{
			destiny = _tTarget.position;
			myNavMesh.SetDestination(destiny);
		}
		
		Vector3 finalCameraPosition = myTransform.position + player.playerActions.cameraOffsetVector;
		if(player._tMainCamera.position != finalCameraPosition)
		{
			// The camera eases toward the shadow plus the player's camera offset, with 0.3 s
			// smoothing.
			player._tMainCamera.position = Vector3.SmoothDamp(player._tMainCamera.position, myTransform.position+player.playerActions.cameraOffsetVector, ref currentCameraVelocity, 0.3f);
		}
	}
	
	public void MoveToTarget(Transform target)
	{
		player.gameObject.SetActive(false);
		
		_tTarget = target;
		destiny = target.position;
		
		gameObject.GetComponent<Rigidbody>().WakeUp();
		gameObject.GetComponent<NavMeshAgent>().SetDestination(_tTarget.position);
	}
	
	protected void DestroyShadow(bool useAttack)
	{
		player.gameObject.SetActive(true);
		
		player.playerActions.ShadowStrike_Complete(myTransform.position, useAttack);
		
		Destroy(gameObject);
	}
	
	// --- COMPLEX STUCK TEST ---
	void OnCollisionEnter(Collision collision)
	{
		collisionTimer = 0f;
	}
	
	void OnCollisionStay(Collision collision)
	{
		if(collision.gameObject != collisionObject)
		{
			collisionObject = collision.gameObject;
			collisionTimer = 0f;
		}
		
		collisionTimer += Time.deltaTime;
	}
}
