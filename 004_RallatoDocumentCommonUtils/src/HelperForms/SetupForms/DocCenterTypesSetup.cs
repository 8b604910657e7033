/*
 * Modal setup dialog for listing, adding, renaming and deleting the document categories held by a
 * DocumentManager. Launch opens it only when the current user holds the right to edit practice
 * setup. The list is refilled from the manager's categories, leaving out reserved ones, at
 * construction and each time the manager raises InfoChangedEvent. The add, rename and delete
 * handlers never add or remove list items themselves. Renaming works through a text box placed
 * over the selected row: Change shows it, Validating checks the new name, and Validated saves it
 * and hides the box. A category used by any locked document can't be renamed or deleted, and a
 * category still used by documents must have them reassigned before it is deleted.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Rallato.Controls;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.Shared.Legacy;
using POADataResult = Rallato.POAssist.DBOpResult;

namespace Rallato.Document.CommonUtils.HelperForms.SetupForms
{
    public class DocCenterTypesSetup : RallatoForm
    {

        /// <summary>
        /// Manager shared by all handlers. It is assigned after the first Populate, which uses the
        /// constructor argument instead.
        /// </summary>
        private Rallato.POAssist.Documents.DocumentManager m_man = null;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.TextBox newCategoryTextBox;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button changeButton;
        private System.Windows.Forms.Button deleteButton;
        private Rallato.Controls.RallatoErrorProvider rallatoErrorProvider1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox changeDescriptionTextBox;


        public static void Launch( DocumentManager man )
        {
            // Without the permission the method returns without showing anything.
            if (Password.CheckRights(Password.EPermission.EditPracticeSetup))
            {
                DocCenterTypesSetup asetup = new DocCenterTypesSetup( man );
                asetup.ShowDialog();
            }
        }

        private DocCenterTypesSetup( DocumentManager man )
        {
            InitializeComponent();
            Populate( man );
            this.m_man = man;
            // Caps both new and renamed category names at 40 characters.
            this.newCategoryTextBox.MaxLength = 40;
            this.changeDescriptionTextBox.MaxLength = 40;
            // Any later change reported by the manager re-runs Populate, which is how added,
            // renamed and deleted categories reach the list.
            this.m_man.InfoChangedEvent += new InfoChanged( this.DocumentManger_InfoChangedEvent );
        }

        /// <summary>
        /// Null when nothing is selected, because the as cast yields null for a missing item.
        /// </summary>
        public DCDocumentCategory SelectedCategory
        {
            get { return this.listBox1.SelectedItem as DCDocumentCategory; }
        }

        #region eventHandlers

        private void DocumentManger_InfoChangedEvent( object changedObject, POAEventArgs e )
        {
            this.Populate( this.m_man );
        }

        #endregion 

        /// <summary>
        /// Rebuilds the list while trying to keep the selection: first by the old category name,
        /// then by the old index if that index still exists. Example: if row 3 was selected and its
        /// name no longer appears, row 3 is selected again when the new list has at least four
        /// items.
        /// </summary>
        private void Populate( DocumentManager man )
        {
            string selCategory = "";

            int selIdx = this.listBox1.SelectedIndex;
            if (selIdx != -1)
            {
                selCategory = (this.listBox1.SelectedItem as DCDocumentCategory).Name;
            }

            this.listBox1.Items.Clear();
            
            foreach( DCDocumentCategory cat in man.Categories )
            {
                // Reserved categories are hidden, so they can't be changed or deleted from this
                // dialog.
                if( cat.IsReservedCategory == false )
                {
                    this.listBox1.Items.Add( cat );
                }
            }

            this.listBox1.DisplayMember = this.Name;


            // An empty name means there was no previous selection to restore by name.
            if( selCategory.Length > 0 )
            {
                foreach (DCDocumentCategory cat in this.listBox1.Items)
                {
                    if( cat.Name == selCategory )
                    {
                        this.listBox1.SelectedItem = cat;
                        break;
                    }
                }
            }


            // The index fallback applies only when the name search found nothing and the old index
            // is within the new item count.
            if (this.listBox1.SelectedIndex == -1 && selIdx != -1 && selIdx < this.listBox1.Items.Count)
            {
                this.listBox1.SelectedIndex = selIdx;
            }


            // only allow up to 99 items.
            this.addButton.Enabled = this.newCategoryTextBox.Text.Length > 0 && this.listBox1.Items.Count < 99;




        }

        /// <summary>
        /// Change and Delete are enabled only for a selected category whose IsValid is true.
        /// </summary>
        private void listBox1_SelectedIndexChanged( object sender, EventArgs e )
        {
            DCDocumentCategory cat = this.SelectedCategory;

            bool enable = true;

            if( cat == null || cat.IsValid == false )
            {
                enable = false;
            }


            this.changeButton.Enabled = this.deleteButton.Enabled = enable;
        }

        private void newCategoryTextBox_TextChanged( object sender, EventArgs e )
        {
            // The name is trimmed before the duplicate check, so surrounding spaces can't get
            // around it.
            string newCategory = this.newCategoryTextBox.Text.Trim();
            bool found = this.m_man.IsCategoryNameInUse( newCategory );

            // Add stays disabled for a name already in use or once the list holds 99 items.
            this.addButton.Enabled = found == false && this.listBox1.Items.Count < 99;

            if (found)
            {
                this.rallatoErrorProvider1.SetError( this.newCategoryTextBox, "There is already a document type with the name \"" + newCategory + "\"." );
            }
            else if( DCDocumentCategory.IsReservedName(newCategory) )
            {
                this.rallatoErrorProvider1.SetError( this.newCategoryTextBox, "This is a reserved name and may not be used." );
            }
            else
            {
                this.rallatoErrorProvider1.SetError( this.newCategoryTextBox, "" );
            }

        }

        private void addButton_Click( object sender, EventArgs e )
        {
            // The trimmed text is passed, the same value that was checked in the text-changed
            // handler.
            DCDocumentCategory cat = this.m_man.CreateNewCategory( this.newCategoryTextBox.Text.Trim() );

            if( cat == null )
            {
                MessageBox.Show( "Error unable to create new Document Center Type!", "Document Center", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Add stays disabled until the text changes again, which prevents adding the same name
            // twice.
            this.addButton.Enabled = false;

            this.listBox1.SelectedItem = cat;
        }

        /// <summary>
        /// Sets delOption to one of three outcomes: 1 means no documents use the category and a
        /// simple confirmation follows, 0 means stop, and 2 means the documents were moved to
        /// another category, so deletion goes ahead with no further prompt.
        /// </summary>
        private void deleteButton_Click( object sender, EventArgs e )
        {
             if( this.listBox1.SelectedIndex == -1 ) return;

             DCDocumentCategory selCategory = this.SelectedCategory;

             int delOption = 1;
            DCDocument[] docs = this.m_man.LoadDocumentsForCategory( selCategory );

            // If any one document of this type is locked, the whole delete is refused.
            foreach( DCDocument doc in docs )
            {
                if( doc.IsLocked == true )
                {
                    MessageBox.Show( "This document type is assigned to records that have been signed and may not be changed/deleted.", 
                        "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    return;
                }
            }

            if( docs.Length > 0 )
            {
                if( MessageBox.Show( "DELETE document type \"" + selCategory.Name + "\"?", 
                    "Document Center", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No )
                {
                    delOption = 0;
                }
                else
                {
                    // The user picks a replacement category, and a null result is treated as a
                    // cancel.
                    DCDocumentCategory newCat = ReassignDocTypeCategory.Launch( selCategory, this.m_man );
                    if (newCat == null)
                    {
                        delOption = 0;
                    }
                    else
                    {
                        // If the manager can't move every document, the category is kept rather
                        // than leaving documents pointing at a deleted type.
                        if (this.m_man.ReassignDocumentCategories( selCategory, newCat ) == false)
                        {
                            MessageBox.Show( "Couldn't reassign all the documents with a category of \"" + selCategory.Name + "\".\nThis category may not currently be deleted.", "Document Center", MessageBoxButtons.OK, MessageBoxIcon.Information );
                            delOption = 0;
                        }
                        else
                        {
                            delOption = 2;
                        }

                    }
                }
            }


            switch (delOption)
            {
            case 1:
                if (MessageBox.Show( "DELETE Document Type?", "Document Center", MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) != DialogResult.Yes)
                {
                    return;
                }

                break;
            case 0:
                return;


            default: //Reassigned;
                break;

            }



            // Only a failed database delete is reported. Any change to the list relies on the
            // manager's change event.
            POADataResult result = selCategory.DbDelete();

            if( result.Result != EDBResult.Success )
            {
                MessageBox.Show( "Error, unable to delete Document Type.", "Document Center", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }

        /// <summary>
        /// Applies the same locked-document check as delete, then lays the edit box over the
        /// selected row for an in-place rename.
        /// </summary>
        private void changeButton_Click( object sender, EventArgs e )
        {
            int selIdx = this.listBox1.SelectedIndex;

            if( selIdx != -1 )
            {
                DCDocument[] docs = this.m_man.LoadDocumentsForCategory( this.SelectedCategory );

                foreach( DCDocument doc in docs )
                {
                    if( doc.IsLocked == true )
                    {
                        MessageBox.Show( "This document type is assigned to records that have been signed and may not be changed/deleted.", 
                            "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                        return;
                    }
                }
                
                
                // Parenting the box to the list box makes the item rectangle, which is in list
                // coordinates, line up with the selected row.
                this.changeDescriptionTextBox.Parent = this.listBox1;
                this.changeDescriptionTextBox.Location = this.listBox1.GetItemRectangle( selIdx ).Location;
                this.changeDescriptionTextBox.Width = this.listBox1.GetItemRectangle( selIdx ).Width;
                this.changeDescriptionTextBox.Text = this.SelectedCategory.Name;
                this.changeDescriptionTextBox.SelectionStart = 0;
                this.changeDescriptionTextBox.SelectionLength = this.changeDescriptionTextBox.Width;
                this.changeDescriptionTextBox.Enabled = true;
                this.changeDescriptionTextBox.Visible = true;
                // Once focus leaves the box, Validating and then Validated run, and that is what
                // saves the rename.
                this.changeDescriptionTextBox.Focus();

            }
        }

        /// <summary>
        /// Enter and Escape both just move focus to the list, which starts validation. Escape first
        /// puts the old name back, so the save that follows writes the name unchanged.
        /// </summary>
        private void changeDescriptionTextBox_KeyUp( object sender, KeyEventArgs e )
        {
            if( e.KeyValue == 13 )
            {
                this.listBox1.Focus();
            }
            else if( e.KeyValue == 27 )
            {
                DCDocumentCategory cat = this.SelectedCategory;

                if (cat != null)
                {
                    this.changeDescriptionTextBox.Text = cat.Name;
                }

                this.listBox1.Focus();
            }

        }

        /// <summary>
        /// An unchanged name passes with no checks. A duplicate name cancels validation. When
        /// documents use the category and the user declines the change, the old name is restored
        /// and the save writes it back.
        /// </summary>
        private void changeDescriptionTextBox_Validating( object sender, CancelEventArgs e )
        {
            int selIdx = this.listBox1.SelectedIndex;

            if( selIdx != -1 )
            {
                string selText = this.changeDescriptionTextBox.Text.Trim();
                DCDocumentCategory selCategory = (DCDocumentCategory)this.listBox1.SelectedItem;

                if ( selText != selCategory.Name)
                {
                    if (this.m_man.IsCategoryNameInUse( selText ))
                    {
                        MessageBox.Show( "There is already a document type with the name \"" + selText + "\".", 
                            "Pelnero Dental Systems, Inc.", MessageBoxButtons.OK, MessageBoxIcon.Information );
                        // Cancelling keeps focus in the box and stops Validated from running, so
                        // the duplicate name is never saved.
                        e.Cancel = true;
                        return;
                    }

                    if (this.m_man.LoadDocumentsForCategory(selCategory).Length > 0)
                    {
                        if (MessageBox.Show( "Changing this document type will affect all the records to which the type is assigned.  CHANGE this type?", "Pelnero Dental Systems, Inc", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No)
                        {
                            this.changeDescriptionTextBox.Text = selCategory.Name;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes the trimmed text and calls DbUpdate even when the name didn't change, then hides
        /// the edit box again.
        /// </summary>
        private void changeDescriptionTextBox_Validated( object sender, EventArgs e )
        {
            int selIdx = this.listBox1.SelectedIndex;

            if( selIdx != -1 )
            {
                DCDocumentCategory sel = this.SelectedCategory;

                sel.Name = this.changeDescriptionTextBox.Text.Trim();

                POADataResult result = sel.DbUpdate();
                if( result.Result != EDBResult.Success )
                {
                    MessageBox.Show( "Unable to save the document center category" );
                }

                this.changeDescriptionTextBox.Enabled = false;
                this.changeDescriptionTextBox.Visible = false;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DocCenterTypesSetup ) );
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.newCategoryTextBox = new System.Windows.Forms.TextBox();
            this.closeButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            this.changeButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.rallatoErrorProvider1 = new Rallato.Controls.RallatoErrorProvider( this.components );
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.changeDescriptionTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point( 12, 73 );
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size( 244, 160 );
            this.listBox1.Sorted = true;
            this.listBox1.TabIndex = 0;
            this.listBox1.SelectedIndexChanged += new System.EventHandler( this.listBox1_SelectedIndexChanged );
            // 
            // newCategoryTextBox
            // 
            this.newCategoryTextBox.Location = new System.Drawing.Point( 12, 25 );
            this.newCategoryTextBox.Name = "newCategoryTextBox";
            this.newCategoryTextBox.Size = new System.Drawing.Size( 244, 20 );
            this.newCategoryTextBox.TabIndex = 1;
            this.newCategoryTextBox.TextChanged += new System.EventHandler( this.newCategoryTextBox_TextChanged );
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeButton.Location = new System.Drawing.Point( 271, 210 );
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size( 75, 23 );
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // addButton
            // 
            this.addButton.Enabled = false;
            this.addButton.Location = new System.Drawing.Point( 271, 22 );
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size( 75, 23 );
            this.addButton.TabIndex = 3;
            this.addButton.Text = "Add";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler( this.addButton_Click );
            // 
            // changeButton
            // 
            this.changeButton.Enabled = false;
            this.changeButton.Location = new System.Drawing.Point( 271, 73 );
            this.changeButton.Name = "changeButton";
            this.changeButton.Size = new System.Drawing.Size( 75, 23 );
            this.changeButton.TabIndex = 4;
            this.changeButton.Text = "Change";
            this.changeButton.UseVisualStyleBackColor = true;
            this.changeButton.Click += new System.EventHandler( this.changeButton_Click );
            // 
            // deleteButton
            // 
            this.deleteButton.Enabled = false;
            this.deleteButton.Location = new System.Drawing.Point( 271, 102 );
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size( 75, 23 );
            this.deleteButton.TabIndex = 5;
            this.deleteButton.Text = "Delete";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler( this.deleteButton_Click );
            // 
            // rallatoErrorProvider1
            // 
            this.rallatoErrorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.rallatoErrorProvider1.ContainerControl = this;
            this.rallatoErrorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject( "rallatoErrorProvider1.Icon" )));
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 9, 57 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 63, 13 );
            this.label1.TabIndex = 6;
            this.label1.Text = "Description:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 9, 9 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 63, 13 );
            this.label2.TabIndex = 7;
            this.label2.Text = "Description:";
            // 
            // changeDescriptionTextBox
            // 
            this.changeDescriptionTextBox.Enabled = false;
            this.changeDescriptionTextBox.Location = new System.Drawing.Point( 214, 145 );
            this.changeDescriptionTextBox.Name = "changeDescriptionTextBox";
            this.changeDescriptionTextBox.Size = new System.Drawing.Size( 82, 20 );
            this.changeDescriptionTextBox.TabIndex = 8;
            this.changeDescriptionTextBox.Visible = false;
            this.changeDescriptionTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler( this.changeDescriptionTextBox_KeyUp );
            this.changeDescriptionTextBox.Validated += new System.EventHandler( this.changeDescriptionTextBox_Validated );
            this.changeDescriptionTextBox.Validating += new System.ComponentModel.CancelEventHandler( this.changeDescriptionTextBox_Validating );
            // 
            // DocCenterTypesSetup
            // 
            this.AcceptButton = this.closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.ClientSize = new System.Drawing.Size( 355, 241 );
            this.ControlBox = false;
            this.Controls.Add( this.changeDescriptionTextBox );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.deleteButton );
            this.Controls.Add( this.changeButton );
            this.Controls.Add( this.addButton );
            this.Controls.Add( this.closeButton );
            this.Controls.Add( this.newCategoryTextBox );
            this.Controls.Add( this.listBox1 );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DocCenterTypesSetup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Document Types Setup";
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion
    }
}
