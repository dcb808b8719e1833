/*
 * Reads and writes an application user-data XML file. The file holds an Application element with
 * name and version attributes, a Framework element with a serialization-version attribute, the
 * CurrentSystem subtree and a ShowWelcomeDialog flag. The CurrentSystem subtree goes through an
 * XmlSerializer built once in the constructor, and the other values are read by XPath and written
 * by hand. Deserialize fills the properties and replaces the held CurrentSystem; Serialize writes
 * the current property values back to the same file.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using BriroDor.Measurements.OfdmaMapScp.HwSystem;

#pragma warning disable 1591

namespace BriroDor.Measurements.OfdmaMapScp.Framework
{
	internal class ApplicationUserDataSerializer
	{
		/// <summary>
		/// Each listed type is added as an allowed element for CurrentSystem.HardwareSystem. A
		/// hardware system of that runtime type is written as an element named after the type and
		/// read back as that type.
		/// </summary>
		public ApplicationUserDataSerializer(string filename, Type[] systemTypes)
		{
			m_filename = filename;
			// Starting with a non-null CurrentSystem lets the HardwareSystem and Function setters
			// work before any Deserialize.
			m_system = new CurrentSystem();
			XmlAttributeOverrides systemOverrides = new XmlAttributeOverrides();
			XmlAttributes systemXMLAttributes = new XmlAttributes();
			foreach(Type systemType in systemTypes)
			{
				systemXMLAttributes.XmlElements.Add(new XmlElementAttribute(systemType));	// allow inherited classes to be serialized
			}
			systemOverrides.Add(typeof(CurrentSystem),	// define the Function local to allow serialization of the CurrentSystem
				Framework.FrameworkSerializer.HardwareSystemTag,	// into a different element name that doesn't interfer with the sibling elements
				systemXMLAttributes);
			//Serializers
			m_systemSerializer = new XmlSerializer(typeof(CurrentSystem), systemOverrides);
		}

		#region Data

		const string ShowWelcomeDlgTag = "ShowWelcomeDialog";

		private string m_filename				= "";
		// Framework elements
		CurrentSystem m_system;

		// Application Framework
		private string m_applicationName		= "";
		private string m_applicationVersion		= "0.0.0.0";
		private string m_applicationUserDataVersion		= "1.0";
		private bool m_showWelcomeDialog		= true;

		// Serializers
		XmlSerializer m_systemSerializer;

		#endregion Data

		#region Properties

		private string Filename
		{
			get{ return m_filename; }
		}

		public string ApplicationName
		{
			get
			{
				return m_applicationName;
			}
			set
			{
				m_applicationName = value;
			}
		}

        public string ApplicationUserDataVersion
		{
			get
			{
                return m_applicationUserDataVersion;
			}
			set
			{
                m_applicationUserDataVersion = value;
			}
		}

		public string ApplicationVersion
		{
			get
			{
				return m_applicationVersion;
			}
			set
			{
				m_applicationVersion = value;
			}
		}

		public Base_HwSystem HardwareSystem
		{
			get
			{
				if(m_system!= null)
					return m_system.HardwareSystem;
				return null;
			}
			set
			{
				m_system.HardwareSystem = value;
			}
		}

		public string Function
		{
			get
			{
				if(m_system != null)
					return m_system.Function;
				return "";
			}
			set
			{
				m_system.Function = value;
			}
		}

		public bool ShowWelcomeDialog
		{
			get
			{
				return m_showWelcomeDialog;
			}
			set
			{
				m_showWelcomeDialog = value;
			}
		}

		#endregion Properties

		#region public Methods

		// Deserialize method based on XPath
		public void Deserialize()
		{
			XmlTextReader reader = new XmlTextReader(Filename);
			// With no resolver, the reader does not fetch external resources referenced by the
			// file.
			reader.XmlResolver = null;
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(reader);

				// <Application>
				XmlNode applicationNode = doc.SelectSingleNode("//Application");
				// "//Application" matches the first Application element anywhere. A missing node
				// or attribute throws on dereference, and the exception propagates after the
				// finally block closes the reader.
				ApplicationName = applicationNode.Attributes[Framework.FrameworkSerializer.NameAttribute].Value;
				ApplicationVersion = applicationNode.Attributes[Framework.FrameworkSerializer.VersionAttribute].Value;
				
				// <Framework>
				XmlNode frameworkNode = applicationNode.SelectSingleNode("Framework");
                ApplicationUserDataVersion = frameworkNode.Attributes[Framework.FrameworkSerializer.FileVersonAttribute].Value;

                XmlNode welcomeNode = frameworkNode.SelectSingleNode(ShowWelcomeDlgTag);
                // The flag is false only when the element exists with text exactly "no". A missing
                // element or other text, such as "No", gives true.
                ShowWelcomeDialog = !(welcomeNode != null && welcomeNode.InnerText == "no");
					
				// <CurrentSystem>
				XmlNode systemNode = frameworkNode.SelectSingleNode(Framework.FrameworkSerializer.CurrentSystemTag);
				XmlNodeReader nodeReader = new XmlNodeReader(systemNode);
				// Uses the same overridden serializer as Serialize, so only the registered
				// hardware system types read back.
				m_system = m_systemSerializer.Deserialize(nodeReader) as CurrentSystem;
			}
			catch // any error - just throw it
			{
				throw;
			}
			finally
			{
				if(reader != null)
					reader.Close();
			}
       
		}

		/// <summary>
		/// Creates the target directory first, then writes the elements in the order Deserialize
		/// expects to find them.
		/// </summary>
		public void Serialize()
		{
			//just create directory to make sure serialization will suceeded
			if (!Directory.Exists(Path.GetDirectoryName(Filename)))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(Filename));
			}
			
			XmlTextWriter writer = new XmlTextWriter(Filename, Encoding.UTF8);
			
			try
			{
				writer.Formatting = Formatting.Indented;
				writer.Indentation = 4;
				// Passing true marks the XML declaration standalone.
				writer.WriteStartDocument(true);

				// <Application>
				writer.WriteStartElement(Framework.FrameworkSerializer.ApplicationTag);
				writer.WriteAttributeString(Framework.FrameworkSerializer.NameAttribute, ApplicationName);
				writer.WriteAttributeString(Framework.FrameworkSerializer.VersionAttribute, ApplicationVersion);

				// <Framework>
				writer.WriteStartElement(Framework.FrameworkSerializer.FrameworkTag);
                writer.WriteAttributeString(Framework.FrameworkSerializer.FileVersonAttribute, ApplicationUserDataVersion);

					// <CurrentSystem>
					XmlSerializerNamespaces systemNameSpace = new XmlSerializerNamespaces();
					systemNameSpace.Add("", "");	// to remove namespace since all inner-framework is null namespace
					// The serializer names the root after the type, CurrentSystem, which is the
					// tag Deserialize looks up.
					m_systemSerializer.Serialize(writer, m_system, systemNameSpace);

                    writer.WriteElementString(ShowWelcomeDlgTag, ShowWelcomeDialog ? "yes" : "no");
				writer.WriteEndElement();	// </Framework>
				
				writer.WriteEndElement();	// </Application>
                
				writer.Close();
			}
			catch(Exception)
			{
				// On failure the writer is closed and the partial file deleted before rethrowing,
				// so no half-written file remains.
				if(writer != null)
				{
					writer.Close();
					if(File.Exists(Filename))
						File.Delete(Filename);
				}
				throw;
			}
		}

		#endregion Public Methods
	}
}
