using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using BriroDor.Drawing;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.UI;
using Keysight.SA.Dsp;
using Keysight.SA.Dsp.GMath;
using Keysight.SA.Data;
using Keysight.SA.Data.Abstractions;
using Keysight.SA.Data.Modulation.Interfaces;
using Keysight.SA.Data.Source.Interfaces;
using Keysight.SA.Data.Synthesize;
using Keysight.SA.Data.Synthesize.Interfaces;
using Keysight.SA.Data.Tmi.Interfaces;
using Keysight.SA.Physics.Interfaces;
using BriroDor.Vsa.ADCProvider;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.ProcessManager;
using BriroDor.Vsa.Shared.DataAnalyzer;
using Keysight.SA.Vsa.UI.Scpi;
using BriroDor.Types;
using BriroDor.Vsa.Hooks;
using BriroDor.Vsa.MeasureView;
using Keysight.SA.Vsa.UI;
using Keysight.Ccl.Api.Scpi.LowLevelInterface;
using Keysight.SA.App;
using Keysight.SA.Graph;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	/// <summary>
	/// Settings shared by the downlink and uplink models, such as state, link type, antennas and
	/// FRC configuration.
	/// </summary>
	[Serializable]
	public class LinkParam : ILinkParam
	{
		#region Public Properties

		public bool State {get; set;}

		public LinkType LinkType { get; set; }

		public NumberOfAntenna NumOfAntenna { get; set; }

		public AntennaNumber Antenna { get; set; }

		public FRCConfigurationType FRCConfiguration {get; set;}

		#endregion
	}
}
