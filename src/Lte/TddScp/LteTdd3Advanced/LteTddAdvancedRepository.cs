/*
 * Root settings object of the LteTdd3Advanced model, implementing IAdvancedModel and IModel. It
 * holds waveform generation values (chip rate, length, oversampling, clipping, offsets, filter),
 * TDD frame and cell settings (uplink-downlink and special subframe configuration, cell ID,
 * bandwidth, cyclic prefix), and fading and antenna settings. The downlink and uplink trees are
 * DownlinkParam and UplinkParam, which hold the per-channel classes, so XML serialization of this
 * object reaches down to the per-transmission entries.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.UI;
using BriroDor.Dsp;
using BriroDor.UI;
using BriroDor.Vsa.Assets;
using BriroDor.Types;
using Keysight.Ccl;
using Keysight.SA.Data;
using Keysight.SA.Graph;
using Agilent.SAPhysics.Interfaces;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	[Serializable]
	public class LteTddAdvancedRepository : IAdvancedModel, IModel
	{
		#region Public Properties
		public bool State { get; set; }
		public decimal ChipRate { get; set; }
		public ChConfigSet ConfigurationSet { get; set; }
		public int WaveGenLength { get; set; }
		public bool IsConfigurationSetModified { get; set; }
		public decimal OversamplingRatio { get; set; }
		public OversampleRatioType OversampleType { get; set; }
		public SamplingRateType SamplingRate { get; set; }
		public decimal PreClipPercent { get; set; }
		public decimal PostClipPercent { get; set; }
		public decimal FreqOffset { get; set; }
		public decimal Power { get; set; }
		public decimal TimingOffset { get; set; }
		public decimal InitialPhase { get; set; }
		public decimal BaseWaveformLength { get; set; }
		public decimal SymbolRolloff { get; set; }
		public bool BBFilter { get; set; }
		public FilterType Filter { get; set; }
		public decimal FilterAlpha { get; set; }
		public decimal FilterBbT { get; set; }
		public int UplinkDownlinkConfiguration { get; set; }
		public int SpecialSubframeConfiguration { get; set; }
		public CellIdSector CellIdSector { get; set; }
		public int CellIdGroup { get; set; }
		public TransmissionBandwidth TransBW { get; set; }
		public SubcarrierSpacing SubCarrSpacing { get; set; }
		public int ResourceBlockSize { get; set; }
		public CyclicPrefix CyclicPrefix { get; set; }
		public decimal ReCalcCarrPowRatio_dB { get; set; }
		public bool FadingChannelState { get; set; }
		public FadingChannelType FadingChannelType { get; set; }
		public decimal NumberOfOutput { get; set; }
		public int TxAntennaNum { get; set; }
		/// <summary>
		/// DownlinkDb and UplinkDb are the concrete link trees; code working through IAdvancedModel
		/// reaches them through the interface-typed views below, so replacing either object here
		/// changes what those views return.
		/// </summary>
		public DownlinkParam DownlinkDb { get; set; }
		public UplinkParam UplinkDb { get; set; }
		public MimoITUChannel MimoChannel { get; set; }
		public FRC_DownlinkConfigurationType FRCConfiguration { get; set; }
		public MultiUserPUCCHConfigurationType MultiUserConfiguration { get; set; }
		#endregion
		
		#region Internal Properties
		/// <summary>
		/// These getter-only views return the same DownlinkDb and UplinkDb objects typed as the
		/// advanced link interfaces, or null when the backing property is null. [XmlIgnore] keeps
		/// XmlSerializer from treating them as extra data.
		/// </summary>
		[XmlIgnore]
		public IAdvancedDownlinkParam DownlinkDbInternal
		{
			get { return DownlinkDb; }
		}
		
		[XmlIgnore]
		public IAdvancedUplinkParam UplinkDbInternal
		{
			get { return UplinkDb; }
		}
		#endregion
	}
}
