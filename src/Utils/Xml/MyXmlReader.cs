/*
 * Wraps an XmlReader so callers name elements and attributes by XML members instead of strings,
 * using each member's ToString text as the name. Typed reads parse the text of the current element
 * or attribute. Reads must therefore follow the written document order, because ReadElementString
 * throws when the current element has a different name.
 */
using System.IO;

using System.Xml;

namespace RamMachine.Utils.Xml
{
	/// <summary>
	/// Summary description for MyXmlReader.
	/// </summary>
	public class MyXmlReader
	{
        #region Public properties

        public XmlNodeType NodeType
        {
            get { return m_TextReader.NodeType; }
        }

        public bool IsNewElement
        {
            get { return (NodeType == XmlNodeType.Element); }
        }

        /// <summary>
        /// Takes effect only when the wrapped reader is an XmlTextReader; for any other reader the
        /// value is ignored.
        /// </summary>
        public WhitespaceHandling WhitespaceHandling
        {
            set
            {
                XmlTextReader reader = m_TextReader as XmlTextReader;
                if(reader == null)
                    return;

                reader.WhitespaceHandling = value;
            }
        }
        
        #endregion

        private XmlReader m_TextReader;


        public MyXmlReader(Stream stream)
        {
            m_TextReader = new XmlTextReader(stream);
        }

        public MyXmlReader(XmlReader reader)
        {
            m_TextReader = reader;
        }

        public MyXmlReader(TextReader reader)
        {
            m_TextReader = new XmlTextReader(reader);
        }

        public string GetAttribute(XML attributeName)
        {
            return m_TextReader.GetAttribute(attributeName.ToString());
        }

        public bool GetAttributeAsBool(XML attributeName)
        {
            // A missing attribute gives null, which bool.Parse rejects with an exception.
            return bool.Parse(m_TextReader.GetAttribute(attributeName.ToString()));
        }
        
        public int GetAttributeAsInt(XML attributeName)
        {
            return int.Parse(m_TextReader.GetAttribute(attributeName.ToString()));
        }

        public string ReadElementString(XML tagName)
        {
            return m_TextReader.ReadElementString(tagName.ToString());
        }

        public bool ReadElementBool(XML tagName)
        {
            // Accepts True or False in any letter case, as MyXmlWriter writes them.
            return bool.Parse(m_TextReader.ReadElementString(tagName.ToString()));
        }

        public double ReadElementDouble(XML tagName)
        {
            return double.Parse(m_TextReader.ReadElementString(tagName.ToString()));
        }

        public int ReadElementInt(XML tagName)
        {
            // Element text 5 gives 5; non-numeric text makes int.Parse throw.
            return int.Parse(m_TextReader.ReadElementString(tagName.ToString()));
        }

        public void ReadStartElement(XML tagName)
        {
            m_TextReader.ReadStartElement(tagName.ToString());
        }
        
        public void Close()
        {
            m_TextReader.Close();
        }

        /// <summary>
        /// Skips whitespace, comments and similar nodes to the next content node, such as an
        /// element, and returns that node's type.
        /// </summary>
        public XmlNodeType MoveToContent()
        {
            return m_TextReader.MoveToContent();
        }

        public void ReadEndElement()
        {
            m_TextReader.ReadEndElement();
        }
	}
}
