/*
 * Abstract base for items that write themselves to XML as a header followed by a Content element
 * stamped with the subclass's ContentVersion. Loading reads that version back and hands it to
 * XMLLoadContent, so a subclass can read content written under older versions.
 */
using System;

namespace RamMachine.Utils.Xml
{
   public abstract class ItemReference: ICloneable
   {
      protected abstract void XMLDumpContent(MyXmlWriter writer);
      protected abstract void XMLLoadContent(MyXmlReader reader, int loadedContentVersion);
      protected abstract int ContentVersion { get;  }
      
      protected ItemReference() : this("-")
      {
      }

      /// <summary>
      /// An empty ID throws, and the parameterless constructor passes '-' instead. Version is
      /// virtual, so any override runs here, before the subclass's constructor body.
      /// </summary>
      protected ItemReference(string ID)
      {
         if (ID == String.Empty)
         {
            throw new Exception("ID cannot be empty");
         }

         m_Header.ID = ID;
         m_Header.Name = this.GetType().Name;
         m_Header.Version = Version;
      }

      protected ItemReference(MyXmlReader reader)
      {
         XMLLoad(reader);
      }

      public string ID => m_Header.ID;

      protected virtual int Version => 1;

      #region ICloneable Members
      public virtual object Clone()
      {
         return this.MemberwiseClone();
      }
      #endregion

      protected ItemHeader m_Header = new ItemHeader();

      #region XML
      public void XMLDump(MyXmlWriter writer)
      {
         m_Header.XMLDump(writer);

         writer.WriteStartElement(XML.Content);
         writer.WriteAttributeString(XML.version, ContentVersion);

         XMLDumpContent(writer);

         writer.WriteFullEndElement();

         // This second end element matches the second ReadEndElement in XMLLoad.
         writer.WriteEndElement();
      }

      public void XMLLoad(MyXmlReader reader)
      {
         m_Header = new ItemHeader(reader);
         reader.MoveToContent();
         int version = reader.GetAttributeAsInt(XML.version);

         reader.ReadStartElement(XML.Content);
         XMLLoadContent(reader, version);
         reader.ReadEndElement(); // Content

         reader.ReadEndElement(); // ItemReference
      }
      #endregion
   }
}
