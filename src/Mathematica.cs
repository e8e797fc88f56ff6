/*
 * Static helpers: a launch velocity for a ballistic arc at a fixed angle, a noise alert that sends
 * nearby idle enemies toward a point, and clamping of a screen position to the screen bounds.
 */
using UnityEngine;

public class Mathematica 
{
	public static Vector3 calcBallisticVelocityVector(Vector3 sourcePosition, Vector3 targetPosition, float angle)
	{
		Vector3 direction = targetPosition - sourcePosition;
		float h = direction.y;
		direction.y = 0;
		float distance = direction.magnitude;
		float a = angle * Mathf.Deg2Rad;
		// Gives the flattened direction a rise matching the launch angle, so the normalized result
		// points that many degrees above horizontal.
		direction.y = distance * Mathf.Tan(a);
		distance += h/Mathf.Tan(a);
		
		// calculate velocity
		float velocity = Mathf.Sqrt(distance * Physics.gravity.magnitude / Mathf.Sin(2*a));
		return velocity * direction.normalized;
	}

	public static void MakeNoiseCenter(Vector3 center, float noiseDistance)
	{
		// The mask 1<<10 limits the search to colliders on layer 10.
		Collider[] hitColliders = Physics.OverlapSphere(center, noiseDistance, 1<<10);

		for(int i =0; i< hitColliders.Length; ++i)
		{
			ActiveObject_enemy enemy = hitColliders[i].GetComponent<ActiveObject_enemy>();
			if(enemy && !enemy.isAttacking && !enemy.isHitByThrowable && !enemy.isGoingToNoise)
			{
				enemy.GoToNoiseCenter(center);
			}
		}
		
	}

	public static Vector3 StabilizeScreenVector3(Vector3 input)
	{
		if(input.x < 0)
		{
			input.x =0;
		}
		else if(input.x > Screen.width)
		{
			input.x = Screen.width;
		}
		
		if(input.y < 0)
		{
			input.y =0;
		}
		else if(input.y > Screen.height)
		{
			input.y = Screen.height;
		}

		return input;
	}

}
