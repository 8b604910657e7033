/*
 * Holds one answer to one question, keeping it as a single text value and deriving date, choice
 * and list views from that text on demand. Each typed view caches its parsed value. Setting the
 * text clears every cache so the views are rebuilt, while each typed setter writes its own text
 * form. ResponseToRecord and RecordToResponse copy the identity fields and the text to and from
 * the attached QResponseRecord, which the persistence layer saves.
 */
using System;
using System.Collections.Generic;
using Rallato.Persist;
using Rallato.PORep;
using Rallato.PORep.Questionaire;


namespace Rallato.Questionnaire
{
    //=============================================================================
    // QResponse Class
    //=============================================================================
    public class QResponse : IMetaDataCollection
    {
        public int          ResponseUniqueID            { get { return m_ResponseUniqueID; } set { m_ResponseUniqueID = value; } }
        public int          ResponseSetUniqueID         { get { return m_ResponseSetUniqueID; } set { m_ResponseSetUniqueID = value; } }
        public int          QuestionUniqueID            { get { return m_QuestionUniqueID; } set { m_QuestionUniqueID = value; } }
        public short        ResponseType                { get { return m_ResponseType; } set { m_ResponseType = value; } }
        public short        ResponseChangeFlag          { get { return m_ResponseChangeFlag; } set { m_ResponseChangeFlag = value; } }
        public string       ResponseText
        {
            get
            {
                return m_ResponseText;
            }
            set
            {
                // Clearing runs first because ClearTextValues also nulls the text; the new text is
                // assigned afterwards.
                ClearTextValues();
                m_ResponseText = value;
            }
        }

        public DateTime ResponseDate
        {
            get {
                // MinValue marks the date as not yet derived. A parse failure is swallowed and
                // leaves MinValue, so unparsable text is parsed again on every read and keeps
                // yielding MinValue.
                if (m_ResponseDate == DateTime.MinValue && ResponseText != null)
                {
                    try
                    {
                        // Parsed under the current culture's date rules.
                        m_ResponseDate = DateTime.Parse(ResponseText);
                    }
                    catch (Exception)
                    {
                    }
                }
                return m_ResponseDate; 
            }
            set
            {
                m_ResponseDate = value;
                // Stored in the current culture's short-date pattern, which DateTime.Parse can
                // read back under the same culture.
                m_ResponseText = m_ResponseDate.ToString("d");
            }
        }

        public List<string> ResponseList
        {
            get
            {
                if (m_ResponseList == null)
                {
                    if (ResponseText != null)
                    {
                        // Commas and spaces both separate items and empty entries are dropped, so
                        // "1, 3,,5" gives "1", "3" and "5".
                        string[] results = ResponseText.Split(new char[] {',',' '}, StringSplitOptions.RemoveEmptyEntries);
                        m_ResponseList = new List<string>(results);
                    }
                    else
                    {
                        // Null text yields an empty list, which is cached until the text is set
                        // again.
                        m_ResponseList = new List<string>(0);
                    }
                }
                return m_ResponseList;
            }
            set
            {
                // Assigning null only drops the cache and leaves the text alone, so the next read
                // splits the current text again.
                m_ResponseList = value;

                if (m_ResponseList != null)
                {
                    // Items are joined with a bare comma, so a list of "1" and "3" is stored as
                    // "1,3".
                    m_ResponseText = String.Join(",", m_ResponseList.ToArray());
                }
            }
        }

        public short ResponseChoice
        {
            get
            {
                // No cached value means the text has not been parsed yet or an earlier parse
                // failed. Failures, including values outside the short range such as "40000", are
                // swallowed and retried on each read.
                if (!m_ResponseChoice.HasValue && ResponseText != null)
                {
                    try
                    {
                        m_ResponseChoice = short.Parse(ResponseText);
                    }
                    catch (Exception)
                    {
                    }
                }
                // Falls back to 2 when the text is null or did not parse, so "abc" reads as 2.
                return m_ResponseChoice.GetValueOrDefault(2);
            }
            set
            {
                m_ResponseChoice = value;
                m_ResponseText = value.ToString();
            }
        }

        public QResponseRecord      ResponseRecord {
            get { return m_ResponseRecord; }
            set { m_ResponseRecord = value; }
        }

        public QResponse()
        {
            ResponseRecord = new QResponseRecord();
        }

        /// <summary>
        /// Copies the identity fields, the type and the text into the record before it is
        /// persisted; ResponseChangeFlag and the typed caches are not copied.
        /// </summary>
        public void ResponseToRecord()
        {
            ResponseRecord.QuestionUniqueID = m_QuestionUniqueID;
            ResponseRecord.ResponseSetUniqueID = m_ResponseSetUniqueID;
            ResponseRecord.ResponseUniqueID = m_ResponseUniqueID;
            ResponseRecord.ResponseType = m_ResponseType;
            ResponseRecord.ResponseInfo = m_ResponseText;
        }

        public void RecordToResponse()
        {
            // Clearing first resets the cached typed views, so they are rebuilt from the newly
            // loaded text.
            ClearResponse();
            m_QuestionUniqueID = ResponseRecord.QuestionUniqueID;
            m_ResponseSetUniqueID = ResponseRecord.ResponseSetUniqueID;
            m_ResponseUniqueID = ResponseRecord.ResponseUniqueID;
            m_ResponseType = ResponseRecord.ResponseType;
            m_ResponseText = ResponseRecord.ResponseInfo;
        }

        private void ClearResponse()
        {
            m_QuestionUniqueID = 0;
            m_ResponseSetUniqueID = 0;
            m_ResponseUniqueID = 0;
            m_ResponseType = 0;
            ClearTextValues();
        }

        private void ClearTextValues()
        {
            m_ResponseText = null;
            m_ResponseChoice = null;
            m_ResponseList = null;
            m_ResponseDate = DateTime.MinValue;
        }

        override public string ToString()
        {
            return m_ResponseText;
        }

        public object QueryMetaData(EMetaDataType type)
        {
            object collection = null;

            if (type == EMetaDataType.DisplyableListColumns)
            {
                // The metadata key is the runtime type name with "A" appended; the columns bind
                // ResponseText and ResponseType.
                DUGMetaData dataCol = new DUGMetaData(this.GetType().ToString() + "A");

                // Add All the Different Columns that you need.
                dataCol.Add(new DUGMetaDataElement("ResponseText", "Response", EDefaultColumnState.Enabled, 0, 400));
                dataCol.Add(new DUGMetaDataElement("ResponseType", "Type", EDefaultColumnState.Enabled, 1, 200));

                collection = dataCol;
            }

            // Null for any metadata type other than the displayable list columns.
            return collection;
        }

        #region --> member field variables

        int                     m_ResponseUniqueID;
        int                     m_ResponseSetUniqueID;
        int                     m_QuestionUniqueID;
        short                   m_ResponseType;
        short                   m_ResponseChangeFlag;
        /// <summary>
        /// The only stored form of the answer; the date, list and choice fields below are caches
        /// derived from it.
        /// </summary>
        string                  m_ResponseText;
        DateTime                m_ResponseDate;
        List<string>            m_ResponseList;
        short?                  m_ResponseChoice;

        // member classes
        QResponseRecord         m_ResponseRecord    = null;
     
        #endregion
    }
}
