/*
 * Plays audio through one AudioSource per category: menu, background, atmosphere, support, player
 * interaction and fans. Each source plays clips chosen from its matching array by the enum's
 * integer value. Instance returns the component already in the scene or creates one. Initialize
 * keeps the object across scene loads, restores the two saved volumes from PlayerPrefs (default
 * 1), plays the splash sound and starts background music 1.5 seconds later. All sources except
 * background music share one sound-effect volume; each volume change is saved and announced
 * through an event.
 */
using System;
using UnityEngine;

public class SoundManager : FootballBehaviour
{

    static SoundManager instance;
	public AudioSource BackgroundSound;
	public AudioSource MenuSound;
	public AudioSource AtmosphereSounds;
    public AudioSource SupportSounds;
    public AudioSource PlayerInteractionSounds;
    public AudioSource FanSounds;

    public AudioClip[] MenuSoundsAudioClips;
    public AudioClip[] BackgroundSoundsAudioClips;
    public AudioClip[] AtmosphereSoundsAudioClips;
    public AudioClip[] SupportSoundsAudioClips;
    public AudioClip[] PlayerInteractionSoundsAudioClips;
    public AudioClip[] FanSoundsAudioClips;

    float MenuVolume;
    float BackgroundVolume;

    public event Action<float> OnChangeSound;
    public event Action<float> OnChangeMusic;

    /// <summary>
    /// Resolves the instance in order: the cached field first, then a scene search, and only as a
    /// last resort a new GameObject. A component created this way has none of its AudioSources or
    /// clip arrays assigned.
    /// </summary>
    internal static SoundManager Instance
    {
        get
        {
            if (instance != null)
                return instance;

            instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
            if (instance != null)
                return instance;

            GameObject go = new GameObject("SoundManager");
            instance = go.AddComponent<SoundManager>();
            return instance;
        }
    }

    public void Initialize()
    {
        DontDestroyOnLoad(this);

        MenuVolume =  PlayerPrefs.GetFloat("SoundEffects", 1);
        BackgroundVolume = PlayerPrefs.GetFloat("Music", 1);
        Debug.Log("mBackgroundVolume : " + BackgroundVolume);
        ChangeMenuVolume(MenuVolume);
        ChangeBackgroundVolume(BackgroundVolume);

        PlaySupportSounds(SupportSoundTypes.SPLASH_SCREEN);
        Invoke("StartBackgroundMusic",1.5f);
    }

    public void StartBackgroundMusic()
    {
        // Random.Range with int arguments excludes the upper bound, so track is 0, 1 or 2, which
        // selects one of the first three background clips.
        int track = UnityEngine.Random.Range(0, 3);
        PlayBackgroundSound((BackgroundSoundTypes)track);
    }

    /// <summary>
    /// The enum value is used directly as an array index, so the order of each clip array must
    /// match the order of its enum.
    /// </summary>
    public void PlayMenuSounds(MenuSoundTypes sound)
    {
        MenuSound.clip = MenuSoundsAudioClips[(int)sound];
        MenuSound.Play();
    }

    public void StopMenuSounds()
    {
        MenuSound.Stop();
    }

    public void PlayAtmosphereSounds(AtmosphereSoundTypes sound)
    {
        AtmosphereSounds.clip = AtmosphereSoundsAudioClips[(int)sound];
        AtmosphereSounds.Play();
    }

    public void StopAtmosphereSounds()
    {
        AtmosphereSounds.Stop();
    }

    public void PlaySupportSounds(SupportSoundTypes sound)
    {
        SupportSounds.clip = SupportSoundsAudioClips[(int)sound];
        SupportSounds.Play();
    }

    public void StopSupportSounds()
    {
        SupportSounds.Stop();
    }

    public void PlayBackgroundSound(BackgroundSoundTypes sound)
    {
        BackgroundSound.clip = BackgroundSoundsAudioClips[(int)sound];
        BackgroundSound.Play();
    }

    public void StopBackgroundSounds()
    {
        BackgroundSound.Stop();
    }

    /// <summary>
    /// Looping is set on every call, so a later call without the loop argument turns looping off
    /// again.
    /// </summary>
    public void PlayPlayerInteractionSound(PlayerInteractions sound,bool loop = false)
    {
        PlayerInteractionSounds.loop = loop;
        PlayerInteractionSounds.clip = PlayerInteractionSoundsAudioClips[(int)sound];
        PlayerInteractionSounds.Play();
    }

    public void StopPlayerInteractionSounds()
    {
        PlayerInteractionSounds.Stop();
    }

    public void PlayFanSound(FanSoundTypes sound)
    {
        FanSounds.clip = FanSoundsAudioClips[(int)sound];
        FanSounds.Play();
    }

    public void StopFanSounds()
    {
        FanSounds.Stop();
    }

    public void StopAllSounds()
    {
        StopMenuSounds();
        StopAtmosphereSounds();
        StopSupportSounds();
        StopBackgroundSounds();
        StopPlayerInteractionSounds();
        StopFanSounds();

    }

    /// <summary>
    /// Calling this with no argument (-1) toggles the volume: a source at 0 goes to 1, and any
    /// other volume goes to 0. For example, a MenuSound.volume of 0.4 becomes 0. The resulting
    /// value is applied to every effect source, but not to background music.
    /// </summary>
    public void ChangeMenuVolume(float volume = -1)
    {
        if (volume == -1)
        {
            var localVol = MenuSound.volume;

            if (localVol == 0)
            {
                volume = 1;
            }
            else
            {
                volume = 0;
            }
        }

        AtmosphereSounds.volume = volume;
        SupportSounds.volume = volume;
        PlayerInteractionSounds.volume = volume;
        MenuVolume = volume;
        FanSounds.volume = volume;
        MenuSound.volume = volume;

        if (OnChangeSound != null) OnChangeSound(volume);
        // Saved under the same key that Initialize reads, so the setting is restored on the next
        // start.
        PlayerPrefs.SetFloat("SoundEffects", MenuVolume);
    }

    public void ChangeBackgroundVolume(float volume = -1)
    {
        
        // Applies the same toggle rule as ChangeMenuVolume, but only to the background source.
        if (volume == -1)
        {
            var localVol = BackgroundSound.volume;

            if (localVol == 0)
            {
                volume = 1;
            }
            else
            {
                volume = 0;
            }
        }
        Debug.Log("ChangeBackgroundVolume : " + volume);
        BackgroundSound.volume = volume;
        BackgroundVolume = volume;
        if (OnChangeMusic != null) OnChangeMusic(volume);
        PlayerPrefs.SetFloat("Music", BackgroundVolume);
    }

}
