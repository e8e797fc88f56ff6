/*
 * A movable block that the exit trigger looks for; its arrival wins the game.
 */
using UnityEngine;

public class MiniGame_Suwnica_key : MiniGame_Suwnica_block {

}
