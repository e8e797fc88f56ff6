/*
 * Makes an enemy stand still for the shared wait time and turn by the shared angle each time the
 * rotate delay runs out. It succeeds when the wait time is reached, or after the first turn if
 * there is no wait time.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;


public class WaitInPoint : Action
{
	public SharedFloat wait_Time;
	public SharedFloat wait_rotateTime;
	public SharedFloat wait_rotateAngle;

	public SharedObject activeObject_Object;
	protected ActiveObject_enemy activeObject;

	protected float totalTime;
	protected float timeToRotate;

	protected Animator myAnimator;
	protected GameObject myGameObject;

	public override void OnAwake()
	{
		myGameObject = gameObject;
		myAnimator = myGameObject.GetComponent<Animator>();
		activeObject = (ActiveObject_enemy)activeObject_Object.Value;
	}



	public override void OnStart()
	{
		totalTime = 0;
		timeToRotate = wait_rotateTime.Value;

		// Animation speed is zeroed only when there is something to wait for. With both values at
		// zero, the update fails at once.
		if(wait_rotateTime.Value > 0 || wait_Time.Value > 0){
			myAnimator.SetFloat("speed", 0);
		}
	}



	public override TaskStatus OnUpdate()
	{
		if(wait_rotateTime.Value == 0 && wait_Time.Value == 0){
			return TaskStatus.Failure;
		}

		if(wait_rotateTime.Value > 0){

			timeToRotate -= Time.deltaTime;
			if(timeToRotate <= 0){
				iTween.RotateAdd(myGameObject, iTween.Hash("y", wait_rotateAngle.Value,"speed", 120f));

				if(wait_Time.Value == 0){
					return TaskStatus.Success;
				}else{
					// With a wait time set, the turns repeat. For example, a delay of 2 and a wait
					// of 5 turn the enemy at about 2 and 4 seconds, and the task succeeds at 5.
					timeToRotate = wait_rotateTime.Value;
				}
				
			}
			
		}

		if(wait_Time.Value > 0){
			totalTime += Time.deltaTime;
			if(totalTime >= wait_Time.Value){
				return TaskStatus.Success;
			}
		}

		return TaskStatus.Running;
	}

}
