namespace A0 {
	
	public class Program {
		[System.STAThread]
		static void Main() {
			System.Windows.Forms.Application.Run(new B0());
		}
	}
}
