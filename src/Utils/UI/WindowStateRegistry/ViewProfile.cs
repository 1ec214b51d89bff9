/*
 * Saves and restores integers and rectangles in the current user's registry, under Software\
 * followed by the subkey given at construction. A rectangle is stored as four int values, with
 * ".X", ".Y", ".Width" and ".Height" appended to its field name. ReadInt falls back to a default
 * when the key or value is missing, so Read returns the default for each missing component
 * separately. Writes create the key on first use.
 */
using System.Drawing;
using Microsoft.Win32;

namespace RamMachine.Utils.UI.WindowStateRegistry
{
	public class ViewProfile
	{
        private string subkey;

        public ViewProfile(string subkey)
		{
            this.subkey=subkey;
		}

        public Rectangle Read(string fieldName, Rectangle defRect)
        {
            Rectangle rect = new Rectangle();
            rect.X = ReadInt(fieldName + Names.X, defRect.X);            
            rect.Y = ReadInt(fieldName + Names.Y, defRect.Y);
            rect.Width = ReadInt(fieldName + Names.Width, defRect.Width);
            rect.Height = ReadInt(fieldName + Names.Height, defRect.Height);
            return rect;
        }

        public void Write(string fieldName, Rectangle rect)
        {
            Write(fieldName + Names.X, rect.X);
            Write(fieldName + Names.Y, rect.Y);
            Write(fieldName + Names.Width, rect.Width);
            Write(fieldName + Names.Height, rect.Height);
        }

        /// <summary>
        /// Returns false both when the subkey does not exist and when the value is absent.
        /// </summary>
        public bool IsKeyStored(string fieldName)
        {
            using (RegistryKey baseKey = Registry.CurrentUser.OpenSubKey(SubKey))
            {
                if (baseKey == null)
                    return false;
                return (baseKey.GetValue(fieldName) != null);
            }
        }

        /// <summary>
        /// The key is opened twice, once in IsKeyStored and once here. The cast to int throws
        /// InvalidCastException if the stored value is not a DWORD.
        /// </summary>
        public int ReadInt(string fieldName, int defValue)
        {
            if (!IsKeyStored(fieldName))
                return defValue;

            using (RegistryKey baseKey = Registry.CurrentUser.OpenSubKey(SubKey))
            {
                return (int)baseKey.GetValue(fieldName);
            }
        }

        /// <summary>
        /// CreateSubKey opens the key or creates it, so the first write sets up the path that later
        /// reads depend on.
        /// </summary>
        public void Write(string fieldName, int value)
        {
            using (RegistryKey baseKey = Registry.CurrentUser.CreateSubKey(SubKey))
                baseKey.SetValue(fieldName, value);
        }

        public string SubKey
        {
            get { return Names.Software + subkey; }
        }
	}
}
