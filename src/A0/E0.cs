/*
 * Wraps the license base class: the constructor sets its Rijn cipher, and the methods expose key
 * loading, verification, type and expiry.
 */
namespace A0 {
	
	public class E0 : Licensing.License {
		
		public E0() {
			this.Rijn = new Licensing.RijndaelCipher("LivingImage licence keys of ZendaTec", "ZendaTec LivingImage", "SHA1", 2, "L1v1ngIm@geZT2k6", 256);
		}
		
		public void L2() {
			this.loadKey();
		}
		
		public bool K2() {
			return this.verifyLicense();
		}
		
		public string E2() {
			return this.LicenseType;
		}
		
		public System.DateTime G2() {
			return this.LicenseExpiration;
		}
	}
}
