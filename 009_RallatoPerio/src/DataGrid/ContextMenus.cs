/*
 * Hosts four pick lists, for furcation, bone loss, plaque and mobility, which PickList hands out
 * by measure. A clicked item passes its position in its list to the navigator stored by
 * InjectNavigator. That position is cast to an enum for bone loss and plaque, and passed as a
 * plain integer for mobility and furcation. InjectNavigator must run before any item is clicked,
 * since each handler calls the navigator without a check. The form's own button shows the
 * furcation list at a fixed point.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Perio.Common;

namespace Rallato.Perio.DataGrid
{
		/// <summary>
		/// Holds the furcation, bone-loss, plaque and mobility pick-lists of the data-entry grid. All
		/// items of one list share a single Click handler, so a handler must tell items apart by sender.
		/// </summary>
		public class ContextMenus : System.Windows.Forms.Form
		{
			private System.Windows.Forms.ContextMenu ContextMenuFurcation;
			private System.Windows.Forms.ContextMenu ContextMenuBoneLoss;
			private System.Windows.Forms.ContextMenu ContextMenuPlaque;
			private System.Windows.Forms.ContextMenu contextMenuMobility;
            private System.Windows.Forms.MenuItem menuItemFur0;
            private System.Windows.Forms.MenuItem menuItemFur1;
			private System.Windows.Forms.MenuItem menuItemFur2;
            private System.Windows.Forms.MenuItem menuItemFur3;
            private System.Windows.Forms.MenuItem menuItemFur4;
			private System.Windows.Forms.MenuItem menuItemBone0;
			private System.Windows.Forms.MenuItem menuItemBone1;
			private System.Windows.Forms.MenuItem menuItemBone2;
			private System.Windows.Forms.MenuItem menuItemBone3;
			private System.Windows.Forms.MenuItem menuItemPlaque0;
			private System.Windows.Forms.MenuItem menuItemPlaque1;
			private System.Windows.Forms.MenuItem menuItemPlaque2;
            private System.Windows.Forms.MenuItem menuItemPlaque3;
			private System.Windows.Forms.MenuItem menuItemMobility0;
			private System.Windows.Forms.MenuItem menuItemMobility1;
			private System.Windows.Forms.MenuItem menuItemMobility2;
			private System.Windows.Forms.MenuItem menuItemMobility3;
			private System.Windows.Forms.MenuItem menuItemMobility4;
			private System.Windows.Forms.Button button1;
			/// <summary>
			/// Required designer variable.
			/// </summary>
			private System.ComponentModel.Container components = null;
			/// <summary>
			/// Receives every pick-list selection; null until InjectNavigator is called.
			/// </summary>
			private IMainNavigator _navigator;

			public ContextMenus()
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
			}

			public void InjectNavigator(IMainNavigator navigator)
			{
				_navigator = navigator;
			}

			/// <summary>The pick list of the finding, or null.</summary>
			public ContextMenu PickList(Measure measure)
			{
				// Measures without a pick list, such as probe readings, get null, so callers must
				// check before showing it.
				switch (measure)
				{
					case Measure.Furcation: return ContextMenuFurcation;
					case Measure.BoneLoss: return ContextMenuBoneLoss;
					case Measure.Plaque: return ContextMenuPlaque;
					case Measure.Mobility: return contextMenuMobility;
					default: return null;
				}
			}

			/// <summary>
			/// Clean up any resources being used.
			/// </summary>
			protected override void Dispose( bool disposing )
			{
				if( disposing )
				{
					if (components != null) 
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}


			#region Windows Form Designer generated code
		

			private void InitializeComponent()
			{
				this.ContextMenuFurcation = new System.Windows.Forms.ContextMenu();
				this.menuItemFur0 = new System.Windows.Forms.MenuItem();
				this.menuItemFur1 = new System.Windows.Forms.MenuItem();
				this.menuItemFur2 = new System.Windows.Forms.MenuItem();
                this.menuItemFur3 = new System.Windows.Forms.MenuItem();
                this.menuItemFur4 = new System.Windows.Forms.MenuItem();
				this.ContextMenuBoneLoss = new System.Windows.Forms.ContextMenu();
				this.menuItemBone0 = new System.Windows.Forms.MenuItem();
				this.menuItemBone1 = new System.Windows.Forms.MenuItem();
				this.menuItemBone2 = new System.Windows.Forms.MenuItem();
				this.menuItemBone3 = new System.Windows.Forms.MenuItem();
				this.ContextMenuPlaque = new System.Windows.Forms.ContextMenu();
				this.menuItemPlaque0 = new System.Windows.Forms.MenuItem();
				this.menuItemPlaque1 = new System.Windows.Forms.MenuItem();
				this.menuItemPlaque2 = new System.Windows.Forms.MenuItem();
                this.menuItemPlaque3 = new System.Windows.Forms.MenuItem();
				this.contextMenuMobility = new System.Windows.Forms.ContextMenu();
				this.menuItemMobility0 = new System.Windows.Forms.MenuItem();
				this.menuItemMobility1 = new System.Windows.Forms.MenuItem();
				this.menuItemMobility2 = new System.Windows.Forms.MenuItem();
				this.menuItemMobility3 = new System.Windows.Forms.MenuItem();
				this.menuItemMobility4 = new System.Windows.Forms.MenuItem();
				this.button1 = new System.Windows.Forms.Button();
				this.SuspendLayout();
				// 
				// ContextMenuFurcation
				// 
				this.ContextMenuFurcation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                      this.menuItemFur0,
                                                                                                      this.menuItemFur1,
                                                                                                      this.menuItemFur2,
                                                                                                      this.menuItemFur3,
                                                                                                      this.menuItemFur4});
				// 
				// menuItemFur0
				// 
				this.menuItemFur0.Index = 0;
				this.menuItemFur0.Text = "F0:No Furcation Involvement";
				this.menuItemFur0.Click += new System.EventHandler(this.FurcationMenuItem_Click);
				// 
				// menuItemFur1
				// 
				this.menuItemFur1.Index = 1;
                this.menuItemFur1.Text = "F1:Probe Root Indentation";
				this.menuItemFur1.Click += new System.EventHandler(this.FurcationMenuItem_Click);
				// 
				// menuItemFur2
				// 
				this.menuItemFur2.Index = 2;
                this.menuItemFur2.Text = "F2:Penetrates into Furcation";
				this.menuItemFur2.Click += new System.EventHandler(this.FurcationMenuItem_Click);
				// 
				// menuItemFur3
				// 
				this.menuItemFur3.Index = 3;
                this.menuItemFur3.Text = "F3:Through Furcation – Soft Tissue";
                this.menuItemFur3.Click += new System.EventHandler(this.FurcationMenuItem_Click);
                // 
                // menuItemFur4
                // 
                this.menuItemFur4.Index = 4;
                this.menuItemFur4.Text = "F4:Furcation Open – Void of Soft Tissue";
                this.menuItemFur4.Click += new System.EventHandler(this.FurcationMenuItem_Click);				// 
				// ContextMenuBoneLoss
				// 
				this.ContextMenuBoneLoss.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									 this.menuItemBone0,
																									 this.menuItemBone1,
																									 this.menuItemBone2,
																									 this.menuItemBone3});
				// 
				// menuItemBone0
				// 
				this.menuItemBone0.Index = 0;
				this.menuItemBone0.Text = "0 - <None>";
				this.menuItemBone0.Click += new System.EventHandler(this.BoneLossMenuItem_Click);
				// 
				// menuItemBone1
				// 
				this.menuItemBone1.Index = 1;
				this.menuItemBone1.Text = "1 - Mild";
				this.menuItemBone1.Click += new System.EventHandler(this.BoneLossMenuItem_Click);
				// 
				// menuItemBone2
				// 
				this.menuItemBone2.Index = 2;
				this.menuItemBone2.Text = "2 - Moderate";
				this.menuItemBone2.Click += new System.EventHandler(this.BoneLossMenuItem_Click);
				// 
				// menuItemBone3
				// 
				this.menuItemBone3.Index = 3;
				this.menuItemBone3.Text = "3 - Severe";
				this.menuItemBone3.Click += new System.EventHandler(this.BoneLossMenuItem_Click);
				// 
				// ContextMenuPlaque
				// 
				this.ContextMenuPlaque.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								   this.menuItemPlaque0,
																								   this.menuItemPlaque1,
																								   this.menuItemPlaque2,
                                                                                                   this.menuItemPlaque3});
				// 
				// menuItemPlaque0
				// 
				this.menuItemPlaque0.Index = 0;
				this.menuItemPlaque0.Text = "None";
				this.menuItemPlaque0.Click += new System.EventHandler(this.PlaqueMenuItem_Click);
				// 
				// menuItemPlaque1
				// 
				this.menuItemPlaque1.Index = 1;
				this.menuItemPlaque1.Text = "Light";
				this.menuItemPlaque1.Click += new System.EventHandler(this.PlaqueMenuItem_Click);
				// 
				// menuItemPlaque2
				// 
				this.menuItemPlaque2.Index = 2;
				this.menuItemPlaque2.Text = "Moderate";
				this.menuItemPlaque2.Click += new System.EventHandler(this.PlaqueMenuItem_Click);
				// 
				// menuItemPlaque3
				// 
				this.menuItemPlaque3.Index = 3;
                this.menuItemPlaque3.Text = "Heavy";
                this.menuItemPlaque3.Click += new System.EventHandler(this.PlaqueMenuItem_Click);
				// 
				// contextMenuMobility
				// 
				this.contextMenuMobility.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                  this.menuItemMobility0,
                                                                                                  this.menuItemMobility1,
                                                                                                  this.menuItemMobility2,
                                                                                                  this.menuItemMobility3,
                                                                                                  this.menuItemMobility4});
				// 
				// menuItemMobility0
				// 
				this.menuItemMobility0.Index = 0;
				this.menuItemMobility0.Text = "0";
				this.menuItemMobility0.Click += new System.EventHandler(this.MobiltyMenuItem_Click);
				// 
				// menuItemMobility1
				// 
				this.menuItemMobility1.Index = 1;
				this.menuItemMobility1.Text = "1";
				this.menuItemMobility1.Click += new System.EventHandler(this.MobiltyMenuItem_Click);
				// 
				// menuItemMobility2
				// 
				this.menuItemMobility2.Index = 2;
				this.menuItemMobility2.Text = "2";
				this.menuItemMobility2.Click += new System.EventHandler(this.MobiltyMenuItem_Click);
				// 
				// menuItemMobility3
				// 
				this.menuItemMobility3.Index = 3;
				this.menuItemMobility3.Text = "3";
				this.menuItemMobility3.Click += new System.EventHandler(this.MobiltyMenuItem_Click);
				// 
				// menuItemMobility4
				// 
				this.menuItemMobility4.Index = 4;
				this.menuItemMobility4.Text = "4";
				this.menuItemMobility4.Click += new System.EventHandler(this.MobiltyMenuItem_Click);
				// 
				// button1
				// 
				this.button1.Location = new System.Drawing.Point(160, 168);
				this.button1.Name = "button1";
				this.button1.TabIndex = 0;
				this.button1.Text = "button1";
				this.button1.Click += new System.EventHandler(this.button1_Click);
				// 
				// ContextMenus
				// 
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(292, 266);
				this.Controls.Add(this.button1);
				this.Name = "ContextMenus";
				this.Text = "ContextMenus";
				this.ResumeLayout(false);

			}
		#endregion


			private void BoneLossMenuItem_Click(object sender, System.EventArgs e)
			{
				// Index is the item's position set in InitializeComponent, 0 to 3, so the cast
				// needs enum value n to mean the nth listed item.
				_navigator.SetBoneLossForCurrentTooth((BoneLossEnum)((MenuItem)sender).Index);
			}

		private void PlaqueMenuItem_Click(object sender, System.EventArgs e)
		{
			_navigator.SetPlaqueForCurrentTooth((PlaqueEnum)((MenuItem)sender).Index);
		}

		private void MobiltyMenuItem_Click(object sender, System.EventArgs e)
		{
			// Indexes 0 to 4 equal the item texts, so the value passed is the mobility grade
			// shown.
			_navigator.SetMobilityForCurrentTooth(((MenuItem)sender).Index);
		}

		private void FurcationMenuItem_Click(object sender, System.EventArgs e)
		{
			// Index 0 to 4 lines up with the F0 to F4 prefix of each item text.
			_navigator.SetFurcationForCurrentSite(((MenuItem)sender).Index);
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Point (23, 100) is in this form's client coordinates.
			ContextMenuFurcation.Show(this,new Point(23,100));
		}
	}
}
