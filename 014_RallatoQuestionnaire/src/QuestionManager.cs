using System;
using Rallato.PORep.Questionaire;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// One question of a form definition, as the question classes take it in AddData.
    /// </summary>
    public class QuestionManager
    {
        private QQuestionRecord m_Question = new QQuestionRecord();

        public int QuestionUniqueID
        {
            get { return m_Question.QuestionUniqueID; }
        }

        public eQuestionTypes QuestionType
        {
            get { return (eQuestionTypes)m_Question.QuestionType; }
        }

        public string QuestionText
        {
            get { return m_Question.QuestionText; }
        }

        /// <summary>
        /// The default text, or the choice or medical-alert items one per line.
        /// </summary>
        public string StringResponse
        {
            get { return m_Question.StringResponse; }
        }

        /// <summary>The default of a YesNo question, or the line count of a NoteText.</summary>
        public int NumberResponse
        {
            get { return m_Question.NumberResponse; }
        }

        /// <summary>Set on a DateText question whose default is today.</summary>
        public bool BoolResponse
        {
            get { return m_Question.BoolResponse; }
        }

        public DateTime DateResponse
        {
            get { return m_Question.DateResponse; }
        }

        /// <summary>The response code of a plain answer: its question type (see eResponseType).</summary>
        public short ResponseType
        {
            get { return m_Question.QuestionType; }
        }

        public void SetQuestionObject(QQuestionRecord question)
        {
            m_Question = question;
        }
    }
}
