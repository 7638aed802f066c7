using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace IxnoTro.WindowsPhone
{
    /// <summary>
    /// Sound helpers that use the XNA audio API.
    /// </summary>
    public static class Sound
    {
        public static void PlayAudioFile(string media)
        {
            LoadInstance(media).Play();
        }

        public static SoundEffectInstance LoadInstance(string media)
        {
            // The stream is disposed once the SoundEffect has read it.
            // SoundEffect.FromStream needs PCM WAV data.
            using (Stream stream = TitleContainer.OpenStream(media))
            {
                SoundEffect effect = SoundEffect.FromStream(stream);
                return effect.CreateInstance();
            }
        }
    }
}
