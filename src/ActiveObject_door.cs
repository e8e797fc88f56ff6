using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// Door that opens directly or through a randomly picked minigame, then removes its own clickable
/// object.
/// </summary>
public class ActiveObject_door : ActiveObject {
	/// <summary>
	/// Obiekt collidera, ktory ustawiamy na true jak mozna przejsc
	/// </summary>
	public GameObject colliderOpened;
	/// <summary>
	/// Obiekt samych drzwi
	/// </summary>
	public GameObject doorObject;
	/// <summary>
	/// Rodzaj materialu i dzwieku drzwi
	/// </summary>
	public Type_material type_material;
	/// <summary>
	/// Tablica przechowujaca minigierki jakie moga pojawic sie w tych drzwiach
	/// </summary>
	public GameObject[] activeGames;
	/// <summary>
	/// Nazwa animacji jaka ma byc odpalona
	/// </summary>
	public string doorAnimationName;
	/// <summary>
	/// Czy po animacji otwarcia nalezy usunac komponent animacji drzwi
	/// </summary>
	public bool shouldDestroyAfter;
	
	/// <summary>
	/// The last active game.
	/// </summary>
	protected int lastActiveGame = int.MaxValue;
	
	void OnMouseDown()
	{
		if(player == null)
			player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

		if(player.CanMakeAction(true))
		{
			if(player.playerInterface.activeObject!=null)
			{
				player.playerInterface.ClearActiveObject();
			}
			player.playerInterface.SetActiveObject(this);
		}
	}
	
	void OnMouseUp()
	{
		if(player.CanMakeAction(true))
		{
			player.playerInterface.FinishActiveObject();
		}
	}

	/// <summary>
	/// Uzycie obiketu na tym.
	/// </summary>
	public override void UseAction()
	{
		if(player == null)
			player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
			
		if(activeGames.Length>0)
		{
			player.StopEnemies();
			player.gameCamera.gameObject.SetActive(true);
			player.gameCamera.enabled = true;
			player.playerInterface.turnOffInterface();
			// The minigame is picked once and reused, so retrying the same door always gives the
			// same minigame.
			if(lastActiveGame == int.MaxValue)
				lastActiveGame = Random.Range(0, activeGames.Length);
			// The minigame is spawned at height 50, away from the level, and gets its player and
			// door before PrepareGame runs.
			MiniGame_core executingScript = ((GameObject)Instantiate(activeGames[lastActiveGame].gameObject, new Vector3(0,50,0), Quaternion.identity)).GetComponent<MiniGame_core>();
			
			executingScript.player = player;
			executingScript.activeObject = this;
			executingScript.PrepareGame();
		}
		else
			afterSucces(true);
	}

	/// <summary>
	/// Poprawne zachowanie po otwarciu drzwi.
	/// </summary>
	/// <param name="useFullScript">True - odtwarza dzwieki oraz dodaje experience.</param>
	public override void afterSucces(bool useFullScript)
	{
		// Enabling the opened collider is what makes the doorway passable.
		if(colliderOpened)
			colliderOpened.SetActive(true);

		doorObject.GetComponent<Animation>().Play(doorAnimationName);
		// The Animation component is removed only after a delay so that the opening animation can
		// finish first.
		if(shouldDestroyAfter)
		{
			DoorDestroyAfterAnimation doorScript = doorObject.GetComponent<DoorDestroyAfterAnimation>();
			if(doorScript)
				doorScript.StartCoroutine(doorScript.DestroyThatAnimation());
		}
		if(useFullScript)
		{
			// Materials other than metal and wood play no sound.
			switch(type_material)
			{
			case Type_material.metal: MasterAudio.PlaySound("Door 1 (metal open)"); break;
			case Type_material.wood: MasterAudio.PlaySound("Door 2 (wood open)"); break;
			}
			PlayerGainExperience();
		}
		// Only this clickable object is destroyed; the door model and the opened collider stay in
		// place.
		Destroy(gameObject);
	}
}
