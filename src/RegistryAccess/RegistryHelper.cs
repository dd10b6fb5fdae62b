using Microsoft.Win32;
using System.Reflection;

namespace RegistryAccess
{
	/// <summary>
	/// This class provides an easy way to read/write key values to windows registry
	/// </summary>
	public class RegistryHelper
	{
		private string company;
		private string application;

		/// <summary>
		/// The name comes from the assembly containing RegistryHelper, not the caller, so default
		/// instances share one path.
		/// </summary>
		public RegistryHelper()
		{
			// set registry to ZendaTec
			//           HKEY_CURRENT_USER\Software
			company = "ZendaTec";

			// default application to the executing assembly
			application = Assembly.GetExecutingAssembly().GetName().Name;
		}

		public RegistryHelper(string pCompany, string pApplication)
		{
			// reads/writes registry to
			//           HKEY_CURRENT_USER\Software
			company = pCompany;

			application = pApplication;
		}

		/// <summary>
		/// reads from the HKCU/Software/appCompany/appName/key
		/// </summary>
		public string getValue(string key, string defaultValue)
		{
			RegistryKey k;
			string keyValue;
			try
			{
				// try to get the value
				k = Registry.CurrentUser;
				// Opened writable. A missing key yields null, and the resulting exception is
				// swallowed below, returning defaultValue.
				RegistryKey sk1 = k.OpenSubKey("Software\\" + company + "\\" + application, true);
				foreach (string Keyname in sk1.GetValueNames())
				{
					if (Keyname == key)
					{
						// A non-string value throws InvalidCastException here, which also yields
						// defaultValue.
						keyValue = (string)sk1.GetValue(Keyname);
						return keyValue;
					}
				}
			}
			catch
			{
				// error loading registry key
			}
			return defaultValue;
		}

		/// <summary>
		/// writes to the HKCU/Software/appCompany/appName
		/// creates Software if it doesn't exist
		/// creates company if it doesn't exist
		/// creates appName if it doesn't exist
		/// </summary>
		public void setValue(string key, string stringValue)
		{
			RegistryKey k;
			RegistryKey newKey;

			k = Registry.CurrentUser;

			k.CreateSubKey("Software");
			k.CreateSubKey("Software\\" + company);

			// CreateSubKey opens an existing key rather than failing, so repeated calls reuse it.
			newKey = k.CreateSubKey("Software\\" + company + "\\" + application);
			newKey.SetValue(key, stringValue);
		}

		private void showMessage(string msg)
		{
			System.Windows.Forms.MessageBox.Show(msg);
		}

	}
}
