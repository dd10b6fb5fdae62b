/*
 * Loads one image file, keeping its original bytes and a decoded image, lets callers resize or
 * re-encode the image, then writes the result into a folder under the current name and extension.
 * Edits set a changed flag, which Write uses to choose between writing the original bytes and
 * encoding the image. Each step replaces the message that GetMessage returns, so read it after
 * each step. SetSimulate, Resize and Convert must come before CopyTo or MoveTo, and Close comes
 * last.
 */
namespace LivingImage {
	
	public class ImageFile {
		private string filePath;
		private byte[] data;
		private System.Drawing.Image image;
		private System.Drawing.Imaging.ImageFormat format;
		private string extension;
		private string name;
		private bool changed;
		private bool simulate;
		private bool overwrite;
		/// <summary>
		/// JPEG quality given to the encoder, used only when a changed image is saved as JPEG.
		/// </summary>
		private int quality = 70;
		private string message = "";
		
		public ImageFile(string filePath) {
			this.filePath = filePath;
			this.data = System.IO.File.ReadAllBytes(filePath);
			this.image = System.Drawing.Image.FromStream(new System.IO.MemoryStream(this.data));
			this.format = this.image.RawFormat;
			this.extension = System.IO.Path.GetExtension(filePath);
			this.name = System.IO.Path.GetFileNameWithoutExtension(filePath);
		}
		
		public void SetSimulate(bool simulate) {
			this.simulate = simulate;
		}
		
		public void SetOverwrite(bool overwrite) {
			this.overwrite = overwrite;
		}
		
		/// <summary>
		/// Takes the smaller ratio among the positive limits, so the image fits within both. For
		/// example, 1200x1600 with limits 640 and 480 gives ratios 0.533 and 0.3, so the result is
		/// 360x480. With neither limit positive, the scale stays 1.
		/// </summary>
		public void ResizeProportionally(int width, int height) {
			double scale = 1;
			if(width > 0) {
				scale = (double) width / this.image.Width;
			}
			if(height > 0 && (width <= 0 || (double) height / this.image.Height < scale)) {
				scale = (double) height / this.image.Height;
			}
			this.Resize((int) System.Math.Round(this.image.Width * scale), (int) System.Math.Round(this.image.Height * scale));
		}
		
		/// <summary>
		/// A non-positive side keeps its current size, so Resize(800, 0) on a 1600x1200 image gives
		/// 800x1200, and the aspect ratio is not kept.
		/// </summary>
		public void Resize(int width, int height) {
			if(width <= 0) {
				width = this.image.Width;
			}
			if(height <= 0) {
				height = this.image.Height;
			}
			System.Drawing.Bitmap resized = new System.Drawing.Bitmap(width, height);
			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(resized)) {
				graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				graphics.DrawImage(this.image, 0, 0, width, height);
			}
			// The old image is disposed only after it has been drawn into the new bitmap.
			this.image.Dispose();
			this.image = resized;
			this.changed = true;
			this.message = "Resized to " + width + "x" + height + ".";
		}
		
		public void SetQuality(int level) {
			this.quality = level;
		}
		
		public void Convert(System.Drawing.Imaging.ImageFormat format) {
			if(!this.changed) {
				// the image as loaded keeps its palette and tags, which not every encoder takes; Resize already drew a plain one
				System.Drawing.Bitmap copy = new System.Drawing.Bitmap(this.image);
				this.image.Dispose();
				this.image = copy;
			}
			this.format = format;
			if(format.Equals(System.Drawing.Imaging.ImageFormat.Jpeg)) {
				this.extension = ".jpg";
			} else if(format.Equals(System.Drawing.Imaging.ImageFormat.Gif)) {
				this.extension = ".gif";
			} else if(format.Equals(System.Drawing.Imaging.ImageFormat.Png)) {
				this.extension = ".png";
			} else if(format.Equals(System.Drawing.Imaging.ImageFormat.Bmp)) {
				this.extension = ".bmp";
			} else {
				// Any format not matched above is given .tif.
				this.extension = ".tif";
			}
			this.changed = true;
			// Substring(1) drops the dot, giving for example "Converted to JPG.".
			this.message = "Converted to " + this.extension.Substring(1).ToUpper() + ".";
		}
		
		public void SetName(string name) {
			this.name = name;
		}
		
		public string GetName() {
			return this.name;
		}
		
		public void CopyTo(string folder, bool overwrite) {
			this.Write(folder, overwrite, "Copied to ", "Would copy to ");
		}
		
		public void MoveTo(string folder, bool overwrite) {
			// Write returns false when it skips or simulates, so the source is deleted only after
			// a real write.
			if(this.Write(folder, overwrite, "Moved to ", "Would move to ")) {
				System.IO.File.Delete(this.filePath);
			}
		}
		
		public string GetMessage() {
			return this.message;
		}
		
		public void Close() {
			this.image.Dispose();
			this.data = null;
		}
		
		/// <summary>
		/// Stores the overwrite argument and builds the target from the current name and extension.
		/// The check for an existing target runs before the simulate check, so a simulated run
		/// still reports skips.
		/// </summary>
		private bool Write(string folder, bool overwrite, string done, string simulated) {
			this.SetOverwrite(overwrite);
			string target = System.IO.Path.Combine(folder, this.name + this.extension);
			if(System.IO.File.Exists(target) && !this.overwrite) {
				this.message = "Skipped: " + target + " exists.";
				return false;
			}
			if(this.simulate) {
				this.message = simulated + target + ".";
				return false;
			}
			// An unedited file is written byte for byte from the loaded data, with no re-encoding.
			if(!this.changed) {
				System.IO.File.WriteAllBytes(target, this.data);
			} else if(this.format.Equals(System.Drawing.Imaging.ImageFormat.Jpeg)) {
				System.Drawing.Imaging.EncoderParameters parameters = new System.Drawing.Imaging.EncoderParameters(1);
				parameters.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long) this.quality);
				this.image.Save(target, this.JpegCodec(), parameters);
			} else {
				this.image.Save(target, this.format);
			}
			this.message = done + target + ".";
			return true;
		}
		
		/// <summary>
		/// Returns the first installed encoder whose format ID is JPEG's, or null when none
		/// matches.
		/// </summary>
		private System.Drawing.Imaging.ImageCodecInfo JpegCodec() {
			foreach (System.Drawing.Imaging.ImageCodecInfo codec in System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders()) {
				if(codec.FormatID == System.Drawing.Imaging.ImageFormat.Jpeg.Guid) {
					return codec;
				}
			}
			return null;
		}
	}
}
