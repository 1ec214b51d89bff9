using System;
using System.IO;
using System.Runtime.InteropServices;

namespace RamMachine.Utils.Media {
    /// <summary>
    /// Plays a wave sound from a file name or from bytes held in memory, using the Win32 PlaySound
    /// function.
    /// </summary>
    public class Sound {
        private enum Flags {
            SND_SYNC = 0x0000,  /* play synchronously (default) */
            SND_ASYNC = 0x0001,  /* play asynchronously */
            SND_NODEFAULT = 0x0002,  /* silence (!default) if sound not found */
            SND_MEMORY = 0x0004,  /* pszSound points to a memory file */
            SND_LOOP = 0x0008,  /* loop the sound until next sndPlaySound */
            SND_NOSTOP = 0x0010,  /* don't stop any currently playing sound */
            SND_NOWAIT = 0x00002000, /* don't wait if the driver is busy */
            SND_ALIAS = 0x00010000, /* name is a registry alias */
            SND_ALIAS_ID = 0x00110000, /* alias is a predefined ID */
            SND_FILENAME = 0x00020000, /* name is file name */
            SND_RESOURCE = 0x00040004  /* name is resource name or atom */
        }

        /// <summary>
        /// Exactly one source is set: the file name or the sound bytes, depending on which
        /// constructor was used.
        /// </summary>
        private byte[] m_SoundBytes;
        private string m_FileName;

        [DllImport("Winmm.DLL", EntryPoint = "PlaySound", SetLastError = true)]
        private static extern int WCE_PlaySound(String szSound, IntPtr hMod, int flags);

        [DllImport("Winmm.DLL", EntryPoint = "PlaySound", SetLastError = true)]
        private static extern int WCE_PlaySoundBytes(byte[] szSound, IntPtr hMod, int flags);

        public Sound(string fileName) {
            m_FileName = fileName;
        }

        public Sound(Stream stream) {
            m_SoundBytes = new byte[stream.Length];
            // A single Read may return fewer bytes than asked, and the cast assumes the stream is
            // no longer than int.MaxValue.
            stream.Read(m_SoundBytes, 0, (int)stream.Length);
        }

        public void Play() {
            if (m_FileName != null) {
                // Files are played asynchronously, so the call returns while the sound is still
                // playing.
                WCE_PlaySound(m_FileName, IntPtr.Zero, (int)(Flags.SND_FILENAME | Flags.SND_ASYNC));
            }
            else {
                // Memory sounds are played synchronously, so the caller waits until the sound
                // ends.
                WCE_PlaySoundBytes(m_SoundBytes, IntPtr.Zero, (int)(Flags.SND_MEMORY | Flags.SND_SYNC));
            }
        }
    }
}
