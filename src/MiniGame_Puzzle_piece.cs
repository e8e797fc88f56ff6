/*
 * Tags a tile with its goal slot; the puzzle is solved when every slot matches.
 */
using UnityEngine;

public class MiniGame_Puzzle_piece : MonoBehaviour {
	[HideInInspector]
	public int identifier;
}
