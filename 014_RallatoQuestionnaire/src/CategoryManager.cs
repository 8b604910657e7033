using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.PORep.Misc;
using Rallato.PORep.Questionaire;
using Rallato.Persist;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// The CategoryManager class is used to keep number of 
    /// categories the program has, as well as add/delete categories.
    /// </summary>
    public class CategoryManager
    {
        // The current category being checked
        private Category m_Category;
        // The list of all categories
        private List<Category> m_CategoryList;
     
        /// <summary>
        /// Stores the current category.
        /// </summary>
        public Category CurrentCategory
        {
            get { return m_Category; }
            set { m_Category = value; }
        }

        /// <summary>
        /// Constructs the list of all categories, and sets the
        /// current category to a new default one.
        /// </summary>
        public CategoryManager()
        {
            m_Category = new Category();
            m_CategoryList = new List<Category>();
            // Loading leaves the current category set to the last record loaded, or to the new
            // default one if the table is empty.
            LoadAllCategories();
        }
  
        /// <summary>
        /// Adds a category. The category's name is "New Category",
        /// and "(x)" is added on the end if "New Category" exists,
        /// where x is a number. The category is added to the database,
        /// added to the list, and made the current category.
        /// </summary>
        /// <returns>True if the category was saved.</returns>
        public bool AddCategory()
        {
            bool result = false;
            // Create a new category
            Category newCategory = new Category();
            // Check to see if the name of the category exists
            if(FindCategoryDescription(newCategory.Description))
            {
                // Let's start at 1
                int i = 1;
                // The suffix takes the lowest free number, e.g. with "New Category" and "New
                // Category(1)" present the new name is "New Category(2)".
                while (FindCategoryDescription(newCategory.Description + "(" + i + ")"))
                {
                    i++;
                }
                newCategory.Description = (newCategory.Description + "(" + i + ")");
            }
            // Load the next usable ID
            newCategory.ID = GetNextUsableID();
            // Set the record in the category
            newCategory.Record.Description = newCategory.Description;
            // The record must carry the same ID and name as the category before saving, since only
            // the record goes to the database.
            newCategory.Record.DefId = newCategory.ID;
            // Save the category to the database
            if (SaveToDB(newCategory.Record))
            {
                // Add it to the list of categories
                m_CategoryList.Add(newCategory);
                // Set the current category to the new category
                m_Category = newCategory;
                // On a failed save nothing is added and the current category is left unchanged.
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Renames the current category; the record's description is changed first, so on a failed
        /// update the record and Description disagree.
        /// </summary>
        public bool RenameCategory(string newCategoryName)
        {
            bool result = false;
            m_Category.Record.Description = newCategoryName;
            if (UpdateInDB())
            {
                m_Category.Description = m_Category.Record.Description;
               result = true;
            }
            return result;
        }

        /// <summary>
        /// Deletion is refused while any form in ec uses the category; a null ec skips that check.
        /// </summary>
        public bool DeleteCategory(Category category, EntityCollection ec)
        {
            bool result = false;
            //check if there are any questionaire form on this category
            if(ec !=null)
            {
                foreach (QFormRecord qr in ec)
                {
                    if (qr.CategoryID == category.ID)
                    {
                        MessageBox.Show("There are Questionnaires for the selected category.\r\n Only a category that has no Questionnaires can be deleted.",
                            "Questionnaire Setup",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        return result;
                    }
                }
            }

            // Besides checking membership, this call also makes the matching category current.
            if(FindCategoryInListByID(category.ID))
            {
                if (DeleteFromDB(category.Record))
                {
                    // Removal is by reference, so category must be the instance held in the list.
                    m_CategoryList.Remove(category);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Finds the category description as defined by the parameter categoryDesc,
        /// returns true if it was found.
        /// </summary>
        /// <param name="categoryDesc">The category description to look for</param>
        /// <returns></returns>
        public bool FindCategoryDescription(string categoryDesc)
        {
            bool result = false;
            foreach (Category category in m_CategoryList)
            {
                // Matching is exact and case-sensitive.
                if (category.Description == categoryDesc)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public bool SetCurrentCategoryByDescription(string categoryDesc)
        {
            bool result = false;
            foreach (Category category in m_CategoryList)
            {
                if (category.Description == categoryDesc)
                {
                    m_Category = category;
                    result = true;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Returns false and leaves the current category unchanged when no category has this ID.
        /// </summary>
        public bool SetCurrentCategoryByID(short categoryID)
        {
            bool result = false;
            foreach (Category category in m_CategoryList)
            {
                if (category.ID == categoryID)
                {
                    m_Category = category;
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the list of categories.
        /// </summary>
        /// <returns></returns>
        public List<Category> GetCategories()
        {
            // Returns the live list, so changes made by the caller affect this manager.
            return m_CategoryList;
        }
        /// <summary>
        /// Returns the number of categories in the list.
        /// </summary>
        /// <returns></returns>
        public int GetCategoryCount()
        {
            return m_CategoryList.Count;
        }

        /// <summary>
        /// Loads all the categories in the database, puts them in a 
        /// list for use.
        /// </summary>
        private void LoadAllCategories()
        {
            EntityCollection ec = DefQuestCatRecord.LoadAll();
            foreach (DefQuestCatRecord catRec in ec)
            {
                m_Category = new Category(catRec);
                m_CategoryList.Add(m_Category);
            }
        }
        /// <summary>
        /// Finds a category based on DefID, func returns true if found.
        /// </summary>
        /// <param name="categoryID">The DefID of the category</param>
        /// <returns></returns>
        private bool FindCategoryInListByID(int categoryID)
        {
            bool result = false;
            foreach (Category category in m_CategoryList)
            {
                if (category.ID == categoryID)
                {
                    m_Category = category;
                    result = true;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Finds the next ID not being used in the defquestcat table, and returns it.
        /// </summary>
        /// <returns></returns>
        private short GetNextUsableID()
        {
            // Starts at 1 and goes one past the highest ID in the list, e.g. IDs 1, 2 and 5 give
            // 6; gaps are not reused and a short ID of 32767 would overflow.
            short nextIDNumber = 1;
            foreach (Category category in m_CategoryList)
            {
                if (category.ID >= nextIDNumber)
                {
                    nextIDNumber = (short)(category.ID + 1);
                }
            }
            return nextIDNumber;
        }
        /// <summary>
        /// Saves the record into the database, and returns true if it was
        /// successful.
        /// </summary>
        /// <param name="record">The DefQuestCatRecord to save.</param>
        /// <returns></returns>
        private bool SaveToDB(DefQuestCatRecord record)
        {
            bool result = false;
            if(record.Save())
            {
                result = true;
            }
            return result;
        }
        private bool UpdateInDB()
        {
            bool result = false;
            result = m_Category.Record.Update();
            return result;
        }
        private bool DeleteFromDB(DefQuestCatRecord record)
        {
            bool result = false;
            // Returns the result of Delete; the caller removes the category from the list only
            // when this is true.
            result = record.Delete();
            return result;
        }
    }
}
