/*
 * Gathers image files from an input folder, filters them by extension and filename, then resizes,
 * converts, renames, copies or moves them to an output folder and can also write thumbnails there.
 * Clicking Process starts ProcessImages on a worker thread, plus a watcher thread that waits for
 * it to end and then calls ProcessingEnded on the window thread. The worker posts its control
 * changes through OnWindowThread. The startDir and endDir fields mirror the two path boxes, and
 * the worker reads them. Settings go to XML files keyed by control name; Dispose saves the last
 * state and the constructor restores it.
 */
namespace LivingImage {
	
	public class MainForm : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.NumericUpDown numRenamePad;
		private System.Windows.Forms.MenuItem mnuSaveSettings;
		private System.Windows.Forms.CheckBox chkJpeg;
		private System.Windows.Forms.MenuItem mnuAboutProgram;
		private System.Windows.Forms.TabPage tabResize;
		private System.Windows.Forms.TabPage tabRename;
		private System.Windows.Forms.Label lblThumbWidth;
		private System.Windows.Forms.Label lblFilterDescription;
		private System.Windows.Forms.Label lblIncludeExtension;
		private System.Windows.Forms.Label lblCompression;
		private System.Windows.Forms.TextBox txtEndDir;
		private System.Windows.Forms.CheckBox chkSimulate;
		private System.Windows.Forms.CheckBox chkPng;
		private System.Windows.Forms.Label lblResult;
		private System.Windows.Forms.TextBox txtRenameBase;
		private System.Windows.Forms.GroupBox grpProcess;
		private System.Windows.Forms.GroupBox grpOptions;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.MenuItem mnuAbout;
		private System.Windows.Forms.TabPage tabFilename;
		private System.Windows.Forms.TextBox txtStartDir;
		private System.Windows.Forms.TabPage tabConvert;
		private System.Windows.Forms.TextBox txtNameFilter;
		private System.Windows.Forms.TabPage tabThumbnails;
		private System.Windows.Forms.Button btnEndDir;
		private System.Windows.Forms.TabPage tabExtensions;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox grpSetup;
		private System.Windows.Forms.CheckBox chkOverwrite;
		private System.Windows.Forms.Label lblTo;
		private System.Windows.Forms.Label lblFrom;
		private System.Windows.Forms.Label lblExtensions;
		private System.Windows.Forms.Label lblThumbHeight;
		private System.Windows.Forms.Label lblNewName;
		private System.Windows.Forms.Label lblNewFormat;
		private System.Windows.Forms.Label lblResizeHeight;
		private System.Windows.Forms.Label lblResizeWidth;
		private System.Windows.Forms.RadioButton rdbMove;
		private System.Windows.Forms.Label lblNumberDigits;
		private System.Windows.Forms.Label lblOr;
		private System.Windows.Forms.CheckBox chkPreserveFolders;
		private System.Windows.Forms.RadioButton rdbCopy;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.CheckBox chkBmp;
		private System.Windows.Forms.CheckBox chkResizeUseWidth;
		private System.Windows.Forms.MenuItem mnuViewThumbnails;
		private System.Windows.Forms.ProgressBar prgProcess;
		private System.Windows.Forms.Button btnViewThumbnails;
		private System.Windows.Forms.CheckBox chkResizeProportional;
		
		private System.Windows.Forms.CheckBox chkThumbnails;
		private System.Windows.Forms.MenuItem mnuRegister;
		private System.Windows.Forms.NumericUpDown numCompression;
		private System.Windows.Forms.NumericUpDown numThumbY;
		private System.Windows.Forms.NumericUpDown numThumbX;
		private System.Windows.Forms.Button btnProcess;
		private System.Windows.Forms.Button btnViewLog;
		private System.Windows.Forms.CheckBox chkResize;
		private System.Windows.Forms.CheckBox chkTiff;
		private System.Windows.Forms.CheckBox chkRename;
		private System.Windows.Forms.NumericUpDown numResizeHeight;
		private System.Windows.Forms.CheckBox chkGif;
		private System.Windows.Forms.CheckBox chkRecurse;
		private System.Windows.Forms.MenuItem mnuHelpContents;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.FolderBrowserDialog folderBrowser;
		private System.Windows.Forms.MenuItem mnuView;
		private System.Windows.Forms.CheckBox chkResizeUseHeight;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.ComboBox cmbFilterType;
		private System.Windows.Forms.MenuItem mnuLoadSettings;
		private System.Windows.Forms.CheckBox chkNameFilter;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.CheckBox chkThumbProportional;
		private System.Windows.Forms.CheckBox chkConvert;
		private System.Windows.Forms.ComboBox cmbConvert;
		private System.Windows.Forms.Button btnStartDir;
		private System.Windows.Forms.NumericUpDown numResizeWidth;
		private System.Windows.Forms.MenuItem mnuShowLog;
		/// <summary>
		/// Paths the worker thread uses; the TextChanged handlers and the folder buttons keep them
		/// equal to the two path boxes.
		/// </summary>
		private string startDir;
		private string endDir;
		/// <summary>
		/// Replaced by a fresh list from GetFiles on each run; its Count sets the progress bar
		/// maximum and the final result text.
		/// </summary>
		private System.Collections.ArrayList files;
		/// <summary>
		/// Created once and reused, so each run clears it and View Log shows the latest run.
		/// </summary>
		private LogForm logForm;
		/// <summary>
		/// Ends with a directory separator so a settings name can be appended directly.
		/// </summary>
		private string settingsDir;
		/// <summary>
		/// The worker running ProcessImages and the thread that spins until it ends; both are
		/// replaced on each Process click.
		/// </summary>
		private System.Threading.Thread processThread;
		private System.Threading.Thread watchThread;

		private string appName;
		private string appVersion;
		
		public MainForm() {
			appName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
			appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

			InitializeComponent();
			
			files = new System.Collections.ArrayList();
			// A selection must exist before settings are saved, since SaveSettings calls ToString
			// on SelectedItem; it also gives LoadSettings a fallback when a stored value isn't one
			// of the items.
			cmbFilterType.SelectedIndex = 0;
			cmbConvert.SelectedIndex = 0;
			settingsDir = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "settings") + System.IO.Path.DirectorySeparatorChar;
			logForm = new LogForm();

			// If K2 returns false, the B1 dialog is shown modally with this object passed through
			// A1, and K2 is asked again; a second false ends the process with exit code 0 before
			// the form is shown.
			global::A0.E0 license = new global::A0.E0();
			license.L2();
			if(!license.K2()) {
				System.Windows.Forms.MessageBox.Show("Your license key is invalid. \nYou must enter a valid license key \nusername and password to register this \nversion of the software, or the \napplication will close.");
				A1.B1 registration = new A1.B1();
				registration.A1(license);
				registration.ShowDialog();

				if(!license.K2()) {
					System.Environment.Exit(0);
				}
			}

			// E2 is compared with plain strings; the value "trial" adds a notice carrying the
			// short date from G2.
			if(license.E2() == "trial") {
				System.Windows.Forms.MessageBox.Show("This is a trial license. It will expire on " + license.G2().ToShortDateString() + ".");
			}
			
			// For "permanent" or "version" the register menu item is disabled; any other value
			// leaves it enabled.
			if(license.E2() == "permanent" || license.E2() == "version") {
				mnuRegister.Enabled = false;
			}
			
			this.Text = appName + " Version " + appVersion;
			// Runs last so stored values overwrite the defaults above; the relative name is
			// resolved against the current directory, not settingsDir, and a missing file leaves
			// the defaults in place.
			LoadSettings("_lastsettings.xml");
		}

		/// <summary>
		/// Builds every control, sets its defaults and ranges, nests it in its group or tab page
		/// and wires its handlers. All of this sits between BeginInit/SuspendLayout and
		/// EndInit/ResumeLayout, so values and layout apply as one batch. Defaults worth knowing:
		/// resize 640×480 within 0–1024, thumbnails 80×60 within 1–500, compression 70, rename pad
		/// 3 within 1–10, filter text "pic" and rename base "Image". ShowLog and ViewThumbnails
		/// each serve both a menu item and a button.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.mnuShowLog = new System.Windows.Forms.MenuItem();
			this.numResizeWidth = new System.Windows.Forms.NumericUpDown();
			this.btnStartDir = new System.Windows.Forms.Button();
			this.cmbConvert = new System.Windows.Forms.ComboBox();
			this.chkConvert = new System.Windows.Forms.CheckBox();
			this.chkThumbProportional = new System.Windows.Forms.CheckBox();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.chkNameFilter = new System.Windows.Forms.CheckBox();
			this.mnuLoadSettings = new System.Windows.Forms.MenuItem();
			this.cmbFilterType = new System.Windows.Forms.ComboBox();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.chkResizeUseHeight = new System.Windows.Forms.CheckBox();
			this.mnuView = new System.Windows.Forms.MenuItem();
			this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuHelpContents = new System.Windows.Forms.MenuItem();
			this.chkRecurse = new System.Windows.Forms.CheckBox();
			this.chkGif = new System.Windows.Forms.CheckBox();
			this.numResizeHeight = new System.Windows.Forms.NumericUpDown();
			this.chkRename = new System.Windows.Forms.CheckBox();
			this.chkTiff = new System.Windows.Forms.CheckBox();
			this.chkResize = new System.Windows.Forms.CheckBox();
			this.btnViewLog = new System.Windows.Forms.Button();
			this.btnProcess = new System.Windows.Forms.Button();
			this.numThumbX = new System.Windows.Forms.NumericUpDown();
			this.numThumbY = new System.Windows.Forms.NumericUpDown();
			this.numCompression = new System.Windows.Forms.NumericUpDown();
			this.mnuRegister = new System.Windows.Forms.MenuItem();
			this.chkThumbnails = new System.Windows.Forms.CheckBox();
			this.chkResizeProportional = new System.Windows.Forms.CheckBox();
			this.btnViewThumbnails = new System.Windows.Forms.Button();
			this.prgProcess = new System.Windows.Forms.ProgressBar();
			this.mnuViewThumbnails = new System.Windows.Forms.MenuItem();
			this.chkResizeUseWidth = new System.Windows.Forms.CheckBox();
			this.chkBmp = new System.Windows.Forms.CheckBox();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.rdbCopy = new System.Windows.Forms.RadioButton();
			this.chkPreserveFolders = new System.Windows.Forms.CheckBox();
			this.lblOr = new System.Windows.Forms.Label();
			this.lblNumberDigits = new System.Windows.Forms.Label();
			this.rdbMove = new System.Windows.Forms.RadioButton();
			this.lblResizeWidth = new System.Windows.Forms.Label();
			this.lblResizeHeight = new System.Windows.Forms.Label();
			this.lblNewFormat = new System.Windows.Forms.Label();
			this.lblNewName = new System.Windows.Forms.Label();
			this.lblThumbHeight = new System.Windows.Forms.Label();
			this.lblExtensions = new System.Windows.Forms.Label();
			this.lblFrom = new System.Windows.Forms.Label();
			this.lblTo = new System.Windows.Forms.Label();
			this.chkOverwrite = new System.Windows.Forms.CheckBox();
			this.grpSetup = new System.Windows.Forms.GroupBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tabExtensions = new System.Windows.Forms.TabPage();
			this.btnEndDir = new System.Windows.Forms.Button();
			this.tabThumbnails = new System.Windows.Forms.TabPage();
			this.txtNameFilter = new System.Windows.Forms.TextBox();
			this.tabConvert = new System.Windows.Forms.TabPage();
			this.txtStartDir = new System.Windows.Forms.TextBox();
			this.tabFilename = new System.Windows.Forms.TabPage();
			this.mnuAbout = new System.Windows.Forms.MenuItem();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.grpOptions = new System.Windows.Forms.GroupBox();
			this.grpProcess = new System.Windows.Forms.GroupBox();
			this.txtRenameBase = new System.Windows.Forms.TextBox();
			this.lblResult = new System.Windows.Forms.Label();
			this.chkPng = new System.Windows.Forms.CheckBox();
			this.chkSimulate = new System.Windows.Forms.CheckBox();
			this.txtEndDir = new System.Windows.Forms.TextBox();
			this.lblCompression = new System.Windows.Forms.Label();
			this.lblIncludeExtension = new System.Windows.Forms.Label();
			this.lblFilterDescription = new System.Windows.Forms.Label();
			this.lblThumbWidth = new System.Windows.Forms.Label();
			this.tabRename = new System.Windows.Forms.TabPage();
			this.tabResize = new System.Windows.Forms.TabPage();
			this.mnuAboutProgram = new System.Windows.Forms.MenuItem();
			this.chkJpeg = new System.Windows.Forms.CheckBox();
			this.mnuSaveSettings = new System.Windows.Forms.MenuItem();
			this.numRenamePad = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize) (this.numResizeWidth)).BeginInit();
			this.tabControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.numResizeHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.numThumbX)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.numThumbY)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.numCompression)).BeginInit();
			this.grpSetup.SuspendLayout();
			this.tabExtensions.SuspendLayout();
			this.tabThumbnails.SuspendLayout();
			this.tabConvert.SuspendLayout();
			this.tabFilename.SuspendLayout();
			this.grpOptions.SuspendLayout();
			this.grpProcess.SuspendLayout();
			this.tabRename.SuspendLayout();
			this.tabResize.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.numRenamePad)).BeginInit();
			this.SuspendLayout();
			this.mnuShowLog.Index = 1;
			this.mnuShowLog.Text = "Show Execution &Log";
			this.mnuShowLog.Click += new System.EventHandler(this.ShowLog);
			this.numResizeWidth.Location = new System.Drawing.Point(208, 8);
			this.numResizeWidth.Maximum = new System.Decimal(new int[] {1024, 0, 0, 0});
			this.numResizeWidth.Name = "numResizeWidth";
			this.numResizeWidth.Size = new System.Drawing.Size(48, 20);
			this.numResizeWidth.TabIndex = 1;
			this.numResizeWidth.Value = new System.Decimal(new int[] {640, 0, 0, 0});
			this.btnStartDir.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnStartDir.Location = new System.Drawing.Point(48, 40);
			this.btnStartDir.Name = "btnStartDir";
			this.btnStartDir.TabIndex = 7;
			this.btnStartDir.Text = "Input Folder";
			this.toolTip.SetToolTip(this.btnStartDir, "Choose the folder where your images reside.");
			this.btnStartDir.Click += new System.EventHandler(this.btnStartDir_Click);
			this.cmbConvert.Items.AddRange(new object[] {"JPEG", "GIF", "PNG", "BMP", "TIFF"});
			this.cmbConvert.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbConvert.Location = new System.Drawing.Point(256, 8);
			this.cmbConvert.Name = "cmbConvert";
			this.cmbConvert.Size = new System.Drawing.Size(121, 21);
			this.cmbConvert.TabIndex = 1;
			this.chkConvert.Location = new System.Drawing.Point(8, 8);
			this.chkConvert.Name = "chkConvert";
			this.chkConvert.Size = new System.Drawing.Size(64, 16);
			this.chkConvert.TabIndex = 0;
			this.chkConvert.Text = "Enable";
			this.chkThumbProportional.Checked = true;
			this.chkThumbProportional.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkThumbProportional.Location = new System.Drawing.Point(256, 16);
			this.chkThumbProportional.Name = "chkThumbProportional";
			this.chkThumbProportional.Size = new System.Drawing.Size(192, 32);
			this.chkThumbProportional.TabIndex = 3;
			this.chkThumbProportional.Text = "Keep Thumbnails Proportional?";
			this.mnuExit.Index = 2;
			this.mnuExit.Text = "E&xit";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			this.statusBar.Location = new System.Drawing.Point(0, 367);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(498, 22);
			this.statusBar.TabIndex = 102;
			this.statusBar.Text = "© 2006, ZendaTec.";
			this.chkNameFilter.Location = new System.Drawing.Point(8, 8);
			this.chkNameFilter.Name = "chkNameFilter";
			this.chkNameFilter.Size = new System.Drawing.Size(104, 16);
			this.chkNameFilter.TabIndex = 0;
			this.chkNameFilter.Text = "Enable";
			this.mnuLoadSettings.Index = 0;
			this.mnuLoadSettings.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.mnuLoadSettings.Text = "&Load Settings";
			this.mnuLoadSettings.Click += new System.EventHandler(this.LoadSettings_Click);
			this.cmbFilterType.Items.AddRange(new object[] {"Contains", "Equals"});
			this.cmbFilterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFilterType.Location = new System.Drawing.Point(232, 24);
			this.cmbFilterType.Name = "cmbFilterType";
			this.cmbFilterType.Size = new System.Drawing.Size(72, 21);
			this.cmbFilterType.TabIndex = 1;
			this.tabControl.Controls.Add(this.tabExtensions);
			this.tabControl.Controls.Add(this.tabFilename);
			this.tabControl.Controls.Add(this.tabResize);
			this.tabControl.Controls.Add(this.tabConvert);
			this.tabControl.Controls.Add(this.tabRename);
			this.tabControl.Controls.Add(this.tabThumbnails);
			this.tabControl.HotTrack = true;
			this.tabControl.Location = new System.Drawing.Point(8, 176);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(480, 96);
			this.tabControl.TabIndex = 16;
			this.chkResizeUseHeight.Checked = true;
			this.chkResizeUseHeight.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkResizeUseHeight.Location = new System.Drawing.Point(256, 40);
			this.chkResizeUseHeight.Name = "chkResizeUseHeight";
			this.chkResizeUseHeight.Size = new System.Drawing.Size(64, 24);
			this.chkResizeUseHeight.TabIndex = 4;
			this.chkResizeUseHeight.Text = "Use Y?";
			this.mnuView.Index = 1;
			this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mnuViewThumbnails,
				this.mnuShowLog});
			this.mnuView.Text = "&View";
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mnuLoadSettings,
				this.mnuSaveSettings,
				this.mnuExit});
			this.mnuFile.Text = "&File";
			this.mnuHelpContents.Index = 2;
			this.mnuHelpContents.Text = "Help Contents";
			this.mnuHelpContents.Click += new System.EventHandler(this.mnuHelpContents_Click);
			this.chkRecurse.Location = new System.Drawing.Point(240, 24);
			this.chkRecurse.Name = "chkRecurse";
			this.chkRecurse.Size = new System.Drawing.Size(184, 16);
			this.chkRecurse.TabIndex = 14;
			this.chkRecurse.Text = "Recursive?";
			this.toolTip.SetToolTip(this.chkRecurse, "Will include images in sub-folders of the Input Folder.");
			this.chkGif.Checked = true;
			this.chkGif.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkGif.Location = new System.Drawing.Point(232, 24);
			this.chkGif.Name = "chkGif";
			this.chkGif.Size = new System.Drawing.Size(56, 16);
			this.chkGif.TabIndex = 3;
			this.chkGif.Text = "GIF";
			this.numResizeHeight.Location = new System.Drawing.Point(208, 40);
			this.numResizeHeight.Maximum = new System.Decimal(new int[] {1024, 0, 0, 0});
			this.numResizeHeight.Name = "numResizeHeight";
			this.numResizeHeight.Size = new System.Drawing.Size(48, 20);
			this.numResizeHeight.TabIndex = 3;
			this.numResizeHeight.Value = new System.Decimal(new int[] {480, 0, 0, 0});
			this.chkRename.Location = new System.Drawing.Point(8, 8);
			this.chkRename.Name = "chkRename";
			this.chkRename.Size = new System.Drawing.Size(104, 16);
			this.chkRename.TabIndex = 0;
			this.chkRename.Text = "Enable";
			this.chkTiff.Checked = true;
			this.chkTiff.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkTiff.Location = new System.Drawing.Point(376, 24);
			this.chkTiff.Name = "chkTiff";
			this.chkTiff.Size = new System.Drawing.Size(56, 16);
			this.chkTiff.TabIndex = 6;
			this.chkTiff.Text = "TIFF";
			this.chkResize.Location = new System.Drawing.Point(8, 8);
			this.chkResize.Name = "chkResize";
			this.chkResize.Size = new System.Drawing.Size(72, 16);
			this.chkResize.TabIndex = 0;
			this.chkResize.Text = "Enable";
			this.btnViewLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnViewLog.Location = new System.Drawing.Point(392, 24);
			this.btnViewLog.Name = "btnViewLog";
			this.btnViewLog.Size = new System.Drawing.Size(72, 23);
			this.btnViewLog.TabIndex = 18;
			this.btnViewLog.Text = "View Log";
			this.toolTip.SetToolTip(this.btnViewLog, "View logs of the last processing routine.");
			this.btnViewLog.Click += new System.EventHandler(this.ShowLog);
			this.btnProcess.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnProcess.Location = new System.Drawing.Point(8, 24);
			this.btnProcess.Name = "btnProcess";
			this.btnProcess.Size = new System.Drawing.Size(112, 24);
			this.btnProcess.TabIndex = 17;
			this.btnProcess.Text = "Process Images!!!";
			this.toolTip.SetToolTip(this.btnProcess, "Begins processing of the images.");
			this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
			this.numThumbX.Location = new System.Drawing.Point(192, 8);
			this.numThumbX.Maximum = new System.Decimal(new int[] {500, 0, 0, 0});
			this.numThumbX.Minimum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.numThumbX.Name = "numThumbX";
			this.numThumbX.Size = new System.Drawing.Size(48, 20);
			this.numThumbX.TabIndex = 1;
			this.numThumbX.Value = new System.Decimal(new int[] {80, 0, 0, 0});
			this.numThumbY.Location = new System.Drawing.Point(192, 40);
			this.numThumbY.Maximum = new System.Decimal(new int[] {500, 0, 0, 0});
			this.numThumbY.Minimum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.numThumbY.Name = "numThumbY";
			this.numThumbY.Size = new System.Drawing.Size(48, 20);
			this.numThumbY.TabIndex = 2;
			this.numThumbY.Value = new System.Decimal(new int[] {60, 0, 0, 0});
			this.numCompression.Location = new System.Drawing.Point(256, 40);
			this.numCompression.Name = "numCompression";
			this.numCompression.Size = new System.Drawing.Size(56, 20);
			this.numCompression.TabIndex = 2;
			this.numCompression.Value = new System.Decimal(new int[] {70, 0, 0, 0});
			this.mnuRegister.Index = 1;
			this.mnuRegister.Text = "Register the Program";
			this.mnuRegister.Click += new System.EventHandler(this.mnuRegister_Click);
			this.chkThumbnails.Location = new System.Drawing.Point(8, 8);
			this.chkThumbnails.Name = "chkThumbnails";
			this.chkThumbnails.Size = new System.Drawing.Size(104, 16);
			this.chkThumbnails.TabIndex = 0;
			this.chkThumbnails.Text = "Enable";
			this.chkResizeProportional.Checked = true;
			this.chkResizeProportional.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkResizeProportional.Location = new System.Drawing.Point(360, 16);
			this.chkResizeProportional.Name = "chkResizeProportional";
			this.chkResizeProportional.Size = new System.Drawing.Size(96, 32);
			this.chkResizeProportional.TabIndex = 5;
			this.chkResizeProportional.Text = "Keep Images Proportional?";
			this.btnViewThumbnails.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnViewThumbnails.Location = new System.Drawing.Point(368, 40);
			this.btnViewThumbnails.Name = "btnViewThumbnails";
			this.btnViewThumbnails.Size = new System.Drawing.Size(96, 23);
			this.btnViewThumbnails.TabIndex = 9;
			this.btnViewThumbnails.Text = "View Thumbnails";
			this.toolTip.SetToolTip(this.btnViewThumbnails, "View thumbnails of the images in the Input Folder.");
			this.btnViewThumbnails.Click += new System.EventHandler(this.ViewThumbnails);
			this.prgProcess.Location = new System.Drawing.Point(8, 56);
			this.prgProcess.Name = "prgProcess";
			this.prgProcess.Size = new System.Drawing.Size(456, 23);
			this.prgProcess.TabIndex = 16;
			this.mnuViewThumbnails.Index = 0;
			this.mnuViewThumbnails.Text = "View Source Thumbnails";
			this.mnuViewThumbnails.Click += new System.EventHandler(this.ViewThumbnails);
			this.chkResizeUseWidth.Checked = true;
			this.chkResizeUseWidth.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkResizeUseWidth.Location = new System.Drawing.Point(256, 8);
			this.chkResizeUseWidth.Name = "chkResizeUseWidth";
			this.chkResizeUseWidth.Size = new System.Drawing.Size(64, 24);
			this.chkResizeUseWidth.TabIndex = 2;
			this.chkResizeUseWidth.Text = "Use X?";
			this.chkBmp.Checked = true;
			this.chkBmp.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkBmp.Location = new System.Drawing.Point(328, 24);
			this.chkBmp.Name = "chkBmp";
			this.chkBmp.Size = new System.Drawing.Size(56, 16);
			this.chkBmp.TabIndex = 5;
			this.chkBmp.Text = "BMP";
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mnuFile,
				this.mnuView,
				this.mnuAbout});
			this.rdbCopy.Checked = true;
			this.rdbCopy.Location = new System.Drawing.Point(16, 16);
			this.rdbCopy.Name = "rdbCopy";
			this.rdbCopy.Size = new System.Drawing.Size(56, 24);
			this.rdbCopy.TabIndex = 0;
			this.rdbCopy.TabStop = true;
			this.rdbCopy.Text = "Copy";
			this.toolTip.SetToolTip(this.rdbCopy, "Copies files from Input Folder to the Output Folder.");
			this.chkPreserveFolders.Location = new System.Drawing.Point(240, 40);
			this.chkPreserveFolders.Name = "chkPreserveFolders";
			this.chkPreserveFolders.Size = new System.Drawing.Size(184, 16);
			this.chkPreserveFolders.TabIndex = 15;
			this.chkPreserveFolders.Text = "Preserve Folder Structure?";
			this.toolTip.SetToolTip(this.chkPreserveFolders, "Creates the same folder structure in the Output Folder that is in the Input Folder." +
				"");
			this.lblOr.Font = new System.Drawing.Font("Tahoma", 11f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
			this.lblOr.Location = new System.Drawing.Point(64, 16);
			this.lblOr.Name = "lblOr";
			this.lblOr.Size = new System.Drawing.Size(24, 24);
			this.lblOr.TabIndex = 27;
			this.lblOr.Text = "or";
			this.lblOr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblNumberDigits.Location = new System.Drawing.Point(136, 40);
			this.lblNumberDigits.Name = "lblNumberDigits";
			this.lblNumberDigits.Size = new System.Drawing.Size(100, 16);
			this.lblNumberDigits.TabIndex = 10;
			this.lblNumberDigits.Text = "Number Digits";
			this.rdbMove.Location = new System.Drawing.Point(96, 16);
			this.rdbMove.Name = "rdbMove";
			this.rdbMove.Size = new System.Drawing.Size(232, 24);
			this.rdbMove.TabIndex = 1;
			this.rdbMove.Text = "Move (This will destroy originals!)";
			this.toolTip.SetToolTip(this.rdbMove, "Moves files from Input Folder to the Output Folder.");
			this.lblResizeWidth.Location = new System.Drawing.Point(104, 8);
			this.lblResizeWidth.Name = "lblResizeWidth";
			this.lblResizeWidth.Size = new System.Drawing.Size(100, 20);
			this.lblResizeWidth.TabIndex = 14;
			this.lblResizeWidth.Text = "Width in Pixels";
			this.lblResizeWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblResizeHeight.Location = new System.Drawing.Point(104, 40);
			this.lblResizeHeight.Name = "lblResizeHeight";
			this.lblResizeHeight.Size = new System.Drawing.Size(100, 20);
			this.lblResizeHeight.TabIndex = 14;
			this.lblResizeHeight.Text = "Height in Pixels";
			this.lblResizeHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblNewFormat.Location = new System.Drawing.Point(112, 8);
			this.lblNewFormat.Name = "lblNewFormat";
			this.lblNewFormat.Size = new System.Drawing.Size(136, 16);
			this.lblNewFormat.TabIndex = 12;
			this.lblNewFormat.Text = "Choose New File Format";
			this.lblNewFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblNewName.Location = new System.Drawing.Point(136, 16);
			this.lblNewName.Name = "lblNewName";
			this.lblNewName.Size = new System.Drawing.Size(100, 16);
			this.lblNewName.TabIndex = 10;
			this.lblNewName.Text = "New Name";
			this.lblThumbHeight.Location = new System.Drawing.Point(104, 41);
			this.lblThumbHeight.Name = "lblThumbHeight";
			this.lblThumbHeight.Size = new System.Drawing.Size(88, 20);
			this.lblThumbHeight.TabIndex = 15;
			this.lblThumbHeight.Text = "Height in Pixels";
			this.lblThumbHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblExtensions.Location = new System.Drawing.Point(24, 24);
			this.lblExtensions.Name = "lblExtensions";
			this.lblExtensions.Size = new System.Drawing.Size(144, 16);
			this.lblExtensions.TabIndex = 21;
			this.lblExtensions.Text = "Files with the extensions...";
			this.lblFrom.Location = new System.Drawing.Point(16, 48);
			this.lblFrom.Name = "lblFrom";
			this.lblFrom.Size = new System.Drawing.Size(40, 16);
			this.lblFrom.TabIndex = 25;
			this.lblFrom.Text = "From";
			this.lblTo.Location = new System.Drawing.Point(16, 72);
			this.lblTo.Name = "lblTo";
			this.lblTo.Size = new System.Drawing.Size(40, 16);
			this.lblTo.TabIndex = 25;
			this.lblTo.Text = "To";
			this.chkOverwrite.Location = new System.Drawing.Point(48, 40);
			this.chkOverwrite.Name = "chkOverwrite";
			this.chkOverwrite.Size = new System.Drawing.Size(184, 16);
			this.chkOverwrite.TabIndex = 13;
			this.chkOverwrite.Text = "Overwrite Files on Conflict?";
			this.toolTip.SetToolTip(this.chkOverwrite, "Overwrites files in the Output Folder if they exist.");
			this.grpSetup.Controls.Add(this.btnEndDir);
			this.grpSetup.Controls.Add(this.lblOr);
			this.grpSetup.Controls.Add(this.txtStartDir);
			this.grpSetup.Controls.Add(this.txtEndDir);
			this.grpSetup.Controls.Add(this.btnViewThumbnails);
			this.grpSetup.Controls.Add(this.btnStartDir);
			this.grpSetup.Controls.Add(this.rdbCopy);
			this.grpSetup.Controls.Add(this.rdbMove);
			this.grpSetup.Controls.Add(this.lblFrom);
			this.grpSetup.Controls.Add(this.lblTo);
			this.grpSetup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpSetup.Location = new System.Drawing.Point(8, 8);
			this.grpSetup.Name = "grpSetup";
			this.grpSetup.Size = new System.Drawing.Size(480, 96);
			this.grpSetup.TabIndex = 29;
			this.grpSetup.TabStop = false;
			this.grpSetup.Text = "Setup";
			this.btnCancel.Enabled = false;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(312, 24);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 19;
			this.btnCancel.Text = "Cancel";
			this.toolTip.SetToolTip(this.btnCancel, "Cancel current processing routine.");
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.tabExtensions.Controls.Add(this.chkTiff);
			this.tabExtensions.Controls.Add(this.chkBmp);
			this.tabExtensions.Controls.Add(this.chkPng);
			this.tabExtensions.Controls.Add(this.chkGif);
			this.tabExtensions.Controls.Add(this.lblExtensions);
			this.tabExtensions.Controls.Add(this.chkJpeg);
			this.tabExtensions.Location = new System.Drawing.Point(4, 22);
			this.tabExtensions.Name = "tabExtensions";
			this.tabExtensions.Size = new System.Drawing.Size(472, 70);
			this.tabExtensions.TabIndex = 5;
			this.tabExtensions.Text = "Extensions";
			this.btnEndDir.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEndDir.Location = new System.Drawing.Point(48, 64);
			this.btnEndDir.Name = "btnEndDir";
			this.btnEndDir.TabIndex = 10;
			this.btnEndDir.Text = "Output Folder";
			this.toolTip.SetToolTip(this.btnEndDir, "Choose the folder you want the images to be copied or moved to.");
			this.btnEndDir.Click += new System.EventHandler(this.btnEndDir_Click);
			this.tabThumbnails.Controls.Add(this.lblThumbWidth);
			this.tabThumbnails.Controls.Add(this.lblThumbHeight);
			this.tabThumbnails.Controls.Add(this.chkThumbnails);
			this.tabThumbnails.Controls.Add(this.chkThumbProportional);
			this.tabThumbnails.Controls.Add(this.numThumbY);
			this.tabThumbnails.Controls.Add(this.numThumbX);
			this.tabThumbnails.Location = new System.Drawing.Point(4, 22);
			this.tabThumbnails.Name = "tabThumbnails";
			this.tabThumbnails.Size = new System.Drawing.Size(472, 70);
			this.tabThumbnails.TabIndex = 4;
			this.tabThumbnails.Text = "Thumbnails";
			this.txtNameFilter.Location = new System.Drawing.Point(304, 24);
			this.txtNameFilter.Name = "txtNameFilter";
			this.txtNameFilter.Size = new System.Drawing.Size(96, 20);
			this.txtNameFilter.TabIndex = 2;
			this.txtNameFilter.Text = "pic";
			this.tabConvert.Controls.Add(this.lblCompression);
			this.tabConvert.Controls.Add(this.numCompression);
			this.tabConvert.Controls.Add(this.lblNewFormat);
			this.tabConvert.Controls.Add(this.cmbConvert);
			this.tabConvert.Controls.Add(this.chkConvert);
			this.tabConvert.Location = new System.Drawing.Point(4, 22);
			this.tabConvert.Name = "tabConvert";
			this.tabConvert.Size = new System.Drawing.Size(472, 70);
			this.tabConvert.TabIndex = 2;
			this.tabConvert.Text = "Convert";
			this.txtStartDir.Location = new System.Drawing.Point(128, 40);
			this.txtStartDir.Name = "txtStartDir";
			this.txtStartDir.Size = new System.Drawing.Size(240, 20);
			this.txtStartDir.TabIndex = 8;
			this.txtStartDir.Text = "";
			this.txtStartDir.TextChanged += new System.EventHandler(this.txtStartDir_TextChanged);
			this.tabFilename.Controls.Add(this.lblIncludeExtension);
			this.tabFilename.Controls.Add(this.cmbFilterType);
			this.tabFilename.Controls.Add(this.lblFilterDescription);
			this.tabFilename.Controls.Add(this.chkNameFilter);
			this.tabFilename.Controls.Add(this.txtNameFilter);
			this.tabFilename.Location = new System.Drawing.Point(4, 22);
			this.tabFilename.Name = "tabFilename";
			this.tabFilename.Size = new System.Drawing.Size(472, 70);
			this.tabFilename.TabIndex = 0;
			this.tabFilename.Text = "Filename";
			this.mnuAbout.Index = 2;
			this.mnuAbout.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mnuAboutProgram,
				this.mnuRegister,
				this.mnuHelpContents});
			this.mnuAbout.Text = "&About";
			this.grpOptions.Controls.Add(this.chkOverwrite);
			this.grpOptions.Controls.Add(this.chkSimulate);
			this.grpOptions.Controls.Add(this.chkPreserveFolders);
			this.grpOptions.Controls.Add(this.chkRecurse);
			this.grpOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpOptions.Location = new System.Drawing.Point(8, 104);
			this.grpOptions.Name = "grpOptions";
			this.grpOptions.Size = new System.Drawing.Size(480, 64);
			this.grpOptions.TabIndex = 30;
			this.grpOptions.TabStop = false;
			this.grpOptions.Text = "General Options";
			this.grpProcess.Controls.Add(this.btnCancel);
			this.grpProcess.Controls.Add(this.lblResult);
			this.grpProcess.Controls.Add(this.prgProcess);
			this.grpProcess.Controls.Add(this.btnProcess);
			this.grpProcess.Controls.Add(this.btnViewLog);
			this.grpProcess.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.grpProcess.Location = new System.Drawing.Point(8, 272);
			this.grpProcess.Name = "grpProcess";
			this.grpProcess.Size = new System.Drawing.Size(480, 88);
			this.grpProcess.TabIndex = 101;
			this.grpProcess.TabStop = false;
			this.grpProcess.Text = "Process Files";
			this.txtRenameBase.Location = new System.Drawing.Point(240, 16);
			this.txtRenameBase.Name = "txtRenameBase";
			this.txtRenameBase.TabIndex = 1;
			this.txtRenameBase.Text = "Image";
			this.lblResult.Location = new System.Drawing.Point(128, 32);
			this.lblResult.Name = "lblResult";
			this.lblResult.Size = new System.Drawing.Size(112, 16);
			this.lblResult.TabIndex = 15;
			this.lblResult.Text = "Waiting...";
			this.chkPng.Checked = true;
			this.chkPng.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkPng.Location = new System.Drawing.Point(280, 24);
			this.chkPng.Name = "chkPng";
			this.chkPng.Size = new System.Drawing.Size(56, 16);
			this.chkPng.TabIndex = 4;
			this.chkPng.Text = "PNG";
			this.chkSimulate.Location = new System.Drawing.Point(48, 24);
			this.chkSimulate.Name = "chkSimulate";
			this.chkSimulate.Size = new System.Drawing.Size(184, 16);
			this.chkSimulate.TabIndex = 12;
			this.chkSimulate.Text = "Simulate?";
			this.toolTip.SetToolTip(this.chkSimulate, "Performs a non-destructive simulation of the processing of your images.");
			this.txtEndDir.Location = new System.Drawing.Point(128, 64);
			this.txtEndDir.Name = "txtEndDir";
			this.txtEndDir.Size = new System.Drawing.Size(336, 20);
			this.txtEndDir.TabIndex = 11;
			this.txtEndDir.Text = "";
			this.txtEndDir.TextChanged += new System.EventHandler(this.txtEndDir_TextChanged);
			this.lblCompression.Location = new System.Drawing.Point(112, 40);
			this.lblCompression.Name = "lblCompression";
			this.lblCompression.Size = new System.Drawing.Size(112, 23);
			this.lblCompression.TabIndex = 14;
			this.lblCompression.Text = "Compression Level";
			this.lblIncludeExtension.Location = new System.Drawing.Point(304, 48);
			this.lblIncludeExtension.Name = "lblIncludeExtension";
			this.lblIncludeExtension.Size = new System.Drawing.Size(160, 16);
			this.lblIncludeExtension.TabIndex = 4;
			this.lblIncludeExtension.Text = "(Include the extension)";
			this.lblIncludeExtension.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblFilterDescription.Location = new System.Drawing.Point(48, 24);
			this.lblFilterDescription.Name = "lblFilterDescription";
			this.lblFilterDescription.Size = new System.Drawing.Size(192, 21);
			this.lblFilterDescription.TabIndex = 3;
			this.lblFilterDescription.Text = "Only process files whose filename...";
			this.lblFilterDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblThumbWidth.Location = new System.Drawing.Point(104, 9);
			this.lblThumbWidth.Name = "lblThumbWidth";
			this.lblThumbWidth.Size = new System.Drawing.Size(88, 20);
			this.lblThumbWidth.TabIndex = 16;
			this.lblThumbWidth.Text = "Width in Pixels";
			this.lblThumbWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tabRename.Controls.Add(this.lblNewName);
			this.tabRename.Controls.Add(this.numRenamePad);
			this.tabRename.Controls.Add(this.txtRenameBase);
			this.tabRename.Controls.Add(this.chkRename);
			this.tabRename.Controls.Add(this.lblNumberDigits);
			this.tabRename.Location = new System.Drawing.Point(4, 22);
			this.tabRename.Name = "tabRename";
			this.tabRename.Size = new System.Drawing.Size(472, 70);
			this.tabRename.TabIndex = 3;
			this.tabRename.Text = "Rename";
			this.tabResize.Controls.Add(this.lblResizeWidth);
			this.tabResize.Controls.Add(this.numResizeWidth);
			this.tabResize.Controls.Add(this.chkResizeProportional);
			this.tabResize.Controls.Add(this.chkResizeUseHeight);
			this.tabResize.Controls.Add(this.chkResize);
			this.tabResize.Controls.Add(this.numResizeHeight);
			this.tabResize.Controls.Add(this.chkResizeUseWidth);
			this.tabResize.Controls.Add(this.lblResizeHeight);
			this.tabResize.Location = new System.Drawing.Point(4, 22);
			this.tabResize.Name = "tabResize";
			this.tabResize.Size = new System.Drawing.Size(472, 70);
			this.tabResize.TabIndex = 1;
			this.tabResize.Text = "Resize";
			this.mnuAboutProgram.Index = 0;
			this.mnuAboutProgram.Text = "&About LivingImage";
			this.mnuAboutProgram.Click += new System.EventHandler(this.mnuAboutProgram_Click);
			this.chkJpeg.Checked = true;
			this.chkJpeg.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkJpeg.Location = new System.Drawing.Point(176, 24);
			this.chkJpeg.Name = "chkJpeg";
			this.chkJpeg.Size = new System.Drawing.Size(56, 16);
			this.chkJpeg.TabIndex = 2;
			this.chkJpeg.Text = "JPEG";
			this.mnuSaveSettings.Index = 1;
			this.mnuSaveSettings.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.mnuSaveSettings.Text = "&Save Settings";
			this.mnuSaveSettings.Click += new System.EventHandler(this.SaveSettings_Click);
			this.numRenamePad.Location = new System.Drawing.Point(240, 40);
			this.numRenamePad.Maximum = new System.Decimal(new int[] {10, 0, 0, 0});
			this.numRenamePad.Minimum = new System.Decimal(new int[] {1, 0, 0, 0});
			this.numRenamePad.Name = "numRenamePad";
			this.numRenamePad.Size = new System.Drawing.Size(48, 20);
			this.numRenamePad.TabIndex = 2;
			this.numRenamePad.Value = new System.Decimal(new int[] {3, 0, 0, 0});
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(498, 389);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.grpProcess);
			this.Controls.Add(this.grpOptions);
			this.Controls.Add(this.grpSetup);
			this.Controls.Add(this.tabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			((System.ComponentModel.ISupportInitialize) (this.numResizeWidth)).EndInit();
			this.tabControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.numResizeHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.numThumbX)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.numThumbY)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.numCompression)).EndInit();
			this.grpSetup.ResumeLayout(false);
			this.tabExtensions.ResumeLayout(false);
			this.tabThumbnails.ResumeLayout(false);
			this.tabConvert.ResumeLayout(false);
			this.tabFilename.ResumeLayout(false);
			this.grpOptions.ResumeLayout(false);
			this.grpProcess.ResumeLayout(false);
			this.tabRename.ResumeLayout(false);
			this.tabResize.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.numRenamePad)).EndInit();
			this.ResumeLayout(false);
		}
		
		private void btnStartDir_Click(object sender, System.EventArgs e) {
			if(this.folderBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				// Sets the field before the text; the text assignment then raises TextChanged,
				// which writes the same value again.
				this.startDir = this.folderBrowser.SelectedPath;
				this.txtStartDir.Text = this.startDir;
			}
		}
		
		private void btnEndDir_Click(object sender, System.EventArgs e) {
			if(this.folderBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				this.endDir = this.folderBrowser.SelectedPath;
				this.txtEndDir.Text = this.endDir;
				// Puts the caret one character before the end of the chosen path; a path of length
				// 0 or 1 leaves it where it is.
				if(this.txtEndDir.Text.Length > 1) {
					this.txtEndDir.SelectionStart = this.txtEndDir.Text.Length - 1;
				}
			}
		}
		
		/// <summary>
		/// Collects paths depth first: a folder's own files come before those of its subfolders,
		/// each in the order the file system returns them. Any I/O exception, such as from a folder
		/// that can't be read, leaves the method and ends the whole listing.
		/// </summary>
		private System.Collections.ArrayList GetFiles(string dirPath, bool isRecursive) {
			System.Collections.ArrayList result = new System.Collections.ArrayList();
			System.String[] filePaths = System.IO.Directory.GetFiles(dirPath);
			foreach (string filePath in filePaths) {
				result.Add(filePath);
			}
			if(isRecursive) {
				System.String[] subDirs = System.IO.Directory.GetDirectories(dirPath);
				foreach (string subDir in subDirs) {
					result.AddRange(this.GetFiles(subDir, true));
				}
			}
			
			return result;
		}
		
		private void ProcessImages() {
			// If either folder is missing, a message is shown and the method returns; the watcher
			// thread still calls ProcessingEnded when this thread ends, so the buttons come back
			// on every exit path.
			if(System.IO.Directory.Exists(this.startDir) && System.IO.Directory.Exists(this.endDir)) {
				this.files.Clear();
				this.files = this.GetFiles(this.startDir, this.chkRecurse.Checked);
				this.logForm.Clear();
				this.logForm.AddLine("Processing " + this.files.Count.ToString() + " files.");
				// Progress bar changes are posted to the window thread; the maximum equals the
				// file count, including files that later get skipped.
				this.OnWindowThread((System.Windows.Forms.MethodInvoker) delegate {
					this.prgProcess.Minimum = 0;
					this.prgProcess.Maximum = this.files.Count;
					this.prgProcess.Value = 0;
				});
				int fileIndex = 0;
				// Full paths are compared with trailing separators trimmed, so C:\pics\ and
				// C:\pics count as the same folder and stop the run.
				if(System.IO.Path.GetFullPath(this.startDir).TrimEnd(System.IO.Path.DirectorySeparatorChar) != System.IO.Path.GetFullPath(this.endDir).TrimEnd(System.IO.Path.DirectorySeparatorChar)) {
					this.OnWindowThread((System.Windows.Forms.MethodInvoker) delegate {
						this.lblResult.Text = "Working...";
						this.btnProcess.Enabled = false;
					});
					
					foreach (string filePath in this.files) {
						try {
							this.logForm.AddLine(filePath);
							// The extension is the text after the last dot: photo.v2.JPG gives
							// JPG, checked as jpg; a name without a dot yields the whole name,
							// which then matches no extension.
							System.String[] pathParts = filePath.Split(System.IO.Path.DirectorySeparatorChar);
							System.String fileName = pathParts[pathParts.Length - 1];
							System.String[] nameParts = fileName.Split('.');
							// The accepted extensions are rebuilt from the checkboxes for every
							// file; JPEG and TIFF each accept two spellings.
							System.Collections.ArrayList extensions = new System.Collections.ArrayList();
							if(this.chkBmp.Checked) {
								extensions.Add("bmp");
							}
							if(this.chkJpeg.Checked) {
								extensions.Add("jpg");
								extensions.Add("jpeg");
							}
							if(this.chkPng.Checked) {
								extensions.Add("png");
							}
							if(this.chkTiff.Checked) {
								extensions.Add("tiff");
								extensions.Add("tif");
							}
							if(this.chkGif.Checked) {
								extensions.Add("gif");
							}
							System.Boolean include = true;
							if(this.chkNameFilter.Checked) {
								// Contains is a case-insensitive substring test: the filter pic
								// accepts MyPicture.png.
								if(this.cmbFilterType.SelectedItem == "Contains" && fileName.ToLower().IndexOf(this.txtNameFilter.Text.ToLower()) >= 0) {
									include = true;
								} else if(this.cmbFilterType.SelectedItem == "Equals" && (fileName.ToLower() == (this.txtNameFilter.Text + "." + nameParts[nameParts.Length - 1]).ToLower() || fileName.ToLower() == this.txtNameFilter.Text.ToLower())) {
									include = true;
								} else {
									include = false;
								}
							}
							// Both the extension and the name filter must pass; with the filter
							// off, every file of a checked type is processed.
							if(extensions.Contains(nameParts[nameParts.Length - 1].ToLower()) && include == true) {
								ImageFile image = new ImageFile(filePath);
								image.SetSimulate(this.chkSimulate.Checked);
								image.SetOverwrite(this.chkOverwrite.Checked);
								if(this.chkResize.Checked) {
									// A dimension whose Use box is unchecked is passed as 0 to the
									// resize call.
									System.Int32 width = 0;
									if(this.chkResizeUseWidth.Checked) {
										width = System.Convert.ToInt32(this.numResizeWidth.Value);
									}
									System.Int32 height = 0;
									if(this.chkResizeUseHeight.Checked) {
										height = System.Convert.ToInt32(this.numResizeHeight.Value);
									}
									if(this.chkResizeProportional.Checked) {
										image.ResizeProportionally(width, height);
									} else {
										image.Resize(width, height);
									}
									this.logForm.AddLine(image.GetMessage(), 1);
								}
								if(this.chkConvert.Checked) {
									// Only JPEG gets the compression value, set before Convert; at
									// most one branch runs because the list holds each name once.
									if(this.cmbConvert.SelectedItem.ToString() == "JPEG") {
										image.SetQuality(System.Convert.ToInt32(this.numCompression.Value));
										image.Convert(System.Drawing.Imaging.ImageFormat.Jpeg);
									}
									if(this.cmbConvert.SelectedItem.ToString() == "GIF") {
										image.Convert(System.Drawing.Imaging.ImageFormat.Gif);
									}
									if(this.cmbConvert.SelectedItem.ToString() == "PNG") {
										image.Convert(System.Drawing.Imaging.ImageFormat.Png);
									}
									if(this.cmbConvert.SelectedItem.ToString() == "BMP") {
										image.Convert(System.Drawing.Imaging.ImageFormat.Bmp);
									}
									if(this.cmbConvert.SelectedItem.ToString() == "TIFF") {
										image.Convert(System.Drawing.Imaging.ImageFormat.Tiff);
									}
									this.logForm.AddLine(image.GetMessage(), 1);
								}
								if(this.chkRename.Checked) {
									// The number is fileIndex, which counts every listed file,
									// skipped and failed ones too; with pad 3 the third file in
									// the list becomes Image002 even if the first two were
									// skipped.
									image.SetName(this.txtRenameBase.Text + this.PadNumber(fileIndex, System.Convert.ToInt32(this.numRenamePad.Value)));
									this.logForm.AddLine("Renamed to " + image.GetName() + ".", 1);
								}
								// Every occurrence of startDir in the path is removed to get the
								// part below the input folder, which is joined to endDir; PathInfo
								// then yields the directory part used when folders are preserved.
								System.String relativePath = filePath.Replace(this.startDir, "");
								System.String targetPath = System.IO.Path.Combine(this.endDir, relativePath.TrimStart(System.IO.Path.DirectorySeparatorChar)).Replace("\\", "\\\\");
								PathInfo target = new PathInfo(targetPath, PathPart.DIRECTORY);
								target.FindDirectory();
								if(this.rdbMove.Checked) {
									// With Preserve Folders the mirrored subfolder is created
									// before moving; otherwise every file lands directly in
									// endDir.
									if(this.chkPreserveFolders.Checked) {
										if(!System.IO.Directory.Exists(target.GetDirectory())) {
											System.IO.Directory.CreateDirectory(target.GetDirectory());
										}
										image.MoveTo(target.GetDirectory(), this.chkOverwrite.Checked);
									} else {
										image.MoveTo(this.endDir, this.chkOverwrite.Checked);
									}
								} else {
									if(this.chkPreserveFolders.Checked) {
										if(!System.IO.Directory.Exists(target.GetDirectory())) {
											System.IO.Directory.CreateDirectory(target.GetDirectory());
										}
										image.CopyTo(target.GetDirectory(), this.chkOverwrite.Checked);
									} else {
										image.CopyTo(this.endDir, this.chkOverwrite.Checked);
									}
								}
								// Runs after the copy or move so the full-size file is written
								// first. The same image object, already resized or converted, is
								// renamed with _tn, shrunk to the thumbnail size and copied, even
								// when Move was chosen.
								if(this.chkThumbnails.Checked) {
									image.SetName(image.GetName() + "_tn");
									if(this.chkThumbProportional.Checked) {
										image.ResizeProportionally(System.Convert.ToInt32(this.numThumbX.Value), System.Convert.ToInt32(this.numThumbY.Value));
									} else {
										image.Resize(System.Convert.ToInt32(this.numThumbX.Value), System.Convert.ToInt32(this.numThumbY.Value));
									}
									if(this.chkPreserveFolders.Checked) {
										if(!System.IO.Directory.Exists(target.GetDirectory())) {
											System.IO.Directory.CreateDirectory(target.GetDirectory());
										}
										image.CopyTo(target.GetDirectory(), this.chkOverwrite.Checked);
									} else {
										image.CopyTo(this.endDir, this.chkOverwrite.Checked);
									}
									this.logForm.AddLine("Thumbnail created.", 1);
								}
								this.logForm.AddLine(image.GetMessage(), 1);
								image.Close();
								image = null;
								System.GC.Collect(System.GC.MaxGeneration);
							} else {
								this.logForm.AddLine("File is skipped because it is not one of the selected types, or it was filtered out by filename.", 1);
							}
						} catch(System.Exception ex) {
							// A failure on one file is logged under it, and the loop moves on to
							// the next file.
							this.logForm.AddLine("File cannot be processed successfully!", 1);
							this.logForm.AddLine(ex.Message, 1);
						} finally {
							// Runs for skipped and failed files too, so the bar reaches the file
							// count.
							fileIndex++;
							// fileIndex goes in as an argument, so the queued delegate gets the
							// value at this moment rather than whatever the counter holds when the
							// window thread runs it.
							this.OnWindowThread((System.Action<int>) delegate(int value) {
								this.prgProcess.Value = value;
							}, fileIndex);
						}
					}
					this.OnWindowThread((System.Windows.Forms.MethodInvoker) delegate {
						this.btnProcess.Enabled = true;
						// The count is the number of listed files, not the number actually
						// processed.
						this.lblResult.Text = this.files.Count.ToString() + " files processed!";
					});
				} else {
					System.Windows.Forms.MessageBox.Show("The origin and destination directories are the same. Plese remedy the problem before continuing.");
				}
			} else {
				System.Windows.Forms.MessageBox.Show("The start or end directory does not exist. Please choose different directories to continue.");
			}
		}
		
		/// <summary>
		/// Keeps startDir in step with typing and with LoadSettings, which sets the box text.
		/// </summary>
		private void txtStartDir_TextChanged(object sender, System.EventArgs e) {
			this.startDir = this.txtStartDir.Text;
		}
		
		private void txtEndDir_TextChanged(object sender, System.EventArgs e) {
			this.endDir = this.txtEndDir.Text;
		}
		
		/// <summary>
		/// Left-pads with zeros up to pad digits: PadNumber(7, 3) gives 007; a pad of 1, or a
		/// number already as long such as 1234 with pad 3, comes back unchanged.
		/// </summary>
		private System.String PadNumber(int n, int pad) {
			System.String result = n.ToString();
			if(pad > 1 && result.Length < pad) {
				for(int i = result.Length; i < pad; i++) {
					result = "0" + result;
				}
			}
			
			return result;
		}
		
		private void mnuExit_Click(object sender, System.EventArgs e) {
			System.Windows.Forms.Application.Exit();
		}
		
		private void ShowLog(object sender, System.EventArgs e) {
			this.logForm.Show();
		}
		
		private void SaveSettings_Click(object sender, System.EventArgs e) {
			SaveSettingsForm dialog = new SaveSettingsForm();
			dialog.ShowDialog(this);
			
			// Settings are written only on OK; the folder is created on first save, and the file
			// inside settingsDir is named by the dialog's SettingsName plus .xml.
			if(dialog.DialogResult == System.Windows.Forms.DialogResult.OK) {
				if(!System.IO.Directory.Exists(this.settingsDir)) {
					System.IO.Directory.CreateDirectory(this.settingsDir);
				}
				
				SaveSettings(this.settingsDir + dialog.SettingsName + ".xml");
			}
		}
		
		private void SaveSettings(System.String path) {
			// Each key is the control's name and each value its text form: True/False for
			// checkboxes, decimal text for number boxes and the selected item's text for combo
			// boxes. LoadSettings reads the same keys back.
			ConfigFiles.XmlConfigReader settings = new ConfigFiles.XmlConfigReader(path);
			settings.SetValue("rdbCopy", this.rdbCopy.Checked.ToString());
			settings.SetValue("rdbMove", this.rdbMove.Checked.ToString());
			settings.SetValue("chkJpeg", this.chkJpeg.Checked.ToString());
			settings.SetValue("chkBmp", this.chkBmp.Checked.ToString());
			settings.SetValue("chkTiff", this.chkTiff.Checked.ToString());
			settings.SetValue("chkPng", this.chkPng.Checked.ToString());
			settings.SetValue("txtStartDir", this.txtStartDir.Text);
			settings.SetValue("txtEndDir", this.txtEndDir.Text);
			settings.SetValue("chkOverwrite", this.chkOverwrite.Checked.ToString());
			settings.SetValue("chkPreserveFolders", this.chkPreserveFolders.Checked.ToString());
			settings.SetValue("chkRecurse", this.chkRecurse.Checked.ToString());
			settings.SetValue("chkSimulate", this.chkSimulate.Checked.ToString());
			settings.SetValue("chkNameFilter", this.chkNameFilter.Checked.ToString());
			settings.SetValue("cmbFilterType", this.cmbFilterType.SelectedItem.ToString());
			settings.SetValue("txtNameFilter", this.txtNameFilter.Text);
			
			settings.SetValue("chkResize", this.chkResize.Checked.ToString());
			settings.SetValue("chkResizeProportional", this.chkResizeProportional.Checked.ToString());
			settings.SetValue("chkResizeUseHeight", this.chkResizeUseHeight.Checked.ToString());
			settings.SetValue("chkResizeUseWidth", this.chkResizeUseWidth.Checked.ToString());
			settings.SetValue("numResizeHeight", this.numResizeHeight.Value.ToString());
			settings.SetValue("numResizeWidth", this.numResizeWidth.Value.ToString());
			
			settings.SetValue("chkConvert", this.chkConvert.Checked.ToString());
			settings.SetValue("cmbConvert", this.cmbConvert.SelectedItem.ToString());
			
			settings.SetValue("chkRename", this.chkRename.Checked.ToString());
			settings.SetValue("txtRenameBase", this.txtRenameBase.Text);
			settings.SetValue("numRenamePad", this.numRenamePad.Value.ToString());
			
			settings.SetValue("chkThumbnails", this.chkThumbnails.Checked.ToString());
			settings.SetValue("chkThumbProportional", this.chkThumbProportional.Checked.ToString());
			settings.SetValue("numThumbX", this.numThumbX.Value.ToString());
			settings.SetValue("numThumbY", this.numThumbY.Value.ToString());
			settings.Save();
			settings.Close();
			settings = null;
		}
		
		private void LoadSettings_Click(object sender, System.EventArgs e) {
			LoadSettingsForm dialog = new LoadSettingsForm(this.settingsDir);
			dialog.ShowDialog(this);
			if(dialog.DialogResult == System.Windows.Forms.DialogResult.OK) {
				LoadSettings(dialog.SelectedFilePath);
			}
		}
		
		private void LoadSettings(System.String path) {
			// A missing file changes nothing.
			if(System.IO.File.Exists(path)) {
				ConfigFiles.XmlConfigReader settings = new ConfigFiles.XmlConfigReader(path);
				this.rdbCopy.Checked = (System.Boolean)settings.GetValue("rdbCopy", typeof(System.Boolean));
				this.rdbMove.Checked = (System.Boolean)settings.GetValue("rdbMove", typeof(System.Boolean));
				this.chkJpeg.Checked = (System.Boolean)settings.GetValue("chkJpeg", typeof(System.Boolean));
				this.chkBmp.Checked = (System.Boolean)settings.GetValue("chkBmp", typeof(System.Boolean));
				this.chkTiff.Checked = (System.Boolean)settings.GetValue("chkTiff", typeof(System.Boolean));
				this.chkPng.Checked = (System.Boolean)settings.GetValue("chkPng", typeof(System.Boolean));
				// Setting the path texts fires their TextChanged handlers, which refresh startDir
				// and endDir.
				this.txtStartDir.Text = (System.String)settings.GetValue("txtStartDir", typeof(System.String));
				this.txtEndDir.Text = (System.String)settings.GetValue("txtEndDir", typeof(System.String));
				this.chkOverwrite.Checked = (System.Boolean)settings.GetValue("chkOverwrite", typeof(System.Boolean));
				this.chkPreserveFolders.Checked = (System.Boolean)settings.GetValue("chkPreserveFolders", typeof(System.Boolean));
				this.chkRecurse.Checked = (System.Boolean)settings.GetValue("chkRecurse", typeof(System.Boolean));
				this.chkSimulate.Checked = (System.Boolean)settings.GetValue("chkSimulate", typeof(System.Boolean));
				this.chkNameFilter.Checked = (System.Boolean)settings.GetValue("chkNameFilter", typeof(System.Boolean));
				System.String filterType = (System.String)settings.GetValue("cmbFilterType", typeof(System.String));
				// A stored value that is absent or isn't one of the items keeps the current
				// selection.
				if(filterType != null && this.cmbFilterType.Items.Contains(filterType)) {
					this.cmbFilterType.SelectedItem = filterType;
				}
				this.txtNameFilter.Text = (System.String)settings.GetValue("txtNameFilter", typeof(System.String));
				this.chkResize.Checked = (System.Boolean)settings.GetValue("chkResize", typeof(System.Boolean));
				this.chkResizeProportional.Checked = (System.Boolean)settings.GetValue("chkResizeProportional", typeof(System.Boolean));
				this.chkResizeUseHeight.Checked = (System.Boolean)settings.GetValue("chkResizeUseHeight", typeof(System.Boolean));
				this.chkResizeUseWidth.Checked = (System.Boolean)settings.GetValue("chkResizeUseWidth", typeof(System.Boolean));
				// The stored number becomes the box's Value, which throws if it lies outside the
				// range set in InitializeComponent, such as a thumbnail size of 0 against the
				// minimum of 1.
				this.numResizeHeight.Value = (System.Int32)settings.GetValue("numResizeHeight", typeof(System.Int32));
				this.numResizeWidth.Value = (System.Int32)settings.GetValue("numResizeWidth", typeof(System.Int32));
				this.chkConvert.Checked = (System.Boolean)settings.GetValue("chkConvert", typeof(System.Boolean));
				System.String convertFormat = (System.String)settings.GetValue("cmbConvert", typeof(System.String));
				if(convertFormat != null && this.cmbConvert.Items.Contains(convertFormat)) {
					this.cmbConvert.SelectedItem = convertFormat;
				}
				this.chkRename.Checked = (System.Boolean)settings.GetValue("chkRename", typeof(System.Boolean));
				this.txtRenameBase.Text = (System.String)settings.GetValue("txtRenameBase", typeof(System.String));
				this.numRenamePad.Value = (System.Int32)settings.GetValue("numRenamePad", typeof(System.Int32));
				this.chkThumbnails.Checked = (System.Boolean)settings.GetValue("chkThumbnails", typeof(System.Boolean));
				this.chkThumbProportional.Checked = (System.Boolean)settings.GetValue("chkThumbProportional", typeof(System.Boolean));
				this.numThumbX.Value = (System.Int32)settings.GetValue("numThumbX", typeof(System.Int32));
				this.numThumbY.Value = (System.Int32)settings.GetValue("numThumbY", typeof(System.Int32));
				settings.Close();
				settings = null;
			}
		}
		
		private void ViewThumbnails(object sender, System.EventArgs e) {
			// Reads the box text, not startDir; the viewer is shown before LoadThumbnails is
			// called.
			if(System.IO.Directory.Exists(this.txtStartDir.Text)) {
				ThumbnailsForm viewer = new ThumbnailsForm(this.txtStartDir.Text, this.chkRecurse.Checked);
				viewer.Show();
				viewer.LoadThumbnails();
			} else {
				System.Windows.Forms.MessageBox.Show("The directory does not exist. Please choose another.");
			}
		}
		
		private void mnuAboutProgram_Click(object sender, System.EventArgs e) {
			AboutForm about = new AboutForm(this.appName, this.appVersion);
			about.ShowDialog();
		}
		
		private void mnuRegister_Click(object sender, System.EventArgs e) {
			A1.B1 registration = new A1.B1();
			// A new E0 is created and handed to the dialog on each click; the constructor's
			// instance was local and isn't reused.
			global::A0.E0 license = new global::A0.E0();
			registration.A1(license);
			registration.ShowDialog();
		}
		
		private void mnuHelpContents_Click(object sender, System.EventArgs e) {
			try {
				System.Diagnostics.Process helpProcess = new System.Diagnostics.Process();
				helpProcess.EnableRaisingEvents = false;
				// Any failure to start the page or xdg-open, such as a missing file, ends in the
				// single message below.
				helpProcess.StartInfo.FileName = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "help", "index.htm");
				if(System.Environment.OSVersion.Platform == System.PlatformID.Unix) {
					// Mono does not hand documents to the desktop's opener: ask xdg-open for the page
					helpProcess.StartInfo.Arguments = "\"" + helpProcess.StartInfo.FileName + "\"";
					helpProcess.StartInfo.FileName = "xdg-open";
				}
				helpProcess.Start();
			} catch(System.Exception) {
				System.Windows.Forms.MessageBox.Show("Couldn't open help file.");
			}
		}
		
		protected override void Dispose(bool disposing) {
			try {
				// Saves the current control state under the same relative name the constructor
				// loads, before components are disposed, so the controls can still be read.
				SaveSettings("_lastsettings.xml");
			} catch(System.Exception) {
				// the program still closes when the last settings can't be written
			}
			if(disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void btnProcess_Click(object sender, System.EventArgs e) {
			// Cancel becomes available and Process is disabled before the worker starts, so a
			// second run can't begin until ProcessingEnded.
			this.btnCancel.Enabled = true;
			this.btnProcess.Enabled = false;
			this.processThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.ProcessImages));
			this.processThread.Start();
			// Spins until the worker is running, so the watcher below can't see a not-yet-started
			// thread as finished and end at once.
			while(!this.processThread.IsAlive) {
				;
			}
			this.watchThread = new System.Threading.Thread(new System.Threading.ThreadStart(WaitForProcessing));
			this.watchThread.Start();
		}
		
		private void WaitForProcessing() {
			// Busy-waits without sleeping for the worker to end, including after Abort, then hands
			// ProcessingEnded to the window thread.
			while(this.processThread.IsAlive) {
				;
			}
			this.OnWindowThread(new System.Windows.Forms.MethodInvoker(this.ProcessingEnded));
		}
		
		private void btnCancel_Click(object sender, System.EventArgs e) {
			try {
				// Any exception from Abort is swallowed, and the text and buttons are reset
				// straight away; the watcher calls ProcessingEnded again when the worker ends,
				// setting the same states.
				this.processThread.Abort();
			} catch {}
			this.lblResult.Text = "Processing canceled.";
			this.ProcessingEnded();
		}
		
		// runs a change of the window on its own thread; once the window is closed, a run that goes on changes nothing
		private void OnWindowThread(System.Delegate method, params object[] args) {
			if(this.IsHandleCreated) {
				this.BeginInvoke(method, args);
			}
		}
		
		/// <summary>
		/// Resets the buttons and opens the log; after a cancel it may run twice, which changes
		/// nothing.
		/// </summary>
		private void ProcessingEnded() {
			this.btnCancel.Enabled = false;
			this.btnProcess.Enabled = true;
			this.logForm.Show();
		}
	}
}
