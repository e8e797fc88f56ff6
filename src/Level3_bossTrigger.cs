/*
 * Starts the level 3 boss fight once, when a collider tagged Player or PlayerShadow enters, and
 * removes the trigger if the boss object is gone or already dead. On entry it walks the player to
 * the trigger and calls StartBossFight on the Boss_03_skeletonKing fetched in Awake. One second
 * later it closes the door, enables the door collider hidden in Start and destroys itself.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;

public class Level3_bossTrigger : MonoBehaviour
{
	public GameObject doorColliderToShow;
	public GameObject closeDoor;
	public GameObject bossObject;
	protected Boss_03_skeletonKing skeletonKingScript;
	/// <summary>
	/// Set on first entry so that entries during the one-second wait before destruction cannot
	/// start the fight again.
	/// </summary>
	protected bool isUsed = false;
	
	
	void Awake()
	{
		this.skeletonKingScript = bossObject.GetComponent<Boss_03_skeletonKing>();
	}

	void Start()
	{
		this.doorColliderToShow.SetActive(false);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(this.skeletonKingScript.enemyGO == null || this.skeletonKingScript.enemyStats.isDead == true)
		{
			this.DestroyThat();
		}
		else if(this.isUsed == false && other.tag == "Player")
		{
			this.isUsed = true;
			
			Player player = other.GetComponent<Player>();
			player.playerActions.MoveCharacter(this.gameObject.transform.position);
			
			this.skeletonKingScript.StartBossFight();

			StartCoroutine(this.CloseDoorAfterDelay());
		}
		else if(this.isUsed == false && other.gameObject.tag == "PlayerShadow")
		{
			this.isUsed = true;
			
			Player player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
			player.playerActions.MoveCharacter(this.gameObject.transform.position);
			
			this.skeletonKingScript.StartBossFight();
			
			StartCoroutine(this.CloseDoorAfterDelay());
		}
	}

	public void DestroyThat()
	{
		this.isUsed = true;
		Destroy(this.gameObject);
	}

	protected IEnumerator CloseDoorAfterDelay()
	{
		yield return new WaitForSeconds(1f);

		this.closeDoor.GetComponent<Animation>().Play("close-out");
		MasterAudio.PlaySound("Door 1 (metal close)", 1f, 1f, 0f, null, false);
		this.doorColliderToShow.SetActive(true);

		Destroy(this.gameObject);
	}
}
