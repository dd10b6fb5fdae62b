using System;
using System.Configuration;
using System.Xml;
using System.IO;

namespace ConfigFiles
{
	/// <summary>
	/// This class provides an easy way to read key values from xml configuration files
	/// </summary>
	public class XmlConfigReader : AppSettingsReader
	{
		private XmlDocument xmldoc;
		private XmlNode xmlnode;
		private string strFileName;		

		/// <summary>
		/// Uses the entry assembly's own config: for an assembly named Foo, Load reads
		/// "Foo.exe.config".
		/// </summary>
		public XmlConfigReader()
		{
			xmldoc = new XmlDocument();

			strFileName = "app.config";
			Load();
		}

		public XmlConfigReader(string aFilePath)
		{
			// A missing file is created with an empty configuration root, so the document loaded
			// next has an element to add settings to.
			if (!File.Exists(aFilePath))
			{
				StreamWriter f = File.CreateText(aFilePath);
				f.WriteLine("<?xml version=\"1.0\" standalone=\"yes\"?>");
				f.WriteLine("<configuration>");
				f.WriteLine("</configuration>");
				f.WriteLine("");
				f.Close();
			}

			strFileName = aFilePath;

			xmldoc = new XmlDocument();


			Load(strFileName);
		}

		/// <summary>
		/// Path to Xml Configuration File
		/// </summary>
		public string FilePath
		{
			get { return strFileName; }
			// Changing the path does not reload; it only moves where Save and Load() look.
			set { strFileName = value; }
		}

		/// <summary>
		/// Load default configuration file,i.e. Application configuration file 
		/// Application configuration file set from the web.config or app.config
		/// for the application
		/// </summary>
		protected virtual void Load()
		{
			// Only the exact names "app.config" and "web.config" are mapped; any other path is
			// loaded as given.
			if (strFileName.Equals("app.config"))
			{
				strFileName = System.Reflection.Assembly.GetEntryAssembly().GetName().Name + ".exe.config";
			}
			else if (strFileName.Equals("web.config"))
			{
				strFileName = System.Web.HttpContext.Current.Server.MapPath("web.config");
			}

			xmldoc.Load(strFileName);
		}

		/// <summary>
		/// Load configuration file from a path
		/// </summary>
		protected virtual void Load(string aFilePath)
		{
			if (aFilePath.Equals("app.config"))
			{
				strFileName = System.Reflection.Assembly.GetEntryAssembly().GetName().Name + ".exe.config";
			}
			else if (aFilePath.Equals("web.config"))
			{
				strFileName = System.Web.HttpContext.Current.Server.MapPath("web.config");
			}
			else
			{
				strFileName = aFilePath;
			}

			// A fresh document replaces the old one, dropping any unsaved changes.
			xmldoc = new XmlDocument();
			xmldoc.Load(strFileName);
		}

		/// <summary>
		/// Save the configuration file
		/// </summary>
		public virtual void Save()
		{
			// A path holding "web.config" after its first character is never written; changes stay
			// in memory.
			if (strFileName.IndexOf("web.config") > 0)
			{
				return;
			}
			XmlTextWriter writer = new XmlTextWriter(strFileName, null);
			writer.Formatting = Formatting.Indented;
			xmldoc.WriteTo(writer);
			writer.Flush();
			writer.Close();
		}

		public virtual void Close()
		{

		}

		/// <summary>
		/// Gets string value from a key in the configuration
		/// </summary>
		public virtual string GetValue(string key)
		{
			return Convert.ToString(GetValue(key, typeof(string)));
		}

		/// <summary>
		/// Gets value from a key in the configuration
		/// </summary>
		/// <param name="sType">
		/// Type of value to return
		/// Currently supports following types:
		///  System.String
		///  System.Int
		///  System.Bool
		///  System.DateTime
		/// </param>
		public virtual object GetValue(string key, System.Type sType)
		{
			// A missing key converts as "": an empty string, or false for bool; for int, double
			// and DateTime the conversion throws.
			object val = string.Empty;
			xmlnode = xmldoc.DocumentElement;
			// Only setting elements directly under the root count.
			XmlElement node = (XmlElement)xmlnode.SelectSingleNode("setting[@key='" + key + "']");
			if (node != null)
			{
				val = node.GetAttribute("value");
			}

			if (sType == typeof(string))
			{
				return Convert.ToString(val);
			}
			else if (sType == typeof(bool))
			{
				// Case matters: "true" or "1" give false.
				if (val.Equals("True") || val.Equals("False"))
				{
					return Convert.ToBoolean(val);
				}
				else
				{
					return false;
				}
			}
			else if (sType == typeof(int))
			{
				return Convert.ToInt32(val);
			}
			else if (sType == typeof(double))
			{
				return Convert.ToDouble(val);
			}
			else if (sType == typeof(DateTime))
			{
				return Convert.ToDateTime(val);
			}
			else
			{
				return Convert.ToString(val);
			}
		}

		/// <summary>
		/// Sets key value 
		/// </summary>
		public virtual bool SetValue(string key, string val)
		{
			try
			{
				xmlnode = xmldoc.DocumentElement;
				XmlElement node = (XmlElement)xmlnode.SelectSingleNode("setting[@key='" + key + "']");

				if (node != null)
				{
					// modify
					node.SetAttribute("value", val);
				}
				else
				{
					// add
					XmlElement elem = xmldoc.CreateElement("setting");
					elem.SetAttribute("key", key);
					elem.SetAttribute("value", val);

					// The new setting stays in memory until Save.
					xmlnode.AppendChild(elem);
				}

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Deletes the key from the configuration file
		/// </summary>
		public bool DeleteValue(string key)
		{
			// key has changed, so save the unsaved changes, reload and save the config file
			Save();
			// Load() reads FilePath, by now a resolved path, so the file just saved is read back.
			Load();

			try
			{
				xmlnode = xmldoc.DocumentElement;
				// A missing key hands null to RemoveChild; the catch reports that as false.
				xmlnode.RemoveChild(xmlnode.SelectSingleNode("setting[@key='" + key + "']"));
				// save to disk
				Save();
				return true;
			}
			catch
			{
				// some error
				return false;
			}
		}

	}
}
