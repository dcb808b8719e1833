/*
 * Base for DownlinkParam and UplinkParam, holding what both links share: an on/off State, the link
 * type, the antenna count and selected antenna, and the FRC configuration. [Serializable] is not
 * inherited, so each subclass carries its own.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.UI;
using Keysight.SA.Dsp;
using Keysight.SA.Data;
using BriroDor.Vsa.Assets;
using BriroDor.Types;
using Keysight.SA.Graph;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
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
