/*
 * Plays effects through SoundEffect and songs through the static MediaPlayer; song volume is
 * MediaPlayer's own setting, while effect volume is kept here and passed to every Play call.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace WolfpackLibrary;

/// <summary>
/// Spielt Soundeffekte und Songs, mit eigener Lautstärke und Stummschaltung für beide
/// </summary>
public class AudioController
{
    public float SongVolume
    {
        get => MediaPlayer.Volume;
        set => MediaPlayer.Volume = value;
    }

    public float SoundEffectVolume { get; set; } = 1f;

    public void PlaySoundEffect(SoundEffect soundEffect)
    {
        soundEffect.Play(SoundEffectVolume, 0f, 0f);
    }

    public void PlaySong(Song song, bool isRepeating)
    {
        MediaPlayer.IsRepeating = isRepeating;
        MediaPlayer.Play(song);
    }

    public void StopSong()
    {
        MediaPlayer.Stop();
    }

    public void ToggleMute()
    {
        MediaPlayer.IsMuted = !MediaPlayer.IsMuted;
        // Unmuting sets the master effect volume back to 1, whatever it was before.
        SoundEffect.MasterVolume = MediaPlayer.IsMuted ? 0f : 1f;
    }
}
