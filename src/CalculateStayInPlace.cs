/*
 * Decides on each update whether an agent that stays in place should also turn. If so, it fills
 * the shared wait values with a random rotate delay and angle and succeeds; otherwise it fails.
 */
using UnityEngine;

using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;


public class CalculateStayInPlace : Conditional
{

	protected bool isRotatingWhenStay;

	public Vector2 rand_rotateTime;
	public Vector2 rand_rotateAngle;

	public SharedFloat wait_Time;
	public SharedFloat wait_rotateTime;
	public SharedFloat wait_rotateAngle;


	public override void OnAwake()
	{
		// When both ends of the range are zero, rotation is off for the task's whole lifetime.
		if(rand_rotateTime.x == 0 && rand_rotateTime.y == 0){
			isRotatingWhenStay = false;
		}else{
			isRotatingWhenStay = true;
		}
	}



	public override TaskStatus OnUpdate ()
	{
		if(isRotatingWhenStay){
			
			wait_Time.Value = 0f;
			wait_rotateTime.Value = Random.Range(rand_rotateTime.x, rand_rotateTime.y);

			if(wait_rotateTime.Value > 0){
				// The angle is drawn only for a positive delay, so a delay of zero or less keeps
				// the previous angle.
				wait_rotateAngle.Value = Random.Range(rand_rotateAngle.x, rand_rotateAngle.y);
			}

			return TaskStatus.Success;

		}else{

			return TaskStatus.Failure;
		}

	}

}
