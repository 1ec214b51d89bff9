/*
 * Returns text for each StringName from the Strings resource table, through one instance created
 * on first use.
 */
using System.Resources;

using RamMachine.Resources.Tables;

namespace RamMachine.Resources {
    public class StringManager : BaseManager {
        private static StringManager m_StringManager;

        public static StringManager Instance {
            get {
                if (m_StringManager == null) {
                        m_StringManager = new StringManager();
                }
                return m_StringManager;
            }
        }

        protected StringManager() : base("Strings") { }

        public string this[StringName key] {
            // The enum member's name is the lookup key, and a missing entry gives null.
            get { return m_Resources.GetString(key.ToString()); }
        }
    }
}
