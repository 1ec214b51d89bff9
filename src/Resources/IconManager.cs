/*
 * Supplies icons by name through one lazily created instance. The Icons table maps each IconName
 * to an embedded file name, and that file is then loaded from the assembly.
 */
using System.Resources;
using System.Drawing;

using RamMachine.Resources.Icons;

namespace RamMachine.Resources {
    public class IconManager : BaseManager {
        private static IconManager m_IconManager;

        public static IconManager Instance {
            get {
                if (m_IconManager == null) {
                    m_IconManager = new IconManager();
                }
                return m_IconManager;
            }
        }

        protected IconManager() : base("Icons") { }

        public Icon this[IconName key] {
            get {
                string realName = m_Resources.GetString(key.ToString());
                string realResourceName = typeof(IconsAnchor).Namespace + '.' + realName;
                // A new Icon is built from the embedded stream on every access, so each caller
                // gets a separate object.
                return new Icon(typeof(IconsAnchor).Assembly.GetManifestResourceStream(realResourceName));
            }
        }
    }
}
