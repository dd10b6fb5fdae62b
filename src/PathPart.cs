/*
 * Enumeration with one member, the kind that PathInfo's constructor takes.
 */
namespace LivingImage {
	
	public enum PathPart {
		DIRECTORY
	}
}
