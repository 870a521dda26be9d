using UnityEngine;

/// <summary>
/// Plays the level music on one source and the effect sounds on another; the music is muted while the
/// music setting is off.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
    private AudioSource musicSource;
    private AudioSource effectSource;

    void Awake()
    {
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
        effectSource = gameObject.AddComponent<AudioSource>();
    }

    public void setGameLevelSounds(GameManager.SoundState state)
    {
        musicSource.clip = Resources.Load<AudioClip>("Sounds/" + state);
        musicSource.mute = !UserPrefs.isMusic;
        musicSource.Play();
    }

    public void PlaySound(GameManager.SoundState state)
    {
        if (state != GameManager.SoundState.NONE)
        {
            PlayEffect(state.ToString());
        }
    }

    public void playerWaterSound()
    {
        PlayEffect("WATERSOUND");
    }

    /// <summary>
    /// 0 plays the level fail sound, 1 the level complete sound; the music stops for them.
    /// </summary>
    public void playOtherSound(int index)
    {
        musicSource.Stop();
        PlayEffect(index == 0 ? "LEVELFAILSOUND" : "LEVELCOMPLETESOUND");
    }

    public void MuteMusic()
    {
        musicSource.mute = true;
    }

    public void UnMuteMusic()
    {
        musicSource.mute = false;
    }

    void PlayEffect(string sound)
    {
        effectSource.clip = Resources.Load<AudioClip>("Sounds/" + sound);
        effectSource.Play();
    }
}
