using System;
using System.Text;
using System.Reflection;
using System.Security.Cryptography;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace Licensing {
	/// <summary>
	/// Holds application name, major version, type and expiration, stored in the registry as one
	/// encrypted pipe-separated string.
	/// </summary>
	public class License {
		protected RijndaelCipher rijn = new RijndaelCipher();

		protected string application = "Application";
		protected int majorVersion = 1;
		protected string licenseType = "install";
		protected DateTime licenseExpiration = DateTime.Now;

		/// <summary>
		/// Name and version come from whichever assembly constructs this instance, and the
		/// expiration defaults to one month from now.
		/// </summary>
		public License() {
			// get application information
			AssemblyName assemName = Assembly.GetCallingAssembly().GetName();
			application = assemName.Name;
			majorVersion = getMajorVersion(assemName.Version.ToString());

			licenseExpiration = DateTime.Now.AddMonths( 1 );
		}

		public License( string keyApplicaiton, int keyMajorVersion, string keyLicenseType, DateTime keyLicenseExpiration ) {
			application = keyApplicaiton;
			majorVersion = keyMajorVersion;
			licenseType = keyLicenseType;
			licenseExpiration = keyLicenseExpiration;
		}

		public string Application {
			get {
				return application;
			}
			set {
				application = value;
			}
		}

		public int MajorVersion {
			get {
				return majorVersion;
			}
			set {
				majorVersion = value;
			}
		}

		public string LicenseType {
			get {
				return licenseType;
			}
			set {
				licenseType = value;
			}
		}

		public DateTime LicenseExpiration {
			get {
				return licenseExpiration;
			}
			set {
				licenseExpiration = value;
			}
		}

		public RijndaelCipher Rijn {
			get {
				return rijn;
			}
			set {
				rijn = value;
			}
		}

		/// <summary>
		/// Check the status of this license
		/// </summary>
		/// <returns>true if license is valid, false if license is expired, appversion has changed or product does not match</returns>
		public bool verifyLicense() {
			// get application verion
			AssemblyName assemName = Assembly.GetCallingAssembly().GetName();
			// make sure the application calling the license is correct
			if (assemName.Name != application) {
				return false;
			}

			// verify major version number is valid (step 1)
			// verify license type and expiration (step 2)
			switch (licenseType.ToLower()) {
				case "version":
					// Only the major version must match for a version license, and its expiration
					// is never checked.
					if (getMajorVersion(assemName.Version.ToString()) != majorVersion) {
						return false;
					}
					break;
				case "permanent":
					break;
				case "trial":
				// Trial licenses and any unrecognized type are judged by expiration date alone.
				default:
					if (licenseExpiration < DateTime.Now) {
						return false;
					}
					break;
			}

			return true;
		}

		/// <summary>
		/// Load the license key from the registry
		/// </summary>
		public void loadKey() {
			RegistryAccess.RegistryHelper reg = new RegistryAccess.RegistryHelper();
			string regValue;
			
			// get the license key from the registry
			regValue = reg.getValue( "LicenseKey", "error" );
			// getValue returns the default "error" when the value is absent or unreadable, so
			// either case produces a new trial key, which is also saved.
			if (regValue == "error") {
				// no key found, create a trial key
				regValue = generateTrialKey();
			}
			reg = null;

			// decrypt the license key and assign key values.
			assignKeyValues( regValue );
		}

		/// <summary>
		/// Decrypt and assign a license key
		/// </summary>
		/// <param name="encKey"></param>
		public void assignKeyValues( string encKey ) {
			// decrypt key
			string decKey = rijn.Decrypt( encKey );

			// The field order is application|majorVersion|licenseType|expiration, matching saveKey
			// and generateTrialKey; fewer than four parts throws IndexOutOfRangeException.
			string[] arrKeyPart = decKey.Split( '|' );

			// assign license key
			application = arrKeyPart[0];
			majorVersion = Convert.ToInt32( arrKeyPart[1] );
			licenseType = arrKeyPart[2];
			// The date is parsed with the current culture, the same culture that formatted it when
			// it was written.
			licenseExpiration = DateTime.Parse( arrKeyPart[3] );
		}

		/// <summary>
		/// Save the license key to the registry
		/// </summary>
		public void saveKey() {
			// create a license key
			string encKey = rijn.Encrypt(
				application + "|" +
				majorVersion + "|" +
				licenseType + "|" +
				licenseExpiration );

			// save license key to registry
			RegistryAccess.RegistryHelper reg = new RegistryAccess.RegistryHelper();
			reg.setValue( "LicenseKey", encKey );
			reg = null;
		}

		private int getMajorVersion( string stringVersion ) {
			return Convert.ToInt32( stringVersion.Substring( 0, stringVersion.IndexOf( '.' ) ) );
		}

		/// <summary>
		/// Overwrites this instance's fields and the registry value with a one-month trial for the
		/// calling assembly, then returns the encrypted key.
		/// </summary>
		public string generateTrialKey() {
			// get license key
			AssemblyName assemName = Assembly.GetCallingAssembly().GetName();
			application = assemName.Name;
			majorVersion = getMajorVersion(assemName.Version.ToString());
			licenseType = "trial";
			licenseExpiration = DateTime.Now.AddMonths(1);
			string encKeyValue = application + "|" + majorVersion.ToString() + "|" + licenseType + "|" + licenseExpiration.ToShortDateString();
			string encKey = rijn.Encrypt( encKeyValue );

			// save license key to registry
			RegistryAccess.RegistryHelper reg = new RegistryAccess.RegistryHelper();
			reg.setValue( "LicenseKey", encKey );
			reg = null;

			return encKey;
		}

		public bool activateZendaTecLicense( string euser, string epass ) {
			AssemblyName assemName = Assembly.GetCallingAssembly().GetName();

			try {
				WebClient w = new WebClient();
				UTF8Encoding uEnc = new UTF8Encoding();
				string strLicense = (
					uEnc.GetString(
					w.DownloadData(
					"http://www.zendatec.example/license/activate/" +
					"?username=" + Uri.EscapeDataString( euser ?? "" ) +
					"&password=" + Uri.EscapeDataString( epass ?? "" ) +
					"&app=" + assemName.Name +
					"&version=" + getMajorVersion(assemName.Version.ToString()) +
					"&computername=" + Environment.MachineName
					)
					)
					);

				XmlDocument xDoc = new XmlDocument();
				// With no resolver, external entities and DTDs named in the response are not
				// fetched.
				xDoc.XmlResolver = null;
				xDoc.LoadXml( strLicense );

				XmlNode keyNode = xDoc.SelectSingleNode( "/response/key" );
				string strKey = keyNode.InnerText;

				XmlNode statusNode = xDoc.SelectSingleNode( "/response/status" );
				string strStatus = statusNode.InnerText;

				XmlNode typeNode = xDoc.SelectSingleNode( "/response/licenseType" );
				licenseType = typeNode.InnerText;

				// A missing or unparsable expiration falls back to 1 January 1900, which a trial
				// check treats as already expired.
				try {
					XmlNode expireNode = xDoc.SelectSingleNode( "/response/licenseExpiration" );
					licenseExpiration = DateTime.Parse( expireNode.InnerText );
				}
				catch {
					licenseExpiration = DateTime.Parse( "1/1/1900" );
				}

				XmlNode messageNode = xDoc.SelectSingleNode( "/response/message" );
				string strMessage = messageNode.InnerText;

				XmlNode commandNode = xDoc.SelectSingleNode( "/response/command" );
				string strCommand = commandNode.InnerText;

				// Only the exact command "Activate" saves, writing this instance's application and
				// version with the type and expiration just read from the response.
				if (strCommand == "Activate") {
					try {
						saveKey();
						MessageBox.Show( "Your license has been activated. \nThank you for purchasing ZendaTec software." );
						return true;
					}
					catch (Exception ex) {
						MessageBox.Show( ex.ToString() );
						return false;
					}
				}
				else {
					MessageBox.Show( "A license could not be activated for that username and password. \nPlease contact ZendaTec.example support for help." );
					return false;
				}
			}
			catch {
				// Network errors, malformed XML and missing nodes (InnerText on a null node
				// throws) all end here with false.
				MessageBox.Show( "There was an error while activating your license.\nMake sure your internet connection is active.\nPlease contact ZendaTec.example support for help." );
				return false;
			}
		}
	}
}
