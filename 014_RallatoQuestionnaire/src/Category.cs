using Rallato.Persist;
using Rallato.PORep.Misc;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// The Category class is used to store the 
    /// current category, along with its properties
    /// </summary>
    public class Category
    {
        // The current category
        private short m_CategoryID;
        // The current category description
        private string m_CategoryDesc;
        // The database record of the category
        private DefQuestCatRecord m_CategoryRecord;

        /// <summary>
        /// The id of the current category.
        /// </summary>
        public short ID
        {
            get { return m_CategoryID; }
            set { m_CategoryID = value; }
        }

        /// <summary>
        /// The description of the current category
        /// </summary>
        public string Description
        {
            get { return m_CategoryDesc; }
            set { m_CategoryDesc = value; }
        }

        /// <summary>
        /// The database record behind this category; Description and ID are copies and are not kept
        /// in sync with it automatically.
        /// </summary>
        public DefQuestCatRecord Record
        {
            get { return m_CategoryRecord; }
            set { m_CategoryRecord = value; }
        }

        /// <summary>
        /// Constructs a new category, with the name "New Category".
        /// </summary>
        public Category()
        {
            // The default name is the base that AddCategory suffixes with "(1)", "(2)" and so on
            // when it is already taken.
            Description = "New Category";
            ID = 0;
            // ID 0 is only a placeholder; AddCategory replaces it with the next free ID before the
            // record is saved.
            Record = new DefQuestCatRecord();
        }
        /// <summary>
        /// This constructor creates a category object from a DefQuestCatRecord
        /// object obtained from the database.
        /// </summary>
        /// <param name="catRec">A DefQuestCatRecord object obtained from
        /// the database.</param>
        public Category(DefQuestCatRecord catRec)
        {
            // catRec must not be null; the category keeps a reference to the same record rather
            // than a copy.
            ID = catRec.DefId;
            Description = catRec.Description;
            Record = catRec;
        }
    }
}
