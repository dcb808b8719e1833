/*
 * Uplink settings for the LteTdd3Advanced model: LinkParam plus a PUSCH DFT swap flag, one UL-SCH
 * and one PUCCH settings object, and the values prefixed SR (state, power, subframe, bandwidth,
 * hopping and offset settings). SRNumOfPrach4 is the only array among them.
 */
using System;
using System.Xml.Serialization;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	[Serializable]
	public class UplinkParam : LinkParam, IAdvancedUplinkParam, IUplinkParam
	{
		#region Public Properties
		public bool PuschDFTswap { get; set; }
		public Ch_ULSCH UlSch { get; set; }
		public Ch_PUCCH Pucch { get; set; }
		public bool SRState { get; set; }
		public decimal SRPower { get; set; }
		public int SRSubframeConfiguration { get; set; }
		public HoppingType SRHopping { get; set; }
		public int SRnSRS { get; set; }
		public int SRConfigurationIndex { get; set; }
		public int SRBandwidthConfiguration { get; set; }
		public int SRBandwidth { get; set; }
		public bool SRMaxUpPts { get; set; }
		public int[] SRNumOfPrach4 { get; set; }
		public int SROffset { get; set; }
		public int SRnRRC { get; set; }
		public int SRHoppingBandwidth { get; set; }
		#endregion

		#region Internal Properties
		/// <summary>
		/// These [XmlIgnore] views return the same Pucch and UlSch objects typed as IPucchParam and
		/// IULSchParam, or null when those are unset.
		/// </summary>
		[XmlIgnore]
		public IPucchParam PucchInternal
		{
			get { return Pucch; }
		}

		[XmlIgnore]
		public IULSchParam UlSchInternal
		{
			get { return UlSch; }
		}
		#endregion
	}
}
