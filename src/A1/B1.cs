/*
 * Registration dialog that collects a user name and password, and sets its result to OK only when
 * the license given through A1 activates with them.
 */
namespace A1 {
	
	public class B1 : System.Windows.Forms.Form {
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Button btnRegister;
		private System.Windows.Forms.Button btnCancel;
		private Licensing.License license;
		
		public B1() {
			InitializeComponent();
		}
		
		private void InitializeComponent() {
			this.lblUser = new System.Windows.Forms.Label();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.btnRegister = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblUser.Location = new System.Drawing.Point(8, 16);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(72, 16);
			this.lblUser.Text = "User Name";
			this.txtUser.Location = new System.Drawing.Point(88, 12);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(160, 20);
			this.txtUser.TabIndex = 0;
			this.lblPassword.Location = new System.Drawing.Point(8, 48);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(72, 16);
			this.lblPassword.Text = "Password";
			this.txtPassword.Location = new System.Drawing.Point(88, 44);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(160, 20);
			this.txtPassword.TabIndex = 1;
			this.btnRegister.Location = new System.Drawing.Point(88, 80);
			this.btnRegister.Name = "btnRegister";
			this.btnRegister.TabIndex = 2;
			this.btnRegister.Text = "Register";
			this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(173, 80);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnRegister;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(264, 116);
			this.Controls.Add(this.lblUser);
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.btnRegister);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "B1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Register the Program";
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Must precede showing the dialog; Register uses this license.
		/// </summary>
		public void A1(Licensing.License license) {
			this.license = license;
		}
		
		private void btnRegister_Click(object sender, System.EventArgs e) {
			// A failed activation leaves DialogResult unchanged, so the dialog stays open.
			if(this.license.activateZendaTecLicense(this.txtUser.Text, this.txtPassword.Text)) {
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		}
	}
}
