/*
 * Shows a filtered list of providers in a grid and reports which ones are selected. Populate reads
 * the filter's data, drops inactive providers unless the List Inactive box is checked, and in
 * AddAllString mode appends FakeAllGuy. It then binds the list to the grid and restores the
 * requested selection, or falls back to a default selection. Changes to the filter, the selection
 * mode or the inactive box go through RepopulateButRetainSelections, which does nothing until a
 * public Populate call has run once. The All checkbox and the grid's selection handler each detach
 * the other's handler while they update, so one change does not bounce back and forth between
 * them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Persist;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

using Rallato.PORep;
using Rallato.PORep.Practice;
using Rallato.POAssist;

using POACollection = Rallato.POAssist.POACollection;

namespace Rallato.Controls
{
	/// <summary>
	/// Summary description for SelectProviderList.
	/// </summary>
	public class SelectProviderList : System.Windows.Forms.UserControl {
		private Infragistics.Win.Misc.UltraGroupBox selectProvGroupBox;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor allCheckBox;
        private UltraCheckEditor listInactiveCheck;
        /// <summary>
        /// Source of the listed providers. Its FilterModifiedEvent triggers repopulation, and the
        /// UsersFilter setter moves that subscription to a new filter.
        /// </summary>
        private UsersFilter m_filter = new UsersFilter();
        private Rallato.Controls.RallatoUltraGrid.RallatoUltraGrid selectProviderGrid;

        public delegate void ProviderDoubleClickHandler(object sender, Provider selectedItem);
        public delegate void ProviderRowScrollRegionHandler(object sender);

        // table group will be derived from selectable dentists
        [Browsable (true), Category("Action")]
        public event ProviderRowScrollRegionHandler OnProviderRowScrollRegion;

        [Browsable (true), Category("Action")]
        public event ProviderDoubleClickHandler OnProviderDoubleClick;


		/// <summary>
		/// Decides the grid's select type, whether the All box is shown, and whether FakeAllGuy is
		/// appended to the list.
		/// </summary>
		private EProvListMultiSelect m_multiSelectType;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set only by a Populate call that is not a repopulation, so property changes made before
		/// the first Populate leave the grid empty.
		/// </summary>
		private bool allowRepopultation = false;

		public SelectProviderList() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Add any initialization after the InitializeComponent call
			selectProviderGrid.RowDoubleClick += new DoubleClickRowEventHandler (SelectProviderGrid_DoubleClickRow);
			selectProviderGrid.SelectionChanged += new AfterSelectChangeEventHandler (SelectProviderGrid_AfterSelectionChanged);
			// This subscription is for the initial filter only; the UsersFilter setter detaches it
			// and attaches to any replacement.
			m_filter.FilterModifiedEvent += new UsersFilter.UserFilterModifed(this.Filter_FilterModifiedEvent);

            // table group will be derived from visible providers
            selectProviderGrid.RowRegionScroll += new RowScrollRegionEventHandler(AfterRowRegionScroll);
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.selectProvGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.selectProviderGrid = new Rallato.Controls.RallatoUltraGrid.RallatoUltraGrid();
            this.listInactiveCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.allCheckBox = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            ((System.ComponentModel.ISupportInitialize)(this.selectProvGroupBox)).BeginInit();
            this.selectProvGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // selectProvGroupBox
            // 
            this.selectProvGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.selectProvGroupBox.Controls.Add(this.selectProviderGrid);
            this.selectProvGroupBox.Controls.Add(this.listInactiveCheck);
            this.selectProvGroupBox.Controls.Add(this.allCheckBox);
            this.selectProvGroupBox.Location = new System.Drawing.Point(0, 0);
            this.selectProvGroupBox.Name = "selectProvGroupBox";
            this.selectProvGroupBox.Size = new System.Drawing.Size(160, 192);
            this.selectProvGroupBox.SupportThemes = false;
            this.selectProvGroupBox.TabIndex = 0;
            this.selectProvGroupBox.Text = "Select Provider";
            // 
            // selectProviderGrid
            // 
            this.selectProviderGrid.ActiveRow = null;
            this.selectProviderGrid.AllowDelete = false;
            this.selectProviderGrid.AllowNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.selectProviderGrid.AllowUpdate = false;
            this.selectProviderGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.selectProviderGrid.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.selectProviderGrid.ColumnMetaData = null;
            this.selectProviderGrid.DataSource = null;
            this.selectProviderGrid.Location = new System.Drawing.Point(8, 32);
            this.selectProviderGrid.Name = "selectProviderGrid";
            this.selectProviderGrid.NonEditable = true;
            this.selectProviderGrid.SelectedItem = null;
            this.selectProviderGrid.SelectedItems = new object[0];
            this.selectProviderGrid.SelectType = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.selectProviderGrid.ShowRowSelector = true;
            this.selectProviderGrid.Size = new System.Drawing.Size(144, 152);
            this.selectProviderGrid.TabIndex = 3;
            // 
            // listInactiveCheck
            // 
            this.listInactiveCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.listInactiveCheck.Enabled = false;
            this.listInactiveCheck.Location = new System.Drawing.Point(56, 16);
            this.listInactiveCheck.Name = "listInactiveCheck";
            this.listInactiveCheck.Size = new System.Drawing.Size(96, 16);
            this.listInactiveCheck.TabIndex = 2;
            this.listInactiveCheck.Text = "&List Inactive";
            this.listInactiveCheck.UseMnemonics = true;
            this.listInactiveCheck.Visible = false;
            this.listInactiveCheck.CheckedChanged += new System.EventHandler(this.listInactiveCheck_CheckedChanged);
            // 
            // allCheckBox
            // 
            this.allCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.allCheckBox.Enabled = false;
            this.allCheckBox.Location = new System.Drawing.Point(16, 16);
            this.allCheckBox.Name = "allCheckBox";
            this.allCheckBox.Size = new System.Drawing.Size(48, 16);
            this.allCheckBox.TabIndex = 1;
            this.allCheckBox.Text = "&All";
            this.allCheckBox.UseMnemonics = true;
            this.allCheckBox.Visible = false;
            this.allCheckBox.CheckedChanged += new System.EventHandler(this.allCheckBox_CheckedChanged);
            // 
            // SelectProviderList
            // 
            this.Controls.Add(this.selectProvGroupBox);
            this.Name = "SelectProviderList";
            this.Size = new System.Drawing.Size(168, 200);
            ((System.ComponentModel.ISupportInitialize)(this.selectProvGroupBox)).EndInit();
            this.selectProvGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region Properties
		public string GroupBoxTitle {
			get {
				return selectProvGroupBox.Text;
			}
			// An empty title also removes the group box border.
			set {
				selectProvGroupBox.Text = value;		// Set the contents of the GroupBox
				if (value == "")						// No caption
					selectProvGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
				else selectProvGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Default;
			}
		}

		public EProvListMultiSelect MultiSelectType {
			get {
				return m_multiSelectType;
			}
			set {
				// Assigning the current value again does nothing, so it never causes a
				// repopulation.
				if (m_multiSelectType != value) {			// changing values
					bool doRepopulate = false;				// may need to repop the list

					switch (value) {
						case EProvListMultiSelect.SingleSelection:
						case EProvListMultiSelect.AddAllString:
							allCheckBox.Visible = false;
							allCheckBox.Enabled = false;
							selectProviderGrid.SelectType = SelectType.Single;
							// Switching from SingleSelection to AddAllString repopulates so
							// FakeAllGuy is appended, and switching back repopulates so it is
							// dropped. SingleSelection to MultipleSelection keeps the rows as they
							// are.
							if (value == EProvListMultiSelect.AddAllString || m_multiSelectType == EProvListMultiSelect.AddAllString)
								doRepopulate = true;		// force the "FakeAllGuy" in to or out of the list
							break;
						case EProvListMultiSelect.MultipleSelection:
							allCheckBox.Visible = true;
							allCheckBox.Enabled = true;
							selectProviderGrid.SelectType = SelectType.Extended;
							if (m_multiSelectType == EProvListMultiSelect.AddAllString)
								doRepopulate = true;		// force the "FakeAllGuy" out of the list
							break;
						default:
							System.Console.WriteLine("Unexpected type encounter in SelectProviderList.MultiSelect :" + value.ToString());
							m_multiSelectType = value;
							doRepopulate = true;			// just force a full repop, programmer error
							break;
					}
					// Must be stored before repopulating, because Populate reads it to decide on
					// the FakeAllGuy row and the default selection.
					m_multiSelectType = value;
					if (doRepopulate)
						RepopulateButRetainSelections();
				}
			}
		}

		public bool ShowOnlyProvidersWithPhone {
			get {
				return m_filter.ExcludeUsersWithoutPhone;
			}
			set {
				m_filter.ExcludeUsersWithoutPhone = value;
			}
		}

		// public property to determine whether provider list display inactive providers or not
		public bool AllowInactive 
		{
			get 
			{
				return m_filter.IncludeInactived;
			}
			set 
			{
				m_filter.IncludeInactived = value;
                // The inactive checkbox is shown only while inactive providers are allowed.
                // Populate still hides inactive rows until the box itself is checked.
                listInactiveCheck.Visible = value;
                listInactiveCheck.Enabled = value;
			}
		}
        public Rallato.POAssist.EUserFilter Filter
        {
            get
            {
                return m_filter.Filter;
            }
            set
            {
                m_filter.Filter = value;
            }
        }


		public Rallato.POAssist.UsersFilter UsersFilter {
			get {
				return m_filter;
			}
			set {
				// Null is accepted. Populate then does nothing, and the inactive checkbox is
				// hidden.
				if (m_filter != value) {
					if (m_filter != null)
						m_filter.FilterModifiedEvent -= new Rallato.POAssist.UsersFilter.UserFilterModifed(this.Filter_FilterModifiedEvent);
					m_filter = value;
					if (m_filter != null)
						m_filter.FilterModifiedEvent += new Rallato.POAssist.UsersFilter.UserFilterModifed(this.Filter_FilterModifiedEvent);
					listInactiveCheck.Visible = m_filter != null && m_filter.IncludeInactived;
					listInactiveCheck.Enabled = m_filter != null && m_filter.IncludeInactived;
					// Has no effect until the first public Populate call.
					this.RepopulateButRetainSelections();
				}
			}
		}
		#endregion

		#region Population functions
		public void Populate () {
			this.Populate(new Rallato.POAssist.Provider[] {});
		}
		public void Populate(Rallato.POAssist.Provider defaultSelection) {
			Rallato.POAssist.Provider[] defaultList = new Rallato.POAssist.Provider[] { defaultSelection };
			this.Populate(defaultList);
		}

		public void Populate(Rallato.POAssist.Provider[] defaultSelections) {
			this.Populate(defaultSelections, false);
		}
		/// <summary>
		/// When repopulating is true, the current sort order and the allowRepopultation flag are
		/// left unchanged.
		/// </summary>
		private void Populate(Rallato.POAssist.Provider[] defaultSelections, bool repopulating) {
			if (m_filter != null) {
				if (!repopulating) 
					allowRepopultation = true;
				ArrayList filteredList = new ArrayList(m_filter.FilteredData);
				// After a removal, i steps back so the element that shifted into slot i is checked
				// too. With [A active, B inactive, C inactive], removing B at i=1 moves C to index
				// 1, and C is tested next.
				for (int i = 0; i < filteredList.Count; i++) {
					if ((filteredList[i] as Provider).Inactive && !this.listInactiveCheck.Checked) {
						filteredList.RemoveAt(i);
						i--;
					}
				}
				POACollection.DisplayCollection opList = new POACollection.DisplayCollection(filteredList);
				// FakeAllGuy is added after filtering, so the inactive check never removes it.
				if (m_multiSelectType == EProvListMultiSelect.AddAllString)
					opList.Add(RallatoSysCache.Users.FakeAllGuy);
				opList.MetaData = new ProviderRecord();
				selectProviderGrid.DataSource = opList;
				// Sorts by ID only on first population, so a sort the user chose survives
				// repopulation.
				if (!repopulating)
					selectProviderGrid.SortByColumn("ID", false);
				SelectedProviders = defaultSelections;
				// Falls back when none of the requested providers matched a row. MultipleSelection
				// checks All, which selects every visible row through allCheckBox_CheckedChanged
				// when the box's state actually changes.
				if (selectProviderGrid.SelectedItems.Length == 0) {
					switch (m_multiSelectType) {
						case EProvListMultiSelect.SingleSelection:
							this.selectProviderGrid.SelectFirstRow();
							break;
						case EProvListMultiSelect.AddAllString:
							SelectedProvider = RallatoSysCache.Users.FakeAllGuy;
							break;
						case EProvListMultiSelect.MultipleSelection:
							allCheckBox.Checked = true;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Captures the current selection before rebinding, so the same providers are selected
		/// again wherever they still appear.
		/// </summary>
		private void RepopulateButRetainSelections() {
			if (allowRepopultation) {
				Provider[] oldSelection = this.SelectedProviders;
				this.Populate(oldSelection, true);
			}
		}
		#endregion

		#region Selection functions
		/// <summary>
		/// True in MultipleSelection when All is checked or any selected provider has id
		/// "&lt;ALL&gt;". True in AddAllString when the single selection has that id. Always false
		/// in SingleSelection.
		/// </summary>
		public bool AllSelected {
			get {
				switch (m_multiSelectType) {
					case EProvListMultiSelect.MultipleSelection:
						if (allCheckBox.Checked)
							return true;
						foreach (Rallato.POAssist.Provider everyone in this.SelectedProviders) {
							if (everyone.ProviderId == "<ALL>")
								return true;
						}
						break;
					case EProvListMultiSelect.AddAllString:
						Rallato.POAssist.Provider selectedProvider = this.SelectedProvider;
						if (selectedProvider != null) {
							if (selectedProvider.ProviderId == "<ALL>")
								return true;
						}
						break;
				}
				return false;
			}
		}
		public Provider SelectedProvider {
			get {
				return (Provider)selectProviderGrid.SelectedItem;
			}
			set {
				this.selectProviderGrid.SelectedItem = value;
			}
		}
		public Provider[] SelectedProviders {
			get {
				// Copies the grid selection into a typed array. This gives an empty array when
				// nothing is selected.
				ArrayList collection = new ArrayList(selectProviderGrid.SelectedItems);
				return collection.ToArray(typeof(Provider)) as Provider[];
			}
			set {
				// Clears the selection and active row first, so the result is exactly the given
				// set. Each given provider is compared by ProviderId against every grid row, and
				// the last row matched ends up active.
				selectProviderGrid.SelectedItems = null;
				selectProviderGrid.ActiveRow = null;
				if (value != null) {
					foreach (Rallato.POAssist.Provider providerRec in value) {
						if (selectProviderGrid.VisibleRowCount > 0) {
							foreach (UltraGridRow r in selectProviderGrid.UltraGrid.Rows) {
								if ((r.ListObject as Provider).ProviderId == providerRec.ProviderId) {
									r.Selected = true;
									r.Activate();
								}
							}
						}
					}
				}
			}
		}
		#endregion

		#region Event Handlers
		private void SelectProviderGrid_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e) {
			// Double-clicks are reported only in single-row modes and only when a row is active.
			if (selectProviderGrid.ActiveRow != null && m_multiSelectType != EProvListMultiSelect.MultipleSelection && OnProviderDoubleClick != null) {
				this.OnProviderDoubleClick (this, (Rallato.POAssist.Provider)selectProviderGrid.UltraGrid.ActiveRow.ListObject);
			}
		}

		private void allCheckBox_CheckedChanged(object sender, System.EventArgs e) {
			// Detached so that selecting rows here does not rewrite the All box through the
			// selection handler.
			selectProviderGrid.SelectionChanged -= new AfterSelectChangeEventHandler (SelectProviderGrid_AfterSelectionChanged);
			selectProviderGrid.SelectedItems = new object[] {};
			// Checked selects every non-hidden row. Unchecked selects and activates only the first
			// non-hidden row, then stops.
			foreach (UltraGridRow r in selectProviderGrid.DisplayLayout.Rows) {
				if (!r.Hidden) {
					r.Selected = true;
					if (!allCheckBox.Checked) {
						r.Activate();
						break;
					}
				}
			}
			selectProviderGrid.SelectionChanged += new AfterSelectChangeEventHandler (SelectProviderGrid_AfterSelectionChanged);
		}

		private void SelectProviderGrid_AfterSelectionChanged(object sender, AfterSelectChangeEventArgs e) {
			if (m_multiSelectType == EProvListMultiSelect.MultipleSelection) {
				allCheckBox.CheckedChanged -= new System.EventHandler (allCheckBox_CheckedChanged);
				// Keeps the All box in step with the grid: 3 of 5 visible rows selected unchecks
				// it, and 5 of 5 checks it. The box's handler is detached meanwhile so the grid
				// selection is not rewritten.
				if (selectProviderGrid.SelectedItems.Length != selectProviderGrid.VisibleRowCount) {
					allCheckBox.Checked = false;
				}
				else {
					allCheckBox.Checked = true;
				}
				allCheckBox.CheckedChanged += new System.EventHandler (allCheckBox_CheckedChanged);
			}
		}

		private void Filter_FilterModifiedEvent(UsersFilter filter, POAEventArgs e) {
			// Repopulation is skipped in design mode.
			if (!this.DesignMode)
				this.RepopulateButRetainSelections();
		}
		#endregion

		#region Inactive handling
		private void listInactiveCheck_CheckedChanged(object sender, System.EventArgs e) {
			// Also records the choice on the filter. The repopulation below reads the checkbox
			// itself to decide which rows stay.
			m_filter.IncludeInactived = listInactiveCheck.Checked;
			this.RepopulateButRetainSelections();
		}
		#endregion

		#region "TabGroupScrolling" methods
		/// <summary>
		/// Moves relative to the active row, or to row 0 when no row is active, and clamps to the
		/// visible range. With 5 rows, row 3 moved by +4 becomes row 4, and row 2 moved by -5
		/// becomes row 0. Returns false only when no rows are visible.
		/// </summary>
		public bool ProviderMove(int movement) {
			System.Int32 viewableRows = this.selectProviderGrid.VisibleRowCount;
			if (viewableRows == 0)
				return false;

			System.Int32 selectedRowIndex  = this.selectProviderGrid.ActiveRow != null ? this.selectProviderGrid.ActiveRow.Index : 0;
			System.Int32 movedProvItem = selectedRowIndex + movement;
			if (movedProvItem < 0)
				movedProvItem = 0;
			if (movedProvItem >= viewableRows)
				movedProvItem = viewableRows - 1;

			this.selectProviderGrid.SelectItem(movedProvItem);

			return true;
		}

		public void ProviderTop() {
			if (this.selectProviderGrid.VisibleRowCount > 0) {
				this.selectProviderGrid.SelectFirstRow();
			}
		}

		public void ProviderBottom() {
			// The last index is -1 for an empty grid, so nothing is selected then.
			int movedProvItem = selectProviderGrid.VisibleRowCount - 1;
			if (movedProvItem >= 0) {
				this.selectProviderGrid.SelectItem(movedProvItem);
			}
		}

		/// <summary>
		/// Repeats the page action |Cnt| times: -2 pages up twice, and 0 does nothing.
		/// </summary>
		public void ProviderPage(int Cnt) { 
			UltraGridAction Action = UltraGridAction.PageDownRow; 
			if (Cnt < 0) 
				Action = UltraGridAction.PageUpRow; 
			for (int i = 0; i <Math.Abs(Cnt); i++) { 
				selectProviderGrid.UltraGrid.PerformAction(Action); 
			} 
		} 

		// update the provider table group with the lastest list of
		// providers being displayed.
		public System.Collections.ArrayList GetVisibleProviders() {
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			System.String tempStr = this.selectProviderGrid.DisplayLayout.RowScrollRegions[0].FirstRow == null ? null : (this.selectProviderGrid.DisplayLayout.RowScrollRegions[0].FirstRow.ListObject as Provider).Name_LFM;
			// Collects the bound object of each row currently shown in the first row scroll
			// region, in display order.
			foreach(VisibleRow row in this.selectProviderGrid.DisplayLayout.RowScrollRegions[0].VisibleRows) {
				list.Add(row.Row.ListObject);
			}
			return list;
		}

		private void AfterRowRegionScroll(object sender, RowScrollRegionEventArgs e) {
			// Forwards grid scrolling so a host can call GetVisibleProviders for the new set of
			// visible rows.
			if (this.OnProviderRowScrollRegion != null) {
				this.OnProviderRowScrollRegion(this);
			}
		}
		#endregion
	}
}
