/*
 * Exercises list-style controls that are bound to data or read the test database: the grid with
 * metadata-driven columns, the provider list, the referral dialog, procedure buttons, the code
 * list and tree, the metadata customizer, the signature control and the image list. Visit is the
 * shared row type whose metadata names the grid columns, and ControlResultTests reuses it. Show
 * hosts a control on a live form, Codes seeds procedure data and refreshes RallatoSysCache, and
 * private fields and handlers are reached by reflection under their designer names.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Controls.DUG;
using Rallato.Controls.ProcButtons;
using Rallato.Controls.ProcCodeList;
using Rallato.Customizer;
using Rallato.ESignControl;
using Rallato.Persist;
using Rallato.POAssist;
using Rallato.PORep;
using Rallato.Tests;
using Xunit;
using Grid = Rallato.Controls.RallatoUltraGrid.RallatoUltraGrid;

namespace Rallato.ControlsTests
{
	public class ListControlTests
	{
		/// <summary>
		/// A row type whose metadata maps Date to a When column and Reason to a Why column, both
		/// shown by default and ordered by their 0 and 1 arguments.
		/// </summary>
		public class Visit : IMetaDataCollection
		{
			public DateTime Date { get; set; }
			public string Reason { get; set; }

			public object QueryMetaData(EMetaDataType type)
			{
				DUGMetaData metaData = new DUGMetaData("Visits");
				metaData.Add(new DUGMetaDataElement("Date", "When", EDefaultColumnState.DGC_DEFAULT_SHOW, 0, 80));
				metaData.Add(new DUGMetaDataElement("Reason", "Why", EDefaultColumnState.DGC_DEFAULT_SHOW, 1, 120));
				return metaData;
			}
		}

		/// <summary>
		/// Docking the control, showing its form and pumping DoEvents give it a handle and a
		/// laid-out size before the test uses it.
		/// </summary>
		private static void Show(Control control)
		{
			Form form = new Form();
			control.Dock = DockStyle.Fill;
			form.Controls.Add(control);
			form.Show();
			Application.DoEvents();
		}

		[Fact]
		public void TheGridShowsItsListWithTheColumnsItsMetadataNames()
		{
			Grid grid = new Grid();
			Show(grid);
			// The second visit has DateTime.MinValue as its date, and both rows must still be
			// shown.
			EntityCollection visits = new EntityCollection { new Visit { Date = new DateTime(2026, 2, 3), Reason = "Cleaning" }, new Visit { Date = DateTime.MinValue, Reason = "Pain" } };
			grid.DataSource = visits;

			Assert.Equal(2, grid.VisibleRowCount);
			grid.SelectFirstRow();
			Assert.Same(visits[0], grid.SelectedItem);
			// The tab-delimited copy uses the metadata captions as its header, so When and Why
			// appear rather than the property names.
			string text = grid.GetTabDelimitedTextVersion();
			Assert.Contains("When\tWhy", text);
			Assert.Contains("Pain", text);

			// The filter hides rows for which the predicate is false; after Refresh only the
			// Cleaning row stays visible.
			grid.SetDisplayRowFilter(o => ((Visit)o).Reason != "Pain");
			grid.Refresh();
			Assert.Equal(1, grid.VisibleRowCount);
		}

		[Fact]
		public void TheProviderListOffersTheProvidersAndAll()
		{
			// The provider is inserted and the cache refreshed before the list is populated, and
			// the assertion looks HY01 up in that same cache.
			TestDatabase.Execute("INSERT IGNORE INTO RscProv_dat (RscId, First, Last, Class) VALUES ('HY01', 'Hal', 'Young', 1)");
			RallatoSysCache.Refresh();
			SelectProviderList list = new SelectProviderList();
			Show(list);
			// AddAllString adds the FakeAllGuy entry, which is the selected provider right after
			// Populate.
			list.MultiSelectType = EProvListMultiSelect.AddAllString;
			list.Populate();

			Assert.Equal(RallatoSysCache.Users.FakeAllGuy, list.SelectedProvider);
			list.SelectedProvider = RallatoSysCache.Users.FindById("HY01");
			Assert.Equal("HY01", list.SelectedProvider.ProviderId);
		}

		[Fact]
		public void TheReferredToDialogReturnsTheChosenReferral()
		{
			TestDatabase.Execute("INSERT IGNORE INTO Referral_dat (ReferralId, FirstName, LastName, MiddleName, SpecialtyId, Type) VALUES (9501, 'Oscar', 'Oral', 'Q', 4, 2)");
			SelectReferredToDialog dialog = new SelectReferredToDialog();
			dialog.Show();
			Application.DoEvents();
			Grid grid = (Grid)typeof(SelectReferredToDialog).GetField("dugRefferedTo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
			// Each row's list object is a TxReferralRecord. Only the seeded referral 9501 is
			// selected, whatever other referrals the database holds.
			foreach (object row in grid.UltraGrid.Rows)
				if (((Rallato.PORep.TreatmentPlan.TxReferralRecord)((Infragistics.Win.UltraWinGrid.UltraGridRow)row).ListObject).ReferralId == 9501)
					grid.SelectedItem = ((Infragistics.Win.UltraWinGrid.UltraGridRow)row).ListObject;

			typeof(SelectReferredToDialog).GetMethod("OKBtn_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { dialog, EventArgs.Empty });

			Assert.Equal(9501, dialog.ReferredToID);
			// The name string is last name, comma, first name and middle initial, then the
			// specialty id 4 in parentheses.
			Assert.Equal("Oral, Oscar Q (4)", dialog.ReferredToNameString);
		}

		/// <summary>
		/// Seeds category 5 with two codes: D2140 with ChartShow 1 and D2330 with ChartShow 0.
		/// INSERT IGNORE leaves rows that an earlier test inserted unchanged, and the cache refresh
		/// lets the controls see the codes.
		/// </summary>
		private static void Codes()
		{
			TestDatabase.Execute("INSERT IGNORE INTO DefProcCat_dat (Type, DefId, Description) VALUES (1, 5, 'Restorative')");
			TestDatabase.Execute("INSERT IGNORE INTO ProcCode_dat (CodeId, ADACode, Description, Category, ChartShow) VALUES (9601, 'D2140', 'Amalgam one surface', 5, 1), (9602, 'D2330', 'Resin one surface', 5, 0)");
			RallatoSysCache.Refresh();
		}

		[Fact]
		public void ProcedureButtonsAreSavedAndLoadedForTheUser()
		{
			Codes();
			ProcButtons buttons = new ProcButtons();
			buttons.LoadButtons(new ArrayList { new ProcButtonInfo(ProcButtonType.ProcedureButtonType, "D2140", ProcButtonTooltipType.CustomTTType, "Filling", ProcButtonFaceType.TextButtonFaceType, -1, "Arial") });
			Assert.True(buttons.ButtonExists("D2140"));
			string posted = null;
			buttons.ProcessProceduresEvent += (s, codes) => posted = codes[0];

			// The setting saved for a user template is applied to a new ProcButtons, which must
			// hold the D2140 button and none for D2330.
			CustomizationInfo user = new CustomizationInfo(ECustomizationType.CtUserTemplate);
			object saved = buttons.GetSaveSetting(user);
			ProcButtons restored = new ProcButtons();
			restored.ApplyResourceSetting(user, saved);

			Assert.True(restored.ButtonExists("D2140"));
			Assert.False(restored.ButtonExists("D2330"));
		}

		[Fact]
		public void TheCodeListPostsTheSelectedCodes()
		{
			Codes();
			ProcCodeList list = new ProcCodeList();
			Show(list);
			// Items are keyed by code, so every group is scanned for D2140 and its click handler
			// is invoked directly, which adds the code to the pending list.
			Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar bar = (Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar)typeof(ProcCodeList).GetField("ProcCodesExplorerBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list);
			foreach (Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup group in bar.Groups)
				foreach (Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem item in group.Items)
					if (item.Key == "D2140")
						Invoke(list, "ProcCodesExplorerBar_ItemClick", new Infragistics.Win.UltraWinExplorerBar.ItemEventArgs(item));
			Assert.Equal(1, list.ProcedureCodesCount);

			string[] posted = null;
			list.ProcessProceduresEvent += (s, codes) => posted = codes;
			// A toolbar click on a tool keyed PostButton must raise ProcessProceduresEvent with
			// the pending codes and then empty the list.
			Invoke(list, "ProcCodesToolbarsManager_ToolClick", new Infragistics.Win.UltraWinToolbars.ToolClickEventArgs(new Infragistics.Win.UltraWinToolbars.ButtonTool("PostButton")));

			Assert.Equal(new[] { "D2140" }, posted);
			Assert.Equal(0, list.ProcedureCodesCount);
		}

		/// <summary>
		/// Calls a non-public instance handler by name, passing the target itself as the sender.
		/// </summary>
		private static void Invoke(object target, string method, EventArgs e)
		{
			target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { target, e });
		}

		[Fact]
		public void TheCodeTreeListsCategoriesAndSelectsACode()
		{
			Codes();
			RallatoProcCodeTree tree = new RallatoProcCodeTree(RallatoProcCodeTreeType.ProcedureTree);
			Show(tree);
			// D2330 can be selected in the tree even though it was seeded with ChartShow 0, and
			// the first selected node is keyed by the code.
			tree.SelectCode("D2330");

			Assert.True(tree.Nodes.Count > 0);
			Assert.Equal("D2330", tree.SelectedNodes[0].Key);
		}

		[Fact]
		public void TheMetadataCustomizerListsTheColumnsInLayoutOrder()
		{
			MetadataCustomerizerControl control = new MetadataCustomerizerControl();
			DUGMetaData metaData = (DUGMetaData)new Visit().QueryMetaData(EMetaDataType.UltraGrid);
			// Reversing the metadata puts Why first in the list, yet the customizer must still
			// show When first, so it orders by the elements' 0 and 1 arguments. Item 1 is checked
			// because its column is shown by default.
			metaData.Reverse();
			control.Refresh(metaData);

			Assert.Equal(2, control.Count());
			Assert.Equal("When", control.ItemText(0));
			Assert.True(control.ItemChecked(1));
		}

		/// <summary>
		/// A signature device that is also its own return object: it is always connected, reports
		/// ink, and hands back the Strokes bytes with a 100 by 40 size.
		/// </summary>
		private class Pad : PMTS.PMTSTo3rdParty.Interfaces.Signature.IESignatureDevice, PMTS.PMTSTo3rdParty.Interfaces.Signature.IESignReturnObject
		{
			public byte[] Strokes;
			public PMTS.PMTSTo3rdParty.Interfaces.Signature.IESignReturnObject GetSignature() { return this; }
			public bool Connected { get { return true; } }
			public PMTS.PMTSTo3rdParty.Interfaces.Signature.ESignReturnObjectType ReturnType { get { return PMTS.PMTSTo3rdParty.Interfaces.Signature.ESignReturnObjectType.Ink; } }
			public object Signature { get { return Strokes; } }
			public Size Size { get { return new Size(100, 40); } }
		}

		[Fact]
		public void ASignatureFromThePadIsHeldAsInkData()
		{
			Rallato.ESignControl.ESignControl signature = new Rallato.ESignControl.ESignControl();
			Show(signature);
			MemoryStream strokes = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(strokes);
			// Six 32-bit integers go into the stroke bytes; only the first two are read back, from
			// offsets 0 and 4.
			writer.Write(1); writer.Write(2); writer.Write(5); writer.Write(5); writer.Write(60); writer.Write(20);
			bool signed = false;
			signature.SignatureChanged += s => signed = s;
			signature.SignatureDevice = new Pad { Strokes = strokes.ToArray() };

			// The sign button takes the signature from the device, raises SignatureChanged with
			// true, and keeps the bytes as InkData.
			Invoke(signature, "SignButton_Click", EventArgs.Empty);

			Assert.True(signed);
			InkData back = (InkData)signature.SignatureData;
			Assert.Equal(1, BitConverter.ToInt32(back.Data, 0));
			Assert.Equal(2, BitConverter.ToInt32(back.Data, 4));
		}

		[Fact]
		public void TheImageListKeepsUserImagesApartFromSystemImages()
		{
			RallatoImageList images = new RallatoImageList();
			// The resource set must load 148 system images. User images come after them, so the
			// bitmap added next sits at index system and is not a system image.
			images.Load(new System.Resources.ResourceManager("Rallato.Controls.PBImages", typeof(ProcButtons).Assembly));
			int system = images.SystemImageCount;
			Assert.Equal(148, system);
			images.Add(new Bitmap(16, 16), false);
			Assert.False(images.IsImageSystem(system));

			RallatoImageList other = new RallatoImageList();
			other.Load(new System.Resources.ResourceManager("Rallato.Controls.PBImages", typeof(ProcButtons).Assembly));
			// Only user images go into the binary, so loading it into a list with the same system
			// images gives exactly one more image.
			other.LoadUserImagesFromBinary(images.SaveUserImagesToBinary());
			Assert.Equal(system + 1, other.Count);
		}
	}
}
