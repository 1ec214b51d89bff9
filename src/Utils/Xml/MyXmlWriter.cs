/*
 * Wraps an XmlWriter so elements and attributes are named by XML members, using each member's
 * ToString text. Values of type int, bool and double are written as their ToString text. The
 * constructors build an XmlTextWriter over a text writer, a stream or a file, or take an existing
 * XmlWriter. Output is produced in call order, so start, content and end calls must be nested the
 * way the reading code expects.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace RamMachine.Utils.Xml
{
	/// <summary>
	/// Summary description for MyXmlWriter.
	/// </summary>
	public class MyXmlWriter
	{
        private XmlWriter m_TextWriter;

        public MyXmlWriter(XmlWriter writer)
        {
            m_TextWriter = writer;
        }
		
        public MyXmlWriter(TextWriter w)
		{
            m_TextWriter = new XmlTextWriter(w);
		}
		
        public MyXmlWriter(Stream w, Encoding encoding)
		{
            m_TextWriter = new XmlTextWriter(w, encoding);
		}
        
        /// <summary>
        /// A file name alone means UTF-8 encoding.
        /// </summary>
        public MyXmlWriter(string filename):
            this(filename, Encoding.UTF8)
        {
        }
        
        public MyXmlWriter(string filename, Encoding encoding)
        {
            m_TextWriter = new XmlTextWriter(filename, encoding);
        }


        /// <summary>
        /// Applied only when the wrapped writer is an XmlTextWriter; other writers keep their own
        /// formatting.
        /// </summary>
        public Formatting Formatting
		{
			set
			{
                XmlTextWriter writer = m_TextWriter as XmlTextWriter;
                if(writer != null)
			        writer.Formatting = value;
			}
		}

		public void WriteElementString(XML tagName, string value)
		{
            m_TextWriter.WriteElementString(tagName.ToString(), value);
		}
		
		public void WriteElementString(XML tagName, int value)
		{
            m_TextWriter.WriteElementString(tagName.ToString(), value.ToString());
		}
		
		/// <summary>
		/// Writes True or False, which bool.Parse in MyXmlReader reads back.
		/// </summary>
		public void WriteElementString(XML tagName, bool value)
		{
            m_TextWriter.WriteElementString(tagName.ToString(), value.ToString());
		}
        
        public void WriteElementString(XML tagName, double value)
        {
            m_TextWriter.WriteElementString(tagName.ToString(), value.ToString());
        }
        
		
		public void WriteStartElement(XML tagName)
		{
            m_TextWriter.WriteStartElement(tagName.ToString());
		}
		
		public void WriteAttributeString(XML attributeName, string value)
		{
            m_TextWriter.WriteAttributeString(attributeName.ToString(), value);
		}
		
		public void WriteAttributeString(XML attributeName, int value)
		{
            m_TextWriter.WriteAttributeString(attributeName.ToString(), value.ToString());
		}
		
		public void WriteAttributeString(XML attributeName, bool value)
		{
            m_TextWriter.WriteAttributeString(attributeName.ToString(), value.ToString());
		}
        public void WriteAttributeString(XML attributeName, double value)
        {
            m_TextWriter.WriteAttributeString(attributeName.ToString(), value.ToString());
        }
        
		/// <summary>
		/// Closes the open element, using a self-closing tag if nothing was written inside it.
		/// </summary>
		public void WriteEndElement()
		{
            m_TextWriter.WriteEndElement();
		}

        /// <summary>
        /// Always writes a separate end tag, even for an element with no content.
        /// </summary>
        public void WriteFullEndElement()
        {
            m_TextWriter.WriteFullEndElement();
        }

        public void Close()
        {
            m_TextWriter.Close();
        }
        /// <summary>
        /// Pushes buffered output to the underlying stream or file without closing it.
        /// </summary>
        public void Flush()
        {
            m_TextWriter.Flush();
        }

        public void WriteStartDocument(bool standalone)
        {
            m_TextWriter.WriteStartDocument(standalone);
        }
        
        public void WriteEndDocument()
        {
            m_TextWriter.WriteEndDocument();
        }
	}
}
