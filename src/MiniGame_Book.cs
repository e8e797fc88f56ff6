/*
 * Declares a minigame with an empty body, so it runs entirely on MiniGame_core's inherited
 * methods.
 */
using UnityEngine;

public class MiniGame_Book : MiniGame_core {


}
