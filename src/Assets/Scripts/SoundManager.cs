/*
 * Keeps one audio player across scenes, reached through the static instance. The first copy
 * registers itself, and any later copy destroys its own object. It plays one-shot effects at a
 * given volume, swaps and plays music, and can play a random clip at a random pitch.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource efxSource;

    public AudioSource musicSource;

    public static SoundManager instance = null;

    public float lowPitchRange = .95f;

    public float highPitchRange = 1.05f;

    void Awake()
{
    if (instance == null)
        instance = this;    

    else if (instance != this)
        Destroy(gameObject);    
         
    DontDestroyOnLoad(gameObject);
}
    
    public void PlaySingle(AudioClip clip, float volume)
    {
        efxSource.PlayOneShot(clip, volume);
    }

    public void PlayMusic(AudioClip clip)
    {
      musicSource.clip = clip;  
      musicSource.Play(); 
    }

    public void StopMusic() {
        musicSource.Stop();
    }

    

    public void RandomizeSfx(params AudioClip[] clips)
    {
   
        int randomIndex = Random.Range(0, clips.Length);

    
        float randomPitch = Random.Range(lowPitchRange, highPitchRange);

  
        efxSource.pitch = randomPitch;

    
        efxSource.clip = clips[randomIndex];

   
        efxSource.Play();
    }
}
