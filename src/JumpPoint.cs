/*
 * Plays a voice clip when a jump starts; when it ends, tells the shared player's actions to stop
 * jumping, finding the player by tag if unset.
 */
using UnityEngine;

public class JumpPoint : MonoBehaviour 
{
	public Transform targetPoint;
	public iTweenEvent eventPoint;
	[HideInInspector] public Transform _tEventPoint;
		
	/// <summary>
	/// Static, so every JumpPoint shares one player; SetPlayer keeps only the first.
	/// </summary>
	protected static Player player;

	#region Unity Functions
	void Awake()
	{
		_tEventPoint = eventPoint.transform;
	}
	#endregion
	
	#region Public Functions
	public void SetPlayer(Player newPlayer)
	{
		if(player == null)
			player = newPlayer;
	}
	
	public void startJumping () 
	{
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Male Voice A 1 (attack)", 0.7f);
	}
	
	public void StopJumping () 
	{
		if(player == null)
		{
			// Throws if no object is tagged "Player".
			player =  GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		}
		player.playerActions.StopJumping(true);
	}
	#endregion
}
