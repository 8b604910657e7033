/*
 * Wraps one QResponse, exposing its properties by delegation, and persists the response's record.
 * SaveResponse copies the in-memory values into the record, inserts or updates depending on the
 * response ID, and then reloads the fields from the record so the two agree. SetResponseObject
 * attaches an existing record and loads from it. DeleteResponse deletes the record in whatever
 * state it currently holds.
 */
using Rallato.Persist;
using Rallato.PORep;
using Rallato.PORep.Questionaire;
using System;
using System.Collections.Generic;

namespace Rallato.Questionnaire
{
    //=============================================================================
    // QResponseManager Class
    //=============================================================================
    public class QResponseManager
    {
        public QResponse        QResponse {
            get { return m_Response; }
        }

        /// <summary>
        /// Replacing the record here does not reload the fields; SetResponseObject replaces and
        /// reloads.
        /// </summary>
        public QResponseRecord  ResponseRecord {
            get { return m_Response.ResponseRecord; }
            set { m_Response.ResponseRecord = value; }
        }
        
        public int              ResponseUniqueID
        {
            get { return m_Response.ResponseUniqueID; }
            set { m_Response.ResponseUniqueID = value; }
        }

        public int              ResponseSetUniqueID
        {
            get { return m_Response.ResponseSetUniqueID; }
            set { m_Response.ResponseSetUniqueID = value; }
        }

        public int              QuestionUniqueID
        {
            get { return m_Response.QuestionUniqueID; }
            set { m_Response.QuestionUniqueID = value; }
        }

        public short            ResponseType
        {
            get { return m_Response.ResponseType; }
            set { m_Response.ResponseType = value; }
        }

        public short            ResponseChangeFlag
        {
            get { return m_Response.ResponseChangeFlag; }
            set { m_Response.ResponseChangeFlag = value; }
        }

        public string           ResponseText
        {
            get { return m_Response.ResponseText; }
            set { m_Response.ResponseText = value; }
        }

        public DateTime         ResponseDate
        {
            get { return m_Response.ResponseDate; }
            set { m_Response.ResponseDate = value; }
        }
        
        public List<string>     ResponseList
        {
            get { return m_Response.ResponseList; }
            set { m_Response.ResponseList = value; }
        }

        public short            ResponseChoice
        {
            get { return m_Response.ResponseChoice; }
            set { m_Response.ResponseChoice = value; }
        }

        //---------------------------------------------------------------------
        public QResponseManager()
        {
            // The response creates its own empty record, so the record calls work before any
            // record is attached.
            m_Response  = new QResponse();
        }

        //---------------------------------------------------------------------
        public bool SaveResponse()
        {
            bool retValue = false;
            
            // Pushes the current values into the record, so unsaved edits are included in the
            // write.
            m_Response.ResponseToRecord();
            
            // An ID of 0 means a new record, which is inserted, and a positive ID is updated; a
            // negative ID does neither, and the method returns false.
            if (m_Response.ResponseUniqueID == 0)
                retValue = AddResponseToDB();

            else if (m_Response.ResponseUniqueID > 0)
                retValue = UpdateResponseToDB();

            // Reloads the fields from the record after the write, which also resets the cached
            // date, choice and list views.
            m_Response.RecordToResponse();
            
            return retValue;
        }

        //---------------------------------------------------------------------
        public bool DeleteResponse()
        {
            // The in-memory values are not copied first, so the record's last loaded or saved
            // state is what gets deleted.
            return DeleteResponseFromDB();
        }

        //---------------------------------------------------------------------
        public void SetResponseObject(QResponseRecord responseRecord)
        {
            // Attaching and then loading discards whatever the response held before.
            m_Response.ResponseRecord  = responseRecord;
            m_Response.RecordToResponse();
        }

        //-------------------------------------------------Private Methods

        //---------------------------------------------------------------------
        private bool AddResponseToDB()
        {
            bool retValue;

            // The record is used through the Persistent type, and each of Save, Update and Delete
            // reports success as a bool.
            retValue = ((Persistent)m_Response.ResponseRecord).Save();
            return retValue;
        }

        //---------------------------------------------------------------------
        private bool UpdateResponseToDB()
        {
            bool retValue;

            retValue = ((Persistent)m_Response.ResponseRecord).Update();
            return retValue;
        }

        //---------------------------------------------------------------------
        private bool DeleteResponseFromDB()
        {
            bool retValue;

            retValue = ((Persistent)m_Response.ResponseRecord).Delete();
            return retValue;
        }

        //-------------------------------------------------member fields
        private QResponse 	    m_Response;
    }
}
