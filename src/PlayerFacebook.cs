/*
 * Holds a login flag for a player; the constructor and OnInit are empty.
 */
using UnityEngine;

public class PlayerFacebook{
	
	protected Player player;
	
	[HideInInspector]
	public bool IsAuntificated = false; //Logged In
	
	public PlayerFacebook(){
		
	}
	
	private void OnInit(){
		
	}
	
}
