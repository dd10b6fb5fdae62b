/*
 * Keeps a path with doubled backslashes collapsed to one; GetDirectory returns null until
 * FindDirectory has run.
 */
namespace LivingImage {
	
	public class PathInfo {
		private string path;
		private string directory;
		
		public PathInfo(string path, PathPart kind) {
			this.path = path.Replace("\\\\", "\\");
		}
		
		public void FindDirectory() {
			this.directory = System.IO.Path.GetDirectoryName(this.path);
		}
		
		public string GetDirectory() {
			return this.directory;
		}
	}
}
