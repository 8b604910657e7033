/*
 * Shows exam dates in a small modal form and lets the user pick one to open or delete, or check
 * two to five of them for comparison. The constructor picks a plain or checked list by dialog
 * kind, and the dialog kind then steers loading, the OK rules and which model call supplies the
 * dates. Before the form loads, a data source and a navigator must be injected, and optionally the
 * dates already being viewed. The Invoke and Select methods let the navigator drive the form the
 * same way the buttons and keyboard do. RecomputeEnableDisableStates keeps the OK button's enabled
 * state current, and InvokeOk uses that state to decide whether the form may close.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Perio.Common;

namespace Rallato.Perio.ChooseExam
{
	/// <summary>
	/// Summary description for ChooseExamView.
	/// </summary>
	public class ChooseExamView : System.Windows.Forms.Form, IChooseExamViewNavigation
  {
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button cancelButton;
		public System.Windows.Forms.ListBox ExamsListBox;
    private System.ComponentModel.IContainer components;
    private ChooseExamDialog.ChooseExamDialogKind _dlgKind;
    /// <summary>
    /// Short-date strings that are matched by exact text against the list items on load; the
    /// matching items start out checked.
    /// </summary>
    private string[] _SelectedExams;
    private IChooseExamData _data;
    private IChooseExamNavigator _navigator;    //view always holds pointer to object n model
    public bool SOKCalled = false;
    public bool SCancelCalled = false;
    private DateTime _lastSelectedDate;
    public DateTime LastSelectedDate { get => _lastSelectedDate; set => _lastSelectedDate = value; }

    public ChooseExamView(ChooseExamDialog.ChooseExamDialogKind dlgKind)
		{
      _dlgKind = dlgKind;
      // We need to defer the initialization of this control until we know our
      // dialog type
      if (_dlgKind == ChooseExamDialog.ChooseExamDialogKind.SelectExams)
      {
        // CheckOnClick below makes a single click toggle the check, and ItemCheck enforces the
        // five-item limit.
        ExamsListBox = new CheckedListBox();
        (ExamsListBox as CheckedListBox).ItemCheck += new ItemCheckEventHandler(ChooseExamView_ItemCheck);
        (ExamsListBox as CheckedListBox).CheckOnClick = true;
      }
      else
      {
        ExamsListBox = new ListBox();
        ExamsListBox.SelectedIndexChanged += new EventHandler(ExamsListBox_SelectedIndexChanged);
        ExamsListBox.DoubleClick += new EventHandler(ExamsListBox_DoubleClick);
      }
      // Setup the design/layout aspects that we skipped above
      this.ExamsListBox.Anchor =
        AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
      this.ExamsListBox.Location = new System.Drawing.Point(8, 32);
      this.ExamsListBox.Name = "ExamsListBox";
      this.ExamsListBox.Size = new System.Drawing.Size(112, 251);
      this.ExamsListBox.TabIndex = 0;
      // Now Add this control to the control container
      this.Controls.Add(this.ExamsListBox);      
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // This must follow InitializeComponent, which sets the placeholder text "default" on both
      // the button and the title.
      OKButton.Text = ChooseExamDialog.OKButtonName(_dlgKind);
      this.Text = ChooseExamDialog.TitleBarText(_dlgKind);
		}

    public void InjectDataSource(IChooseExamData data)
    {
      _data = data;
    }
    public void InjectSelectedExamDates(string[] examDates)
    {
      _SelectedExams = examDates;
    }
    /// <summary>
    /// returns the view's window handle
    /// </summary>
    /// <returns></returns>
    public IntPtr getViewHandle()
    {
      // Reading Handle on a disposed form throws ObjectDisposedException, so a zero handle is
      // returned instead.
      if (IsDisposed)
      {
        return IntPtr.Zero;
      }
      return Handle;
    }
    public void InjectNavigator(IChooseExamNavigator navigator)
    {
      _navigator = navigator;
      // This gives the navigator a back reference, so the view and the navigator each hold the
      // other.
      _navigator.InjectView(this);
    }
    /// <summary>
    /// invoke the Cancel Button
    /// </summary>
    public void InvokeCancel()
    {
      cancelButton_Click(null, null);
    }
    /// <summary>
    /// invoke the OK button
    /// </summary>
    public bool InvokeOk()
    {
      SOKCalled = true;  //just for testing
      // The OK state is refreshed first because the SelectExams branch below uses OKButton.Enabled
      // as its check that two to five exams are chosen.
      RecomputeEnableDisableStates( -1 );
      switch (_dlgKind)
      {
        case ChooseExamDialog.ChooseExamDialogKind.Open:
          if (ExamsListBox.SelectedIndex >= 0)
          {
            this.DialogResult = DialogResult.OK;
            this.Close();
          }
          break;
        case ChooseExamDialog.ChooseExamDialogKind.SelectExams:
          if (this.OKButton.Enabled)
          {
            this.DialogResult = DialogResult.OK;
            this.Close();
          }
          else
          {
            DialogResult rc = RallatoMessageBox.Show(this, "Two to Five exams must be selected.", "Pelnero Dental Systems", MessageBoxButtons.OK);
          }
          break;
        case ChooseExamDialog.ChooseExamDialogKind.Delete:
          if (ExamsListBox.SelectedIndex >= 0)
          {
            DialogResult result;
            // Deleting needs a Yes answer. On No, DialogResult is left unchanged, the form stays
            // open and the method returns false.
            result = RallatoMessageBox.Show(this, "Delete the exam dated " + ExamsListBox.SelectedItem.ToString() + "?", "Pelnero Perio Chart", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (DialogResult.Yes == result)
            {
              this.DialogResult = DialogResult.OK;
              this.Close();
            }
          }
          break;
        default:
          this.DialogResult = DialogResult.Cancel;
          break;
      }
      // The return value comes from the form's DialogResult, so true means the form was closed
      // with OK on this call.
      if (DialogResult.OK == DialogResult)
      {
        return true;
      }
      return false;
    }
    /// <summary>
    /// move the selected list item upward - return flag true if changed
    /// </summary>
    /// <returns></returns>
    public bool InvokeMoveRelative(int Cnt)
    {
      int curSel = ExamsListBox.SelectedIndex;
      // The target is clamped to the list's bounds. For example, with 10 items, selection 8 and
      // Cnt 3, the target 11 becomes 9 and true is returned. With an empty list the target ends at
      // -1, equal to curSel, so false is returned.
      int nuSel = curSel + Cnt; 
      if (nuSel < 0)
      {
        nuSel = 0;
      }
      if (nuSel > (ExamsListBox.Items.Count - 1))
      {
        nuSel = ExamsListBox.Items.Count - 1;
      }
      if (nuSel != ExamsListBox.SelectedIndex)
      {
        ExamsListBox.SelectedIndex = nuSel;
      }
      if (curSel == nuSel)
      {
        return false;
      }
      return true;
    }
    /// <summary>
    /// move the selection (Located Cnt Pages Up)
    /// </summary>
    /// <returns></returns>
    public void InvokePageRelative(int Cnt)
    {
      int PageCnt = 0;
      if (ExamsListBox.ItemHeight > 0)
      {
        // Example: a client height of 251 and an item height of 13 give 19 visible rows. This is
        // cut to 18 so that one row overlaps between pages. A count of 1 or 0 is left as it is,
        // and 0 means no movement.
        PageCnt = ExamsListBox.ClientSize.Height / ExamsListBox.ItemHeight;
      }
      if (PageCnt - 1 > 0)
      {
        PageCnt--;
      }
      InvokeMoveRelative(PageCnt * Cnt);
    }
    public void SelectFirstItem()
    {
      if (ExamsListBox.Items.Count > 0)
        ExamsListBox.SelectedIndex = 0;
    }
    public void SelectLastItem()
    {
      // On an empty list this sets -1, which clears the selection.
      ExamsListBox.SelectedIndex = ExamsListBox.Items.Count - 1;
    }
    public bool SelectCurItem()
    {
      int curIdx = ExamsListBox.SelectedIndex;
      if (ExamsListBox.Items.Count == 0)
      {
        return false;
      }
      if (curIdx < 0)
      {
        curIdx = 0;
      }
      // The item's check state is flipped, and the new state is returned.
      bool chk = (ExamsListBox as CheckedListBox).GetItemChecked(curIdx);
      (ExamsListBox as CheckedListBox).SetItemChecked(curIdx, !chk);
      return !chk;
    }
    public void SelectDate(DateTime date)
    {
     // FindString does a case-insensitive prefix match and returns -1 when nothing matches, which
     // clears the selection.
     ExamsListBox.SelectedIndex = ExamsListBox.FindString(date.ToShortDateString());
    }
    public void SelectItem(int index)
    {
      ExamsListBox.SelectedIndex = index;
    }

    /// <summary>
    /// check any exams that are being viewed in this window.
    /// </summary>
    private void CheckExamsBeingViewed()
    {
      int i;
      foreach (string exam in _SelectedExams)
      {
        if (exam == null)
        {
          // The first null entry ends the scan, so any dates after it are never checked.
          return;
        }
        for (i = 0; i < ExamsListBox.Items.Count; i++)
        {
          if (exam.Equals(ExamsListBox.Items[i].ToString()))
          {
            (ExamsListBox as CheckedListBox).SetItemChecked(i, true);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.label1 = new System.Windows.Forms.Label();
      this.OKButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 8);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(56, 16);
      this.label1.TabIndex = 1;
      this.label1.Text = "&Exams:";
      // 
      // OKButton
      // 
      this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.OKButton.Location = new System.Drawing.Point(130, 232);
      this.OKButton.Name = "OKButton";
      this.OKButton.Size = new System.Drawing.Size(72, 23);
      this.OKButton.TabIndex = 2;
      this.OKButton.Text = "default";
      this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.cancelButton.Location = new System.Drawing.Point(130, 264);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(72, 23);
      this.cancelButton.TabIndex = 3;
      this.cancelButton.Text = "Cancel";
      this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
      // 
      // ChooseExamView
      // 
      this.AcceptButton = this.OKButton;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.cancelButton;
      this.ClientSize = new System.Drawing.Size(210, 302);
      this.ControlBox = false;
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.OKButton);
      this.Controls.Add(this.label1);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(216, 130);
      this.Name = "ChooseExamView";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "default Exam";
      this.Deactivate += new System.EventHandler(this.OpenExamView_Deactivate);
      this.Activated += new System.EventHandler(this.OpenExamView_Activated);
      this.Load += new System.EventHandler(this.OpenExamView_Load);
      this.ResumeLayout(false);
    }
    #endregion

    #region Event Callbacks
    /// <summary>
    /// The list text was made with ToShortDateString, so Parse reads it back under the same
    /// culture. Storing the date in _data.Date is how the chosen exam reaches the model.
    /// </summary>
    public void ExamsListBox_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // The InitView happens when we are loading this view, but the control itself may not exist yet
      // at that time... so we do the selection housekeeping now when we know the control is alive
      // Keep our data members in synch with the ListBox
      if (ExamsListBox.SelectedIndex >= 0)
      {
        DateTime date = DateTime.Parse(ExamsListBox.SelectedItem.ToString());
       _data.Date = date;
      }
      RecomputeEnableDisableStates(-1);
    }
    public void ExamsListBox_DoubleClick(object sender, System.EventArgs e)
    {
      InvokeOk();
    }
    public void ChooseExamView_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      // limit the number of items that may be checked to 5
      if ((e.NewValue == CheckState.Checked) && ((ExamsListBox as CheckedListBox).CheckedItems.Count >= 5))
      {
        // This prevents the item being selected - we are already at our 5 max.
        e.NewValue = CheckState.Unchecked;
        // Returning early skips the recompute, because the count stays at five and the OK state
        // does not change.
        return;
      }
      RecomputeEnableDisableStates(e.Index);
    }
    private void RecomputeEnableDisableStates(int idx)
    {
      if (_dlgKind != ChooseExamDialog.ChooseExamDialogKind.SelectExams)
      {
        // The Open and Delete kinds need only a selected item to enable OK.
        if (ExamsListBox.SelectedItems.Count > 0)
        {
          OKButton.Enabled = true;
        }
        else
        {
          OKButton.Enabled = false;
        }
        return;
      }
      // Recompute items checked
      int nCheckedItems = -1;
      // When idx is given, that item's check is still about to flip. If it is checked now, it is
      // being unchecked. Example: one item checked and another being checked gives 1 + 1 = 2, so
      // OK is enabled.
      nCheckedItems = (ExamsListBox as CheckedListBox).CheckedItems.Count;
      if (-1 != idx)
      {
        // We need to recompute the number of checked items
        if ((ExamsListBox as CheckedListBox).GetItemChecked(idx))
        {
          nCheckedItems--;
        }
        else
        {
          nCheckedItems++;
        }
      }
      // Check OK Button status
      if ((nCheckedItems >= 2) && (nCheckedItems <= 5))
      {
        OKButton.Enabled = true;
      }
      else
      {
        OKButton.Enabled = false;
      }
    }
    private void OKButton_Click(object sender, System.EventArgs e)
    {
      InvokeOk();
    }
    private void cancelButton_Click(object sender, System.EventArgs e)
    {
      // InvokeCancel calls this with null arguments, and neither argument is read.
      SCancelCalled = true;  //just for testing
      DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.Close();
    }
    public void OpenExamView_Load(object sender, System.EventArgs e)
    {
      ArrayList exams;
      if (_dlgKind == ChooseExamDialog.ChooseExamDialogKind.Delete)
      {
        // The Delete kind asks the model for its dates with the true argument. Open and
        // SelectExams use the overload that takes no argument.
        exams = _data.ExamDates(true);
      }
      else
      {
        exams = _data.ExamDates();
      }
      ExamsListBox.Items.Clear();
      DateTime lastDate;
      // A new DateTime holds the minimum value, and lastDate is never reassigned, so this loop
      // only drops default-valued dates.
      lastDate = new DateTime();
      foreach (DateTime date in exams)
      {
        if (date > lastDate)
        {
          ExamsListBox.Items.Add(date.ToShortDateString());
        }
      }
      if (_SelectedExams != null)
      {
        CheckExamsBeingViewed();
      }
      // cannot delete or open an exam if there are none.
      RecomputeEnableDisableStates(-1);
      if (_navigator == null)
      {
        // This check runs after the list is filled. A missing navigator therefore fails the load
        // only after the items have been added.
        throw new Exception("navigator not initialized");
      }
    }
    private void DateSelector_DateSelect(object data)
    {
      DateTime selectedDate = (DateTime)data;
      
      // The date is matched by its short-date text, the same form the load loop uses.
      ExamsListBox.SelectedItem = selectedDate.ToShortDateString();
    }
    /// <summary>
    /// The navigator must implement IActivate and IDeactivate, or these casts throw.
    /// </summary>
    private void OpenExamView_Activated(object sender, System.EventArgs e)
    {
      ((IActivate)_navigator).Activate();
    }

    private void OpenExamView_Deactivate(object sender, System.EventArgs e)
    {
      ((IDeactivate)_navigator).Deactivate();
    }
    #endregion

    /// <summary>
    /// Every character returns true and is reported as handled, so the base form's mnemonic
    /// processing is never reached.
    /// </summary>
    protected override bool ProcessMnemonic(char charCode)
    {
      bool result = true;
      switch (charCode)
      {
        case 'E':
        case 'e':
          // 'E' matches the "&Exams:" label and moves the selection to the first item. 'O' and 'D'
          // both run InvokeOk for any dialog kind.
          if (ExamsListBox.Items.Count > 0)
            ExamsListBox.SelectedIndex = 0;
          break;
        case 'O':
        case 'o':
        case 'D':
        case 'd':
          InvokeOk();
          break;
        default:
          break;
      }
      return result;
    }
	}
}
