using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Rallato.Tests
{
	/// <summary>Answers the modal dialogs a test opens, and reaches the private members of forms.</summary>
	public static class Dialogs
	{
		private static readonly List<Timer> s_waiting = new List<Timer>();

		/// <summary>Acts on the next form that opens and matches; the form is closed when the act fails.</summary>
		public static void Answer(Func<Form, bool> match, Action<Form> act)
		{
			Timer timer = new Timer { Interval = 100 };
			s_waiting.Add(timer);
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
				if (form == null)
					return;
				timer.Stop();
				s_waiting.Remove(timer);
				try
				{
					act(form);
				}
				catch (Exception)
				{
					form.Close();
				}
			};
			timer.Start();
		}

		/// <summary>Stops waiting for the dialogs that did not open, so that none answers a later test's.</summary>
		public static void Forget()
		{
			foreach (Timer timer in s_waiting)
				timer.Stop();
			s_waiting.Clear();
		}

		/// <summary>A new image file of one colour.</summary>
		public static string ImageFile(Color colour)
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
			using (Bitmap image = new Bitmap(30, 20))
			{
				using (Graphics g = Graphics.FromImage(image))
					g.Clear(colour);
				image.Save(file, ImageFormat.Jpeg);
			}
			return file;
		}

		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		public static object Call(object owner, Type type, string name, params object[] args)
		{
			return type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(owner, args);
		}
	}
}
