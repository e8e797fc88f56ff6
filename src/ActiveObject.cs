using UnityEngine;
using System.Collections;

/// <summary>
/// Base for every clickable object; the virtual actions either post a system message or do nothing
/// until a subclass overrides them.
/// </summary>
public class ActiveObject : MonoBehaviour {
	/// <summary>
	/// Rodzaj obiektu, ktory jest uzywany przez gracza.
	/// </summary>
	public Type_activeObject typeOfObject;

	/// <summary>
	/// Ile dodac punktow doswiadczenia graczowi za zdobycie tego przedmiotu.
	/// </summary>
	public int experienceToAdd;

	/// <summary>
	/// Punkty domyslnego ruchu obiektu.
	/// </summary>
	public Transform[] target_defaultMovement;

	/// <summary>
	/// True - jest to przedmiot do przeszukania z odleglosci.
	/// </summary>
	public bool searchFromDistance;

	/// <summary>
	/// True - przy przeszukaniu pokazywana jest wiadomosc o podanym ID.
	/// </summary>
	public bool showSearchMessage;

	/// <summary>
	/// ID wiadomosci pokazywanej przy przeszukaniu.
	/// </summary>
	public int identifierSearchMessage;

	/// <summary>
	/// GameObject, ktory nalezy odslonic po przeszukaniu.
	/// </summary>
	public GameObject searchObject;
	#region func
	/// <summary>
	/// Shared by all active objects; set lazily on first use, so any method that reads it before a
	/// click or lookup assumes some object already filled it.
	/// </summary>
	public static Player player = null;
	public static void TryToFindPlayer()
	{
			if( player == null)
				player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	}

	/// <summary>
	/// Clearing the previous selection before setting this one keeps only one active object
	/// selected at a time.
	/// </summary>
	void OnMouseDown() {
		TryToFindPlayer();
		if(player.CanMakeAction(true))
		{
			if(player.playerInterface.activeObject!=null)
			{
				player.playerInterface.ClearActiveObject();
			}
			player.playerInterface.SetActiveObject(this);
		}
	}
	
	/// <summary>
	/// Relies on player having been set by OnMouseDown or another active object; the order of Unity
	/// mouse events normally guarantees that.
	/// </summary>
	void OnMouseUp()
	{
		if(player.CanMakeAction(true))
		{
			player.playerInterface.FinishActiveObject();
		}
	}

	/// <summary>
	/// Uzycie obiektu aktywnego na przedmiocie typu zwyklego, wrzucalnego itp
	/// </summary>
	public virtual void UseAction()
	{
		player.SendSearchMessage(player.translator.systemWords[6], Vector3.zero);
	}

	/// <summary>
	/// Uzycie obiektu aktywnego na przedmiocie typu wroga
	/// </summary>
	/// <param name="useAssassinationAnyway">True - uzyj zabojstwa nawet gdy wrog juz walczy.</param>
	public virtual void UseAttack(bool useAssassinationAnyway = false)
	{
	}

	/// <summary>
	/// Rozbrajanie - wysyla wiadomosc systemowa.
	/// </summary>
	public virtual void DisarmAction()
	{
		player.SendSearchMessage(player.translator.systemWords[12], Vector3.zero);
	}

	/// <summary>
	/// Rozpoczynanie rozmowy
	/// </summary>
	public virtual void StartTalking()	{	}

	/// <summary>
	/// Zatrzymanie poruszania sie gracza po tym jak zaznaczy sie przedmiot.
	/// </summary>
	public virtual void StopAction()	{	}

	/// <summary>
	/// Wystartowanie poruszania sie gracza na przedmiot po tym jak zaznaczy sie przedmiot.
	/// </summary>
	public virtual void StartAction()	{	}

	/// <summary>
	/// Przeszukanie przedmiotu.
	/// </summary>
	public virtual void SearchAction()	{	
		// The unlock is tied to the message flag, so an object with showSearchMessage false never
		// reveals its searchObject.
		if(showSearchMessage)
		{
			player.SendSearchMessage(player.translator.searchWords[identifierSearchMessage], Vector3.zero);
			UnlockSearchObject();
		}
		else
			player.SendSearchMessage(player.translator.systemWords[5], Vector3.zero);
	}

	/// <summary>
	/// Przeskoczenie przepasci, jeziora itp
	/// </summary>
	public virtual void JumpAcross()	{	
		player.SendSearchMessage(player.translator.systemWords[7], Vector3.zero);
	}

	/// <summary>
	/// Unlock object after searching.
	/// </summary>
	public void UnlockSearchObject()	{	
		// Runs at most once: the reference is cleared afterwards, and an object that is already
		// active is left alone.
		if(searchObject && !searchObject.activeSelf)
		{
			searchObject.SetActive(true);
			InstantUsableObject instant = searchObject.GetComponent<InstantUsableObject>();
			// An instantly usable reward is applied and destroyed right away instead of staying in
			// the scene.
			if(instant)
			{
				instant.UseObject();
				Destroy(searchObject);
			}
			searchObject = null;
		}
	}
	
	/// <summary>
	/// Unlockuje klucz do drzwi
	/// </summary>
	public virtual void unlockKey()	{	}

	/// <summary>
	/// Wykonuje prawidlowe czynnosci po tym jak minie minigierka/przeszukanie itp etc
	/// </summary>
	/// <param name="useFullScript">True - wykonaj pelny skrypt (dzwieki, doswiadczenie itp).</param>
	public virtual void afterSucces(bool useFullScript)	{	}

	/// <summary>
	/// Odgrywa animacje obiektu.
	/// </summary>
	/// <param name="animationName">Nazwa animacji.</param>
	/// <param name="time">Jaki czas zajmuje animacja w sekundach.</param>
	public virtual void PlaySingleAnimation(string animationName, float time) { }

	/// <summary>
	/// Restartuje idle animacje obiektu po tym jak wykona sie animacja.
	/// </summary>
	/// <returns>The idle animation.</returns>
	/// <param name="time">Czas po jakim znow wlaczyc animacje.</param>
	protected virtual IEnumerator RestartIdleAnimation(float time)
	{
		yield return new WaitForSeconds(time);
	}

	/// <summary>
	/// Dodanie graczowi doswiadczenia, konroluje tez zeby nie bylo 2x dodane.
	/// </summary>
	/// <param name="showAnimation">True jezeli wyswietlic animacje.</param>
	public void PlayerGainExperience(bool showAnimation = true)
	{
		// Zeroing the reward after granting it makes repeated calls harmless, so experience is
		// given only once.
		if(experienceToAdd > 0)
		{
			// Falls back to a scene search when no player or level manager is cached, for example
			// when called before any click.
			if(player == null || player.levelManager == null)
			{
				LevelManager levelManager = FindObjectOfType<LevelManager>();
				levelManager.GainExperience(experienceToAdd, showAnimation);
			}
			else
				player.levelManager.GainExperience(experienceToAdd, showAnimation);
			experienceToAdd = 0;
		}
	}
	#endregion
}
