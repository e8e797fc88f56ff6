using UnityEngine;

/// <summary>
/// Marker component that lets the floor and the win boxes recognise the ball. It carries no data.
/// </summary>
public class MiniGame_GyroscopeBall_zapadka : MonoBehaviour {			//Znacznik bili rozpoznawanej przez podloge i pudelko minigry
	
}
