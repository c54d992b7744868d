using UnityEngine;

public class PlayAudio_AnimationState : StateMachineBehaviour
{
	public AudioClip audioClipToPlay;

	public AudioSource audioSource;

	/// <summary>
	/// Entering the state plays the clip once, on the animator's AudioSource when none is set.
	/// </summary>
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (audioSource == null)
		{
			audioSource = animator.GetComponent<AudioSource>();
		}
		audioSource.PlayOneShot(audioClipToPlay);
	}
}
