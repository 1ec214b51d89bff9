/*
 * Supplies embedded sound data as streams through one lazily created instance. Each WaveName is
 * mapped through the Waves table to an embedded resource name.
 */
using System.Resources;
using System.IO;

using RamMachine.Resources.Waves;

namespace RamMachine.Resources {
    public class WaveManager : BaseManager {
        private static WaveManager m_Manager;

        public static WaveManager Instance {
            get {
                if (m_Manager == null) {
                    m_Manager = new WaveManager();
                }
                return m_Manager;
            }
        }

        protected WaveManager() : base("Waves") { }

        public Stream this[WaveName key] {
            get {
                string realName = m_Resources.GetString(key.ToString());
                string realResourceName = typeof(WavesAnchor).Namespace + '.' + realName;
                // Each access opens a new stream for the caller to dispose. An unknown resource
                // name gives null.
                return typeof(WavesAnchor).Assembly.GetManifestResourceStream(realResourceName);
            }
        }
    }
}
