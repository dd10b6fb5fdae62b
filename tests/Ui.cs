using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LivingImage.Tests {
	// Drives the program as a user would, from the test's own code: a timer closes the program's
	// message boxes (noting their text) and hands each other form that opens to the test.
	static class Ui {
		public static readonly List<string> Messages = new List<string>();
		// Closed message boxes: Mono makes a modal dialog their owner, and finalizing them after it fails.
		public static readonly List<Form> Boxes = new List<Form>();
		static readonly HashSet<Form> seen = new HashSet<Form>();
		static Action<Form> onForm;
		static System.Windows.Forms.Timer timer;
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		static Ui() {
			// Every test runs in a new temporary folder, so relative paths such as
			// _lastsettings.xml never touch the program's own folder.
			Environment.CurrentDirectory = Temp();
		}

		public static void Watch(Action<Form> handler = null) {
			onForm = handler;
			// Only one timer runs, and a new handler replaces the previous one.
			if (timer != null) timer.Dispose();
			timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += delegate {
				foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) {
					// An invisible form is not added to the set, so it is picked up on a later
					// tick once it shows; each form is handled only once, however many ticks it
					// stays open.
					if (!f.Visible || !seen.Add(f)) continue;
					// A form with a field named msgbox_text is treated as a message box: its text
					// is recorded, then it is closed.
					FieldInfo text = f.GetType().GetField("msgbox_text", Any);
					if (text != null) {
						Messages.Add((string) text.GetValue(f));
						Boxes.Add(f);
						f.Close();
					} else if (onForm != null) {
						onForm(f);
					}
				}
			};
			timer.Start();
		}

		// The main window as the program opens it, by default with the options of no earlier run.
		public static MainForm Start(Action<Form> handler = null, bool fresh = true) {
			// File.Delete does nothing when the file is missing.
			if (fresh) File.Delete("_lastsettings.xml");
			Watch(handler);
			MainForm form = new MainForm();
			form.Show();
			return form;
		}

		public static T Get<T>(object o, string name) {
			// Throws NullReferenceException when the type has no field of that name.
			return (T) o.GetType().GetField(name, Any).GetValue(o);
		}

		public static object Call(object o, string name, params object[] args) {
			return o.GetType().GetMethod(name, Any).Invoke(o, args);
		}

		public static void Set(object form, string name, object value) {
			object c = Get<object>(form, name);
			// Check boxes and radio buttons take a bool, NumericUpDown any number within its
			// range, a combo box one of its items, and any other control a string.
			if (c is CheckBox) ((CheckBox) c).Checked = (bool) value;
			else if (c is RadioButton) ((RadioButton) c).Checked = (bool) value;
			else if (c is NumericUpDown) ((NumericUpDown) c).Value = Convert.ToDecimal(value);
			else if (c is ComboBox) ((ComboBox) c).SelectedItem = value;
			else ((Control) c).Text = (string) value;
		}

		public static void Click(object form, string name) {
			object c = Get<object>(form, name);
			if (c is MenuItem) ((MenuItem) c).PerformClick();
			else ((Button) c).PerformClick();
		}

		// Process Images!!! and wait until the program says it has ended.
		public static void Process(MainForm form) {
			Click(form, "btnProcess");
			Until(() => !Get<Thread>(form, "watchThread").IsAlive);
		}

		/// <summary>
		/// Pumps messages every 10 ms so the program keeps working, and throws TimeoutException
		/// once the limit in seconds passes; the final DoEvents runs whatever the last step queued.
		/// </summary>
		public static void Until(Func<bool> done, int seconds = 60) {
			Stopwatch clock = Stopwatch.StartNew();
			while (!done()) {
				if (clock.Elapsed.TotalSeconds > seconds) throw new TimeoutException();
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Application.DoEvents();
		}

		public static string[] Log(MainForm form) {
			return Get<ListBox>(Get<LogForm>(form, "logForm"), "lstLog").Items.Cast<string>().ToArray();
		}

		public static string Temp() {
			string dir = Path.Combine(Path.GetTempPath(), "livingimage-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static void Image(string path, int width, int height, ImageFormat format) {
			// Creates missing parent folders too, such as "sub".
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (Bitmap b = new Bitmap(width, height)) {
				using (Graphics g = Graphics.FromImage(b)) {
					g.Clear(Color.SteelBlue);
					g.FillEllipse(Brushes.Orange, 0, 0, width, height);
				}
				b.Save(path, format);
			}
		}

		public static Size SizeOf(string path) {
			// Disposing releases the file so later steps can delete or overwrite it.
			using (System.Drawing.Image i = System.Drawing.Image.FromFile(path)) return i.Size;
		}

		// An input folder of three images, one in a subfolder, and a text file; an empty output folder.
		public static string[] Folders(MainForm form) {
			string dir = Temp(), input = Path.Combine(dir, "in"), output = Path.Combine(dir, "out");
			Image(Path.Combine(input, "pic1.jpg"), 1600, 1200, ImageFormat.Jpeg);
			Image(Path.Combine(input, "pic2.png"), 1200, 1600, ImageFormat.Png);
			Image(Path.Combine(input, "sub", "pic3.gif"), 300, 200, ImageFormat.Gif);
			File.WriteAllText(Path.Combine(input, "notes.txt"), "not an image");
			Directory.CreateDirectory(output);
			Set(form, "txtStartDir", input);
			Set(form, "txtEndDir", output);
			return new[] { input, output };
		}
	}
}
