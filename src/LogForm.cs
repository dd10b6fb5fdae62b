/*
 * Log window that other threads may write to: each public call re-posts itself to the window's
 * thread with BeginInvoke, and a user close only hides the window so it can be shown again.
 */
namespace LivingImage {
	
	public class LogForm : System.Windows.Forms.Form {
		private System.Windows.Forms.ListBox lstLog;
		
		public LogForm() {
			InitializeComponent();
			// Creating the handle here lets InvokeRequired and BeginInvoke work for calls from
			// other threads before the window is first shown.
			this.CreateHandle();
		}
		
		private void InitializeComponent() {
			this.lstLog = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			this.lstLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstLog.HorizontalScrollbar = true;
			this.lstLog.IntegralHeight = false;
			this.lstLog.Name = "lstLog";
			this.lstLog.TabIndex = 0;
			this.ClientSize = new System.Drawing.Size(560, 320);
			this.Controls.Add(this.lstLog);
			this.Name = "LogForm";
			this.Text = "Execution Log";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LogForm_FormClosing);
			this.ResumeLayout(false);
		}
		
		public void Clear() {
			if(this.InvokeRequired) {
				this.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.Clear));
			} else {
				this.lstLog.Items.Clear();
			}
		}
		
		public void AddLine(string text) {
			this.AddLine(text, 0);
		}
		
		public void AddLine(string text, int level) {
			if(this.InvokeRequired) {
				this.BeginInvoke(new System.Action<string, int>(this.AddLine), text, level);
			} else {
				// Each level adds four spaces, so level 1 gives "    text".
				this.lstLog.Items.Add(new System.String(' ', level * 4) + text);
			}
		}
		
		protected override void SetVisibleCore(bool value) {
			if(this.InvokeRequired) {
				this.BeginInvoke(new System.Action<bool>(this.SetVisibleCore), value);
			} else {
				base.SetVisibleCore(value);
			}
		}
		
		private void LogForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
			if(e.CloseReason == System.Windows.Forms.CloseReason.UserClosing) {
				e.Cancel = true;
				this.Hide();
			}
		}
	}
}
