using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial variant. It adds only the translated skip label on top of the base setup.
/// </summary>
public class MiniGame_GyroscopeBall_tutorialCore : MiniGame_GyroscopeBall_core {	//Wersja minigry dla tutorialu

	public Text skipText;												//Tekst, ktory informuje o pomijaniu minigry (tutoriale)

	public override void PrepareGame (bool useCameraAnimation, float startOffset){					//Przygotowywanie minigry
		base.PrepareGame (useCameraAnimation, startOffset);

		// skipText is optional in the scene, so the label is set only when one is assigned.
		if (skipText) {											//Tlumaczenie tekstu pomijania
			skipText.text = player.translator.menuWords [4];
		}
	}
}
