namespace RamMachine.Utils.Xml
{
    /// <summary>
    /// Header of an item saved to XML: the Item element with its id, name and version attributes.
    /// </summary>
    public class ItemHeader
    {
        public string ID;
        public string Name;
        public int Version;

        public ItemHeader()
        {
        }

        /// <summary>
        /// Reads the attributes and enters the Item element; ItemReference.XMLLoad reads its end.
        /// </summary>
        public ItemHeader(MyXmlReader reader)
        {
            reader.MoveToContent();
            ID = reader.GetAttribute(XML.id);
            Name = reader.GetAttribute(XML.name);
            Version = reader.GetAttributeAsInt(XML.version);
            reader.ReadStartElement(XML.Item);
        }

        /// <summary>
        /// Opens the Item element; ItemReference.XMLDump closes it after the content.
        /// </summary>
        public void XMLDump(MyXmlWriter writer)
        {
            writer.WriteStartElement(XML.Item);
            writer.WriteAttributeString(XML.id, ID);
            writer.WriteAttributeString(XML.name, Name);
            writer.WriteAttributeString(XML.version, Version);
        }
    }
}
