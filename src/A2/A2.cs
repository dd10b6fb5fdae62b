namespace A2 {
	
	public enum A2 {
		DIRECTORY
	}
}
