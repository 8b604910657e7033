/*
 * Builds and shows a modal message dialog in code. It sizes the window from the title, the message
 * and the button count, and returns the chosen DialogResult. Every static Show overload constructs
 * an instance, and the constructor lays out the label, buttons and icon and may start a one-second
 * countdown. The overload then calls ShowRallatoDlg, which shows the form modally and returns the
 * response field. Button clicks, voice callbacks and the countdown all end in the same click
 * handlers, which store the response and close the form. A static voice provider, set through
 * InjectVoiceProvider, is shared by all instances and, when present, speaks the text and receives
 * the button command list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;

using HSPS.Interfaces.Voice;

namespace Rallato.Controls
{
	// RallatoMessageBox is derived from System.Windows.Forms.Form, not from
	// System.Windows.Forms.MessageBox. This is because the MessageBox
	// class is sealed and cannot be derived. For this reason, it was
	// necessary to design and implement this class from scratch.
	/// <summary>
	/// This class implements a method to pop-up a message box dialog window.
	/// The method supports voice commands when a voice provider has been
	/// supplied through InjectVoiceProvider
	/// </summary>
	public class RallatoMessageBox : System.Windows.Forms.Form, HSPS.Interfaces.Voice.IReceiveFromVoice
	{
		/// <summary>
		/// Message label, auto-sized and limited to MAX_DLG_WIDTH in both directions; its size
		/// drives the dialog's width and height and the icon's vertical position.
		/// </summary>
		private System.Windows.Forms.Label label_text;
		/// <summary>
		/// Each button field is created only when the chosen button set includes it; the others
		/// stay null.
		/// </summary>
		private System.Windows.Forms.Button button_ok;
		private System.Windows.Forms.Button button_cancel;
		private System.Windows.Forms.Button button_yes;
		private System.Windows.Forms.Button button_no;
		private System.Windows.Forms.Button button_abort;
		private System.Windows.Forms.Button button_retry;
		private System.Windows.Forms.Button button_ignore;
		/// <summary>
		/// Points at one of the created buttons; it gets the first tab stop, shows the countdown
		/// suffix and is clicked when the countdown ends.
		/// </summary>
		private System.Windows.Forms.Button default_button;
		private System.Windows.Forms.PictureBox icon_display;
		/// <summary>
		/// Result used when the form closes while response is still None; Cancel unless the buttons
		/// are OK only, in which case it is OK.
		/// </summary>
		private System.Windows.Forms.DialogResult defaultResponse;
		/// <summary>
		/// Stays DialogResult.None (value 0) until a click handler or a caught failure sets it;
		/// ShowRallatoDlg returns this value.
		/// </summary>
		private System.Windows.Forms.DialogResult response;
		/// <summary>
		/// Countdown length in seconds; timeout below counts elapsed ticks, and the remaining
		/// seconds shown are the difference.
		/// </summary>
		private long TimeoutPeriod;
		private long timeout;
		/// <summary>
		/// Caption saved before the countdown suffix is added, so each tick rebuilds the text from
		/// it instead of appending to the previous suffix.
		/// </summary>
		private string default_button_text;

		// Voice Commands List
		HSPS.Interfaces.Voice.CommandList  _CmdLst = new HSPS.Interfaces.Voice.CommandList();
		/// <summary>
		/// Static, so one provider serves every box; when null there is no speech, no indicator
		/// image, no extra width and no command registration.
		/// </summary>
		static HSPS.Interfaces.Voice.IVoiceProvider _vp;
		/// <summary>
		/// Filled by InitializeComponent from resources; image 0 is the indicator shown when a
		/// voice provider is present.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;

		/// <summary>
		/// Designer components container
		/// </summary>
		private System.ComponentModel.IContainer components;



		/// <summary>
		/// Layout values in pixels; the buttons are placed BUTTON_BOTTOM_MARGIN above the bottom of
		/// the form's outer Size, not its client area.
		/// </summary>
		const int BUTTON_WIDTH = 75;
		const int BUTTON_HEIGHT = 23;
		const int BUTTON_SPACE_BETWEEN = 6;
		const int BUTTON_BOTTOM_MARGIN = 70;
		const int SIDE_MARGIN = 20;
		const int ICON_SIZE = 32;
		/// <summary>
		/// Caps the title-based width and both dimensions of the message label.
		/// </summary>
		const int MAX_DLG_WIDTH = 750;

		/// <summary>
		/// we can simply modify the constructor for this version. We don't
		/// need it to have the same name and form factor as the
		/// System.Windows.Forms.MessageBox.
		/// </summary>
		/// <param name="parent">Parent form</param>
		/// <param name="Text">Message Text to display</param>
		/// <param name="Title">Message Box Title</param>
		/// <param name="Buttons">Message Box Button Selection</param>
		/// <param name="Icon">Message Box Icon Selection</param>
		/// <param name="DefaultButton">Selected Default Button</param>
		/// <param name="Timeout">
		/// Timeout is a Time-Out value in seconds. If-
		/// (1) there is a value in seconds and
		/// (2) the time becomes equal
		/// to the time-out value, then
		/// it will virtually simulate a mouse click on the
		/// default button.
		/// </param>
		/// <returns>DialogResult</returns>
		RallatoMessageBox(IWin32Window parent, string Text, string Title, MessageBoxButtons Buttons, MessageBoxIcon Icon, MessageBoxDefaultButton DefaultButton, long Timeout)
		{
			// Must run first, because imageList1 is created here and read further down for the
			// voice indicator.
			InitializeComponent();
		
			
			// Speech is skipped when no provider was injected or the provider reports it is not
			// initialized.
			if (_vp !=null)
			{ 
				if (_vp.VoiceIsInitialized())	
				{
					_vp.Voice.Speak(Text);
				}
			}

			// Initializing the label (where the message Text is displayed)
			label_text = new Label();
			label_text.MaximumSize = new Size (MAX_DLG_WIDTH,MAX_DLG_WIDTH);
			label_text.AutoSize = true;
			// With an icon the text moves right by 42 pixels, past the 32-pixel icon drawn at
			// SIDE_MARGIN, so it starts at 62 instead of 20.
			label_text.Location = new Point(SIDE_MARGIN + ((Icon!=MessageBoxIcon.None) ? 42 : 0), SIDE_MARGIN);
			label_text.Text = Text;

			// Adding the label_text to the DialogBox Controls
            try
            {
                Controls.Add(label_text);
			}
            catch
            {
                // A failure records Abort; because Closing only substitutes the default while
                // response is None, the dialog returns Abort unless a button later overwrites it.
                response = DialogResult.Abort;
            }

			// Setting a static FormBorderStyle to avoids resize problems
			FormBorderStyle = FormBorderStyle.FixedDialog;

			// Defining the button value and calculating the
			// RallatoMsgBox Width in accord with the button number
			int button_number = 2;
			// OK gives one button, AbortRetryIgnore and YesNoCancel give three, and every other
			// set counts as two.
			if (Buttons==MessageBoxButtons.OK) 
				button_number = 1;
			if ((Buttons==MessageBoxButtons.AbortRetryIgnore) || (Buttons==MessageBoxButtons.YesNoCancel))
				button_number = 3;
			
			int dlg_width;
		
			// At first calculating the DialogBox Width in accord with the
			// title Width
			Label label_width_tester = new Label();
			label_width_tester.Text = Title;
			// Width from the title is its preferred width plus three side margins plus the icon
			// size, capped at 750; a title 100 pixels wide gives 192.
			dlg_width =   ((MAX_DLG_WIDTH < ((label_width_tester.PreferredWidth + SIDE_MARGIN + SIDE_MARGIN + SIDE_MARGIN + ICON_SIZE )))?MAX_DLG_WIDTH:(label_width_tester.PreferredWidth + SIDE_MARGIN + SIDE_MARGIN + SIDE_MARGIN + ICON_SIZE ) );
			label_width_tester = null;
			// Making sure that the DialogBox is also wide enough to contain the text message
			int min_text_width;
			// Widens to the label plus two margins when that is larger; a 300-pixel label gives
			// 340, which replaces 192.
			if ( dlg_width >= ( ( min_text_width = (label_text.Size.Width + SIDE_MARGIN +  SIDE_MARGIN))))
			{
				min_text_width = dlg_width;
			}
			else
			{
				min_text_width = label_text.Size.Width + SIDE_MARGIN +  SIDE_MARGIN;
				dlg_width = min_text_width;
			}
			// Now taking into account the button widths
			dlg_width = (dlg_width >= (( BUTTON_WIDTH + BUTTON_SPACE_BETWEEN) * button_number + SIDE_MARGIN))?dlg_width:(( BUTTON_WIDTH + BUTTON_SPACE_BETWEEN) * button_number + SIDE_MARGIN);


			// The line above first enforces the button-row minimum of (75 + 6) per button plus 20,
			// which is 263 for three buttons. This line adds SIDE_MARGIN + ICON_SIZE when an icon
			// is shown or a voice provider exists, so 340 becomes 392. The height set next is the
			// label height plus 100, plus 16 with an icon.
			dlg_width = (Icon == MessageBoxIcon.None && _vp ==null)? dlg_width: dlg_width + SIDE_MARGIN + ICON_SIZE;
						
			// Setting the DialogBox Size
			Size = new Size(dlg_width, label_text.Size.Height + 100 + ((Icon==MessageBoxIcon.None)?0:16));


			// Setting some Dialog Box properties
			StartPosition = FormStartPosition.CenterScreen;
			this.Text = Title;
			MaximizeBox = false;
			MinimizeBox = false;
			// Fallback for closing by the title bar or Esc when no button set a response; the
			// OK-only case replaces it with OK below.
			defaultResponse = DialogResult.Cancel;

			// The handler decides whether a close without a response is cancelled or gets
			// defaultResponse.
			Closing += new CancelEventHandler( RallatoMessageBox_Closing );

			if (_vp != null)
			{
				// Activation events are hooked only with a voice provider, so command registration
				// follows the form gaining and losing focus.
				Activated += new System.EventHandler(this.RallatoMessageBox_Activated);
				Deactivate +=new EventHandler(this.RallatoMessageBox_Deactivate);
				// Icon Display
				icon_display = new PictureBox();
				// Places the indicator 3 pixels in from the bottom-left corner, using the
				// ClientSize that follows from the Size set above.
				icon_display.Location = new Point(  3,ClientSize.Height - imageList1.Images[0].Size.Height-3);
				icon_display.Size = imageList1.Images[0].Size;

				this.Dock = DockStyle.Top;
				icon_display.Image = imageList1.Images[0];
				Controls.Add(icon_display);
			}
			
			try
			{
			// Buttons are centred on Size.Width / 2. Two buttons start 75 + 3 left of centre and 3
			// right of it, leaving a 6-pixel gap. Three buttons place the middle one at centre
			// minus 37 (75 / 2 in integer division) and the outer ones a further width plus 6
			// away. For width 392 the x positions are 78, 159 and 239.
			switch (Buttons)
			{
				case MessageBoxButtons.OK:
				{
					InitOKButton(new Point(Size.Width / 2 - BUTTON_WIDTH/2, Size.Height - BUTTON_BOTTOM_MARGIN));
					default_button = button_ok;
					// Esc clicks OK, so every way out of an OK-only box returns OK.
					CancelButton = button_ok;
					defaultResponse = DialogResult.OK;
				}
				break;

				case MessageBoxButtons.OKCancel:
				{
					InitOKButton(new Point(Size.Width / 2 - BUTTON_WIDTH - 3, Size.Height - BUTTON_BOTTOM_MARGIN));
					InitCancelButton(new Point(Size.Width / 2 + 3, Size.Height - BUTTON_BOTTOM_MARGIN));
					// Esc clicks Cancel; Button2 selects Cancel as default, and any other value,
					// Button3 included, selects OK.
					CancelButton = button_cancel;
					if (DefaultButton == MessageBoxDefaultButton.Button2)
						default_button = button_cancel;
					else
						default_button = button_ok;
				}
				break;

				case MessageBoxButtons.YesNo:
				{
					InitYesButton(new Point(Size.Width / 2 - BUTTON_WIDTH - 3, Size.Height - BUTTON_BOTTOM_MARGIN));
					InitNoButton(new Point(Size.Width / 2 + 3, Size.Height - BUTTON_BOTTOM_MARGIN));
					// YesNo has no cancel choice, so the title-bar close box is removed; with the
					// Closing handler the form can then only close through Yes or No.
					ControlBox = false;
					if (DefaultButton == MessageBoxDefaultButton.Button2)
						default_button = button_no;
					else
						default_button = button_yes;
				}
				break;

				case MessageBoxButtons.RetryCancel:
				{
					InitRetryButton(new Point(Size.Width / 2 - BUTTON_WIDTH - 3, Size.Height - BUTTON_BOTTOM_MARGIN));
					InitCancelButton(new Point(Size.Width / 2 + 3, Size.Height - BUTTON_BOTTOM_MARGIN));
					CancelButton = button_cancel;
					if (DefaultButton == MessageBoxDefaultButton.Button2)
						default_button = button_cancel;
					else
						default_button = button_retry;
				}
				break;

				case MessageBoxButtons.AbortRetryIgnore:
				{
					InitAbortButton(new Point(Size.Width / 2 - BUTTON_WIDTH - BUTTON_WIDTH/2 - BUTTON_SPACE_BETWEEN, Size.Height - BUTTON_BOTTOM_MARGIN));
					InitRetryButton(new Point(Size.Width / 2 - BUTTON_WIDTH/2, Size.Height - BUTTON_BOTTOM_MARGIN));
					InitIgnoreButton(new Point(Size.Width / 2 + BUTTON_WIDTH/2 + BUTTON_SPACE_BETWEEN, Size.Height - BUTTON_BOTTOM_MARGIN));
					// Same rule as YesNo: no close box, so the form closes only through one of the
					// three buttons.
					ControlBox = false;
					// Button3 and Button2 pick the third and second buttons, and any other value
					// picks Abort.
					if (DefaultButton == MessageBoxDefaultButton.Button3)
						default_button = button_ignore;
					else if (DefaultButton == MessageBoxDefaultButton.Button2)
						default_button = button_retry;
					else
						default_button = button_abort;
				}
				break;

				case MessageBoxButtons.YesNoCancel:
				{
					InitYesButton(new Point(Size.Width / 2 - BUTTON_WIDTH - BUTTON_WIDTH/2 - BUTTON_SPACE_BETWEEN, Size.Height - BUTTON_BOTTOM_MARGIN));
					InitNoButton(new Point(Size.Width / 2 - BUTTON_WIDTH/2, Size.Height - BUTTON_BOTTOM_MARGIN));
					InitCancelButton(new Point(Size.Width / 2 + BUTTON_WIDTH/2 + BUTTON_SPACE_BETWEEN, Size.Height - BUTTON_BOTTOM_MARGIN));
					CancelButton = button_cancel;
					if (DefaultButton == MessageBoxDefaultButton.Button3)
						default_button = button_cancel;
					else if (DefaultButton == MessageBoxDefaultButton.Button2)
						default_button = button_no;
					else
						default_button = button_yes;
				}
				break;
			}
			} catch
	    	{
				response = DialogResult.Abort;
			}
			
			
			if (Icon!=MessageBoxIcon.None)
			{
				icon_display = new PictureBox();
				// Vertical position is half the label height plus 2; a 13-pixel label puts the
				// icon at y = 8.
				icon_display.Location = new Point(  SIDE_MARGIN,label_text.Size.Height/2 + 2);
				icon_display.Size = new Size( ICON_SIZE, ICON_SIZE);

				this.Dock = DockStyle.Top;


			try
			{

				// Error, Stop, Warning and Information share values with these four members, so
				// they reach the same cases; Asterisk shows the Information system icon.
				switch (Icon)
				{
					case MessageBoxIcon.Hand :
						icon_display.Image = SystemIcons.Hand.ToBitmap();
						break;
					case MessageBoxIcon.Question:
						icon_display.Image = SystemIcons.Question.ToBitmap();
						break;
					case MessageBoxIcon.Exclamation:
						icon_display.Image = SystemIcons.Exclamation.ToBitmap();
						break;
					case MessageBoxIcon.Asterisk:
						icon_display.Image = SystemIcons.Information.ToBitmap();
						break;
				}

			}  catch
	    	{
				response = DialogResult.Abort;
			}
				// Stretches the system bitmap to the fixed 32 by 32 box.
				icon_display.SizeMode = PictureBoxSizeMode.StretchImage;
				
				try
				{
					Controls.Add(icon_display);
				} catch
		    	{
					response = DialogResult.Abort;
				}

			}

			// making the default button as the first tab-stop
			default_button.TabIndex = 0;

			// 1 second tick timer for the time-out countdown
			System.Timers.Timer t =  new System.Timers.Timer();

			// A zero Timeout leaves the countdown off, so the dialog waits for a button or voice
			// command.
			if ( Timeout!=0)
			{
				try
				{
				// Setting the form as SynchronizingObject makes Elapsed run on the form's UI
				// thread, so the handler can change the caption and click the button.
				t.SynchronizingObject = this;
				t.Elapsed+=new ElapsedEventHandler(OnTimedEvent);
				t.Interval=1000;
				TimeoutPeriod =Timeout;
				timeout=0;
				
				default_button_text = default_button.Text;
				t.Start();
				
				// The first caption shows the full period, for example "OK - 10" for a ten-second
				// timeout.
				default_button.Text = default_button_text + " - "+ Convert.ToString(TimeoutPeriod-timeout,10);

				} catch
		    	{
					response = DialogResult.Abort;
				}
			}

		} // end of RallatoMessageBox constructor

		/// <summary>
		/// Boxes constructed afterwards speak their text, add the indicator and widen; the handlers
		/// of existing boxes read this field each time they run.
		/// </summary>
		public static void InjectVoiceProvider(IVoiceProvider vp)
		{
			_vp = vp;
		}

		/// <summary>
		/// Registers the voice commands and then blocks in ShowDialog until the form closes. It
		/// returns the response field rather than ShowDialog's own result, and any exception turns
		/// into Abort.
		/// </summary>
		DialogResult ShowRallatoDlg(IWin32Window parent)
		{
			try
			{
				if (_vp !=null)
				{
					// Sends the command list built up by the Init*Button calls, with this form as
					// the receiver of the callbacks.
					_vp.Voice.SendCommand("Message Box", this, "MessageBox", 3, _CmdLst);
				}

				// A null parent shows the dialog without an owner window.
				if (parent == null)
				{
					ShowDialog();
				}
				else
				{
					ShowDialog(parent);
				}
			}
			catch
	    	{
				response = DialogResult.Abort;
			}
			return response;
		}

		/// <summary>
		/// Each Show overload fills omitted arguments with fixed values: Button1 as default, no
		/// timeout, an empty title, OK only and no icon. It then returns ShowRallatoDlg's result.
		/// </summary>
		public static DialogResult Show(IWin32Window Owner, string Text, string Title, MessageBoxButtons Buttons, MessageBoxIcon Icon)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(Owner, Text, Title, Buttons, Icon, MessageBoxDefaultButton.Button1, 0);
			return MsgBox.ShowRallatoDlg(Owner);
		}

		/// <summary>
		/// Re-sends the same command list each time the form becomes active, so reactivation
		/// restores the voice registration.
		/// </summary>
		private void RallatoMessageBox_Activated(object sender, System.EventArgs e)
		{
			if (_vp !=null)
			{
				_vp.Voice.SendCommand("Message Box", this, "MessageBox", 3, _CmdLst);
			}
		}
		/// <summary>
		/// On deactivation the same list is sent again with a different code than on activation.
		/// </summary>
		private void RallatoMessageBox_Deactivate(object sender, System.EventArgs e)
		{
			if (_vp != null)
			{
				_vp.Voice.SendCommand("Message Box", this, "MessageBox", 8, _CmdLst);
			}
		}
		/// <summary>
		/// Designer-generated setup that loads the image list from resources and keeps the box out
		/// of the taskbar; the constructor later replaces this client size.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RallatoMessageBox));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			// 
			// RallatoMessageBox
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "RallatoMessageBox";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}

		public static DialogResult Show(string Text, string Title, MessageBoxButtons Buttons, MessageBoxIcon Icon)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(null, Text, Title, Buttons, Icon, MessageBoxDefaultButton.Button1, 0);
			return MsgBox.ShowRallatoDlg(null);
		}

		public static DialogResult Show(IWin32Window Owner, string Text, string Title, MessageBoxButtons Buttons)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(Owner, Text, Title, Buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
			return MsgBox.ShowRallatoDlg(Owner);
		}

		public static DialogResult Show(string Text, string Title, MessageBoxButtons Buttons)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(null, Text, Title, Buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
			return MsgBox.ShowRallatoDlg(null);
		}

		public static DialogResult Show(IWin32Window Owner, string Text, string Title)
		{


			RallatoMessageBox MsgBox = new RallatoMessageBox(Owner, Text, Title, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
			return MsgBox.ShowRallatoDlg(Owner);
		}

		public static DialogResult Show(string Text, string Title)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(null, Text, Title, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
			return MsgBox.ShowRallatoDlg(null);
		}

		public static DialogResult Show(IWin32Window Owner, string Text)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(Owner, Text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
			return MsgBox.ShowRallatoDlg(Owner);
		}

		public static DialogResult Show(string Text)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(null, Text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, 0);
			return MsgBox.ShowRallatoDlg(null);
		}

        public static DialogResult Show(IWin32Window Owner, string Text, string Title, MessageBoxButtons Buttons, MessageBoxIcon Icon, MessageBoxDefaultButton DefaultButton)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(Owner, Text, Title, Buttons, Icon, DefaultButton, 0);
			return MsgBox.ShowRallatoDlg(Owner);
		}

		public static DialogResult Show(string Text, string Title, MessageBoxButtons Buttons, MessageBoxIcon Icon, MessageBoxDefaultButton DefaultButton)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(null, Text, Title, Buttons, Icon, DefaultButton, 0);
			return MsgBox.ShowRallatoDlg(null);
		}

        /// <summary>
        /// Timeout overloads pass the period through unchanged; with a nonzero value the default
        /// button is clicked after that many one-second ticks.
        /// </summary>
        public static DialogResult Show(IWin32Window Owner, string Text, string Title, MessageBoxButtons Buttons, MessageBoxIcon Icon, long Timeout)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(Owner, Text, Title, Buttons, Icon, MessageBoxDefaultButton.Button1, Timeout);
			return MsgBox.ShowRallatoDlg(Owner);
		}

		public static DialogResult Show(string Text, string Title, MessageBoxButtons Buttons, MessageBoxIcon Icon, long Timeout)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(null, Text, Title, Buttons, Icon, MessageBoxDefaultButton.Button1, Timeout);
			return MsgBox.ShowRallatoDlg(null);
		}

		public static DialogResult Show(IWin32Window Owner, string Text, string Title, MessageBoxButtons Buttons, long Timeout)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(Owner, Text, Title, Buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, Timeout);
			return MsgBox.ShowRallatoDlg(Owner);
		}

		public static DialogResult Show(string Text, string Title, MessageBoxButtons Buttons, long Timeout)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(null, Text, Title, Buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, Timeout);
			return MsgBox.ShowRallatoDlg(null);
		}

		public static DialogResult Show(IWin32Window Owner, string Text, string Title, long Timeout)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(Owner, Text, Title, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, Timeout);
			return MsgBox.ShowRallatoDlg(Owner);
		}

		public static DialogResult Show(string Text, string Title, long Timeout)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(null, Text, Title, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, Timeout);
			return MsgBox.ShowRallatoDlg(null);
		}

		public static DialogResult Show(IWin32Window Owner, string Text, long Timeout)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(Owner, Text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, Timeout);
			return MsgBox.ShowRallatoDlg(Owner);
		}

		public static DialogResult Show(string Text, long Timeout)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(null, Text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, Timeout);
			return MsgBox.ShowRallatoDlg(null);
		}

		public static DialogResult Show(string Text, string Title, MessageBoxButtons Buttons, MessageBoxIcon Icon, MessageBoxDefaultButton DefaultButton, long Timeout)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(null, Text, Title, Buttons, Icon, DefaultButton, Timeout);
			return MsgBox.ShowRallatoDlg(null);
		}

		/// <summary>
		/// Creates, places and wires the button, then appends a voice command whose handler name
		/// matches the Voice_OK method below; the other Init*Button methods follow the same pattern
		/// with their own caption, id and handler.
		/// </summary>
		private void InitOKButton(Point loc)
		{
			button_ok = new Button();
			button_ok.Text = "OK";
			button_ok.Size = new Size(BUTTON_WIDTH, BUTTON_HEIGHT);
			button_ok.Location = loc;
			button_ok.Click += new EventHandler(button_ok_Click);
			this.Controls.Add(button_ok);

			_CmdLst.Add(new HSPS.Interfaces.Voice.Command(new HSPS.Interfaces.Voice.VocabItem(101,"OK"),"Voice_OK"));
		}

		private void InitCancelButton(Point loc)
		{			
			button_cancel = new Button();
			button_cancel.Text = "Cancel";
			button_cancel.Size = new Size(BUTTON_WIDTH, BUTTON_HEIGHT);
			button_cancel.Location = loc;
			button_cancel.Click += new EventHandler(button_cancel_Click);
			this.Controls.Add(button_cancel);

			_CmdLst.Add(new HSPS.Interfaces.Voice.Command(new HSPS.Interfaces.Voice.VocabItem(102,"Cancel"),"Voice_Cancel"));
		}

		private void InitRetryButton(Point loc)
		{			
			button_retry = new Button();
			// The ampersand makes the next letter an Alt-key mnemonic; the OK and Cancel captions
			// have none.
			button_retry.Text = "&Retry";
			button_retry.Size = new Size(BUTTON_WIDTH, BUTTON_HEIGHT);
			button_retry.Location = loc;
			button_retry.Click += new EventHandler(button_retry_Click);
			this.Controls.Add(button_retry);

			_CmdLst.Add(new HSPS.Interfaces.Voice.Command(new HSPS.Interfaces.Voice.VocabItem(104,"Retry"),"Voice_Retry"));
		}

		private void InitAbortButton(Point loc)
		{			
			button_abort = new Button();
			button_abort.Text = "&Abort";
			button_abort.Size = new Size(BUTTON_WIDTH, BUTTON_HEIGHT);
			button_abort.Location = loc;
			button_abort.Click += new EventHandler(button_abort_Click);
			this.Controls.Add(button_abort);

			_CmdLst.Add(new HSPS.Interfaces.Voice.Command(new HSPS.Interfaces.Voice.VocabItem(103,"Abort"),"Voice_Abort"));
		}

		private void InitYesButton(Point loc)
		{			
			button_yes = new Button();
			button_yes.Text = "&Yes";
			button_yes.Size = new Size(BUTTON_WIDTH, BUTTON_HEIGHT);
			button_yes.Location = loc;
			button_yes.Click += new EventHandler(button_yes_Click);
			this.Controls.Add(button_yes);

			_CmdLst.Add(new HSPS.Interfaces.Voice.Command(new HSPS.Interfaces.Voice.VocabItem(106,"Yes"),"Voice_Yes"));
		}

		private void InitNoButton(Point loc)
		{			
			button_no = new Button();
			button_no.Text = "&No";
			button_no.Size = new Size(BUTTON_WIDTH, BUTTON_HEIGHT);
			button_no.Location = loc;
			button_no.Click += new EventHandler(button_no_Click);
			this.Controls.Add(button_no);

			_CmdLst.Add(new HSPS.Interfaces.Voice.Command(new HSPS.Interfaces.Voice.VocabItem(107,"No"),"Voice_No"));
		}

		private void InitIgnoreButton(Point loc)
		{			
			button_ignore = new Button();
			button_ignore.Text = "&Ignore";
			button_ignore.Size = new Size(BUTTON_WIDTH, BUTTON_HEIGHT);
			button_ignore.Location = loc;
			button_ignore.Click += new EventHandler(button_ignore_Click);
			this.Controls.Add(button_ignore);

			_CmdLst.Add(new HSPS.Interfaces.Voice.Command(new HSPS.Interfaces.Voice.VocabItem(105,"Ignore"),"Voice_Ignore"));
		}

		/// <summary>
		/// Each click handler stores its result before Close, so Closing finds a non-None response
		/// and keeps it.
		/// </summary>
		private void button_ok_Click(object sender, System.EventArgs e)
		{
			response = DialogResult.OK;
			Close();
		}

		private void button_cancel_Click(object sender, System.EventArgs e)
		{
			response = DialogResult.Cancel;
			Close();
		}

		private void button_yes_Click(object sender, System.EventArgs e)
		{
			response = DialogResult.Yes;
			Close();
		}

		private void button_no_Click(object sender, System.EventArgs e)
		{
			response = DialogResult.No;
			Close();
		}

		private void button_abort_Click(object sender, System.EventArgs e)
		{
			response = DialogResult.Abort;
			Close();
		}

		private void button_retry_Click(object sender, System.EventArgs e)
		{
			response = DialogResult.Retry;
			Close();
		}

		private void button_ignore_Click(object sender, System.EventArgs e)
		{
			response = DialogResult.Ignore;
			Close();
		}

		/// <summary>
		/// Closing event handler for RallatoMessageBox Dialog.
		/// When no button has set a response and the dialog has no
		/// system controls (YesNo or AbortRetryIgnore), closing is
		/// cancelled, so the dialog can only be closed by one of its
		/// buttons. Otherwise, if no response was set, the default
		/// response is used.
		/// </summary>
		/// <param name="sender">Object caller</param>
		/// <param name="e">Cancelling</param>
		private void RallatoMessageBox_Closing( object sender, System.ComponentModel.CancelEventArgs e ) 
		{
			// Cancels the close only when no result was chosen and the close box was removed,
			// which is the YesNo and AbortRetryIgnore layout.
			if ( (response == 0) && ( ControlBox == false ) )
			{
				e.Cancel = true;
				return;
			}

			// Any other close without a result, for example the title-bar button, returns
			// defaultResponse.
			if ( response == 0 )
			{
				response = defaultResponse;
			}
		}

                
		/// <summary>
		/// Runs once per second on the UI thread. It stops its timer when the form has been
		/// disposed; otherwise it advances the count and updates the caption. With a period of 10
		/// the captions run "OK - 9" down to "OK - 0", and the tenth tick clicks the button.
		/// </summary>
		private void OnTimedEvent( Object source, ElapsedEventArgs e) 
		{
			System.Timers.Timer t = source as System.Timers.Timer;
			if (IsDisposed)
			{
				if (t != null)
					t.Stop();
				return;
			}
			timeout++;
			default_button.Text = default_button_text + " - "+ Convert.ToString((TimeoutPeriod-timeout),10);
			if ( timeout == TimeoutPeriod)
			{
				if (t != null)
					t.Stop();
				// PerformClick goes through the same click handler, so a timeout returns exactly
				// what that button would.
				default_button.PerformClick();
			}
		}


	/// <summary>
	/// Full overload taking every option, including the owner window.
	/// </summary>
	public static DialogResult Show(IWin32Window Owner, string Text, string Title, MessageBoxButtons Buttons, MessageBoxIcon Icon, MessageBoxDefaultButton DefaultButton, long Timeout)
		{
			RallatoMessageBox MsgBox = new RallatoMessageBox(Owner, Text, Title, Buttons, Icon, DefaultButton, Timeout);
			return MsgBox.ShowRallatoDlg(Owner);

		}
		#region IReceiveFromVoice Members

		/// <summary>
		/// Voice callbacks reuse the click handlers, passing this and null arguments that the
		/// handlers ignore, and return true to the provider.
		/// </summary>
		public bool Voice_OK(HSPS.Interfaces.Voice.Command vri, string Context, string RecogTxt)
		{
			button_ok_Click(this, null );
			return true;
		}

		public bool Voice_Cancel(HSPS.Interfaces.Voice.Command vri, string Context, string RecogTxt)
		{
			button_cancel_Click(this, null );
			return true;

		}		
		public bool Voice_Abort(HSPS.Interfaces.Voice.Command vri, string Context, string RecogTxt)
		{
			button_abort_Click(this, null );
			return true;

		}
		public bool Voice_Retry(HSPS.Interfaces.Voice.Command vri, string Context, string RecogTxt)
		{
			button_retry_Click(this, null );
			return true;

		}		
		public bool Voice_Ignore(HSPS.Interfaces.Voice.Command vri, string Context, string RecogTxt)
		{
			button_ignore_Click(this, null );
			return true;

		}		
		public bool Voice_Yes(HSPS.Interfaces.Voice.Command vri, string Context, string RecogTxt)
		{
			button_yes_Click(this, null );
			return true;

		}
		public bool Voice_No(HSPS.Interfaces.Voice.Command vri, string Context, string RecogTxt)
		{
			button_no_Click(this, null );
			return true;

		}		

		/// <summary>
		/// Treats RetCode as an ErrorCodes value. A timeout re-sends the command list, and an
		/// unrecognized command asks the provider to activate this window by its handle. Every
		/// other code is ignored.
		/// </summary>
		public void ReceiveCommand(string Context, long RetCode, string RecognizedText)
		{
			switch ((ErrorCodes)RetCode )
			{
				case ErrorCodes.ERR_TIMEOUT:
					if (_vp != null)
					{
						_vp.Voice.SendCommand("Message Box", this, "MessageBox", 3, _CmdLst);
					}
					break;
				case ErrorCodes.ERR_COMMAND_NOT_FOUND:
					_vp.ActivateWindow(Handle);
					break;
			}
		}

		#endregion
	}
}
