/*
 * Plays the assigned clip on the required AudioSource over and over, starting one second after
 * Start.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Animation))]
public class MenuAnimalAudioClip : MonoBehaviour
{
	public AudioClip audioClipToPlay;

	public string IdleAnimation;

	public string walkAnimation;

	public string runAnimation;

	private AudioSource audioSource;

	private void Start()
	{
		audioSource = GetComponent<AudioSource>();
		if (audioClipToPlay)
		{
			// The interval is drawn once here, so every repeat keeps it: a 3-second clip gets a
			// fixed gap of between 5 and 8 seconds.
			InvokeRepeating("Play_Audio", 1f, Random.Range(audioClipToPlay.length + 2f, audioClipToPlay.length + 5f));
		}
	}

	private void Play_Audio()
	{
		if (audioClipToPlay)
		{
			audioSource.PlayOneShot(audioClipToPlay);
		}
	}
}
