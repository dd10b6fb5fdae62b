/*
 * Dialog listing the sorted names, without extension, of the .xml files in a settings folder; if
 * the folder is missing, the list stays empty.
 */
namespace LivingImage {
	
	public class LoadSettingsForm : System.Windows.Forms.Form {
		private System.Windows.Forms.ListBox lstSettings;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private string settingsDir;
		
		public LoadSettingsForm(string settingsDir) {
			InitializeComponent();
			this.settingsDir = settingsDir;
			if(System.IO.Directory.Exists(settingsDir)) {
				foreach (string filePath in System.IO.Directory.GetFiles(settingsDir, "*.xml")) {
					this.lstSettings.Items.Add(System.IO.Path.GetFileNameWithoutExtension(filePath));
				}
			}
		}
		
		private void InitializeComponent() {
			this.lstSettings = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lstSettings.Location = new System.Drawing.Point(8, 8);
			this.lstSettings.Name = "lstSettings";
			this.lstSettings.Size = new System.Drawing.Size(248, 134);
			this.lstSettings.Sorted = true;
			this.lstSettings.TabIndex = 0;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(96, 152);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(181, 152);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(264, 184);
			this.Controls.Add(this.lstSettings);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoadSettingsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Load Settings";
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Rebuilds the full path by appending .xml to the chosen name, and returns null when
		/// nothing is selected.
		/// </summary>
		public string SelectedFilePath {
			get {
				if(this.lstSettings.SelectedItem == null) {
					return null;
				}
				return System.IO.Path.Combine(this.settingsDir, this.lstSettings.SelectedItem + ".xml");
			}
		}
	}
}
