using UnityEngine;
using BehaviorDesigner.Runtime;
using DarkTonic.MasterAudio;

/// <summary>
/// Door that stays shut until unlockKey sets foundKey, usually called by a used item.
/// </summary>
public class ActiveObject_doorKey : ActiveObject_door {
	/// <summary>
	/// Potrzebne jest do uzytego przedmiotu, ktory ustawia na true.
	/// </summary>
	[HideInInspector]
	public bool foundKey;
	/// <summary>
	/// ID dymku z informacja, ze nie ma klucza
	/// </summary>
	public int messageBeforeKey;
	/// <summary>
	/// ID dymku z informacja, ze klucz ma
	/// </summary>
	public int messageAfterKey;

	/// <summary>
	/// Sprawdzanie czy podana odpowiednia czynnosc.
	/// </summary>
	public override void UseAction()
	{
		if(player == null)
			player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

		// Without the key only a message is shown; with it the message is shown and the normal
		// door opening follows.
		if(!foundKey)
		{
			player.SendSearchMessage(player.translator.searchWords[messageBeforeKey], Vector3.zero);
		}
		else
		{
			player.SendSearchMessage(player.translator.searchWords[messageAfterKey], Vector3.zero);
			base.UseAction();
		}
	}

	/// <summary>
	/// Ustawia informacje o otrzymaniu klucza.
	/// </summary>
	public override void unlockKey()
	{
		foundKey = true;
	}
}
