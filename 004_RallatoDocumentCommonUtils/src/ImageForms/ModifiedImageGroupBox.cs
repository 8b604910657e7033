using System.Drawing.Imaging;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls;

namespace Rallato.Document.CommonUtils.ImageForms {
    public class ModifiedImageGroupBox : RallatoGroupBox {
        private System.ComponentModel.IContainer components;

        public ModifiedImageGroupBox() {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Draws the frame lines and ellipse over the group box.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe) {
            // Base painting goes first, so the lines and ellipse are drawn on top.
            base.OnPaint(pe);
            pe.Graphics.DrawLine( SystemPens.ControlDarkDark, 20, 20, 20, this.Height - 30);
            pe.Graphics.DrawLine( SystemPens.ControlDarkDark, this.Width - 20, 20, this.Width - 20, this.Height - 30);
            pe.Graphics.DrawEllipse(SystemPens.ControlDarkDark, 60, 20, this.Width-120, this.Height-60  );
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }
    }
}
