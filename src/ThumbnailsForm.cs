/*
 * Window that fills a scrolling flow panel with 96-pixel previews of a folder's image files,
 * including its subfolders when asked. The constructor loads nothing; a caller must run
 * LoadThumbnails, which adds one captioned panel per readable image.
 */
namespace LivingImage {
	
	public class ThumbnailsForm : System.Windows.Forms.Form {
		private System.Windows.Forms.FlowLayoutPanel pnlThumbnails;
		private string folder;
		private bool recursive;
		
		public ThumbnailsForm(string folder, bool recursive) {
			InitializeComponent();
			this.folder = folder;
			this.recursive = recursive;
			this.Text = "Thumbnails of " + folder;
		}
		
		private void InitializeComponent() {
			this.pnlThumbnails = new System.Windows.Forms.FlowLayoutPanel();
			this.SuspendLayout();
			this.pnlThumbnails.AutoScroll = true;
			this.pnlThumbnails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlThumbnails.Name = "pnlThumbnails";
			this.ClientSize = new System.Drawing.Size(560, 400);
			this.Controls.Add(this.pnlThumbnails);
			this.Name = "ThumbnailsForm";
			this.ResumeLayout(false);
		}
		
		public void LoadThumbnails() {
			System.IO.SearchOption searchOption = this.recursive ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly;
			string[] filePaths = System.IO.Directory.GetFiles(this.folder, "*", searchOption);
			System.Array.Sort(filePaths);
			foreach (string filePath in filePaths) {
				// Extensions are matched ignoring case, and other files are never opened.
				switch (System.IO.Path.GetExtension(filePath).ToLower()) {
					case ".bmp": case ".jpg": case ".jpeg": case ".png": case ".gif": case ".tif": case ".tiff":
						this.AddThumbnail(filePath);
						break;
				}
			}
		}
		
		private void AddThumbnail(string filePath) {
			System.Drawing.Bitmap thumbnail;
			try {
				// The thumbnail is a separate bitmap, so disposing the source here releases the
				// file.
				using (System.Drawing.Image image = System.Drawing.Image.FromFile(filePath)) {
					// Scales the longer side to 96 and enlarges small images too: 1600x1200 gives
					// min(0.06, 0.08) = 0.06, so 96x72, and 40x30 gives 2.4, also 96x72.
					double scale = System.Math.Min(96.0 / image.Width, 96.0 / image.Height);
					// Max keeps each side at least one pixel wide; for example, 1000x1 would
					// otherwise truncate to 96x0.
					thumbnail = new System.Drawing.Bitmap(image, System.Math.Max(1, (int) (image.Width * scale)), System.Math.Max(1, (int) (image.Height * scale)));
				}
			} catch(System.Exception) {
				// A file that cannot be decoded gets no panel and raises no error.
				return;
			}
			System.Windows.Forms.Panel item = new System.Windows.Forms.Panel();
			item.Size = new System.Drawing.Size(112, 124);
			System.Windows.Forms.PictureBox picture = new System.Windows.Forms.PictureBox();
			picture.Bounds = new System.Drawing.Rectangle(8, 4, 96, 96);
			picture.Image = thumbnail;
			picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			System.Windows.Forms.Label name = new System.Windows.Forms.Label();
			name.Bounds = new System.Drawing.Rectangle(0, 102, 112, 20);
			name.Text = System.IO.Path.GetFileName(filePath);
			name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			item.Controls.Add(picture);
			item.Controls.Add(name);
			this.pnlThumbnails.Controls.Add(item);
		}
	}
}
