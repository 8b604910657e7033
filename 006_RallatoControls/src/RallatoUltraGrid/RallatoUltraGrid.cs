/*
 * Wraps an Infragistics UltraGrid and a toolbars manager in one user control whose column
 * captions, positions, widths, alignment and visibility come from a DUGMetaData object. When there
 * is no data, or the data is an empty list, it binds a generated one-row table with that row
 * hidden so the column headers still show. While that table is bound, the selection and row
 * accessors report nothing. A right click on the header opens a menu of check buttons, one per
 * metadata element; toggling one sets or clears bits in that element's ColumnState and reapplies
 * it to the column. Resize and column-move handlers write widths and origins back into the same
 * metadata, which the customizer persists through GetSaveSetting and restores through
 * ApplyResourceSetting.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Customizer;
using Rallato.PORep;
using Rallato.Persist;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using Infragistics.Shared;
using System.Data;


namespace Rallato.Controls.RallatoUltraGrid
{
	/// <summary>
	/// Summary description for RallatoUltraGrid.
	/// </summary>
	public class RallatoUltraGrid : System.Windows.Forms.UserControl , ICustomizable
	{
        #region Events
        /// <summary>
        /// The private grid handlers re-raise the inner grid's mouse, click, sort, selection and
        /// scroll events through these events; Click, DoubleClick and RowDoubleClick hide the
        /// UserControl members of the same name with new.
        /// </summary>
        [Editor()]
        public event System.Windows.Forms.MouseEventHandler MouseUp;
        [Editor()]
        public event System.Windows.Forms.MouseEventHandler MouseDown;
        [Editor()]
        public event CancelEventHandler SelectionDrag;
        [Editor()]
        public new event System.EventHandler Click;
        [Editor()]
        public new event EventHandler DoubleClick;
        [Browsable(true)]
        [Category("Action")]
        public new event DoubleClickRowEventHandler RowDoubleClick;
        [Category("Action")]
        [Browsable(true)]
        public event BeforeSortChangeEventHandler BeforeSort;
        [Browsable(true)]
        [Category("Action")]
        public event BandEventHandler SortChanged;
        [Category("Action")]
        [Browsable(true)]
        public event AfterSelectChangeEventHandler SelectionChanged;
        [Category("Action")]
        [Browsable(true)]
        public event RowScrollRegionEventHandler RowRegionScroll;
        #endregion

        #region Private Data Members
        /// <summary>
        /// True while the grid is bound to the generated metadata-only table; DataSource,
        /// SelectedItem, SelectedItems, ActiveItem, ActiveRow, VisibleRowCount and Rows then act as
        /// if the grid were empty.
        /// </summary>
        private bool m_dataSourceIsFake = false;
        /// <summary>
        /// Predicate called for each row in the grid's FilterRow event; a false result filters the
        /// row out, and null leaves filtering to the grid.
        /// </summary>
        private DisplayRowFilter m_useFilter = null;
        /// <summary>
        /// Current column layout; handlers write user changes back into it, so it is also what
        /// GetSaveSetting persists.
        /// </summary>
        private DUGMetaData m_metaData = null;
        /// <summary>
        /// Raised only for the span of ApplyResourceSetting, so that the ColumnMetaData setter
        /// replaces stored metadata even when the incoming Key matches.
        /// </summary>
        private bool m_overrideExistingMetadataSettings = false;
        private UltraGrid ultraGrid;
        /// <summary>
        /// Stored and returned by NonEditable.
        /// </summary>
        private bool m_nonEditable =true;
        #endregion

        /// <summary>
        /// Column-header popup, registered with UltraTBManager in the constructor;
        /// PopulateContextMenu adds one state button per metadata element to it.
        /// </summary>
        private PopupMenuTool PopUpContextMenu = new PopupMenuTool("Column Header Menu");
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager UltraTBManager;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RallatoUltraGrid_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RallatoUltraGrid_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RallatoUltraGrid_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RallatoUltraGrid_Toolbars_Dock_Area_Bottom;
        
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        [Category("Row Edit")]
        [Description("Turns on or of the utlra grid delete properity")]
        public bool AllowDelete
        {
            // Any value other than False, including Default, reads as true.
            get
            {
                if (ultraGrid.DisplayLayout.Override.AllowDelete == DefaultableBoolean.False)
                {
                    return false;
                }
                return true;
            }
            set
            {
                if (value == true)
                {
                    ultraGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.True;
                }
                else
                {
                    ultraGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
                }
            }
        }
       [Description("Turns on or of the utlra grid update functionality")]
       [Category("Row Edit")]
       public bool AllowUpdate
        {
            get
            {
                // Same rule as AllowDelete: only an explicit False reads as false.
                if (ultraGrid.DisplayLayout.Override.AllowUpdate == DefaultableBoolean.False)
                {
                    return false;
                }
                return true;
            }

            set
            {
                if (value == true)
                {
                    ultraGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;
                }
                else
                {
                    ultraGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
                }
            }
        }
       [Category("Row Edit")]
       [Description("Turns on or of the utlra grid update functionality")]
       public AllowAddNew AllowNew
        {
            get
            {
          return ultraGrid.DisplayLayout.Override.AllowAddNew;
            }

            set
            {
      ultraGrid.DisplayLayout.Override.AllowAddNew = value;
            }
        }

       [Category("Cell Edit")]
       [Description("Sets the type of action triggered when a cell is clickes")]
       public CellClickAction CellClickAction
        {
            get
            {
                return ultraGrid.DisplayLayout.Override.CellClickAction; 
            }

            set
            {
                ultraGrid.DisplayLayout.Override.CellClickAction = value; 
            }
        }
 

        public object DataSource
        {
            get
            {
                // A null result hides the generated placeholder table from callers.
                if (m_dataSourceIsFake)
                {
                    return null;
                }
                return ultraGrid.DataSource;
            }

            set
            {
                // Binding null while the placeholder is shown is ignored, so the headers stay
                // visible.
                if(m_dataSourceIsFake && value==null)
                {
                    return;
                }
                // Once metadata is known, an empty list is never bound directly; if the list
                // carries its own metadata, that replaces m_metaData first, then a placeholder
                // table is built from it.
                if(m_metaData!=null && value is IList && (value as IList).Count==0)
                {
                    IMetaDataCollection idc;
                    if(value is IMetaDataCollection)
                    {
                        idc = (value as IMetaDataCollection);
                        m_metaData = (DUGMetaData)idc.QueryMetaData(EMetaDataType.UltraGrid);
                    }
                    GenerateFakeDataSourceFromMetaData(m_metaData);
                    return;
                }
                // Binding a real source clears the placeholder flag before the grid takes the
                // value, so accessors see the new rows.
                m_dataSourceIsFake = false;
                ultraGrid.DataSource = value;
            }
        }

        public object SelectedItem
        {
            get
            {
                // Returns the list object of the first selected row, or null if nothing is
                // selected or only the placeholder is bound.
                if (!m_dataSourceIsFake && ultraGrid.Selected.Rows.Count > 0)
                {
                    return ultraGrid.Selected.Rows[0].ListObject;
                }
                return null;
            }

            set
            {                
                // Clears both selection and active row first, so assigning null leaves nothing
                // selected.
                ultraGrid.Selected.Rows.Clear();
                ultraGrid.ActiveRow = null;
                if (value != null)
                {
                    // Compares with == on object, which is reference equality; only top-level rows
                    // are searched, and only the first match is selected and activated.
                    foreach (UltraGridRow row in ultraGrid.Rows)
                    {
                        if (value == row.ListObject)
                        {
                            row.Selected = true;
                            row.Activated = true;
                            break;

                        }
                    }
                }
                

            }
        }

        public object[] SelectedItems
        {
            get
            {
                // Collects the list object of every selected row in selection order; the result is
                // an empty array, never null.
                Infragistics.Win.UltraWinGrid.SelectedRowsCollection col = ultraGrid.Selected.Rows;
                ArrayList al = new ArrayList();
                if (!m_dataSourceIsFake && col.Count > 0)
                {
                    foreach (UltraGridRow row in col)
                    {
                        al.Add(row.ListObject);
                    }
                }
                object[] rval = (object[])al.ToArray(typeof(object));
                return rval;
            }

            set
            {
                ultraGrid.ActiveRow = null;
                ultraGrid.Selected.Rows.Clear();
                bool fActivated = false;
                if (value != null)
                {
                    // Every top-level row whose list object is in the array, compared by
                    // reference, is selected; the first match found in row order also becomes the
                    // active row. The work grows with rows times items.
                    foreach (UltraGridRow row in ultraGrid.Rows)
                    {
                        foreach (object item in value)
                        {
                            if (item == row.ListObject)
                            {
                                row.Selected = true;
                                if (!fActivated)
                                {
                                    row.Activate();
                                    fActivated = true;
                                }

                            }
                        }
                    }
                }
            }
        }
   
        public object ActiveItem
        {
            get
            {
                if (!m_dataSourceIsFake && ultraGrid.ActiveRow!=null)
                {
                    return ultraGrid.ActiveRow.ListObject;
                }
                return null;
            }
        }

        public UltraGridRow ActiveRow
        {
            get
            {
                if (m_dataSourceIsFake)
                {
                    return null;
                }
                return ultraGrid.ActiveRow;
            }

            set
            {
                if (!m_dataSourceIsFake)
                {
                    ultraGrid.ActiveRow = value;
                }
            }
        }
  
        public void SelectFirstRow()
        {
            // Walks rows in order and selects and activates the first one that isn't hidden, so
            // the hidden placeholder row is skipped; if every row is hidden nothing happens.
            int iRows = ultraGrid.DisplayLayout.Rows.Count;

            for (int i = 0; i < iRows; i++)
            {
                if (!ultraGrid.DisplayLayout.Rows[i].Hidden)
                {
                    ultraGrid.DisplayLayout.Rows[i].Selected = true;
                    ultraGrid.DisplayLayout.Rows[i].Activated= true;
                    return;
                }
            }
        }

        public int VisibleRowCount
        {
            get
            {
                if (m_dataSourceIsFake)
                {
                    return 0;
                }
                return ultraGrid.Rows.VisibleRowCount;
            }
        }

        public ICollection Rows
        {
            get
            {
                if (m_dataSourceIsFake)
                {
                    // A fresh empty list while the placeholder is bound, so callers never
                    // enumerate the hidden row.
                    return new System.Collections.ArrayList();
                }
                return ultraGrid.Rows;
            }
        }

        public SelectType SelectType
        {
            get
            {
                return ultraGrid.DisplayLayout.Override.SelectTypeRow;
            }

            set
            {
                ultraGrid.DisplayLayout.Override.SelectTypeRow = value;

                // In modes other than Single and ExtendedAutoDrag the active row takes the normal
                // row colors, so only selected rows look highlighted.
                if (ultraGrid.DisplayLayout.Override.SelectTypeRow!=SelectType.Single 
                    && ultraGrid.DisplayLayout.Override.SelectTypeRow != SelectType.ExtendedAutoDrag)
                {
                    ultraGrid.DisplayLayout.Override.ActiveRowAppearance.BackColor=ultraGrid.DisplayLayout.Override.RowAppearance.BackColor;
                    ultraGrid.DisplayLayout.Override.ActiveRowAppearance.ForeColor=ultraGrid.DisplayLayout.Override.RowAppearance.ForeColor;
                    
                }

            }
        }

        public void RefreshSort()
        {
            try 
            {
                // With a band, the existing sort columns of band 0 are re-applied; without one,
                // the row data is reloaded instead. Any exception is written to the console and
                // swallowed.
                if( ultraGrid.DisplayLayout.Bands.Count > 0 )
                {
                    this.ultraGrid.DisplayLayout.Bands[0].SortedColumns.RefreshSort( true );
                }
                else
                {
                    this.ultraGrid.Rows.Refresh(RefreshRow.ReloadData, false, true);
                }
            }
            catch( Exception ex ) 
            {
                Console.WriteLine( "Error couldn't resort:" + ex.Message ); 
            }
        }

        public bool NonEditable
        {
            get
            {
                return m_nonEditable;
            }

            set
            {
                m_nonEditable = value;
                
            }
        }

        #region AppearanceGetSets

        public TextTrimming TextTrimming
        {
            get
            {
                return this.ultraGrid.DisplayLayout.Appearance.TextTrimming;
            }

            set
            {
                ultraGrid.DisplayLayout.Appearance.TextTrimming = value;
            }
        }

        public bool ShowRowSelector
        {
            get
            {
                // Only an explicit True reads as true; Default reads as false.
                if (ultraGrid.DisplayLayout.Override.RowSelectors != DefaultableBoolean.True)
                {
                    return false;
                }
                return true;
            }
            set
            {
                if (value == true)
                {
                    ultraGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
                }
                else
                {
                    ultraGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
                }
            }
        }
        #endregion

        public RallatoUltraGrid()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // The manager is created inside InitializeComponent, so the popup can only be
            // registered after that call.
            UltraTBManager.Tools.Add(PopUpContextMenu);
            ultraGrid.DisplayLayout.Appearance.TextTrimming = TextTrimming.Word;
        }

        /// <summary>
        /// Sets a metadata element 
        /// </summary>
        public DUGMetaData ColumnMetaData
        {
            // While a stored layout is being applied, the resize and move handlers are unhooked so
            // the grid's own changes don't write back into the metadata. A null value is ignored.
            get
            {
                return m_metaData;
            }

            set
            {
                if (value != null)
                {
                    ultraGrid.AfterColPosChanged -= new AfterColPosChangedEventHandler(ultraGrid_AfterColPosChanged);
                    ultraGrid.BeforeRowLayoutItemResized -= new BeforeRowLayoutItemResizedEventHandler(ultraGrid_BeforeRowLayoutItemResized);
                    // Metadata with the same Key as the stored one is not taken, so a layout the
                    // user changed survives rebinding, unless ApplyResourceSetting has set the
                    // override flag; either way the stored metadata is applied.
                    if (m_metaData == null || m_metaData.Key != value.Key || m_overrideExistingMetadataSettings)
                    {
                        m_metaData = value;
                    }
                    ApplyMetaData(m_metaData);
                    ultraGrid.AfterColPosChanged += new AfterColPosChangedEventHandler(ultraGrid_AfterColPosChanged);
                    ultraGrid.BeforeRowLayoutItemResized += new BeforeRowLayoutItemResizedEventHandler(ultraGrid_BeforeRowLayoutItemResized);
                }
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Sets a display filter
        /// </summary>
        /// <param name="filter"></param>

        public void SetDisplayRowFilter(DisplayRowFilter filter)
        {
            // Only stores the predicate; it takes effect the next time the grid filters rows.
            m_useFilter = filter;
        }


        /// <summary>
        /// Sorts by a certain column caption
        /// </summary>
        /// <param name="columnCaption"></param>
        /// <param name="descending"></param>

        public void SortByColumn(string columnCaption, bool descending)
        {
            UltraGridColumn column;
            // Matches by header caption, not key, so every band-0 column with that caption is
            // added. A column the metadata knows but that is hidden is shown first through
            // ShowColumn, which also updates its metadata and menu check.
            foreach (UltraGridColumn columnTrav in ultraGrid.DisplayLayout.Bands[0].Columns)
            {
                if (columnTrav.Header.Caption == columnCaption)
                {
                    column = columnTrav;
                    if (m_metaData.GetElementByColumnName(column.Key) != null && column.Hidden)
                    {
                        ShowColumn(column.Key, true);
                    }
                    ultraGrid.DisplayLayout.Bands[0].SortedColumns.Add(column, descending);
                }
            }
        }

        public void SortByColumns(string[] columnCaptions, bool descending)
        {
            // Captions are added to the sort columns in array order, all with the same direction.
            for (int i = 0; i < columnCaptions.Length; ++i)
            {
                SortByColumn(columnCaptions[i], descending);
            }
        }



        public UltraGrid UltraGrid
        {
            get
            {
                return ultraGrid;
            }
        }

        public UltraGridLayout DisplayLayout
        {
            get
            {
                return ultraGrid.DisplayLayout;
            }
        }

        public void Refresh()
        {
            this.UltraGrid.Refresh();
        }

        /// <summary>
        /// A null argument does nothing and leaves the placeholder flag unchanged. Otherwise one
        /// string column is made per metadata element, named by DataColumnName and captioned by
        /// ColumnAlias, and one blank row is added, bound, then hidden and deactivated so no empty
        /// line shows or is active.
        /// </summary>
        private void GenerateFakeDataSourceFromMetaData(DUGMetaData md)
        {
            if (md != null)
            {
                m_dataSourceIsFake = true;
                DataTable fFakeTable = new DataTable();
                DataColumn fFakeColumn;
                foreach (DUGMetaDataElement element in md)
                {
                    fFakeColumn = new DataColumn(element.DataColumnName);
                    fFakeColumn.Caption = element.ColumnAlias;
                    fFakeTable.Columns.Add(fFakeColumn);
                }
                fFakeTable.Rows.Add(fFakeTable.NewRow());
                ultraGrid.DataSource = fFakeTable;
                if (ultraGrid.Rows.Count > 0)
                {
                    ultraGrid.Rows[0].Hidden = true;
                    ultraGrid.ActiveRow = null;
                }
            }
        }

        /// <summary>
        /// Builds text with tab-separated cells and CRLF line ends: a header line of captions, then
        /// one line per non-hidden row. Hidden and image columns are left out, and any exception is
        /// written to the console and returns what was built so far.
        /// </summary>
        public string GetTabDelimitedTextVersion()
        {
            string fText = "";
            try
            {
                ArrayList fOrderedColumns = new ArrayList();
                foreach (UltraGridColumn column in ultraGrid.DisplayLayout.Bands[0].Columns)
                {
                    if (column.Hidden || column.DataType == typeof(System.Drawing.Image))
                    {
                        continue;
                    }
                    // Columns are ordered by OriginY first, then OriginX, by keying each on
                    // OriginX + 100 × OriginY: a column at X=2,Y=1 keys 102 and one at X=5,Y=0
                    // keys 5, so the second comes first. This holds while OriginX stays below 100.
                    int fPosition = column.RowLayoutColumnInfo.OriginX + column.RowLayoutColumnInfo.OriginY * 100;
                    int fInsertAt = fOrderedColumns.Count;
                    for (int idx = 0; idx < fOrderedColumns.Count; idx++)
                    {
                        UltraGridColumn fPlaced = (UltraGridColumn)fOrderedColumns[idx];
                        // Insertion sort: the column goes before the first placed column with a
                        // strictly greater key, so columns with equal keys keep their band order.
                        if (fPosition < fPlaced.RowLayoutColumnInfo.OriginX + fPlaced.RowLayoutColumnInfo.OriginY * 100)
                        {
                            fInsertAt = idx;
                            break;
                        }
                    }
                    fOrderedColumns.Insert(fInsertAt, column);
                }

                foreach (UltraGridColumn column in fOrderedColumns)
                {
                    if (column.IsVisibleInLayout && column.DataType != typeof(System.Drawing.Image))
                    {
                        if (fText.Length != 0)
                        {
                            fText += "\t";
                        }
                        fText += column.Header.Caption;
                    }
                }
                fText += "\r\n";

                foreach (UltraGridRow row in ultraGrid.DisplayLayout.Rows)
                {
                    if (row.Hidden)
                    {
                        continue;
                    }
                    string fLine = "";
                    foreach (UltraGridColumn column in fOrderedColumns)
                    {
                        if (column.DataType != typeof(System.Drawing.Image))
                        {
                            if (fLine.Length != 0)
                            {
                                fLine += "\t";
                            }
                            // Uses the cell's display text, so it is formatted as the grid shows
                            // it.
                            fLine += row.Cells[column.Key].Text;
                        }
                    }
                    fText = fText + fLine + "\r\n";
                }
                fOrderedColumns.Clear();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to get tab delimited version of text: " + ex.Message);
            }
            return fText;
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            this.ultraGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.UltraTBManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._RallatoUltraGrid_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RallatoUltraGrid_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RallatoUltraGrid_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RallatoUltraGrid_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UltraTBManager)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGrid
            // 
            this.ultraGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance24.BackColor = System.Drawing.SystemColors.Window;
            appearance24.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGrid.DisplayLayout.Appearance = appearance24;
            this.ultraGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.ultraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid.DisplayLayout.EmptyRowSettings.ShowEmptyRows = true;
            appearance25.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance25.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance25.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance25.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid.DisplayLayout.GroupByBox.Appearance = appearance25;
            appearance26.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance26;
            this.ultraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance27.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance27.BackColor2 = System.Drawing.SystemColors.Control;
            appearance27.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance27.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance27;
            this.ultraGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance28.BackColor = System.Drawing.SystemColors.Window;
            appearance28.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraGrid.DisplayLayout.Override.ActiveCellAppearance = appearance28;
            appearance29.BackColor = System.Drawing.SystemColors.Highlight;
            appearance29.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultraGrid.DisplayLayout.Override.ActiveRowAppearance = appearance29;
            this.ultraGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.ultraGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinGroup;
            this.ultraGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dashed;
            this.ultraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dashed;
            appearance30.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGrid.DisplayLayout.Override.CardAreaAppearance = appearance30;
            appearance31.BorderColor = System.Drawing.Color.Silver;
            appearance31.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.ultraGrid.DisplayLayout.Override.CellAppearance = appearance31;
            this.ultraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ultraGrid.DisplayLayout.Override.CellPadding = 0;
            appearance32.BackColor = System.Drawing.SystemColors.Control;
            appearance32.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance32.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance32.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance32.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid.DisplayLayout.Override.GroupByRowAppearance = appearance32;
            appearance33.TextHAlign = Infragistics.Win.HAlign.Left;
            this.ultraGrid.DisplayLayout.Override.HeaderAppearance = appearance33;
            this.ultraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance34.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.ultraGrid.DisplayLayout.Override.RowAlternateAppearance = appearance34;
            appearance35.BorderColor = System.Drawing.Color.Silver;
            this.ultraGrid.DisplayLayout.Override.RowAppearance = appearance35;
            this.ultraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance36.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance36;
            this.ultraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGrid.Location = new System.Drawing.Point(0, 0);
            this.ultraGrid.Name = "ultraGrid";
            this.ultraGrid.Size = new System.Drawing.Size(384, 216);
            this.ultraGrid.TabIndex = 0;
            this.ultraGrid.Text = "ultraGrid";
            this.ultraGrid.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(this.ultraGrid_AfterSortChange);
            this.ultraGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ultraGrid_DoubleClickRow);
            this.ultraGrid.AfterRowActivate += new System.EventHandler(this.ultraGrid_AfterRowActivate);
            this.ultraGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGrid_InitializeLayout);
            this.ultraGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ultraGrid_AfterSelectChange);
            this.ultraGrid.BeforeRowDeactivate += new System.ComponentModel.CancelEventHandler(this.ultraGrid_BeforeRowDeactivate);
            this.ultraGrid.FilterRow += new Infragistics.Win.UltraWinGrid.FilterRowEventHandler(this.ultraGrid_FilterRow);
            this.ultraGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ultraGrid_MouseDown);
            this.ultraGrid.Click += new System.EventHandler(this.ultraGrid_Click);
            this.ultraGrid.SelectionDrag += new System.ComponentModel.CancelEventHandler(this.ultraGrid_SelectionDrag);
            this.ultraGrid.BeforeSortChange += new Infragistics.Win.UltraWinGrid.BeforeSortChangeEventHandler(this.ultraGrid_BeforeSortChange);
            this.ultraGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ultraGrid_MouseUp);
            // 
            // UltraTBManager
            // 
            this.UltraTBManager.DesignerFlags = 1;
            this.UltraTBManager.DockWithinContainer = this;
            this.UltraTBManager.ShowFullMenusDelay = 500;
            this.UltraTBManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.UltraTBManager_ToolClick);
            // 
            // _RallatoUltraGrid_Toolbars_Dock_Area_Left
            // 
            this._RallatoUltraGrid_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RallatoUltraGrid_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._RallatoUltraGrid_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._RallatoUltraGrid_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RallatoUltraGrid_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._RallatoUltraGrid_Toolbars_Dock_Area_Left.Name = "_RallatoUltraGrid_Toolbars_Dock_Area_Left";
            this._RallatoUltraGrid_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 216);
            this._RallatoUltraGrid_Toolbars_Dock_Area_Left.ToolbarsManager = this.UltraTBManager;
            // 
            // _RallatoUltraGrid_Toolbars_Dock_Area_Right
            // 
            this._RallatoUltraGrid_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RallatoUltraGrid_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._RallatoUltraGrid_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._RallatoUltraGrid_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RallatoUltraGrid_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(384, 0);
            this._RallatoUltraGrid_Toolbars_Dock_Area_Right.Name = "_RallatoUltraGrid_Toolbars_Dock_Area_Right";
            this._RallatoUltraGrid_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 216);
            this._RallatoUltraGrid_Toolbars_Dock_Area_Right.ToolbarsManager = this.UltraTBManager;
            // 
            // _RallatoUltraGrid_Toolbars_Dock_Area_Top
            // 
            this._RallatoUltraGrid_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RallatoUltraGrid_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._RallatoUltraGrid_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._RallatoUltraGrid_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RallatoUltraGrid_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._RallatoUltraGrid_Toolbars_Dock_Area_Top.Name = "_RallatoUltraGrid_Toolbars_Dock_Area_Top";
            this._RallatoUltraGrid_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(384, 0);
            this._RallatoUltraGrid_Toolbars_Dock_Area_Top.ToolbarsManager = this.UltraTBManager;
            // 
            // _RallatoUltraGrid_Toolbars_Dock_Area_Bottom
            // 
            this._RallatoUltraGrid_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RallatoUltraGrid_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._RallatoUltraGrid_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._RallatoUltraGrid_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RallatoUltraGrid_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 216);
            this._RallatoUltraGrid_Toolbars_Dock_Area_Bottom.Name = "_RallatoUltraGrid_Toolbars_Dock_Area_Bottom";
            this._RallatoUltraGrid_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(384, 0);
            this._RallatoUltraGrid_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.UltraTBManager;
            // 
            // RallatoUltraGrid
            // 
            this.Controls.Add(this.ultraGrid);
            this.Controls.Add(this._RallatoUltraGrid_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._RallatoUltraGrid_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._RallatoUltraGrid_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._RallatoUltraGrid_Toolbars_Dock_Area_Bottom);
            this.Name = "RallatoUltraGrid";
            this.Size = new System.Drawing.Size(384, 216);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UltraTBManager)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion

        /// <summary>
        /// Binds the placeholder when the grid has no source or an empty list, turns on row layout
        /// for band 0, then hides each column with no metadata element and applies its element to
        /// every other column, before rebuilding the header menu. The result is true on every path;
        /// exceptions are written to the console.
        /// </summary>
        public bool ApplyMetaData(DUGMetaData metadata)
		{
            bool bRetVal = true;
            try
            {
                if (ultraGrid.DataSource == null 
                    || (ultraGrid.DataSource is IList && ((IList)ultraGrid.DataSource).Count == 0))
                {
                    GenerateFakeDataSourceFromMetaData(metadata);
                }
                else
                {
                    m_dataSourceIsFake = false;
                }
                if (ultraGrid.DisplayLayout.Bands.Count > 0)
                {
                    ultraGrid.DisplayLayout.Bands[0].UseRowLayout = true;
                }
                if (metadata != null)
                {
                    DUGMetaDataElement fCurrMetaData;
                    foreach (UltraGridColumn column in ultraGrid.DisplayLayout.Bands[0].Columns)
                    {
                        fCurrMetaData = metadata.GetElementByColumnName(column.Key);
                        if (fCurrMetaData == null)
                        {
                            column.Hidden = true;
                        }
                        else
                        {
                            ApplyMetaDataElementToColumn(fCurrMetaData, column);
                        }
                    }

                    PopulateContextMenu( metadata);
                    ApplyMetaDataSorting(metadata);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine( "Error in applymetadata: " + e.Message);
            }


            return bRetVal;
		}

        /// <summary>
        /// Copies one element onto its column: origin and span in the row layout, caption, width
        /// and alignment for both header and cells. Hidden follows the Invisible mask; a set NoCrop
        /// mask turns on multi-line cells and auto-free row sizing through the column's layout
        /// override.
        /// </summary>
        private void ApplyMetaDataElementToColumn(DUGMetaDataElement element, UltraGridColumn column)
		{
            if (column != null)
            {
                RowLayoutColumnInfo OlcRowLayoutColumnInfo = column.RowLayoutColumnInfo;
                column.ProportionalResize = true;
                if (this.IsMetaDataMaskSet(element.ColumnState, EDefaultColumnState.NoCrop))
                {
                    column.Layout.Override.RowSizing = RowSizing.AutoFree;
                    column.CellMultiLine = DefaultableBoolean.True;
                }
                else
                {
                    column.CellMultiLine = DefaultableBoolean.False;
                }
                OlcRowLayoutColumnInfo.SpanY = element.SpanY;
                OlcRowLayoutColumnInfo.OriginY = element.OriginY;
                OlcRowLayoutColumnInfo.SpanX = element.SpanX;
                OlcRowLayoutColumnInfo.OriginX = element.OriginX;
                column.Hidden = this.IsMetaDataMaskSet(element.ColumnState, EDefaultColumnState.Invisible);
                column.Header.Caption = element.ColumnAlias;
                column.Width = element.Width;
                column.CellAppearance.TextHAlign = element.HAlign;
                column.Header.Appearance.TextHAlign = element.HAlign;
                
            }
		}

		private void ApplyMetaDataSorting(DUGMetaData metadata)
		{
		}

        /// <summary>
        /// Returns null when band 0 has no column with that key, instead of throwing.
        /// </summary>
        public UltraGridColumn GetColumnByKeyName(string columnKey)
        {
            UltraGridColumn retVal = null;

            if (UltraGrid.DisplayLayout.Bands[0].Columns.Exists(columnKey))
            {
                retVal = UltraGrid.DisplayLayout.Bands[0].Columns[columnKey];
            }
            return retVal;
        }

        /// <summary>
        /// When the column has a metadata element, visibility is changed through its ColumnState
        /// and reapplied, so it persists with the saved layout; otherwise only the grid column's
        /// Hidden flag is set.
        /// </summary>
        public void ShowColumn (string columnKey, bool show)
        {
            UltraGridColumn fColumn = GetColumnByKeyName(columnKey);

            if (fColumn != null)
            {
                DUGMetaDataElement fCurrMetaData = m_metaData.GetElementByColumnName(columnKey);
                if (fCurrMetaData != null)
                {
                    if (!show)
                    {
                        // Hiding sets bit 0 of ColumnState and showing clears it; the byte cast
                        // keeps only the low eight bits.
                        fCurrMetaData.ColumnState = (EDefaultColumnState)((byte)fCurrMetaData.ColumnState | 1);
                    }
                    else
                    {
                        fCurrMetaData.ColumnState = (EDefaultColumnState)((byte)fCurrMetaData.ColumnState & 254);
                        // A column being shown again may share a cell with columns moved into its
                        // place, so positions are adjusted before the element is reapplied.
                        this.TweakOriginIfOverlapped(fCurrMetaData,m_metaData);
                    }
                    ApplyMetaDataElementToColumn(fCurrMetaData,UltraGrid.DisplayLayout.Bands[0].Columns[fCurrMetaData.DataColumnName]);

                    // The menu check is updated with ToolClick unhooked, so this change isn't
                    // handled as a user click that would rewrite ColumnState again.
                    if (PopUpContextMenu.Tools.Exists(fCurrMetaData.DataColumnName))
                    {
                        //we do not want to set the logic on a column show event so temporartily turn off the event
                        UltraTBManager.ToolClick -= new ToolClickEventHandler(this.UltraTBManager_ToolClick);

                        ((StateButtonTool)PopUpContextMenu.Tools[fCurrMetaData.DataColumnName]).Checked = show;

                        UltraTBManager.ToolClick += new ToolClickEventHandler(this.UltraTBManager_ToolClick);
                    }
                }
                else
                {
                    if (!show)
                    {
                        fColumn.Hidden = true;
                    }
                    else
                    {
                        fColumn.Hidden = false;
                    }
                }
            }
        }

        /// <summary>
        /// For each other element on the same row: a multi-cell element whose span covers the
        /// other's OriginX (inclusive at both ends) moves down one row and is rechecked; a
        /// single-cell element leaves its place to the other, which moves one cell right, is
        /// rechecked and reapplied to its column. For example, an element at X=0,Y=0 with SpanX=2
        /// and another at X=2,Y=0 moves the first to Y=1.
        /// </summary>
        private void TweakOriginIfOverlapped(DUGMetaDataElement element,DUGMetaData metadata)
        {
            DUGMetaDataElement fQueryElement;
            foreach (DUGMetaDataElement fIterator in metadata)
            {
                fQueryElement = fIterator;
                if (fQueryElement != element)
                {
                    if (fQueryElement.OriginY == element.OriginY)
                    {
                        if (element.SpanX > 1)
                        {
                            if ((fQueryElement.OriginX >= element.OriginX) && (fQueryElement.OriginX <= (element.OriginX + element.SpanX)))
                            {
                                element.OriginY = element.OriginY + 1;
                                TweakOriginIfOverlapped(element, metadata);
                            }
                        }
                        else
                        {
                            if (element.OriginX == fQueryElement.OriginX)
                            {
                                fQueryElement.OriginX = fQueryElement.OriginX + 1;
                                TweakOriginIfOverlapped(fQueryElement, metadata);
                                ApplyMetaDataElementToColumn(fQueryElement,UltraGrid.DisplayLayout.Bands[0].Columns[fQueryElement.DataColumnName]);
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// True only when every bit of the mask is set in the value, compared on the low eight
        /// bits; for example value 0b0110 with mask 0b0100 is true, with mask 0b1100 false.
        /// </summary>
        private bool IsMetaDataMaskSet(EDefaultColumnState value, EDefaultColumnState mask)
		{
            if ((byte)(value & mask) == (byte)mask)
            {
                return true;
            }
            return false;
		}

        public void SelectItem(int index)
        {
            // Indexes all top-level rows, hidden ones included; out-of-range indexes do nothing.
            // After selecting, RowRegionScroll is raised with null event arguments.
            if( index >=0 && index < UltraGrid.DisplayLayout.Rows.Count )
            {
                UltraGrid.DisplayLayout.Rows[index].Selected = true;
                UltraGrid.DisplayLayout.Rows[index].Activate();
                ultraGrid_AfterRowRegionScroll(this, null);
            }
        }

        public void SelectLastListedItem()
        {
            // DataSource is null while the placeholder is bound, so nothing is selected then.
            if (this.DataSource != null)
            {
                int id = this.VisibleRowCount - 1;
                if (id >= 0)
                {
                    UltraGrid.DisplayLayout.Rows[id].Selected = true;
                    UltraGrid.DisplayLayout.Rows[id].Activate();
                    ultraGrid_AfterRowRegionScroll(this, null);
                }
            }
        }

        /// <summary>
        /// Each element gets a check button keyed by DataColumnName and captioned by ColumnAlias,
        /// checked unless its Invisible mask is set. A key already in the manager only has its
        /// check refreshed, so repeated metadata application does not duplicate menu entries.
        /// </summary>
        private void PopulateContextMenu(DUGMetaData md)
		{
            if (md != null)
            {
                bool check;
                foreach (DUGMetaDataElement element in md)
                {   
                    check = true;
                    if (IsMetaDataMaskSet(element.ColumnState, EDefaultColumnState.Invisible))
                    {
                        check = false;
                    }
                    if ((UltraTBManager.Tools.Exists(element.DataColumnName)) == true)
                    {
                        ((StateButtonTool)UltraTBManager.Tools[element.DataColumnName]).Checked = check;
                        continue;
                    }


                    StateButtonTool fStateTool = new StateButtonTool(element.DataColumnName);
                    fStateTool.Checked = check;

                    fStateTool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
                    fStateTool.SharedProps.Caption = element.ColumnAlias;

                    if (!UltraTBManager.Tools.Exists(fStateTool.Key))
                    {
                        UltraTBManager.Tools.Add(fStateTool);
                    }

                    if (!PopUpContextMenu.Tools.Exists(fStateTool.Key))
                    {
                        PopUpContextMenu.Tools.AddTool(fStateTool.Key);
                    }
                }
            }
		}

        /// <summary>
        /// Runs when the user toggles a column button in the header menu and mirrors the new check
        /// state into the element's ColumnState bit 0, then reapplies it to the column.
        /// </summary>
        private void UltraTBManager_ToolClick(object sender, ToolClickEventArgs e)
		
		{        
            if (m_metaData != null)
            {
                StateButtonTool InvokingTool = (StateButtonTool)e.Tool;
                DUGMetaDataElement fQueryElement = m_metaData.GetElementByColumnName(InvokingTool.Key);

                if (fQueryElement != null)
                {

                    if (InvokingTool.Checked == false)
                    {
                        fQueryElement.ColumnState = (EDefaultColumnState)((byte)fQueryElement.ColumnState | 1);
                        StateButtonTool checkedbutton = null;
                        // Counts checked buttons, stopping once more than two are found, and
                        // remembers the last one counted.
                        int numchecked = 0;
                        foreach (StateButtonTool tool in PopUpContextMenu.Tools)
                        {
                            if (tool.Checked == true)
                            {
                                checkedbutton = tool;
                                if (numchecked > 1)
                                {
                                    break;
                                }
                                numchecked ++;
                            }
                        }
                        //at least one tool has to be checked
                        if (numchecked == 1)
                        {
                            // With one checked button left, it is disabled so the last visible
                            // column can't be hidden; with none, the clicked button is checked
                            // again.
                            checkedbutton.SharedProps.Enabled = false;
                        }
                        else if(numchecked == 0)
                        {
                            InvokingTool.Checked = true;
                        }
                    }
                    else
                    {
                        // Showing a column re-enables the first disabled button found, the one
                        // locked by the rule above.
                        fQueryElement.ColumnState = (EDefaultColumnState)((byte)fQueryElement.ColumnState & 254);

                        //enable the disabled column tools
                        foreach (StateButtonTool tool in PopUpContextMenu.Tools)
                        {
                            if (tool.SharedProps.Enabled == false)
                            {
                                tool.SharedProps.Enabled = true;
                                break;
                            }
                        }

                    }
                }
                if (fQueryElement != null)
                {
                    ApplyMetaDataElementToColumn(fQueryElement, UltraGrid.DisplayLayout.Bands[0].Columns[fQueryElement.DataColumnName]);
                }
            }
		}

		private void ultraGrid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            if (e.Button == MouseButtons.Right)
            {
                // A right click inside the band header's width and total header height opens the
                // column menu and is not forwarded; any other mouse-up is forwarded to MouseUp
                // subscribers.
                if ((e.X <= this.DisplayLayout.Bands[0].Header.SizeResolved.Width)
                    && (e.Y <= this.DisplayLayout.Bands[0].TotalHeaderHeight))
                {
                    UltraTBManager.ShowPopup(PopUpContextMenu.Key);
                }
                else
                {
                    if (this.MouseUp != null)
                    {
                        this.MouseUp(sender, e);
                    }
                }
            }
            else
            {
                if (this.MouseUp != null)
                {
                    this.MouseUp(sender, e);
                }
            }


		}

        private void ultraGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.MouseDown != null)
            {
                this.MouseDown(sender, e);
            }
        }

        private new void ultraGrid_SelectionDrag(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.SelectionDrag != null)
            {
                this.SelectionDrag(sender, e);
            }
        }

        private new void ultraGrid_Click(object sender, System.EventArgs e)
        {
            if (this.Click != null)
            {
                this.Click(sender, e);
            }
        }

        private void ultraGrid_FilterRow(object sender, Infragistics.Win.UltraWinGrid.FilterRowEventArgs e)
		{
            if (m_useFilter != null)
            {
                //if the filter is false then we dont display it
                e.RowFilteredOut = !m_useFilter(e.Row.ListObject);
            }
		}

        private void ultraGrid_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            if (RowDoubleClick != null)
            {
                // Forwarded only for a row that is active or selected, and not while a resize
                // cursor is shown, so a double click on a row or column border isn't treated as a
                // row double click.
                if ((e.Row != null) && e.Row.Activated || e.Row.Selected)
                {
                    if (Cursor.Current != System.Windows.Forms.Cursors.SizeNS &&
                        Cursor.Current != System.Windows.Forms.Cursors.SizeNESW &&
                        Cursor.Current != System.Windows.Forms.Cursors.SizeWE &&
                        Cursor.Current != System.Windows.Forms.Cursors.SizeNWSE)
                    {
                        RowDoubleClick(sender, e);
                    }
                }
            }
        }

        private void ultraGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            // In Single and ExtendedAutoDrag modes, the active row is kept selected whenever the
            // selection changes. The event is raised with this control as sender, unlike the other
            // forwarded events.
            if (ultraGrid.ActiveRow != null && !ultraGrid.ActiveRow.Selected && !m_dataSourceIsFake)
            {
                if (ultraGrid.DisplayLayout.Override.SelectTypeRow == SelectType.Single || ultraGrid.DisplayLayout.Override.SelectTypeRow == SelectType.ExtendedAutoDrag)
                {
                    ActiveRow.Selected = true;
                }
            }
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }

        private void ultraGrid_AfterSortChange(object sender, Infragistics.Win.UltraWinGrid.BandEventArgs e)
		{

            if (SortChanged != null)
            {
                SortChanged(sender, e);
            }
		}

        /// <summary>
        /// Always false, so settings are saved every time.
        /// </summary>
        public bool	SkipSave(CustomizationInfo CustInfo)
        {
            return false;
        }

        /// <summary>
        /// Expects the CustomizerCollection built by GetSaveSetting; the override flag makes the
        /// ColumnMetaData setter take the saved metadata even though its Key matches the current
        /// one.
        /// </summary>
        public void ApplyResourceSetting(CustomizationInfo CustInfo, object savedSettings)
        {
            if (savedSettings != null)
            {
                CustomizerCollection obj = (CustomizerCollection)savedSettings;
                DUGMetaData fMetData = (DUGMetaData)obj.GetItem("MetaData");
                if (fMetData != null)
                {
                    m_overrideExistingMetadataSettings = true;
                    ColumnMetaData = fMetData;
                    m_overrideExistingMetadataSettings = false;
                }

            }
        }

        /// <summary>
        /// Returns null when no metadata is set; otherwise a collection holding a deep clone under
        /// "MetaData", so later edits to the live metadata don't change the saved snapshot.
        /// </summary>
        public object GetSaveSetting(CustomizationInfo CustInfo)
        {
            if (ColumnMetaData != null)
            {
                CustomizerCollection obj = new CustomizerCollection();
                

                if (ColumnMetaData != null)
                {
                    obj.AddItem("MetaData", ColumnMetaData.DeepClone());}
                return obj;
            }
            else
            {
                return null;
            }
        }

        public string LookupKey
        {
            get
            {
                // Grids with the same Name share one saved-settings key.
                return "DUG" + this.Name;
            }
        }
        #region Bugfix Section
        /// <summary>
        /// When the grid lays out a new source, metadata is read from the source itself, or from
        /// the first item of a non-empty EntityCollection that implements IMetaDataCollection. It
        /// is assigned through ColumnMetaData, so the same Key rule applies. Date columns then get
        /// a DateTimeDataFilter, and multi-line columns are auto-sized.
        /// </summary>
        private void ultraGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            object obj = ultraGrid.DataSource;

            if (obj is IMetaDataCollection)
            {
                ColumnMetaData = (DUGMetaData)((IMetaDataCollection)obj).QueryMetaData(EMetaDataType.UltraGrid);
            }
            else if (obj is EntityCollection)
            {
                EntityCollection fCollection = (EntityCollection)obj;
                if (fCollection.Count > 0)
                {
                    object fTest = fCollection[0];
                    System.Type fType = fTest.GetType().GetInterface("Rallato.PORep.IMetaDataCollection", true);
                    if (fType == typeof(IMetaDataCollection))
                    {
                        ColumnMetaData = (DUGMetaData)((IMetaDataCollection)fTest).QueryMetaData(EMetaDataType.UltraGrid);
                    }


                }

            }
            foreach (UltraGridColumn ColumnTrav in ultraGrid.DisplayLayout.Bands[0].Columns)
            {

                if (ColumnTrav.DataType == typeof(System.DateTime))
                {
                    ColumnTrav.Editor.DataFilter = new DateTimeDataFilter();
                }

                if (ColumnTrav.CellMultiLine == DefaultableBoolean.True)
                {
                    ColumnTrav.PerformAutoResize();
                }
            }
        }

        /// <summary>
        /// Stores the new width in the column's metadata element so a user resize is kept in the
        /// saved layout.
        /// </summary>
        private void ultraGrid_BeforeRowLayoutItemResized(object sender, BeforeRowLayoutItemResizedEventArgs e)
        {
            if (e.RowLayoutItem is UltraGridColumn)
            {
                UltraGridColumn fCurrGridColumn = (UltraGridColumn)e.RowLayoutItem;
                if (m_metaData != null)
                {
                    DUGMetaDataElement fCurrMetaData = m_metaData.GetElementByColumnName(fCurrGridColumn.Key);
                    if (fCurrMetaData != null)
                    {
                        fCurrMetaData.Width = e.NewSize.Width;
                    }
                }
            }
        }

        /// <summary>
        /// After a column move, every element's origin is copied from its grid column, so saved
        /// positions match what the user arranged; each element's DataColumnName is used as a
        /// band-0 column key.
        /// </summary>
        private void ultraGrid_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            if (m_metaData != null)
            {
                RowLayoutColumnInfo fRowInfo;
                foreach (DUGMetaDataElement element in m_metaData)
                {
                    fRowInfo = ultraGrid.DisplayLayout.Bands[0].Columns[element.DataColumnName].RowLayoutColumnInfo;
                    if ((element.OriginX != fRowInfo.OriginX) || (element.OriginY != fRowInfo.OriginY))
                    {
                        element.OriginX = fRowInfo.OriginX;
                        element.OriginY = fRowInfo.OriginY;
                    }
                }
            }
        }

        private void ultraGrid_BeforeSortChange(object sender, Infragistics.Win.UltraWinGrid.BeforeSortChangeEventArgs e)
        {
            if (this.BeforeSort != null)
            {
                BeforeSort(sender, e);
            }
        }

        private void ultraGrid_AfterRowActivate(object sender, EventArgs e)
        {
            // Uses the ActiveRow property, which is null while the placeholder is bound, so
            // activation selects nothing then.
            if (ActiveRow != null && !ActiveRow.Selected)
            {
                if (ultraGrid.DisplayLayout.Override.SelectTypeRow == SelectType.Single || ultraGrid.DisplayLayout.Override.SelectTypeRow == SelectType.ExtendedAutoDrag)
                {
                    ActiveRow.Selected = true;
                }
            }
        }

        private void ultraGrid_BeforeRowDeactivate(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // In Single mode the old row is unselected before another row becomes active.
            // AfterSelectChange is unhooked meanwhile, otherwise it would see the still-active row
            // unselected and select it again.
            if( ultraGrid.DisplayLayout.Override.SelectTypeRow == SelectType.Single )
            {
                ultraGrid.AfterSelectChange -= new AfterSelectChangeEventHandler(ultraGrid_AfterSelectChange);
                ultraGrid.Selected.Rows.Clear();
                ultraGrid.AfterSelectChange += new AfterSelectChangeEventHandler(ultraGrid_AfterSelectChange);
            }
        }

        /// <summary>
        /// Also called directly by SelectItem and SelectLastListedItem with null arguments.
        /// </summary>
        private void ultraGrid_AfterRowRegionScroll(object sender, RowScrollRegionEventArgs e)
        {
            if (RowRegionScroll != null)
            {
                RowRegionScroll(sender, e);
            }

        }
        #endregion
	}
}
