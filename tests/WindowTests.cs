/*
 * These xUnit tests drive the program's main window through the Ui helper. Each test starts a
 * MainForm and may pass a callback that acts on dialogs as they open. It then clicks named
 * controls and asserts on control state or on the text collected in Ui.Messages. Several tests
 * change process-wide state, such as environment variables, files under the startup path or the
 * last-settings file, so they clear or delete what they depend on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace LivingImage.Tests {
	public class WindowTests {
		[Fact]
		public void RegisterReportsTheLicenceServersAnswer() {
			// Binding to port 0 lets the OS choose a free port. Stopping the listener frees it for
			// the stub server, and http_proxy points at it, so the first register click finds
			// nothing listening.
			TcpListener free = new TcpListener(System.Net.IPAddress.Loopback, 0);
			free.Start();
			int port = ((System.Net.IPEndPoint) free.LocalEndpoint).Port;
			free.Stop();
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
			string stub = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/license_server.py"));
			Process server = null;
			DialogResult result = DialogResult.None;
			bool stayedOpen = false;
			using (MainForm form = Ui.Start(f => {
				// Only A1.B1 dialogs are handled here. BeginInvoke posts the steps to the message
				// loop instead of running them inside the callback itself.
				if (!(f is A1.B1)) return;
				f.BeginInvoke((MethodInvoker) delegate {
					Ui.Set(f, "txtUser", "alice");
					Ui.Set(f, "txtPassword", "secret");
					Ui.Click(f, "btnRegister");
					server = Process.Start(new ProcessStartInfo("python3", "\"" + stub + "\" " + port) { UseShellExecute = false });
					// Polls, with a limit of 10, until a TCP connect succeeds, so the second
					// register click reaches the running stub instead of failing like the first
					// one.
					Ui.Until(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }, 10);
					Ui.Click(f, "btnRegister");
					// This is read before Cancel: a failed activation must leave the dialog open.
					stayedOpen = f.Visible;
					Ui.Click(f, "btnCancel");
					result = f.DialogResult;
				});
			})) {
				try {
					Ui.Messages.Clear();
					Ui.Click(form, "mnuRegister");
				} finally {
					// This runs in finally, so the python process is stopped and the boxes are
					// disposed even when the click throws.
					if (server != null) server.Kill();
					Ui.Boxes.ForEach(b => b.Dispose());
				}
				// Exactly two messages: the connection error from the first click, then the stub's
				// rejection from the second.
				Assert.Equal(2, Ui.Messages.Count);
				Assert.StartsWith("There was an error while activating your license.", Ui.Messages[0]);
				Assert.StartsWith("A license could not be activated for that username and password.", Ui.Messages[1]);
				Assert.True(stayedOpen);
				Assert.Equal(DialogResult.Cancel, result);
			}
		}

		[Fact]
		public void ViewThumbnailsShowsEachReadableImageOfTheInputFolder() {
			using (MainForm form = Ui.Start()) {
				string[] dirs = Ui.Folders(form);
				// This file has a .png name but holds no image data, and neither expected list
				// contains it.
				File.WriteAllText(Path.Combine(dirs[0], "broken.png"), "not a picture");
				// The first pass uses the button with chkRecurse as set by Ui.Start. The loop
				// turns chkRecurse on at the end of each pass, so the menu pass also lists
				// pic3.gif.
				foreach (string[] c in new[] { new[] { "btnViewThumbnails", "pic1.jpg pic2.png" }, new[] { "mnuViewThumbnails", "pic1.jpg pic2.png pic3.gif" } }) {
					Ui.Click(form, c[0]);
					ThumbnailsForm viewer = Application.OpenForms.OfType<ThumbnailsForm>().Single();
					// Each thumbnail control holds a single Label with the file name, and the
					// names are joined in panel order.
					Assert.Equal(c[1], string.Join(" ", Ui.Get<FlowLayoutPanel>(viewer, "pnlThumbnails").Controls.Cast<Control>().Select(p => p.Controls.OfType<Label>().Single().Text)));
					viewer.Close();
					Ui.Set(form, "chkRecurse", true);
				}
				Ui.Messages.Clear();
				Ui.Set(form, "txtStartDir", Path.Combine(dirs[0], "missing"));
				Ui.Click(form, "btnViewThumbnails");
				Assert.Equal(new[] { "The directory does not exist. Please choose another." }, Ui.Messages);
			}
		}

		[Fact]
		public void SavedSettingsAreListedAndRestored() {
			string button = null;
			string[] listed = null;
			System.Collections.Generic.List<Form> dialogs = new System.Collections.Generic.List<Form>();
			using (MainForm form = Ui.Start(f => {
				dialogs.Add(f);
				if (f is SaveSettingsForm) {
					Ui.Set(f, "txtName", "trip");
					Ui.Click(f, "btnOK");
				} else if (f is LoadSettingsForm) {
					ListBox list = Ui.Get<ListBox>(f, "lstSettings");
					listed = list.Items.Cast<string>().ToArray();
					list.SelectedItem = "trip";
					Ui.Click(f, button);
				}
			})) {
				// The two value sets differ in every option, so whichever set the form shows tells
				// whether a load restored anything.
				Action<bool> choose = on => {
					Ui.Set(form, on ? "rdbMove" : "rdbCopy", true);
					Ui.Set(form, "chkResize", on);
					Ui.Set(form, "numResizeWidth", on ? 800 : 640);
					Ui.Set(form, "chkConvert", on);
					Ui.Set(form, "cmbConvert", on ? "PNG" : "JPEG");
					Ui.Set(form, "chkRename", on);
					Ui.Set(form, "txtRenameBase", on ? "Holiday" : "Image");
					Ui.Set(form, "numRenamePad", on ? 4 : 3);
					Ui.Set(form, "chkNameFilter", on);
					Ui.Set(form, "cmbFilterType", on ? "Equals" : "Contains");
				};
				Func<string> options = () => string.Join(" ", new[] { "rdbMove", "chkResize", "numResizeWidth", "chkConvert", "cmbConvert", "chkRename", "txtRenameBase", "numRenamePad", "chkNameFilter", "cmbFilterType" }
					.Select(n => Ui.Get<Control>(form, n)).Select(c => c is ButtonBase ? c.GetType().GetProperty("Checked").GetValue(c).ToString() : c.Text));
				choose(true);
				string saved = options();
				string file = Path.Combine(Application.StartupPath, "settings", "trip.xml");
				// Removing the settings folder makes the first load dialog list nothing.
				if (Directory.Exists(Path.GetDirectoryName(file))) Directory.Delete(Path.GetDirectoryName(file), true);
				// The callback reads button when LoadSettingsForm opens. Cancel must leave the
				// changed values in place.
				button = "btnCancel";
				Ui.Click(form, "mnuLoadSettings");
				Assert.Empty(listed);
				Ui.Click(form, "mnuSaveSettings");
				Assert.True(File.Exists(file));

				choose(false);
				string changed = options();
				Ui.Click(form, "mnuLoadSettings");
				Assert.Equal(changed, options());
				button = "btnOK";
				Ui.Click(form, "mnuLoadSettings");
				Assert.Contains("trip", listed);
				Assert.Equal("True True 800 True PNG True Holiday 4 True Equals", saved);
				Assert.Equal(saved, options());
				File.Delete(file);
				dialogs.ForEach(d => d.Dispose());
			}
		}

		[Fact]
		public void ExitWritesTheLastSettingsThatTheNextStartRestores() {
			MainForm form = Ui.Start(f => {
				if (!(f is MainForm)) return;
				Ui.Set(f, "txtRenameBase", "Trip");
				Ui.Click(f, "mnuExit");
			});
			// Run blocks until the callback's mnuExit click closes the form.
			Application.Run(form);
			Assert.True(form.IsDisposed);
			Assert.True(File.Exists("_lastsettings.xml"));
			using (MainForm next = Ui.Start(null, false)) {
				Assert.Equal("Trip", Ui.Get<TextBox>(next, "txtRenameBase").Text);
			}

			// where the last settings can't be written, closing the window still ends the program
			File.Delete("_lastsettings.xml");
			// A directory with the settings file's name makes writing that file fail.
			Directory.CreateDirectory("_lastsettings.xml");
			form = Ui.Start(null, false);
			form.Close();
			Directory.Delete("_lastsettings.xml");
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void AboutShowsTheNameAndVersion() {
			string shown = null;
			using (MainForm form = Ui.Start(f => {
				if (!(f is AboutForm)) return;
				shown = string.Join(" ", f.Controls.OfType<Label>().Select(l => l.Text));
				Ui.Click(f, "btnOK");
			})) {
				Ui.Click(form, "mnuAboutProgram");
				Assert.Equal("LivingImage Version 1.0.0.0 © 2006, ZendaTec.", shown);
			}
		}

		[Fact]
		public void HelpContentsOpensTheShippedPage() {
			string dir = Ui.Temp(), opened = Path.Combine(dir, "opened");
			// A fake xdg-open placed first on PATH writes its argument to opened, which records
			// the page the program asks to show.
			File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + opened + "'\n");
			Process.Start("chmod", "+x " + Path.Combine(dir, "xdg-open")).WaitForExit();
			Environment.SetEnvironmentVariable("PATH", dir + ":" + Environment.GetEnvironmentVariable("PATH"));
			using (MainForm form = Ui.Start()) {
				Ui.Click(form, "mnuHelpContents");
				// The opener runs as a separate process, so the test waits for its output file.
				Ui.Until(() => File.Exists(opened), 10);
				string page = File.ReadAllText(opened).Trim();
				Assert.Equal(Path.Combine(Application.StartupPath, "help", "index.htm"), page);
				Assert.Contains("Process Images!!!", File.ReadAllText(page));
			}
		}
	}
}
