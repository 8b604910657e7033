using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.Controls
{
	/// <summary>
	/// Summary description for RallatoErrorProvider.
	/// </summary>
	public class RallatoErrorProvider : System.Windows.Forms.ErrorProvider
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Constructor with contructor class being passed
		/// </summary>
		/// <param name="container">Rallato container control</param>
		public RallatoErrorProvider(System.ComponentModel.IContainer container) : base(container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			InitializeComponent();
		}
		/// <summary>
		/// Constructor with container control being passed
		/// </summary>
		/// <param name="parentControl">Rallato container control</param>
		public RallatoErrorProvider(ContainerControl parentControl) : base(parentControl)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			InitializeComponent();
		}

		/// <summary>
		/// Hidden as private, so outside code can't change the blink style. Outside code that names
		/// BlinkStyle or Icon on this type still reaches the public base properties, and so does
		/// code using a base-class reference.
		/// </summary>
		new private ErrorBlinkStyle BlinkStyle
		{
			get { return base.BlinkStyle;}
			set { base.BlinkStyle = value;}

		}

		/// <summary>
		/// Overloaded access to the base class Icon
		/// </summary>
		new private System.Drawing.Icon Icon
		{
			// The icon loaded from this class's resources in InitializeComponent is the default
			// for every constructor.
			get{return base.Icon;}
			set{base.Icon = value;}
		}
	
		/// <summary>
		/// Default constructor for RallatoErrorProvider class
		/// </summary>
		public RallatoErrorProvider()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			InitializeComponent();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RallatoErrorProvider));
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// rallatoErrorProvider
			// 
			this.BlinkStyle = ErrorBlinkStyle.NeverBlink;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));

			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}
		#endregion
	}
}
