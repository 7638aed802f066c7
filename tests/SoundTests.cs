using System;
using System.IO;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace IxnoTro.WindowsPhone.Tests
{
    /// <summary>
    /// XNA audio through MonoGame; run with ALSOFT_DRIVERS=null on a machine with no sound card.
    /// </summary>
    public class SoundTests
    {
        /// <summary>
        /// Writes a short 16-bit mono PCM WAV into the app's folder, where TitleContainer looks.
        /// </summary>
        private static void WriteWave(string name)
        {
            const int samples = 4000;
            using (var writer = new BinaryWriter(File.Create(Path.Combine(AppContext.BaseDirectory, name))))
            {
                writer.Write("RIFF".ToCharArray());
                writer.Write(36 + samples * 2);
                writer.Write("WAVEfmt ".ToCharArray());
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(8000);
                writer.Write(16000);
                writer.Write((short)2);
                writer.Write((short)16);
                writer.Write("data".ToCharArray());
                writer.Write(samples * 2);
                for (int i = 0; i < samples; i++)
                {
                    writer.Write((short)(Math.Sin(i * 0.3) * 8000));
                }
            }
        }

        [Fact]
        public void WaveFileLoadsIntoAnInstanceAndPlays()
        {
            WriteWave("beep.wav");
            var instance = Sound.LoadInstance("beep.wav");
            Assert.Equal(SoundState.Stopped, instance.State);
            instance.Play();
            Assert.Equal(SoundState.Playing, instance.State);

            Sound.PlayAudioFile("beep.wav");
        }
    }
}
