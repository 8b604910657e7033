/*
 * A user control that lets the user choose which pits and cusps of a tooth surface to paint, using
 * one check editor per pit and cusp. The six pit editors sit in a box at the top and the four cusp
 * editors in a box below it. EnableCheckBoxes takes a set of SelectedSurfacesFlags and switches
 * each editor's Enabled state on or off, reading the pit switch kept by PitsSelectionEnabled.
 * SurfacePaintFlags packs the editors that are both enabled and checked into
 * SurfaceRestorationFlags, and its setter ticks editors from such flags. isPaintSurfaceEnabled
 * reports one editor's Enabled state for a single PaintSurfMaskFlags value. Set
 * PitsSelectionEnabled before calling EnableCheckBoxes, because the pit switch is read only there.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Controls;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

namespace Rallato.Controls
{
	//=============================================================
	public class SurfacePaintSelection : System.Windows.Forms.UserControl  
	{
        //-------------------------------------------------------------------------
        [Flags]
        public enum SelectedSurfacesFlags
        {
            /// <summary>
            /// Passing None to EnableCheckBoxes disables every editor, unless None was also the
            /// last value passed.
            /// </summary>
            None        = 0x0000,
            /// <summary>
            /// With Occlusal clear, Mesial alone enables the mesial, mesiobuccal and mesiolingual
            /// pits (if pits are allowed) and the mesiobuccal and mesiolingual cusps.
            /// </summary>
            Mesial      = 0x0001,
            /// <summary>
            /// When this bit is set, EnableCheckBoxes ignores every other bit: it enables all four
            /// cusps and, if pits are allowed, all six pits.
            /// </summary>
            Occlusal    = 0x0002,
            /// <summary>
            /// With Occlusal clear, Distal alone enables the distal, distobuccal and distolingual
            /// pits (if pits are allowed) and the distobuccal and distolingual cusps.
            /// </summary>
            Distal      = 0x0004,
            /// <summary>
            /// Lingual enables the mesiolingual and distolingual pit and cusp pairs, but never the
            /// mesial or distal pits.
            /// </summary>
            Lingual     = 0x0008,
            /// <summary>
            /// Facial enables the mesiobuccal and distobuccal pit and cusp pairs, but never the
            /// mesial or distal pits.
            /// </summary>
            Facial      = 0x0010,
            /// <summary>
            /// EnableCheckBoxes never tests this bit, so ClassFive on its own disables every
            /// editor.
            /// </summary>
            ClassFive   = 0x0020,
            /// <summary>
            /// All sets the low eight bits, covering every named flag plus two unnamed bits.
            /// Because it contains Occlusal, it enables everything, and it is the starting value of
            /// m_currentSurfaces.
            /// </summary>
            All         = 0x00FF
        }

        /// <summary>
        /// The designer leaves every editor enabled, which matches the All surfaces that
        /// m_currentSurfaces starts with.
        /// </summary>
        public SurfacePaintSelection()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        //-------------------------------------------------------------------------
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only a disposing call releases the component container; a finalizer call goes
            // straight to the base class.
            if( disposing )
            {
                // InitializeComponent never assigns components, so this check is what lets Dispose
                // run without a null reference.
                if (components != null) 
                {
                    components.Dispose();
                }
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
            this.CuspsGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.SR_DistolingualCusp_CheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.SR_DistobuccalCusp_CheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.SR_MesiolingualCusp_CheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.SR_MesiobuccalCusp_CheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.PitsGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.SR_DistolingualPit_CheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.SR_DistobuccalPit_CheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.SR_DistalPit_CheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.SR_MesiolingualPit_CheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.SR_MesiobuccalPit_CheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.SR_MesialPit_CheckEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            ((System.ComponentModel.ISupportInitialize)(this.CuspsGroupBox)).BeginInit();
            this.CuspsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PitsGroupBox)).BeginInit();
            this.PitsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // CuspsGroupBox
            // 
            this.CuspsGroupBox.Controls.Add(this.SR_DistolingualCusp_CheckEditor);
            this.CuspsGroupBox.Controls.Add(this.SR_DistobuccalCusp_CheckEditor);
            this.CuspsGroupBox.Controls.Add(this.SR_MesiolingualCusp_CheckEditor);
            this.CuspsGroupBox.Controls.Add(this.SR_MesiobuccalCusp_CheckEditor);
            this.CuspsGroupBox.Location = new System.Drawing.Point(0, 112);
            this.CuspsGroupBox.Name = "CuspsGroupBox";
            this.CuspsGroupBox.Size = new System.Drawing.Size(232, 72);
            this.CuspsGroupBox.SupportThemes = false;
            this.CuspsGroupBox.TabIndex = 5;
            this.CuspsGroupBox.Text = "Select C&usp(s)";
            // 
            // SR_DistolingualCusp_CheckEditor
            // 
            this.SR_DistolingualCusp_CheckEditor.Location = new System.Drawing.Point(128, 40);
            this.SR_DistolingualCusp_CheckEditor.Name = "SR_DistolingualCusp_CheckEditor";
            this.SR_DistolingualCusp_CheckEditor.Size = new System.Drawing.Size(96, 20);
            this.SR_DistolingualCusp_CheckEditor.TabIndex = 3;
            this.SR_DistolingualCusp_CheckEditor.Text = "Distolingual";
            this.SR_DistolingualCusp_CheckEditor.UseMnemonics = true;
            // 
            // SR_DistobuccalCusp_CheckEditor
            // 
            this.SR_DistobuccalCusp_CheckEditor.Location = new System.Drawing.Point(128, 16);
            this.SR_DistobuccalCusp_CheckEditor.Name = "SR_DistobuccalCusp_CheckEditor";
            this.SR_DistobuccalCusp_CheckEditor.Size = new System.Drawing.Size(80, 20);
            this.SR_DistobuccalCusp_CheckEditor.TabIndex = 2;
            this.SR_DistobuccalCusp_CheckEditor.Text = "Distobuccal";
            this.SR_DistobuccalCusp_CheckEditor.UseMnemonics = true;
            // 
            // SR_MesiolingualCusp_CheckEditor
            // 
            this.SR_MesiolingualCusp_CheckEditor.Location = new System.Drawing.Point(16, 40);
            this.SR_MesiolingualCusp_CheckEditor.Name = "SR_MesiolingualCusp_CheckEditor";
            this.SR_MesiolingualCusp_CheckEditor.Size = new System.Drawing.Size(88, 20);
            this.SR_MesiolingualCusp_CheckEditor.TabIndex = 1;
            this.SR_MesiolingualCusp_CheckEditor.Text = "Mesiolingual";
            this.SR_MesiolingualCusp_CheckEditor.UseMnemonics = true;
            // 
            // SR_MesiobuccalCusp_CheckEditor
            // 
            this.SR_MesiobuccalCusp_CheckEditor.Location = new System.Drawing.Point(16, 16);
            this.SR_MesiobuccalCusp_CheckEditor.Name = "SR_MesiobuccalCusp_CheckEditor";
            this.SR_MesiobuccalCusp_CheckEditor.Size = new System.Drawing.Size(88, 20);
            this.SR_MesiobuccalCusp_CheckEditor.TabIndex = 0;
            this.SR_MesiobuccalCusp_CheckEditor.Text = "Mesiobuccal";
            this.SR_MesiobuccalCusp_CheckEditor.UseMnemonics = true;
            // 
            // PitsGroupBox
            // 
            this.PitsGroupBox.Controls.Add(this.SR_DistolingualPit_CheckEditor);
            this.PitsGroupBox.Controls.Add(this.SR_DistobuccalPit_CheckEditor);
            this.PitsGroupBox.Controls.Add(this.SR_DistalPit_CheckEditor);
            this.PitsGroupBox.Controls.Add(this.SR_MesiolingualPit_CheckEditor);
            this.PitsGroupBox.Controls.Add(this.SR_MesiobuccalPit_CheckEditor);
            this.PitsGroupBox.Controls.Add(this.SR_MesialPit_CheckEditor);
            this.PitsGroupBox.Location = new System.Drawing.Point(0, 0);
            this.PitsGroupBox.Name = "PitsGroupBox";
            this.PitsGroupBox.Size = new System.Drawing.Size(232, 104);
            this.PitsGroupBox.SupportThemes = false;
            this.PitsGroupBox.TabIndex = 4;
            this.PitsGroupBox.Text = "Select &Pit(s)";
            // 
            // SR_DistolingualPit_CheckEditor
            // 
            this.SR_DistolingualPit_CheckEditor.Location = new System.Drawing.Point(128, 72);
            this.SR_DistolingualPit_CheckEditor.Name = "SR_DistolingualPit_CheckEditor";
            this.SR_DistolingualPit_CheckEditor.Size = new System.Drawing.Size(96, 20);
            this.SR_DistolingualPit_CheckEditor.TabIndex = 5;
            this.SR_DistolingualPit_CheckEditor.Text = "Distolingual";
            this.SR_DistolingualPit_CheckEditor.UseMnemonics = true;
            // 
            // SR_DistobuccalPit_CheckEditor
            // 
            this.SR_DistobuccalPit_CheckEditor.Location = new System.Drawing.Point(128, 48);
            this.SR_DistobuccalPit_CheckEditor.Name = "SR_DistobuccalPit_CheckEditor";
            this.SR_DistobuccalPit_CheckEditor.Size = new System.Drawing.Size(96, 20);
            this.SR_DistobuccalPit_CheckEditor.TabIndex = 4;
            this.SR_DistobuccalPit_CheckEditor.Text = "Distobuccal";
            this.SR_DistobuccalPit_CheckEditor.UseMnemonics = true;
            // 
            // SR_DistalPit_CheckEditor
            // 
            this.SR_DistalPit_CheckEditor.Location = new System.Drawing.Point(128, 24);
            this.SR_DistalPit_CheckEditor.Name = "SR_DistalPit_CheckEditor";
            this.SR_DistalPit_CheckEditor.Size = new System.Drawing.Size(96, 20);
            this.SR_DistalPit_CheckEditor.TabIndex = 3;
            this.SR_DistalPit_CheckEditor.Text = "Distal";
            this.SR_DistalPit_CheckEditor.UseMnemonics = true;
            // 
            // SR_MesiolingualPit_CheckEditor
            // 
            this.SR_MesiolingualPit_CheckEditor.Location = new System.Drawing.Point(16, 72);
            this.SR_MesiolingualPit_CheckEditor.Name = "SR_MesiolingualPit_CheckEditor";
            this.SR_MesiolingualPit_CheckEditor.Size = new System.Drawing.Size(96, 20);
            this.SR_MesiolingualPit_CheckEditor.TabIndex = 2;
            this.SR_MesiolingualPit_CheckEditor.Text = "Mesiolingual";
            this.SR_MesiolingualPit_CheckEditor.UseMnemonics = true;
            // 
            // SR_MesiobuccalPit_CheckEditor
            // 
            this.SR_MesiobuccalPit_CheckEditor.Location = new System.Drawing.Point(16, 48);
            this.SR_MesiobuccalPit_CheckEditor.Name = "SR_MesiobuccalPit_CheckEditor";
            this.SR_MesiobuccalPit_CheckEditor.Size = new System.Drawing.Size(96, 20);
            this.SR_MesiobuccalPit_CheckEditor.TabIndex = 1;
            this.SR_MesiobuccalPit_CheckEditor.Text = "Mesiobuccal";
            this.SR_MesiobuccalPit_CheckEditor.UseMnemonics = true;
            // 
            // SR_MesialPit_CheckEditor
            // 
            this.SR_MesialPit_CheckEditor.Location = new System.Drawing.Point(16, 24);
            this.SR_MesialPit_CheckEditor.Name = "SR_MesialPit_CheckEditor";
            this.SR_MesialPit_CheckEditor.Size = new System.Drawing.Size(96, 20);
            this.SR_MesialPit_CheckEditor.TabIndex = 0;
            this.SR_MesialPit_CheckEditor.Text = "Mesial";
            this.SR_MesialPit_CheckEditor.UseMnemonics = true;
            // 
            // SurfacePaintSelection
            // 
            this.Controls.Add(this.CuspsGroupBox);
            this.Controls.Add(this.PitsGroupBox);
            this.Name = "SurfacePaintSelection";
            this.Size = new System.Drawing.Size(232, 184);
            ((System.ComponentModel.ISupportInitialize)(this.CuspsGroupBox)).EndInit();
            this.CuspsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PitsGroupBox)).EndInit();
            this.PitsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		//-------------------------------------------------------------------------
		// Members
		//-------------------------------------------------------------------------
        private System.ComponentModel.Container components;
        /// <summary>
        /// Pit switch read only by EnableCheckBoxes. When it is false, every pit editor that method
        /// updates ends up disabled, while the cusps still follow the surfaces.
        /// </summary>
        private bool m_PitsAvailable = true;
        /// <summary>
        /// Surfaces from the last EnableCheckBoxes call that got past its early return. It starts
        /// at All to match the designer's all-enabled editors, so a first call with All changes
        /// nothing.
        /// </summary>
        private SelectedSurfacesFlags m_currentSurfaces = SelectedSurfacesFlags.All;

        /// <summary>
        /// Sits at y 112, just below the 104-high pit box, and holds the four cusp editors in two
        /// columns.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox CuspsGroupBox;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor SR_DistobuccalCusp_CheckEditor;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor SR_MesiolingualCusp_CheckEditor;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor SR_MesiobuccalCusp_CheckEditor;
        /// <summary>
        /// Top of the control; the mesial editors are in the left column at x 16 and the distal
        /// editors in the right column at x 128.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox PitsGroupBox;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor SR_DistolingualPit_CheckEditor;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor SR_DistobuccalPit_CheckEditor;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor SR_DistalPit_CheckEditor;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor SR_MesiolingualPit_CheckEditor;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor SR_MesiobuccalPit_CheckEditor;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor SR_MesialPit_CheckEditor;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor SR_DistolingualCusp_CheckEditor;

		//-------------------------------------------------------------------------
        // Surface restoration flags according to checkbox values
        //-------------------------------------------------------------------------
        public Rallato.PORep.Progress.SurfaceRestorationFlags SurfacePaintFlags
        {
            // An editor adds its flag only when it is both enabled and checked, so a tick left on
            // an editor that EnableCheckBoxes later disabled is dropped. For example, with the
            // mesial and distal pits ticked and the distal pit disabled, the result is MesialPit
            // alone.
            get 
            {
                // Starting from zero means the result is an empty flag set when no editor is both
                // enabled and checked.
                Rallato.PORep.Progress.SurfaceRestorationFlags paintFlags = 0;

                if( SR_MesialPit_CheckEditor.Enabled 
                	&& SR_MesialPit_CheckEditor.Checked )
                    paintFlags |= Rallato.PORep.Progress.SurfaceRestorationFlags.MesialPit;

                if( SR_DistalPit_CheckEditor.Enabled 
                	&& SR_DistalPit_CheckEditor.Checked )
                    paintFlags |= Rallato.PORep.Progress.SurfaceRestorationFlags.DistalPit;

                if( SR_MesiobuccalPit_CheckEditor.Enabled 
                	&& SR_MesiobuccalPit_CheckEditor.Checked )
                    paintFlags |= Rallato.PORep.Progress.SurfaceRestorationFlags.MesiobuccalPit;

                if( SR_MesiolingualPit_CheckEditor.Enabled 
                	&& SR_MesiolingualPit_CheckEditor.Checked )
                    paintFlags |= Rallato.PORep.Progress.SurfaceRestorationFlags.MesiolingualPit;

                if( SR_DistobuccalPit_CheckEditor.Enabled 
                	&& SR_DistobuccalPit_CheckEditor.Checked )
                    paintFlags |= Rallato.PORep.Progress.SurfaceRestorationFlags.DistobuccalPit;

                if( SR_DistolingualPit_CheckEditor.Enabled 
                	&& SR_DistolingualPit_CheckEditor.Checked )
                    paintFlags |= Rallato.PORep.Progress.SurfaceRestorationFlags.DistolingualPit;

                if( SR_MesiobuccalCusp_CheckEditor.Enabled 
                	&& SR_MesiobuccalCusp_CheckEditor.Checked )
                    paintFlags |= Rallato.PORep.Progress.SurfaceRestorationFlags.MesiobuccalCusp;

                if( SR_MesiolingualCusp_CheckEditor.Enabled 
                	&& SR_MesiolingualCusp_CheckEditor.Checked )
                    paintFlags |= Rallato.PORep.Progress.SurfaceRestorationFlags.MesiolingualCusp;

                if( SR_DistobuccalCusp_CheckEditor.Enabled 
                	&& SR_DistobuccalCusp_CheckEditor.Checked )
                    paintFlags |= Rallato.PORep.Progress.SurfaceRestorationFlags.DistobuccalCusp;

                if( SR_DistolingualCusp_CheckEditor.Enabled 
                	&& SR_DistolingualCusp_CheckEditor.Checked )
                    paintFlags |= Rallato.PORep.Progress.SurfaceRestorationFlags.DistolingualCusp;

                return paintFlags; 
            }
            // Each editor's Checked is set from its own bit whether or not the editor is enabled,
            // and bits with no matching editor are ignored. Reading the property back therefore
            // drops the bits of disabled editors.
            set
            {
            	SR_MesialPit_CheckEditor.Checked 		= ( value & Rallato.PORep.Progress.SurfaceRestorationFlags.MesialPit 	  ) > 0;
                SR_DistalPit_CheckEditor.Checked	 	= ( value & Rallato.PORep.Progress.SurfaceRestorationFlags.DistalPit 	  ) > 0;

                // Each assignment touches only its own editor, so the order of these lines does
                // not matter.
                SR_DistobuccalCusp_CheckEditor.Checked	= ( value & Rallato.PORep.Progress.SurfaceRestorationFlags.DistobuccalCusp	) > 0;
                SR_DistolingualCusp_CheckEditor.Checked = ( value & Rallato.PORep.Progress.SurfaceRestorationFlags.DistolingualCusp	) > 0;
                SR_MesiobuccalCusp_CheckEditor.Checked 	= ( value & Rallato.PORep.Progress.SurfaceRestorationFlags.MesiobuccalCusp  ) > 0;
                SR_MesiolingualCusp_CheckEditor.Checked = ( value & Rallato.PORep.Progress.SurfaceRestorationFlags.MesiolingualCusp	) > 0;
                
                SR_DistobuccalPit_CheckEditor.Checked 	= ( value & Rallato.PORep.Progress.SurfaceRestorationFlags.DistobuccalPit 	) > 0;
                SR_DistolingualPit_CheckEditor.Checked 	= ( value & Rallato.PORep.Progress.SurfaceRestorationFlags.DistolingualPit 	) > 0;
                SR_MesiobuccalPit_CheckEditor.Checked 	= ( value & Rallato.PORep.Progress.SurfaceRestorationFlags.MesiobuccalPit 	) > 0;
                SR_MesiolingualPit_CheckEditor.Checked	= ( value & Rallato.PORep.Progress.SurfaceRestorationFlags.MesiolingualPit	) > 0;
            }
        }

		//-------------------------------------------------------------------------
        // PitsSelectionEnabled -- control to switch selection for Pits ON/OFF
        //-------------------------------------------------------------------------
        public bool PitsSelectionEnabled
        {
            get
            {
                return m_PitsAvailable;
            }
            // This only stores the value. The editors keep their current Enabled state until
            // EnableCheckBoxes runs with surfaces that differ from the last ones, because that
            // method returns early on a repeat.
            set
            {
                if( value != m_PitsAvailable )
                {
                    m_PitsAvailable = value;
                }
            }
        }

//-------------------------------------------------------------------------
        // EnableCheckBoxes -- specified given availability of the surfaces
        //-------------------------------------------------------------------------
        public void EnableCheckBoxes( SelectedSurfacesFlags surfaces )
        {
            // All ten results start disabled, so any pit or cusp that no surface test below
            // reaches stays disabled.
            bool bMesialPit = false;
            bool bDistalPit = false;
            bool bMesiobuccalPit = false;
            bool bMesiolingualPit = false;
            bool bDistobuccalPit = false;
            bool bDistolingualPit = false;

            bool bMesiobuccalCusp = false;
            bool bMesiolingualCusp = false;
            bool bDistobuccalCusp = false;
            bool bDistolingualCusp = false;

            // A repeat call with the same surfaces returns before touching any editor, so a change
            // to PitsSelectionEnabled alone does not reach the editors through this call.
            if( surfaces == m_currentSurfaces )
                return;

            const SelectedSurfacesFlags   mesial  = SelectedSurfacesFlags.Mesial;
            const SelectedSurfacesFlags   occlusal= SelectedSurfacesFlags.Occlusal;
            const SelectedSurfacesFlags   distal  = SelectedSurfacesFlags.Distal;
            const SelectedSurfacesFlags   lingual = SelectedSurfacesFlags.Lingual;
            const SelectedSurfacesFlags   facial  = SelectedSurfacesFlags.Facial;

            // Occlusal overrides every other bit, so Occlusal|Mesial (0x03) gives the same result
            // as Occlusal alone. Cusps are enabled outright, while pits take the pit switch.
            if( ( surfaces & occlusal ) > 0 ) // occlusal
            {
                bDistolingualPit  = bDistobuccalPit  = bMesiolingualPit  = bMesiobuccalPit  =
                bDistalPit        = m_PitsAvailable;
                bMesialPit        = m_PitsAvailable;
                bDistolingualCusp = bDistobuccalCusp = bMesiolingualCusp = bMesiobuccalCusp = true;
            }
            else
            {
                // The mesial pit needs its own Mesial bit together with the pit switch; Facial or
                // Lingual alone never enables it.
                bMesialPit = m_PitsAvailable && (( surfaces & mesial ) > 0);

                // Corner editors open from either of two surfaces; mesiobuccal opens from Mesial
                // or Facial. Example: Facial alone (0x10) enables the mesiobuccal and distobuccal
                // cusps, and their pits if pits are allowed, and leaves the other six editors off.
                if( ( ( surfaces & mesial  ) > 0 )|| ( ( surfaces & facial ) > 0 ) )
                {
                    bMesiobuccalPit = m_PitsAvailable;
                    bMesiobuccalCusp = true;
                }

                // Mesiolingual opens from Mesial or Lingual. The cusp ignores the pit switch,
                // while the pit takes it.
                if( ( ( surfaces & mesial  ) > 0 )|| ( ( surfaces & lingual) > 0 ) )
                {
                    bMesiolingualPit = m_PitsAvailable;
                    bMesiolingualCusp = true;
                }

                // The distal pit needs its own Distal bit together with the pit switch, just as
                // the mesial pit does.
                bDistalPit = m_PitsAvailable && (( surfaces & distal ) > 0);

                // Distobuccal opens from Distal or Facial, mirroring the mesiobuccal case.
                if( ( ( surfaces & distal  ) > 0 )|| ( ( surfaces & facial ) > 0 ) )
                {
                    bDistobuccalPit = m_PitsAvailable;
                    bDistobuccalCusp = true;
                }

                // Distolingual opens from Distal or Lingual. Example: Mesial|Lingual enables every
                // mesial editor plus the distolingual pair.
                if( ( ( surfaces & distal  ) > 0 )|| ( ( surfaces & lingual) > 0 ) )
                {
                    bDistolingualPit = m_PitsAvailable;
                    bDistolingualCusp = true;
                }
            }

            //distal
            SR_DistalPit_CheckEditor.Enabled 		= bDistalPit;
            // Each editor's Enabled state is overwritten, so an editor is switched off when its
            // surface goes away. Its Checked state is kept, but SurfacePaintFlags no longer
            // reports it.
            SR_DistobuccalPit_CheckEditor.Enabled 	= bDistobuccalPit;
            SR_DistolingualPit_CheckEditor.Enabled 	= bDistolingualPit;
            SR_DistobuccalCusp_CheckEditor.Enabled 	= bDistobuccalCusp;
            SR_DistolingualCusp_CheckEditor.Enabled = bDistolingualCusp;

            //mesial
            SR_MesialPit_CheckEditor.Enabled 		= bMesialPit;
            SR_MesiobuccalPit_CheckEditor.Enabled 	= bMesiobuccalPit;
            SR_MesiolingualPit_CheckEditor.Enabled 	= bMesiolingualPit;
            SR_MesiobuccalCusp_CheckEditor.Enabled 	= bMesiobuccalCusp;
            SR_MesiolingualCusp_CheckEditor.Enabled = bMesiolingualCusp;
            
            // This is recorded only after every editor is updated, so the next call with these
            // same surfaces is skipped.
            m_currentSurfaces = surfaces;
        }

		//-------------------------------------------------------------------------
        // Returns true if a particular type of paint is available
        //-------------------------------------------------------------------------
        public bool isPaintSurfaceEnabled( Rallato.Shared.Nondb.PaintType.PaintSurfMaskFlags flag )
        {
        	bool isPaintEnabled;

        	// The switch compares exact values, so only single flags map to an editor. A
        	// combination such as MesialPit|DistalPit, or any other flag, falls to the default and
        	// gives false.
        	switch( flag )
            {
            	case Rallato.Shared.Nondb.PaintType.PaintSurfMaskFlags.MesialPit:
            		isPaintEnabled = SR_MesialPit_CheckEditor.Enabled;
                    break;
             	case Rallato.Shared.Nondb.PaintType.PaintSurfMaskFlags.MesiobuccalPit:
            		isPaintEnabled = SR_MesiobuccalPit_CheckEditor.Enabled;
                    break;
                case Rallato.Shared.Nondb.PaintType.PaintSurfMaskFlags.MesiolingualPit:
            		isPaintEnabled = SR_MesiolingualPit_CheckEditor.Enabled;
                    break;
                case Rallato.Shared.Nondb.PaintType.PaintSurfMaskFlags.DistalPit:
            		isPaintEnabled = SR_DistalPit_CheckEditor.Enabled;
                    break;
                case Rallato.Shared.Nondb.PaintType.PaintSurfMaskFlags.DistobuccalPit:
            		isPaintEnabled = SR_DistobuccalPit_CheckEditor.Enabled;
                    break;
                case Rallato.Shared.Nondb.PaintType.PaintSurfMaskFlags.DistolingualPit:
            		isPaintEnabled = SR_DistolingualPit_CheckEditor.Enabled;
                    break;
                case Rallato.Shared.Nondb.PaintType.PaintSurfMaskFlags.DistobuccalCusp:
            		isPaintEnabled = SR_DistobuccalCusp_CheckEditor.Enabled;
                    break;
                case Rallato.Shared.Nondb.PaintType.PaintSurfMaskFlags.DistolingualCusp:
            		isPaintEnabled = SR_DistolingualCusp_CheckEditor.Enabled;
                    break;
                case Rallato.Shared.Nondb.PaintType.PaintSurfMaskFlags.MesiobuccalCusp:
            		isPaintEnabled = SR_MesiobuccalCusp_CheckEditor.Enabled;
                    break;
                case Rallato.Shared.Nondb.PaintType.PaintSurfMaskFlags.MesiolingualCusp:
            		isPaintEnabled = SR_MesiolingualCusp_CheckEditor.Enabled;
                    break;
                default:
                	isPaintEnabled = false;
                	break;
            }

        	// The result mirrors the Enabled state left by EnableCheckBoxes, not whether the box
        	// is ticked.
        	return isPaintEnabled;
        }

	}
}
