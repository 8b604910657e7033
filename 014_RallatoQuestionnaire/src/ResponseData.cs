/*
 * Holds one answer or field and writes it as an XML element. MarkChanges uses the Changed flag,
 * SkipAble and CompareTo: it matches responses by ResponseType and clones a response when it adds
 * a blank one. Each constructor overload passes through to the full constructor, except the byte
 * overload, which then sets the bytes.
 */
using System;
using System.Xml;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// One answer or field in the questionnaire XML: an element named Name holding Value (or bytes,
    /// such as a signature image), with optional type, selected and itemID attributes.
    /// </summary>
    public class ResponseData : IComparable, IComparable<ResponseData>, ICloneable
    {
        /// <summary>
        /// These are the attribute names that WriteXml uses on the response element.
        /// </summary>
        public static readonly string ATTRIB_SELECTED_TEXT = "selected";
        public static readonly string ATTRIB_ITEM_ID_TEXT = "itemID";
        public static readonly string ATTRIB_TYPE_TEXT = "type";

        private string m_Name;
        private string m_Value;
        /// <summary>
        /// When this is set, WriteXml writes it as base64 in place of Value. CompareTo does not
        /// compare it.
        /// </summary>
        private byte[] m_Bytes;
        private string m_TypeAttribute;
        /// <summary>
        /// While this is null, no selected attribute is written.
        /// </summary>
        private bool? m_Selected;
        private bool m_SkipAble;
        private string m_ItemID;
        /// <summary>
        /// MarkChanges matches a response with its counterpart by this number. It is also the first
        /// key that CompareTo orders by.
        /// </summary>
        private short m_ResponseType;
        private bool m_Changed;

        public ResponseData(string name, string value, short responseType)
            : this(name, value, null, null, false, null, responseType)
        {
        }

        /// <summary>
        /// This overload leaves Value null, so the element's content comes only from the bytes.
        /// </summary>
        public ResponseData(string name, byte[] value, short responseType)
            : this(name, null, null, null, false, null, responseType)
        {
            m_Bytes = value;
        }

        public ResponseData(string name, string value, string itemID, short responseType)
            : this(name, value, null, null, false, itemID, responseType)
        {
        }

        public ResponseData(string name, string value, string typeAttribute, bool? selected, bool skipAble, short responseType)
            : this(name, value, typeAttribute, selected, skipAble, null, responseType)
        {
        }

        /// <param name="skipAble">A blank value of a skip-able response is no change when changes
        /// are marked without the skip-able values.</param>
        public ResponseData(string name, string value, string typeAttribute, bool? selected, bool skipAble, string itemID, short responseType)
        {
            m_Name = name;
            m_Value = value;
            m_TypeAttribute = typeAttribute;
            m_Selected = selected;
            m_SkipAble = skipAble;
            m_ItemID = itemID;
            m_ResponseType = responseType;
        }

        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        public short ResponseType
        {
            get { return m_ResponseType; }
        }

        public string ItemID
        {
            get { return m_ItemID; }
        }

        public bool? Selected
        {
            get { return m_Selected; }
            set { m_Selected = value; }
        }

        public bool SkipAble
        {
            get { return m_SkipAble; }
        }

        public bool Changed
        {
            get { return m_Changed; }
            set { m_Changed = value; }
        }

        public void WriteXml(XmlWriter xmlWriter)
        {
            // m_Name becomes the element name, so it must be a valid XML name. If there are
            // neither bytes nor a value, the element is written empty.
            xmlWriter.WriteStartElement(m_Name);
            if (m_TypeAttribute != null)
                xmlWriter.WriteAttributeString(ATTRIB_TYPE_TEXT, m_TypeAttribute);
            if (m_Selected.HasValue)
                xmlWriter.WriteAttributeString(ATTRIB_SELECTED_TEXT, m_Selected.Value ? "true" : "false");
            if (m_ItemID != null)
                xmlWriter.WriteAttributeString(ATTRIB_ITEM_ID_TEXT, m_ItemID);
            if (m_Bytes != null)
                xmlWriter.WriteBase64(m_Bytes, 0, m_Bytes.Length);
            else if (m_Value != null)
                xmlWriter.WriteString(m_Value);
            xmlWriter.WriteEndElement();
        }

        public object Clone()
        {
            // This is a shallow copy, so the clone shares the byte array with the original.
            return MemberwiseClone();
        }

        /// <summary>
        /// Orders by response type, item ID, value and then selection; 0 means the same answer.
        /// Any response comes after none.
        /// </summary>
        public int CompareTo(ResponseData other)
        {
            // Name, type attribute, bytes and SkipAble do not take part in the comparison.
            // CompareOrdinal puts a null ItemID or Value before any string.
            if (other == null)
                return 1;
            int result = m_ResponseType.CompareTo(other.m_ResponseType);
            if (result == 0)
                result = string.CompareOrdinal(m_ItemID, other.m_ItemID);
            if (result == 0)
                result = string.CompareOrdinal(m_Value, other.m_Value);
            // A Selected of null and a Selected of false compare as equal, because both sides are
            // tested only for being true.
            if (result == 0)
                result = (m_Selected == true).CompareTo(other.m_Selected == true);
            return result;
        }

        int IComparable.CompareTo(object other)
        {
            // An argument that is not a ResponseData becomes null here, so the result is 1.
            return CompareTo(other as ResponseData);
        }
    }
}
