/*
 * A single instance, created lazily, loads two sounds from WaveManager resources when first
 * requested and plays them on demand.
 */
using RamMachine.Resources;

namespace RamMachine.Utils.Media
{
	/// <summary>
	/// Summary description for SoundsManager.
	/// </summary>
	public class SoundManager
	{
        private static SoundManager m_Manager;
        private Sound m_Apollo13;
        private Sound m_Success;
        
        public static SoundManager Instance
        {
            get
            {
                // The first access to Instance builds the manager and both sounds; later accesses
                // return that same object.
                if (m_Manager == null)
                    m_Manager = new SoundManager();

                return m_Manager;
            }
        }

        protected SoundManager()
        {
            m_Apollo13 = new Sound(WaveManager.Instance[WaveName.Apollo13Houston]);
            m_Success  = new Sound(WaveManager.Instance[WaveName.Success]);
        }

        public void PlayApollo13()
        {
            m_Apollo13.Play();
        }

        public void PlaySuccess()
        {
            m_Success.Play();
        }
	}
}
