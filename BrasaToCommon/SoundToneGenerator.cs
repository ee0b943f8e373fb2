using System;
using System.IO;

namespace BrasaToCommon
{
    /// <summary>
    /// Builds a mono 16-bit 44100 Hz PCM WAV in memory and plays it without blocking; a new call
    /// replaces the current player.
    /// </summary>
    public class SoundToneGenerator
    {
        private System.Media.SoundPlayer soundPlayer = new System.Media.SoundPlayer();
        public SoundToneGenerator()
        {

        }
        public void StopTone()
        {
            soundPlayer.Stop();
        }
        public void  GenerateTone(double freq,int msDuration)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);

            // Sample count: 44100 samples per second. Integer math truncates, so 1500 ms gives
            // 66150.
            var n = 44100 * msDuration / 1000;
            // Evaluates to 2 bytes for one channel of 16 bits: (16 + 7) / 8 = 2.
            short bytesPerSample = (short)(1 * ((16 + 7) / 8));
            int dataSize = n * bytesPerSample;

            // RIFF header
            writer.Write(0x46464952);    // "RIFF" in ASCII
            // RIFF size excludes the first 8 bytes: "WAVE" tag, fmt chunk header and body, data
            // chunk header and samples.
            writer.Write(4 + (8 + 16) + (8 + dataSize));  // total size

            // WAVE chunk
            writer.Write(0x45564157);   // "WAVE" in ASCII

            // fmt chunk
            writer.Write(0x20746D66);   // "fmt" in ASCII
            writer.Write(16);           // format chunk size
            writer.Write((short)1);     // compression code
            writer.Write((short)1);     // number of channels
            writer.Write(44100);        // sample rate
            writer.Write(44100 * bytesPerSample);  // average bytes per second = sample rate * bytes per sample
            writer.Write(bytesPerSample);  // bytes per sample : number of channels * bits per channel + 7 then divided by 8
            writer.Write((short)16);    // bits per sample

            // data chunk
            writer.Write(0x61746164);   // "data" in ASCII
            writer.Write(dataSize);  // size of sound data

            // Peak of 10000 stays well inside the short range of plus or minus 32767, so the cast
            // never wraps.
            double amp = 10000;

            for (var i = 0; i < n; i++)
            {
                double time = (double)i / 44100;
                short val = (short)(amp * Math.Sin(time * freq * 2 * Math.PI));
                writer.Write(val);

            }

            // play sound now
            stream.Seek(0, SeekOrigin.Begin);
            // The stream is rewound first so the player reads the header from byte 0.
            soundPlayer = new System.Media.SoundPlayer(stream);
            // Loaded now, since the stream is closed below while Play may still be reading it
            soundPlayer.Load();
            soundPlayer.Play();

            writer.Close();
           stream.Close();

        }
    }
   
}
