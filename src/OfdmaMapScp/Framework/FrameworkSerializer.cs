using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using BriroDor.Measurements.OfdmaMapScp.HwSystem;

#pragma warning disable 1591

namespace BriroDor.Measurements.OfdmaMapScp.Framework
{
	/// <summary>
	/// Writes and partly reads the framework header of a settings file; other sections share the
	/// same file and reader.
	/// </summary>
	public class FrameworkSerializer
	{
		public const string FrameworkTag = "Framework";         // main element for framework serialization
		public const string ApplicationTag = "Application";     // main element for application serialization
		public const string CurrentSystemTag = "CurrentSystem"; // element for CurrentSystem serialization
		public const string CurrentComponentTag = "CurrentComponent"; // element for CurrentComponent serialization
		public const string HardwareSystemTag = "HardwareSystem";	// parent element for HardwareSystem serialization
		public const string FunctionTag = "Function";
		public const string VersionAttribute = "Version";	// attribute for file version
		public const string FileVersonAttribute = "SerializationVersion";	// attribute for file version
		public const string NameAttribute = "Name";	// attribute for name

		/// <summary>
		/// Same override setup as ApplicationUserDataSerializer: each system type becomes an
		/// allowed element for the HardwareSystem member.
		/// </summary>
		public FrameworkSerializer(string filename, Type[] systemTypes)
		{
			m_filename = filename;
			m_system = new CurrentSystem();
			XmlAttributeOverrides systemOverrides = new XmlAttributeOverrides();
			XmlAttributes systemXMLAttributes = new XmlAttributes();
			foreach(Type systemType in systemTypes)
			{
				systemXMLAttributes.XmlElements.Add(new XmlElementAttribute(systemType));	// allow inherited classes to be serialized
			}
			systemOverrides.Add(typeof(CurrentSystem),	// define the Function local to allow serialization of the CurrentSystem
				HardwareSystemTag,	// into a different element name that doesn't interfer with the sibling elements
				systemXMLAttributes);
			//Serializers
			m_systemSerializer = new XmlSerializer(typeof(CurrentSystem), systemOverrides);
		}

		/// <summary>
		/// A file whose hardware system needs no derived system types.
		/// </summary>
		public FrameworkSerializer(string filename) : this(filename, Type.EmptyTypes)
		{
		}

		#region Data

		private string m_filename				= "";
		// Framework elements
		CurrentSystem m_system;

		// Application Framework
		private string m_applicationName		= "";
		private string m_applicationVersion		= "0.0.0.0";
		private string m_frameworkVersion		= "1.0";

		// Serializers
		XmlSerializer m_systemSerializer;

		#endregion Data

		#region Properties

		private string Filename
		{
			get{ return m_filename; }
		}

		public HwSystem.Base_HwSystem HardwareSystem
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

		public string FrameworkSerializationVersion
		{
			get
			{
				return m_frameworkVersion;
			}
			set
			{
				m_frameworkVersion = value;
			}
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

		#endregion Properties

		#region public Methods

		/// <summary>
		/// Only the Application and Framework attributes are read here; the CurrentSystem content
		/// is left for later readers of the same stream.
		/// </summary>
		public void Deserialize(XmlTextReader reader)
		{
			try
			{
				while(reader.Read())
				{
					if(reader.NodeType == XmlNodeType.Element)
					{
						#region If Application element then parse attributes
						// The current element name is checked before its attributes are walked,
						// because walking moves the reader onto attributes.
						if(reader.Name == Framework.FrameworkSerializer.ApplicationTag)
						{
							while (reader.MoveToNextAttribute()) 
							{
								if(reader.Name == Framework.FrameworkSerializer.NameAttribute)
								{
									ApplicationName = reader.Value;
								}
								if(reader.Name == Framework.FrameworkSerializer.VersionAttribute)
								{
									ApplicationVersion = reader.Value;
								}
							}
						}
						#endregion Application element
						#region If Framework element then parse attributes
						// Not else-if: after the attribute walk reader.Name is an attribute name,
						// so this test and the one below rely on attribute names never equalling
						// these tags.
						if(reader.Name == Framework.FrameworkSerializer.FrameworkTag)
						{
							while (reader.MoveToNextAttribute()) 
							{
								if(reader.Name == Framework.FrameworkSerializer.FileVersonAttribute)
								{
									FrameworkSerializationVersion = reader.Value;
								}
							}
						}
						#endregion Framework element

                        // Only require elements up to CurrentComponent, this is the only common element
                        // The reader is used by all other elements and should exit so that they can
                        // be read in their respective locations

						#region If CurrentComponent element then exit so CurrentSystem can be read
                        if(reader.Name == CurrentComponentTag)
						{
							// Stops with the reader positioned on CurrentComponent so callers
							// continue from there; if it is absent the whole file is consumed.
							break;
						}
						#endregion CurrentComponent element
					}
				}
			}
			catch(Exception e)
			{
				// Only the root-level parse error becomes the friendlier invalid-file message; it
				// matches on English message text, so localized runtimes fall through to the plain
				// rethrow.
				if((e is XmlException) && e.Message.IndexOf("data at the root level is invalid") >= 0)
				{
					throw new Exception(Filename + " is an invalid Settings File");
				}
				throw;
			}
		}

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
				writer.WriteStartDocument(true);

				// <Application>
				writer.WriteStartElement(ApplicationTag);
				writer.WriteAttributeString(NameAttribute, ApplicationName);
				writer.WriteAttributeString(VersionAttribute, ApplicationVersion);

				// <Framework>
				writer.WriteStartElement(FrameworkTag);
				writer.WriteAttributeString(FileVersonAttribute, FrameworkSerializationVersion);
	
					// <CurrentSystem>
					XmlSerializerNamespaces systemNameSpace = new XmlSerializerNamespaces();
					systemNameSpace.Add("", "");	// to remove namespace since all inner-framework is null namespace
					m_systemSerializer.Serialize(writer, m_system, systemNameSpace);

                    // An empty CurrentComponent marker is always written; Deserialize stops on it,
                    // so it must follow CurrentSystem.
                    writer.WriteStartElement(CurrentComponentTag);
                    writer.WriteEndElement();    // <CurrentComponent>

				writer.WriteEndElement();	// </Framework>
				
				writer.WriteEndElement();	// </Application>
                
				writer.Close();
			}
			catch
			{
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
