/*
 * Tests that drive the program's main window through its controls and check the files a processing
 * run leaves behind. Each test opens a fresh window and fills an input folder with a 1600x1200
 * JPEG, a 1200x1600 PNG, a 300x200 GIF in a subfolder and a text file. It then sets options,
 * clicks the process button, and waits for the worker thread to end before asserting.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LivingImage.Tests {
	public class ProcessTests {
		static string In(string[] dirs, string name) { return Path.Combine(dirs[0], name); }
		static string Out(string[] dirs, string name) { return Path.Combine(dirs[1], name); }

		[Fact]
		public void ChoosingAFolderPutsItsPathInTheTextBox() {
			string dir = Ui.Temp();
			using (MainForm form = Ui.Start(f => {
				// Only forms whose type lives in System.Windows.Forms are answered, which here
				// means the folder browser; its OK button is sought among its controls and their
				// direct children.
				if (f.GetType().Namespace != "System.Windows.Forms") return;
				Button ok = f.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).OfType<Button>().First(b => b.Text == "OK");
				ok.PerformClick();
			})) {
				Ui.Get<FolderBrowserDialog>(form, "folderBrowser").SelectedPath = dir;
				Ui.Click(form, "btnStartDir");
				Assert.Equal(dir, Ui.Get<TextBox>(form, "txtStartDir").Text);
				Assert.Equal(dir, Ui.Get<string>(form, "startDir"));
			}
		}

		[Fact]
		public void CopyKeepsTheFolderStructureAndSkipsOtherFiles() {
			using (MainForm form = Ui.Start()) {
				string[] dirs = Ui.Folders(form);
				// A file with an image extension that cannot be decoded must be logged as failed
				// and still counted, so five files give a progress value of 5.
				File.WriteAllText(In(dirs, "broken.jpg"), "not a picture");
				// the buttons and the result are set on the window's own thread
				bool offThread = false;
				System.EventHandler note = delegate { offThread |= form.InvokeRequired; };
				Ui.Get<Button>(form, "btnProcess").EnabledChanged += note;
				Ui.Get<Button>(form, "btnCancel").EnabledChanged += note;
				Ui.Get<Label>(form, "lblResult").TextChanged += note;
				Ui.Set(form, "chkRecurse", true);
				Ui.Set(form, "chkPreserveFolders", true);
				Ui.Process(form);
				Assert.False(offThread);
				Assert.Contains("    File cannot be processed successfully!", Ui.Log(form));
				// An unedited copy must match its source byte for byte.
				Assert.Equal(File.ReadAllBytes(In(dirs, "pic1.jpg")), File.ReadAllBytes(Out(dirs, "pic1.jpg")));
				Assert.True(File.Exists(Out(dirs, "pic2.png")));
				Assert.True(File.Exists(Out(dirs, Path.Combine("sub", "pic3.gif"))));
				Assert.False(File.Exists(Out(dirs, "notes.txt")));
				Assert.True(File.Exists(In(dirs, "pic1.jpg")));
				Assert.Equal(5, Ui.Get<ProgressBar>(form, "prgProcess").Value);
				Assert.Equal("5 files processed!", Ui.Get<Label>(form, "lblResult").Text);

				// an input folder typed with a separator at its end
				Directory.Delete(dirs[1], true);
				// Emptying the output first makes the checks below prove fresh writes, since
				// existing targets would only be skipped.
				Directory.CreateDirectory(dirs[1]);
				Ui.Set(form, "txtStartDir", dirs[0] + Path.DirectorySeparatorChar);
				Ui.Process(form);
				Assert.True(File.Exists(Out(dirs, "pic1.jpg")));
				Assert.True(File.Exists(Out(dirs, Path.Combine("sub", "pic3.gif"))));

				// Without preserved folders, the subfolder's image lands in the output root.
				Ui.Set(form, "chkPreserveFolders", false);
				Ui.Process(form);
				Assert.True(File.Exists(Out(dirs, "pic3.gif")));
			}
		}

		[Fact]
		public void MoveRemovesTheOriginalsAndReplacesOnlyWhenAskedTo() {
			using (MainForm form = Ui.Start()) {
				string[] dirs = Ui.Folders(form);
				// An existing output without overwrite must be skipped, leaving both it and its
				// source in place, while pic2 is still moved.
				File.WriteAllText(Out(dirs, "pic1.jpg"), "older");
				Ui.Set(form, "rdbMove", true);
				Ui.Process(form);
				Assert.Equal("older", File.ReadAllText(Out(dirs, "pic1.jpg")));
				Assert.True(File.Exists(In(dirs, "pic1.jpg")));
				Assert.Contains("    Skipped: " + Out(dirs, "pic1.jpg") + " exists.", Ui.Log(form));
				Assert.False(File.Exists(In(dirs, "pic2.png")));
				Assert.Equal(new Size(1200, 1600), Ui.SizeOf(Out(dirs, "pic2.png")));

				// With overwrite, the JPEG replaces the older file and its source is deleted.
				Ui.Set(form, "chkOverwrite", true);
				Ui.Process(form);
				Assert.Equal(new Size(1600, 1200), Ui.SizeOf(Out(dirs, "pic1.jpg")));
				Assert.False(File.Exists(In(dirs, "pic1.jpg")));

				// the output folder typed again with a separator at its end is the same folder
				Ui.Set(form, "txtStartDir", dirs[1]);
				Ui.Set(form, "txtEndDir", dirs[1] + Path.DirectorySeparatorChar);
				Ui.Process(form);
				// The run must stop with this message and leave pic1 where it is.
				Assert.Equal("The origin and destination directories are the same. Plese remedy the problem before continuing.", Ui.Messages.Last());
				Assert.True(File.Exists(Out(dirs, "pic1.jpg")));
			}
		}

		[Fact]
		public void SimulateWritesAndDeletesNothing() {
			using (MainForm form = Ui.Start()) {
				string[] dirs = Ui.Folders(form);
				Ui.Set(form, "rdbMove", true);
				// A simulated move must leave the output empty and the input intact, and only log
				// what it would do.
				Ui.Set(form, "chkSimulate", true);
				Ui.Process(form);
				Assert.Empty(Directory.GetFileSystemEntries(dirs[1]));
				Assert.True(File.Exists(In(dirs, "pic1.jpg")));
				Assert.Contains("    Would move to " + Out(dirs, "pic1.jpg") + ".", Ui.Log(form));
			}
		}

		[Fact]
		public void TheFilenameFilterTakesOnlyMatchingFiles() {
			using (MainForm form = Ui.Start()) {
				string[] dirs = Ui.Folders(form);
				Ui.Image(In(dirs, "holiday.jpg"), 40, 30, ImageFormat.Jpeg);
				Ui.Set(form, "chkNameFilter", true);
				// Each case gives the filter type, the text and the expected output names. Equals
				// accepts a name with or without its extension and ignores case, as PIC2.png
				// shows, and pic3 in the subfolder is not taken.
				foreach (string[] c in new[] { new[] { "Contains", "pic", "pic1.jpg pic2.png" }, new[] { "Equals", "pic1", "pic1.jpg" }, new[] { "Equals", "none", "" }, new[] { "Equals", "PIC2.png", "pic2.png" } }) {
					foreach (string f in Directory.GetFiles(dirs[1])) File.Delete(f);
					Ui.Set(form, "cmbFilterType", c[0]);
					Ui.Set(form, "txtNameFilter", c[1]);
					Ui.Process(form);
					Assert.Equal(c[2], string.Join(" ", Directory.GetFiles(dirs[1]).Select(Path.GetFileName).OrderBy(n => n)));
					// The button must be enabled again after each run, even one that wrote
					// nothing.
					Assert.True(Ui.Get<Button>(form, "btnProcess").Enabled);
				}
			}
		}

		[Fact]
		public void ResizeFitsWithinOrSetsExactly() {
			using (MainForm form = Ui.Start()) {
				string[] dirs = Ui.Folders(form);
				Ui.Set(form, "chkResize", true);
				// With the default limits of 640 by 480, pic1 scales by 0.4 to 640x480, and pic2
				// by min(0.533, 0.3) = 0.3 to 360x480.
				Ui.Process(form);
				Assert.Equal(new Size(640, 480), Ui.SizeOf(Out(dirs, "pic1.jpg")));
				Assert.Equal(new Size(360, 480), Ui.SizeOf(Out(dirs, "pic2.png")));
				Assert.Contains("    Resized to 640x480.", Ui.Log(form));

				// Overwrite is needed because earlier outputs exist; a height limit of 300 alone
				// gives a scale of 0.25, so 400x300.
				Ui.Set(form, "chkOverwrite", true);
				Ui.Set(form, "chkResizeUseWidth", false);
				Ui.Set(form, "numResizeHeight", 300);
				Ui.Process(form);
				Assert.Equal(new Size(400, 300), Ui.SizeOf(Out(dirs, "pic1.jpg")));

				// Non-proportional with only a width of 800 keeps the height, giving 800x1200.
				Ui.Set(form, "chkResizeProportional", false);
				Ui.Set(form, "chkResizeUseWidth", true);
				Ui.Set(form, "chkResizeUseHeight", false);
				Ui.Set(form, "numResizeWidth", 800);
				Ui.Process(form);
				Assert.Equal(new Size(800, 1200), Ui.SizeOf(Out(dirs, "pic1.jpg")));
			}
		}

		[Fact]
		public void ConvertSavesInTheChosenFormatWithItsExtension() {
			using (MainForm form = Ui.Start()) {
				string[] dirs = Ui.Folders(form);
				// a TIFF written by another program, with tags that the TIFF encoder can't take over
				File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "tagged.tif"), In(dirs, "pic4.tif"));
				// Recursion takes in pic3, and since folders are not preserved it lands in the
				// output root beside the others, giving five files with the text file.
				Ui.Set(form, "chkRecurse", true);
				Ui.Set(form, "chkConvert", true);
				Ui.Set(form, "chkOverwrite", true);
				foreach (string[] c in new[] { new[] { "GIF", ".gif" }, new[] { "PNG", ".png" }, new[] { "BMP", ".bmp" }, new[] { "TIFF", ".tif" }, new[] { "JPEG", ".jpg" } }) {
					Ui.Set(form, "cmbConvert", c[0]);
					Ui.Process(form);
					// The decoded format's name, uppercased, must equal the combo text, and the
					// TIFF and JPEG outputs must carry .tif and .jpg.
					foreach (string name in new[] { "pic1", "pic2", "pic3", "pic4" })
						using (Image i = Image.FromFile(Out(dirs, name + c[1]))) Assert.Equal(c[0], new ImageFormatConverter().ConvertToString(i.RawFormat).ToUpper());
					Assert.Equal("5 files processed!", Ui.Get<Label>(form, "lblResult").Text);
				}
				long[] sizes = new long[2];
				for (int i = 0; i < 2; i++) {
					// A value of 10 must give a smaller JPEG than 90, so the number acts as
					// encoder quality.
					Ui.Set(form, "numCompression", 10 + 80 * i);
					Ui.Process(form);
					sizes[i] = new FileInfo(Out(dirs, "pic1.jpg")).Length;
				}
				Assert.True(sizes[0] < sizes[1]);
			}
		}

		[Fact]
		public void RenameNumbersTheFiles() {
			using (MainForm form = Ui.Start()) {
				string[] dirs = Ui.Folders(form);
				// Only pic1 and pic2 are taken, renamed within Image000 to Image002 with their
				// extensions kept.
				Ui.Set(form, "chkRename", true);
				Ui.Process(form);
				string[] names = Directory.GetFiles(dirs[1]).Select(Path.GetFileName).ToArray();
				Assert.Equal(2, names.Length);
				Assert.All(names, n => Assert.Matches(@"^Image00[0-2]\.(jpg|png)$", n));
			}
		}

		[Fact]
		public void ThumbnailsStandBesideEachCopy() {
			using (MainForm form = Ui.Start()) {
				string[] dirs = Ui.Folders(form);
				// Thumbnails fit 80 by 60 beside the full-size copy: 1600x1200 scales by 0.05 to
				// 80x60, and 1200x1600 by min(0.067, 0.0375) to 45x60.
				Ui.Set(form, "chkThumbnails", true);
				Ui.Process(form);
				Assert.Equal(new Size(1600, 1200), Ui.SizeOf(Out(dirs, "pic1.jpg")));
				Assert.Equal(new Size(80, 60), Ui.SizeOf(Out(dirs, "pic1_tn.jpg")));
				Assert.Equal(new Size(45, 60), Ui.SizeOf(Out(dirs, "pic2_tn.png")));
			}
		}

		[Fact]
		public void CancelStopsTheRun() {
			using (MainForm form = Ui.Start()) {
				string[] dirs = Ui.Folders(form);
				// Two hundred extra resized copies make the run long enough to cancel partway
				// through.
				for (int i = 0; i < 200; i++) File.Copy(In(dirs, "pic1.jpg"), In(dirs, "copy" + i + ".jpg"));
				Ui.Set(form, "chkResize", true);
				Ui.Click(form, "btnProcess");
				Ui.Until(() => Directory.GetFiles(dirs[1]).Length > 0);
				Ui.Click(form, "btnCancel");
				Ui.Until(() => !Ui.Get<Thread>(form, "watchThread").IsAlive);
				int written = Directory.GetFiles(dirs[1]).Length;
				// A count that stays the same after a pause shows that no writing continues once
				// the worker thread has ended.
				Thread.Sleep(500);
				Assert.Equal(written, Directory.GetFiles(dirs[1]).Length);
				Assert.True(written < 100);
				Assert.Equal("Processing canceled.", Ui.Get<Label>(form, "lblResult").Text);
			}
		}

		[Fact]
		public void TheLogListsTheLastRunAndShowsAgainAfterClosing() {
			using (MainForm form = Ui.Start()) {
				string[] dirs = Ui.Folders(form);
				// After two runs, the log must hold only the second run, whose header counts pic1,
				// pic2 and notes.txt.
				Ui.Process(form);
				Ui.Process(form);
				string[] log = Ui.Log(form);
				Assert.Equal("Processing 3 files.", log[0]);
				Assert.Equal(1, log.Count(l => l.StartsWith("Processing")));
				Assert.Contains("    File is skipped because it is not one of the selected types, or it was filtered out by filename.", log);
				Form logForm = Ui.Get<Form>(form, "logForm");
				Assert.True(logForm.Visible);
				foreach (string opener in new[] { "btnViewLog", "mnuShowLog" }) {
					// Closing only hides the window through LogForm's closing handler, so the
					// button and then the menu item must each bring back the same window.
					logForm.Close();
					Assert.False(logForm.Visible);
					Ui.Click(form, opener);
					Ui.Until(() => logForm.Visible, 5);
				}
			}
		}
	}
}
