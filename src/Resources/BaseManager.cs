/*
 * Base for the resource lookups: opens a named resource table embedded in the assembly that
 * defines TablesAnchor.
 */
using System.Resources;

using RamMachine.Resources.Tables;

namespace RamMachine.Resources {
    public abstract class BaseManager {
        protected ResourceManager m_Resources;
        
        protected BaseManager(string baseName) {
            string resourceFolder = typeof(TablesAnchor).Namespace;
            // For baseName "Strings" this is TablesAnchor's namespace followed by ".Strings".
            string resourceName = resourceFolder + '.' + baseName;
            m_Resources = new ResourceManager(resourceName, typeof(TablesAnchor).Assembly);
        }
    }
}
