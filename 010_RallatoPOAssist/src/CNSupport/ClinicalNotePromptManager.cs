using System;
using System.Collections.Generic;

using Rallato.POAssist.POACollection;

using Rallato.Shared.Nondb;
using Rallato.PORep.CNSupport;   
using Pelnero.Tracing;                          
   


namespace Rallato.POAssist.CNSupport
{
    /// <summary>
    ///  This is the strong typed collection for the individual category classes.
    ///   For Clinical note purposes it can represent all the templates a well.  The approach
    ///   right now uses the data from both the Cn Category table and the CN Template class
    ///   to get stonger cohesive placement and categorization but it is not a complete handling
    ///   of the data as it is not a true relational collection at this time.  However it could be 
    ///   used to lighten the memory load by just storing the CN Category Record.  
    /// </summary>
    class CNCategoryArray : StronglyTypedBaseArrayClass, System.Collections.IComparer    
    {
        /// <summary>
        /// The constructor at this time needs to have the template array passed into it so
        ///  that if needs to populate a requested category with it's template children it can 
        /// do so.
        /// </summary>
        internal CNCategoryArray(CNTemplate[] existingTemplates)
            :base(typeof(CNCategory))
        {
            // The category list is filled from the stored category records, and each category gets
            // the template array so it can take its child templates from it.
            RallatoTracer.StartTimer("CNCategoryArray-Constructor");
            
            RallatoTracer.StartTimer("CNCategoryArray-LoadAll");
            Persist.EntityCollection categories = CNCategoryRecord.LoadAllTemplateCategories();
            RallatoTracer.StopTimer("Time spent in CNCategoryArray LoadAll");

            // Records are added in load order. The sort below puts them in ascending Position
            // order, whatever order the load returned.
            foreach(CNCategoryRecord catRecord in categories)
            {
                m_array.Add(new CNCategory(catRecord, existingTemplates));
            }

            // Passing this as the comparer sorts by CNCategory.Position through Compare below.
            this.m_array.Sort(this);

            RallatoTracer.StopTimer("Time spent in CNCategoryArray Constructor");
            
        }
        /// <summary>
        /// This is a comparison function used by the .net sorting system for
        /// comparing predefined types like int, bool and string.
        /// </summary>
        /// <returns>
        /// Less than zero X is less than Y. 
        /// Zero X equals Y. 
        /// Greater than zero X is greater than Y. 
        /// </returns>
        public int Compare(object x, object y)
        {
            // Orders ascending by Position. ArrayList.Sort is not stable, so categories with equal
            // Position have no fixed order after a sort.
            if ((x as CNCategory).Position == (y as CNCategory).Position)
                return 0;
            else if ((x as CNCategory).Position < (y as CNCategory).Position)
                return -1;
            else
                return 1;         
        }

        /// <summary>
        /// Typesafe accessor to the underlying array list
        /// </summary>
        /// <returns>flattened array of the array list</returns>
        internal CNCategory[] ToArray()
        {
            return (CNCategory[])m_array.ToArray(typeof(CNCategory));
        }

        /// <summary>
        /// From the category with children this will atempt to resort all 
        /// the categories by position.  
        /// </summary>
        public void Resort()
        {
            m_array.Sort(this);
        }

        /// <summary>
        /// this is used to organize any new templates in to the position specific client based numbering
        /// scheme.
        /// </summary>
        /// <returns>This is an arealysis of the end of the category list including the child elements</returns>
        public short GetLastCategoryPosition()
        {
            // An empty list returns 0, so a caller placing a new entry after it starts from
            // position 0.
            if (this.Count > 0)
            {
                // Re-sorting first makes the last element the highest Position. This also leaves
                // the list itself in sorted order.
                Resort();
                return ((this.m_array[this.Count -1]) as CNCategory).Position;
            }

            return 0;//Default
        }

        /// <summary>
        /// This re-determines the positions of all the templates.  Usually this is called when <see cref="GetLastCategoryPosition"/>
        /// hits the min/max for the system.
        /// </summary>
        void RegenerateTemplatePositions()
        {
            // Events stay suspended for the whole batch of position updates and are resumed once
            // after it.
            RallatoSysCache.ClinicalNoteTemplates.SuspendEvents();
            try
            {
                // Positions are renumbered as 10, 20, 30, … in list order, leaving nine free
                // values between neighbours for later inserts.
                int newPosition = CNTemplateArray.PLACEMENTSPACER;
                foreach (CNTemplate child in this.m_array)
                {
                    child.Position = (short)newPosition;
                    newPosition += CNTemplateArray.PLACEMENTSPACER;

                    child.DbUpdate(); //this will handle checking for move into a new category
                }
            }
            catch (Exception ex)
            {
                // Any exception is written to the console and not rethrown, so ResumeEvents below
                // still runs. Entries already updated keep their new positions.
                System.Console.WriteLine("Error in generation of template positions" + ex.Message);
            }
            RallatoSysCache.ClinicalNoteTemplates.ResumeEvents();
        }
         
        
    }

    /// <summary>
    ///  This is the strongly typed collection that handles combo box selection for a template system.
    ///  The template editor uses this class in the TemplateScreen UI.  The current implementation pre-loads
    ///  the repository records. When it gets a real repository layer in place it could probably be cleaned up quite a
    ///  bit.
    /// </summary>
    class CNPromptArray : StronglyTypedBaseArrayClass
    {
        internal CNPromptArray(bool populateWithAllRecords)
            :base(typeof(CNPrompt))
        {
            RallatoTracer.StartTimer("CNPromptArray-Constructor");
            // With false the collection starts empty and is left for the caller to fill.
            if (populateWithAllRecords)
            {
                RallatoTracer.StartTimer("CNPromptArray-LoadAll");
                Persist.EntityCollection promptcoll = CNPromptRecord.LoadAll();
                RallatoTracer.StopTimer("Time spent in CNPromptArray LoadAll");

                foreach (CNPromptRecord prmptRec in promptcoll)
                {
                    m_array.Add(new CNPrompt(prmptRec));
                }              
            }             
            RallatoTracer.StopTimer("Time spent in CNPromptArray Constructor");
        }

        /// <summary>
        /// Typesafe version of the toArray method
        /// </summary>
        internal CNPrompt[] ToArray()
        {
            return (CNPrompt[])this.m_array.ToArray(typeof(CNPrompt));
        }
    }

    /// <summary>
    /// Holds templates kept in ascending Position order. PLACEMENTSPACER is the gap used when
    /// positions are renumbered.
    /// </summary>
    class CNTemplateArray : StronglyTypedBaseArrayClass, System.Collections.IComparer
    {
        internal const short PLACEMENTSPACER = 10;
         
        /// <summary>
        /// This is a strongly typed representation of a set of templates and the individual categories.
        /// </summary>
        internal CNTemplateArray(bool populateWithAllRecords)
            :base(typeof(CNTemplate))
        {
            RallatoTracer.StartTimer("CNTemplateArray-Constructor");
            if (populateWithAllRecords)
            {
                RallatoTracer.StartTimer("CNTemplateArray-LoadAll");
                Persist.EntityCollection templatecoll = CNTemplateRecord.LoadAll();
                RallatoTracer.StopTimer("Time spent in CNTemplateArray LoadAll");

                foreach (CNTemplateRecord tempRec in templatecoll)
                {
                    m_array.Add(new CNTemplate(tempRec));
                }
            }

            // Sorting puts the loaded templates in ascending Position order. An empty list is left
            // as it is.
            if (m_array.Count > 0)
                m_array.Sort(this);

            RallatoTracer.StopTimer("Time spent in CNTemplateArray Constructor");
            
        }

        /// <summary>
        /// Typesafe version of the to array method
        /// </summary>
        internal CNTemplate[] ToArray()
        {
            return (CNTemplate[])this.m_array.ToArray(typeof(CNTemplate));

        }
        /// <summary>
        /// This re-sorts all the templates based upon their new positions
        /// </summary>
        internal void Resort()
        {
            m_array.Sort(this);
        }

        /// <summary>
        /// This is another locally handled version of putting all the items back into the template positions 
        /// Client specific spacing for insertion.  This is for both the new subset of insert new templates type 
        /// operations.
        /// </summary>
        internal void RegenerateTemplatePositions()
        {
            // The renumbering runs with events suspended, and they are resumed once at the end.
            RallatoSysCache.ClinicalNoteTemplates.SuspendEvents();
            try
            {
                // List order becomes the new position order: the first template gets 10, the
                // second 20, and so on. The values fit in a short only up to 3276 templates (3276
                // × 10 = 32760).
                int newPosition = CNTemplateArray.PLACEMENTSPACER;
                foreach (CNTemplate child in this.m_array)
                {
                    child.Position = (short)newPosition;
                    newPosition += PLACEMENTSPACER;

                    child.DbUpdate(); //this will handle checking for move into a new category
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, and templates updated before the failure keep their
                // new positions.
                System.Console.WriteLine("Error in generation of template positions" + ex.Message);
            }
            RallatoSysCache.ClinicalNoteTemplates.ResumeEvents();
        }
    
        #region IComparer Members

        public int Compare(object x, object y)
        {
            // Orders templates ascending by Position, using short.CompareTo.
            return (x as CNTemplate).Position.CompareTo((y as CNTemplate).Position);
        }

        #endregion
    }
}
