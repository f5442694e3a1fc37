using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace QuareRel
{
    /// <summary>
    /// A dictionary that XmlSerializer can write and read: one item element a pair, holding a key and a value
    /// element, each written with XmlSerializer for its type.
    /// </summary>
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        private const string ITEM = "item";
        private const string KEY = "key";
        private const string VALUE = "value";

        public SerializableDictionary()
        {
        }

        public SerializableDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary)
        {
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer oKeySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer oValueSerializer = new XmlSerializer(typeof(TValue));

            bool bEmpty = reader.IsEmptyElement;
            reader.Read();
            if (bEmpty)
                return;

            while (reader.NodeType != XmlNodeType.EndElement && reader.NodeType != XmlNodeType.None)
            {
                if (reader.NodeType != XmlNodeType.Element)
                {
                    reader.Read();
                    continue;
                }
                reader.ReadStartElement(ITEM);
                reader.ReadStartElement(KEY);
                TKey oKey = (TKey)oKeySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement(VALUE);
                TValue oValue = (TValue)oValueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                this[oKey] = oValue;
                reader.ReadEndElement();
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer oKeySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer oValueSerializer = new XmlSerializer(typeof(TValue));

            foreach (KeyValuePair<TKey, TValue> kvp in this)
            {
                writer.WriteStartElement(ITEM);
                writer.WriteStartElement(KEY);
                oKeySerializer.Serialize(writer, kvp.Key);
                writer.WriteEndElement();
                writer.WriteStartElement(VALUE);
                oValueSerializer.Serialize(writer, kvp.Value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
