/*
 * Writes a DateTime or a Color as XML elements with attribute values and reads them back. The load
 * methods read the attributes while positioned on each element, then step past it. They therefore
 * expect exactly the layout the dump methods produce.
 */
using System;
using System.Drawing;

namespace RamMachine.Utils.Xml
{
	/// <summary>
	/// Summary description for XMLHelper.
	/// </summary>
	public class XMLHelper
	{
		public static void XMLDump(DateTime date, MyXmlWriter writer)
		{
			// Only whole seconds are kept; the date and the time go into two sibling elements,
			// Date and Time.
			writer.WriteStartElement(XML.Date);
			writer.WriteAttributeString(XML.year,  date.Year);
			writer.WriteAttributeString(XML.month, date.Month);
			writer.WriteAttributeString(XML.day,   date.Day);
			writer.WriteEndElement();
			
			writer.WriteStartElement(XML.Time);
			writer.WriteAttributeString(XML.hour,   date.Hour);
			writer.WriteAttributeString(XML.minute, date.Minute);
			writer.WriteAttributeString(XML.second, date.Second);
			writer.WriteEndElement();
		}
		
		public static DateTime XMLLoadDataTime(MyXmlReader reader)
		{
            reader.MoveToContent();
			int year  = reader.GetAttributeAsInt(XML.year);
			int month = reader.GetAttributeAsInt(XML.month);
			int day   = reader.GetAttributeAsInt(XML.day);
			
			// The attributes are read before this call because ReadStartElement moves the reader
			// past the Date element; MoveToContent then lands on Time.
			reader.ReadStartElement(XML.Date);
            reader.MoveToContent();
			int hour   = reader.GetAttributeAsInt(XML.hour);
			int minute = reader.GetAttributeAsInt(XML.minute);
			int second = reader.GetAttributeAsInt(XML.second);
			
			reader.ReadStartElement(XML.Time);
			
			return new DateTime(year, month, day, hour, minute, second);
		}
		
		public static void XMLDump(Color colour, string name, MyXmlWriter writer)
		{
			writer.WriteStartElement(XML.Colour);
				writer.WriteAttributeString(XML.username, name);
				writer.WriteAttributeString(XML.red,      colour.R);
				writer.WriteAttributeString(XML.green,    colour.G);
				writer.WriteAttributeString(XML.blue,     colour.B);
				// Only a known colour keeps its name; any other colour stores no name and is
				// rebuilt from red, green and blue.
				writer.WriteAttributeString(XML.name,     colour.IsKnownColor ? colour.Name : String.Empty);
			writer.WriteEndElement();
		}
		
		public static Color XMLLoadColour(MyXmlReader reader)
		{
            reader.MoveToContent();
			string  name  = reader.GetAttribute(XML.username);
			int     red   = reader.GetAttributeAsInt(XML.red);
			int     green = reader.GetAttributeAsInt(XML.green);
			int     blue  = reader.GetAttributeAsInt(XML.blue);
			string knownName = reader.GetAttribute(XML.name);

			reader.ReadStartElement(XML.Colour);
			
			// FromArgb with three components gives a fully opaque colour, since alpha is not
			// stored.
			if (knownName == String.Empty)
				return Color.FromArgb(red, green, blue);
			else
				return Color.FromName(knownName);
		}
	}
}
