/*
 * Lets animation events play either of two assigned clips once on the required AudioSource.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayAudioInAnimationEvent : MonoBehaviour
{
	private AudioSource _audioSource;

	public AudioClip _soundClipTopPlay;

	public AudioClip lastEffect;

	private void Start()
	{
		// The source is only cached here, so calls before Start would find it null.
		_audioSource = GetComponent<AudioSource>();
	}

	public void Play_AudioClip()
	{
		_audioSource.PlayOneShot(_soundClipTopPlay);
	}

	public void Play_LastEffect()
	{
		_audioSource.PlayOneShot(lastEffect);
	}
}
