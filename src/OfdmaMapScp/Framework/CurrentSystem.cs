/*
 * Pairs a function name with a hardware system object as one XML element; Function starts empty
 * and HardwareSystem null until set or deserialized.
 */
using System.Xml.Serialization;
using BriroDor.Measurements.OfdmaMapScp.HwSystem;
#pragma warning disable 1591

namespace BriroDor.Measurements.OfdmaMapScp.Framework
{
    public	class CurrentSystem
	{
		Base_HwSystem _system;
		string _function = "";

		public CurrentSystem()
		{

		}

		[XmlElement("Function")]
		public string Function
		{
			get
			{
				return _function;
			}
			set
			{
				_function = value;
			}
		}

		[XmlElement("HardwareSystem")]
		public Base_HwSystem HardwareSystem
		{
			get
			{
				return _system;
			}
			set
			{
				_system = value;
			}
		}
	}
}
