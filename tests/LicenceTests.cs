/*
 * Starts the program in a child process under two licence states and checks its printed output: a
 * first start reports a trial and opens the main window, while an expired state shows the
 * registration form and ends before any window opens.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace LivingImage.Tests {
	public class LicenceTests {
		// The program's start in a process of its own, since a refused licence ends the process:
		// prints each message and form that the start shows.
		public static int Main(string[] args) {
			// The expired mode sets a trial type with an expiration one day back and calls saveKey
			// before the window is built.
			if (args.Length > 0 && args[0] == "expired") {
				A0.E0 key = new A0.E0();
				key.LicenseType = "trial";
				key.LicenseExpiration = DateTime.Now.AddDays(-1);
				key.saveKey();
			}
			Ui.Watch(f => {
				Console.WriteLine(string.Join("\n", Ui.Messages) + "\nform: " + f.Text);
				if (f is A1.B1) Ui.Click(f, "btnCancel");
			});
			using (MainForm form = new MainForm()) {
				// Prints only if the constructor returns; the expired test relies on this line
				// never printing.
				Console.WriteLine(string.Join("\n", Ui.Messages) + "\nopened: " + form.Text);
			}
			return 0;
		}

		static string Start(string mode) {
			// Runs this assembly's own Main under mono with the mode as argument, in a fresh HOME
			// so each start sees an empty Mono registry.
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(LicenceTests).Assembly.Location + "\" " + mode);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.EnvironmentVariables["HOME"] = Ui.Temp();
			start.WorkingDirectory = start.EnvironmentVariables["HOME"];
			using (Process p = Process.Start(start)) {
				// Reading all output before WaitForExit keeps the child from blocking on a full
				// pipe.
				string output = p.StandardOutput.ReadToEnd();
				Assert.True(p.WaitForExit(60000));
				Assert.Equal(0, p.ExitCode);
				Assert.True(Directory.Exists(Path.Combine(start.WorkingDirectory, ".mono", "registry")), output);
				return output;
			}
		}

		[Fact]
		public void FirstStartWritesATrialKeyAndOpensTheMainWindow() {
			string output = Start("");
			Assert.Contains("This is a trial license. It will expire on " + DateTime.Now.AddMonths(1).ToShortDateString() + ".", output);
			Assert.Contains("opened: LivingImage Version 1.0.0.0", output);
		}

		[Fact]
		public void AnExpiredKeyLeadsToRegistrationAndThenToExit() {
			string output = Start("expired");
			Assert.Contains("Your license key is invalid.", output);
			Assert.Contains("form: Register the Program", output);
			Assert.DoesNotContain("opened:", output);
		}
	}
}
