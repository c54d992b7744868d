using UnityEngine;

public class PlayAudio_AnimationState : StateMachineBehaviour
{
	public AudioClip audioClipToPlay;

	public AudioSource audioSource;

	/// <summary>
	/// Entering the state plays nothing here; neither clip nor source is used.
	/// </summary>
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}
}
