/*
 * Builds one form holding a money box, a label container and a change box, each set up in code,
 * and runs it. The money value 125.5 lies inside its 0–1000 range.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.CustomControl;
using Rallato.CustomControl.ChangeBox;
using Rallato.CustomControl.LabelCollection;

namespace Rallato.Examples
{
	/// <summary>
	/// Puts 002's controls on one form: a money box with a range, a label container with a format
	/// string, and a change box.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Form form = new Form();
			form.Text = "Rallato.CustomControl";
			form.ClientSize = new Size(320, 170);

			MoneyControlx money = new MoneyControlx();
			money.Location = new Point(10, 10);
			money.LowerRange = 0;
			money.UpperRange = 1000;
			money.Value = 125.5m;

			LabelContainer labels = new LabelContainer();
			labels.Location = new Point(10, 50);
			labels.Size = new Size(300, 30);
			// Two labels, one for each placeholder of the format string set after them.
			labels.Lables.Add(new Label { Text = "Smith", ForeColor = Color.Navy });
			labels.Lables.Add(new Label { Text = "John", ForeColor = Color.DarkRed });
			labels.FormatString = "{0}, {1}";

			ChangeBox change = new ChangeBox();
			change.Location = new Point(10, 90);
			change.DescriptionLabel = "Phone";
			change.SecondaryLabel = "555-0100";
			change.ChangedLabelColor = Color.Red;
			change.LinkedLabelColor = Color.Navy;
			// The initial text and the box value differ, so the box starts with a value other than
			// its initial one.
			change.InitialText = "555-0100";
			change.TextBoxValue = "555-0199";

			form.Controls.AddRange(new Control[] { money, labels, change });
			Application.Run(form);
		}
	}
}
