/*
 * Plays a one-shot sound on a new GameObject that carries its own AudioSource and this component;
 * each frame it follows the global sound setting and destroys itself once playback ends.
 */
using UnityEngine;

class AudioEffect : MonoBehaviour
{
    public static void PlayClip(AudioClip audioClip)
	{
        PlayClip(audioClip, 1.0f, 1.0f);
	}

    public static void PlayClip(AudioClip audioClip, float fVolume)
    {
        PlayClip(audioClip, fVolume, 1.0f);
    }

    public static void PlayClip(AudioClip audioClip, float fVolume, float fPitch)
    {
        if (audioClip == null)
		{
			return;
		}

		GameObject thisObjet = new GameObject();
		thisObjet.AddComponent<AudioSource>();
		thisObjet.AddComponent<AudioEffect>();
		
		// Mute is set before Play so a clip never starts audible while sound is off.
		thisObjet.audio.mute = !ApplicationManager.soundEnabled;
		thisObjet.audio.clip = audioClip;
		thisObjet.audio.volume = fVolume;
        thisObjet.audio.pitch = fPitch;
		thisObjet.audio.Play();

        thisObjet.name = audioClip.name;
    }

    void Update()
    {
        audio.mute = !ApplicationManager.soundEnabled;

        if (!audio.isPlaying)
        {
            Destroy(this.gameObject);
        }
    }
}
