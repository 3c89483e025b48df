/*
 * On entering the attached state, sets every Bool parameter of the animator to false and leaves
 * other parameter types unchanged.
 */
using UnityEngine;

public class Reset : StateMachineBehaviour
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		Erase(animator);
	}

	void Erase(Animator animator)
	{
		
			foreach (AnimatorControllerParameter param in animator.parameters)
			{
				if (param.type == AnimatorControllerParameterType.Bool)
				{
					animator.SetBool(param.name, false);
				}
			}

	}
}
