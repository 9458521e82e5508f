using System;

namespace CustomObjects
{
    /// <summary>
    /// What playing a sound does when that sound is already playing.
    /// </summary>
    public enum SoundReplay
    {
        Restart
    }
}
