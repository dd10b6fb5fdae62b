namespace A2 {
	
	public class C2 {
		private string path;
		private string directory;
		
		public C2(string path, A2 kind) {
			this.path = path.Replace("\\\\", "\\");
		}
		
		public void O2() {
			this.directory = System.IO.Path.GetDirectoryName(this.path);
		}
		
		public string H2() {
			return this.directory;
		}
	}
}
