/*
 * Keeps the burst analysis setup in step with the OFDMA map and the chosen analysis method,
 * supplies result vectors for fetch queries, and tracks which external gain applies.
 * SetZoneDepedencies does one of two things. For BurstMap it copies burst count, zone offset and
 * zone interval from one zone of the first map. For SingleBurst or UniformZone it builds a
 * one-burst zone from setup parameters and from the Auto or Manual map lists. EnableMapUpdated
 * sets the update flags and reruns map and zone dependencies in that order. GetReferenceOfExtGains
 * fills the gain fields that InitializeExtGainEvents, GetExtGainValue and the three gain handlers
 * read, so it must run first.
 */
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using IDataObject = Keysight.SA.Data.IDataObject;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Agilent.Common.MemoryManager;
using Agilent.Physics;
using BriroDor;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Vsa.Interfaces;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces1;
using Agilent.Vsa.Measurement.Interop;
namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
	public partial class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger, IMeasurement, IMeasStateMachine, IDataContainer, IDataSerializerContainer, IDisposable
	{
		public event EventHandler YAutoScalingRequested;

		public event EventHandler OfdmaMapUpdated;

		public event EventHandler OfdmaMapUpdating;

		public event EventHandler AutoDetectionFired;

		public event EventHandler OfdmaMapImported;

		/// <summary>
		/// Derives zone and burst settings from the analysis method. BurstMap reads them from the
		/// first OFDMA map. SingleBurst and UniformZone rebuild a one-burst zone. Any other method
		/// returns without changing anything.
		/// </summary>
		private void SetZoneDepedencies()
		{
			IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)base.DataDictionary["Radio Device"];
			// True selects the downlink side (DLZ lists, Bs parameters, m_SingleBurstDLZone);
			// false selects the uplink side (ULZ lists, Ms parameters, m_SingleBurstULZone).
			bool isBts = radioDevice.Value.Equals(RadioDevice.BTS);
			IEnumParameter burstMapSelect = base.DataDictionary.SafeGet<IEnumParameter>("SetupBurstMapSelect");
			IIntParameter numberOfBursts = base.DataDictionary.SafeGet<IIntParameter>("SetupScpiNumberOfBursts");
			IIntParameter zoneNumber = base.DataDictionary.SafeGet<IIntParameter>("SetupZoneNumber");
			IIntParameter zoneOffset = base.DataDictionary.SafeGet<IIntParameter>("SetupZoneOffset");
			IIntParameter zoneInterval = base.DataDictionary.SafeGet<IIntParameter>("SetupZoneInterval");
			IBooleanParameter zoneOffsetAuto = base.DataDictionary.SafeGet<IBooleanParameter>("SetupZoneOffsetAuto");
			IBooleanParameter zoneIntervalAuto = base.DataDictionary.SafeGet<IBooleanParameter>("SetupZoneIntervalAuto");
			IIntParameter fftSize = base.DataDictionary.SafeGet<IIntParameter>("WimaxOfdmaFFTSize");
			IEnumParameter burstAnalysisMethod = base.DataDictionary.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");
			// The zone number is 1-based and is used as zoneNumber - 1. For example, zone 3 needs
			// DLZ.Count of at least 3 and then takes DLZ[2].
			if (((IDataObject)burstAnalysisMethod).Value.Equals((object)BurstAnalysisMethod.BurstMap))
			{
				// Stays null when the map or its zone list is missing or too short, and then no
				// parameter is touched.
				WiMaxOfdmaZone wiMaxOfdmaZone = null;
				if (isBts)
				{
					if (m_OfdmaMap[0] != null && m_OfdmaMap[0].DLZ != null && m_OfdmaMap[0].DLZ.Count >= ((IParameter<int>)zoneNumber).Value)
					{
						wiMaxOfdmaZone = m_OfdmaMap[0].DLZ[((IParameter<int>)zoneNumber).Value - 1];
					}
				}
				else if (m_OfdmaMap[0] != null && m_OfdmaMap[0].ULZ != null && m_OfdmaMap[0].ULZ.Count >= ((IParameter<int>)zoneNumber).Value)
				{
					wiMaxOfdmaZone = m_OfdmaMap[0].ULZ[((IParameter<int>)zoneNumber).Value - 1];
				}
				if (wiMaxOfdmaZone != null)
				{
					int value = wiMaxOfdmaZone.Count;
					((IParameter<int>)numberOfBursts).Value = value;
					lock (base.DependencyResolver.StateLock)
					{
						// Deferral is started only if no outer caller has started it already, and
						// only the caller that started it calls Resolve. A nested call therefore
						// does not end an outer caller's deferral.
						bool deferHere = !DependencyResolver.IsDeferResolve;
						if (deferHere)
						{
							DependencyResolver.DeferResolve();
						}
						// Offset and interval are overwritten only while their Auto flags are on;
						// otherwise the values the user entered are kept.
						if (((IParameter<bool>)zoneOffsetAuto).Value)
						{
							((IParameter<int>)zoneOffset).Value = wiMaxOfdmaZone.SymbolOffset;
						}
						if (((IParameter<bool>)zoneIntervalAuto).Value)
						{
							((IParameter<int>)zoneInterval).Value = wiMaxOfdmaZone.SymbolLength;
						}
						if (deferHere)
						{
							DependencyResolver.Resolve();
						}
					}
				}
				return;
			}
			// Only SingleBurst and UniformZone reach the single-burst setup below.
			if (!((IDataObject)burstAnalysisMethod).Value.Equals((object)BurstAnalysisMethod.SingleBurst) && !((IDataObject)burstAnalysisMethod).Value.Equals((object)BurstAnalysisMethod.UniformZone))
			{
				return;
			}
			// Picks which set of map lists to read. For example, with the auto-detected map
			// selected the name becomes "AutoDemodOfdmaMap_DL_IDCell"; otherwise it is
			// "ManualDemodOfdmaMap_DL_IDCell".
			string mapPrefix = ((IDataObject)burstMapSelect).Value.Equals((object)BurstMapSelection.AutoDetectedMap) ? "Auto" : "Manual";
			IIntParameter subchOffset;
			IIntParameter subchInterval;
			IIntParameter symOffset;
			IIntParameter symInterval;
			IEnumParameter burstShape;
			IEnumParameter burstModType;
			if (isBts)
			{
				subchOffset = base.DataDictionary.SafeGet<IIntParameter>("SetupSingleBurstSubChanOffsetBs");
				subchInterval = base.DataDictionary.SafeGet<IIntParameter>("SetupSingleBurstSubChanIntervalBs");
				symOffset = base.DataDictionary.SafeGet<IIntParameter>("SetupSingleBurstSymbolOffsetBs");
				symInterval = base.DataDictionary.SafeGet<IIntParameter>("SetupSingleBurstSymbolIntervalBs");
				burstShape = base.DataDictionary.SafeGet<IEnumParameter>("SetupSingleBurstShapeBs");
				burstModType = base.DataDictionary.SafeGet<IEnumParameter>("SetupSingleBurstModTypeBs");
			}
			else
			{
				subchOffset = base.DataDictionary.SafeGet<IIntParameter>("SetupSingleBurstSubChanOffsetMs");
				subchInterval = base.DataDictionary.SafeGet<IIntParameter>("SetupSingleBurstSubChanIntervalMs");
				symOffset = base.DataDictionary.SafeGet<IIntParameter>("SetupSingleBurstSymbolOffsetMs");
				symInterval = base.DataDictionary.SafeGet<IIntParameter>("SetupSingleBurstSymbolIntervalMs");
				burstShape = base.DataDictionary.SafeGet<IEnumParameter>("SetupSingleBurstShapeMs");
				burstModType = base.DataDictionary.SafeGet<IEnumParameter>("SetupSingleBurstModTypeMs");
			}
			IListParameter dlIdCellList = base.DataDictionary.SafeGet<IListParameter>(mapPrefix + "DemodOfdmaMap_DL_IDCell");
			IListParameter dlIdCellCoupleList = base.DataDictionary.SafeGet<IListParameter>(mapPrefix + "DemodOfdmaMap_DL_IDCellCouple");
			IListParameter dlUseAllScList = base.DataDictionary.SafeGet<IListParameter>(mapPrefix + "DemodOfdmaMap_DL_UseAllSC");
			IListParameter ulIdCellList = base.DataDictionary.SafeGet<IListParameter>(mapPrefix + "DemodOfdmaMap_UL_IDCell");
			double sampleRate = 1.0 / m_OfdmaAcquitionMacMeas.SampleTime;
			double frameDuration = ((IParameter<double>)base.DataDictionary.SafeGet<ITimeParameter>("WimaxOfdmaFrameDuration")).Value;
			int captureInterval = ((IParameter<int>)base.DataDictionary.SafeGet<IIntParameter>("SetupCaptureInterval")).Value;
			int measOffset = ((IParameter<int>)base.DataDictionary.SafeGet<IIntParameter>("SetupMeasOffset")).Value;
			double symTime = Utilities.GetSymTime(base.DataDictionary);
			WiMaxOfdmaBurst wiMaxOfdmaBurst;
			if (isBts)
			{
				IIntParameter preambleIndex = base.DataDictionary.SafeGet<IIntParameter>("SetupPreambleIndex");
				// Makes sure the zone holds a burst, so that m_SingleBurstDLZone[0] below exists.
				// A burst that is already there is reused and rewritten.
				if (m_SingleBurstDLZone.Count <= 0)
				{
					m_SingleBurstDLZone.Add(new WiMaxOfdmaDownlinkBurst());
				}
				m_SingleBurstDLZone.Active = true;
				m_SingleBurstDLZone.AmcType = WiMaxVsaOFDMAAmcType.WiMAXVsaOFDMAAmcTypeNormal;
				// The downlink PermBase comes from GetIdCell applied to the preamble index, while
				// the uplink branch takes SetupPermBase directly.
				m_SingleBurstDLZone.PermBase = GetIdCell(((IParameter<int>)preambleIndex).Value);
				m_SingleBurstDLZone.FftSize = PutFftSize(((IParameter<int>)fftSize).Value);
				// Zone 1 always uses IdCellCouple = true. Other zones read the couple flag from
				// the map list at zoneNumber - 1.
				if (((IParameter<int>)zoneNumber).Value == 1)
				{
					m_SingleBurstDLZone.IdCellCouple = true;
				}
				else
				{
					m_SingleBurstDLZone.IdCellCouple = (bool)((IParameter<ListValue>)dlIdCellCoupleList).Value[((IParameter<int>)zoneNumber).Value - 1];
				}
				// Index is the 0-based form of the 1-based zone number.
				m_SingleBurstDLZone.Index = ((IParameter<int>)zoneNumber).Value - 1;
				m_SingleBurstDLZone.LastSymInFrame = Utilities.GetLastSymInFrame(base.DataDictionary);
				m_SingleBurstDLZone.Name = "SingleBurstDLZone";
				m_SingleBurstDLZone.SymbolLength = ((IParameter<int>)zoneInterval).Value;
				m_SingleBurstDLZone.PrbsId = 0;
				m_SingleBurstDLZone.SymbolOffset = ((IParameter<int>)zoneOffset).Value;
				m_SingleBurstDLZone.SubchGroupBitMask = GetSubchGroupBitMaskInt();
				// This and the list reads below index the map lists at zoneNumber - 1, so each
				// list needs at least zoneNumber entries.
				m_SingleBurstDLZone.UseAllSubchannels = Convert.ToBoolean(((IParameter<ListValue>)dlUseAllScList).Value[((IParameter<int>)zoneNumber).Value - 1]);
				m_SingleBurstDLZone.WrapType = WiMaxVsaOFDMAWrapType.WiMAXWrapTypeNoWrap;
				IListParameter dlZoneTypeList = base.DataDictionary.SafeGet<IListParameter>(mapPrefix + "DemodOfdmaMap_DL_ZoneType");
				IListParameter dlStcTypeList = base.DataDictionary.SafeGet<IListParameter>(mapPrefix + "DemodOfdmaMap_DL_StcType");
				IListParameter dlStcMatrixList = base.DataDictionary.SafeGet<IListParameter>(mapPrefix + "DemodOfdmaMap_DL_StcMatrix");
				// Each list entry is converted with Convert.ChangeType to the VSA enum, then
				// mapped by the matching Put helper into the zone's own type.
				m_SingleBurstDLZone.ZoneType = PutDownlinkZoneType((VsaOFDMADownlinkZoneType)Convert.ChangeType(((IParameter<ListValue>)dlZoneTypeList).Value[((IParameter<int>)zoneNumber).Value - 1], typeof(VsaOFDMADownlinkZoneType)));
				m_SingleBurstDLZone.StcType = PutDownlinkStcType((VsaOFDMADownlinkZoneStcType)Convert.ChangeType(((IParameter<ListValue>)dlStcTypeList).Value[((IParameter<int>)zoneNumber).Value - 1], typeof(VsaOFDMADownlinkZoneStcType)));
				m_SingleBurstDLZone.StcMatrix = PutDownlinkStcMatrix((VsaOFDMADownlinkZoneStcMatrix)Convert.ChangeType(((IParameter<ListValue>)dlStcMatrixList).Value[((IParameter<int>)zoneNumber).Value - 1], typeof(VsaOFDMADownlinkZoneStcMatrix)));
				wiMaxOfdmaBurst = (m_SingleBurstDLZone[0] as WiMaxOfdmaDownlinkBurst);
			}
			else
			{
				IIntParameter permBase = base.DataDictionary.SafeGet<IIntParameter>("SetupPermBase");
				if (m_SingleBurstULZone.Count <= 0)
				{
					m_SingleBurstULZone.Add(new WiMaxOfdmaUplinkBurst());
				}
				m_SingleBurstULZone.Active = true;
				m_SingleBurstULZone.AmcType = WiMaxVsaOFDMAAmcType.WiMAXVsaOFDMAAmcTypeNormal;
				m_SingleBurstULZone.PermBase = ((IParameter<int>)permBase).Value;
				m_SingleBurstULZone.FftSize = PutFftSize(((IParameter<int>)fftSize).Value);
				m_SingleBurstULZone.Gap = 0;
				m_SingleBurstULZone.Index = ((IParameter<int>)zoneNumber).Value - 1;
				m_SingleBurstULZone.LastSymInFrame = Utilities.GetLastSymInFrame(base.DataDictionary);
				m_SingleBurstULZone.Name = "SingleBurstULZone";
				m_SingleBurstULZone.SymbolLength = ((IParameter<int>)zoneInterval).Value;
				m_SingleBurstULZone.SymbolOffset = ((IParameter<int>)zoneOffset).Value;
				// Uplink zones are set to wrap and PUSC with zero gap, where the downlink branch
				// sets no-wrap.
				m_SingleBurstULZone.WrapType = WiMaxVsaOFDMAWrapType.WiMAXWrapTypeWrap;
				m_SingleBurstULZone.ZoneType = WiMaxVsaOFDMAUplinkZoneType.WiMAXVsaOFDMAUlZoneTypePusc;
				wiMaxOfdmaBurst = (m_SingleBurstULZone[0] as WiMaxOfdmaBurst);
				// Checked only by a debug assertion; the burst is used unchecked below.
				AssertUtil.DebugAssert("Single Burst", wiMaxOfdmaBurst != null);
			}
			IListParameter dataBurstSelect = base.DataDictionary.SafeGet<IListParameter>("SetupDataBurstSelect");
			// The burst's Active flag comes from the first entry of the data burst selection list.
			wiMaxOfdmaBurst.Active = (bool)((IParameter<ListValue>)dataBurstSelect).Value[0];
			wiMaxOfdmaBurst.BoostLevel = 0.0;
			wiMaxOfdmaBurst.ColorIndex = 1;
			// Both burst types are set, whether the burst is a downlink or an uplink one.
			wiMaxOfdmaBurst.DownlinkBurstType = WiMaxVsaOFDMADownlinkBurstType.WiMAXVsaOFDMADlBurstTypeData;
			wiMaxOfdmaBurst.UplinkBurstType = WiMaxVsaOFDMAUplinkBurstType.WiMAXVsaOFDMAUlBurstTypeData;
			wiMaxOfdmaBurst.Index = 0;
			wiMaxOfdmaBurst.Name = "Single Burst";
			// UniformZone makes the burst cover the whole zone, with offsets of 0 and intervals
			// equal to the zone's subchannel count and symbol length. For example, a zone interval
			// of 12 gives SymInterval 12.
			if (((IDataObject)burstAnalysisMethod).Value.Equals((object)BurstAnalysisMethod.UniformZone))
			{
				if (isBts)
				{
					wiMaxOfdmaBurst.SubchOffset = 0;
					wiMaxOfdmaBurst.SubchInterval = m_SingleBurstDLZone.NumSubchannels;
					wiMaxOfdmaBurst.SymOffset = 0;
					wiMaxOfdmaBurst.SymInterval = m_SingleBurstDLZone.SymbolLength;
				}
				else
				{
					wiMaxOfdmaBurst.SubchOffset = 0;
					wiMaxOfdmaBurst.SubchInterval = m_SingleBurstULZone.NumSubchannels;
					wiMaxOfdmaBurst.SymOffset = 0;
					wiMaxOfdmaBurst.SymInterval = m_SingleBurstULZone.SymbolLength;
				}
			}
			else
			{
				// SingleBurst takes the burst geometry from the user's Bs or Ms single-burst
				// parameters.
				wiMaxOfdmaBurst.SubchInterval = ((IParameter<int>)subchInterval).Value;
				wiMaxOfdmaBurst.SubchOffset = ((IParameter<int>)subchOffset).Value;
				wiMaxOfdmaBurst.SymInterval = ((IParameter<int>)symInterval).Value;
				wiMaxOfdmaBurst.SymOffset = ((IParameter<int>)symOffset).Value;
			}
			// One modulation type selection sets both the plain data format and the format with
			// coding rate.
			wiMaxOfdmaBurst.DataModFormat = PutDataModFmt((SingleBurstModType)((IDataObject)burstModType).Value);
			wiMaxOfdmaBurst.DataModFormatWithCR = PutDataModFmtWithCR((SingleBurstModType)((IDataObject)burstModType).Value);
			wiMaxOfdmaBurst.AllocType = PutBurstAllocType((SingleBurstShape)((IDataObject)burstShape).Value);
			IListParameter ulStcModeList = base.DataDictionary.SafeGet<IListParameter>(mapPrefix + "DemodOfdmaMap_UL_StcMode");
			IListParameter ulPilotPatternList = base.DataDictionary.SafeGet<IListParameter>(mapPrefix + "DemodOfdmaMap_UL_PilotPattern");
			// Only uplink bursts receive STC mode and pilot pattern, taken from the first entry of
			// the UL map lists.
			if (wiMaxOfdmaBurst is WiMaxOfdmaUplinkBurst)
			{
				((WiMaxOfdmaUplinkBurst)wiMaxOfdmaBurst).StcMode = PutUplinkStcMode((VsaOFDMAUplinkBurstStcMode)Convert.ChangeType(((IParameter<ListValue>)ulStcModeList).Value[0], typeof(VsaOFDMAUplinkBurstStcMode)));
				((WiMaxOfdmaUplinkBurst)wiMaxOfdmaBurst).PilotPattern = PutUplinkPilotPattern((VsaOFDMAUplinkBurstPilotPattern)Convert.ChangeType(((IParameter<ListValue>)ulPilotPatternList).Value[0], typeof(VsaOFDMAUplinkBurstPilotPattern)));
			}
			// Update runs after every zone and burst field is set. The burst count is then 1,
			// because this zone holds exactly one burst.
			if (isBts)
			{
				m_SingleBurstDLZone.Update();
			}
			else
			{
				m_SingleBurstULZone.Update();
			}
			((IParameter<int>)numberOfBursts).Value = 1;
		}

		/// <summary>
		/// With averaging on, the measurement is aborted and restarted. Otherwise only measurement
		/// control event 5 is signalled.
		/// </summary>
		public void RestartProcessResults(object sender, EventArgs e)
		{
			if (((IParameter<bool>)_averageState).Value)
			{
				base.AbortAndRestart(false);
			}
			else
			{
				SignalMeasControlEv((MeasControlEv)5);
			}
		}

		/// <summary>
		/// Sets both update flags, then reruns map dependencies before zone dependencies, under a
		/// lock.
		/// </summary>
		public void EnableMapUpdated(object sender, EventArgs e)
		{
			lock (m_MapUpdated)
			{
				m_MapUpdated = true;
				m_ZoneUpdated = true;
				SetMapDependencies();
				SetZoneDepedencies();
			}
		}

		/// <summary>
		/// Refreshes one entry of m_ResultsVectors and returns it. Index 0 takes capture data from
		/// the acquisition engine. Indices 10, 11, 13 and 14 copy mask vectors from the dictionary.
		/// Indices 15 and 16 take error vectors from the modulation accuracy engine, and 18 packs
		/// demodulated bits. Indices 1–9, 12, 17 and above 18 return the stored value without
		/// refreshing it.
		/// </summary>
		private ListValue UpdateMeasReadFetchData(int index)
		{
			IEnumParameter<RadioDevice> enumParameter = (IEnumParameter<RadioDevice>)base.DataDictionary["Radio Device"];
			bool flag = enumParameter.Value.Equals(RadioDevice.BTS);
			if (index == 0)
			{
				m_ResultsVectors[0].Value = ((ArraySegmentEx<float>)((MacEngineBase)m_OfdmaAcquitionMacMeas).Variables["Data"].Value).GetSAListValue<float>();
			}
			else if (index != 1 && index != 2 && index != 3 && index != 4 && index != 5 && index != 6 && index != 7 && index != 8 && index != 9)
			{
				if (index == 10)
				{
					SAListParameter<float> sAListParameter = base.DataDictionary.SafeGet<SAListParameter<float>>("ResAbsSpecFlatnesUpperMaskVec");
					m_ResultsVectors[index].Value = sAListParameter.Value;
				}
				else if (index == 11)
				{
					SAListParameter<float> sAListParameter2 = base.DataDictionary.SafeGet<SAListParameter<float>>("ResAbsSpecFlatnessLowerMaskVec");
					m_ResultsVectors[index].Value = sAListParameter2.Value;
				}
				else if (index != 12)
				{
					if (index == 13)
					{
						SAListParameter<float> sAListParameter3 = base.DataDictionary.SafeGet<SAListParameter<float>>("ResDiffSpecFlatnessUpperMaskVec");
						m_ResultsVectors[index].Value = sAListParameter3.Value;
					}
					else if (index == 14)
					{
						SAListParameter<float> sAListParameter4 = base.DataDictionary.SafeGet<SAListParameter<float>>("ResDiffSpecFlatnessLowerMaskVec");
						m_ResultsVectors[index].Value = sAListParameter4.Value;
					}
					else if (index == 15)
					{
						ArraySegmentEx<float> arraySegmentEx = (ArraySegmentEx<float>)((MacEngineBase)m_OfdmaModAccMacMeas).Variables["fofdmPmblFreqErrV"].Value;
						m_ResultsVectors[index].Value = arraySegmentEx.GetSAListValue<float>();
					}
					else if (index == 16)
					{
						ArraySegmentEx<float> arraySegmentEx2 = (ArraySegmentEx<float>)((MacEngineBase)m_OfdmaModAccMacMeas).Variables["fofdmCPEV"].Value;
						m_ResultsVectors[index].Value = arraySegmentEx2.GetSAListValue<float>();
					}
					else if (index != 17)
					{
						if (index == 18)
						{
							IListParameter item = m_ResultsVectors[18];
							// The bool array is split into num3 = subcarrier interval × region
							// symbols values of num4 = array.Length / num3 bits each. For example,
							// 8 bits with num3 = 4 gives num4 = 2.
							bool[] array = (bool[])((MacEngineBase)m_OfdmaModAccMacMeas).Variables["fofdmSymBV"].Value;
							int num = (int)((MacEngineBase)m_OfdmaModAccMacMeas).Variables["wmanOfdmaSubcarrierInterval"].Value;
							int num2 = (int)((MacEngineBase)m_OfdmaModAccMacMeas).Variables["Region Interval In Symbol"].Value;
							int num3 = num * num2;
							int num4 = array.Length / num3;
							// The packed buffer is reallocated only when the needed count changes.
							if (m_DemodBitV == null || m_DemodBitV.Length != num3)
							{
								m_DemodBitV.Resize(num3);
							}
							for (int i = 0; i < num3; i++)
							{
								int num5 = 0;
								for (int j = 0; j < num4; j++)
								{
									int num6 = i * num4 + j;
									// The first bit of each group lands in the highest position.
									// With num4 = 2, bits [1,0] give 2 and bits [1,1] give 3.
									int num7 = Convert.ToInt32(array[num6]) << num4 - j - 1;
									num5 += num7;
								}
								m_DemodBitV[i] = num5;
							}
							((IParameter<ListValue>)item).Value = m_DemodBitV.GetSAListValue<float>();
						}
					}
				}
			}
			// For indices not refreshed above, this is whatever value was stored last.
			return m_ResultsVectors[index].Value;
		}

		/// <summary>
		/// Caches the gain parameters through "as", so a missing or wrongly typed entry becomes
		/// null; the readers below check for that null.
		/// </summary>
		private void GetReferenceOfExtGains()
		{
			m_extGainPreamp = (base.DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter);
			m_extGainMS = (base.DataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter);
			m_extGainBTS = (base.DataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter);
			m_extGainValueSelection = (base.DataDictionary["ExternalGainValueSelection"] as IEnumParameter);
		}

		/// <summary>
		/// Returns the gain of the selected source: Preamp, BTSGain, or the MS gain for any other
		/// selection. It returns 0.0 when there is no selection or the chosen gain parameter is
		/// missing.
		/// </summary>
		private double GetExtGainValue()
		{
			if (m_extGainValueSelection != null)
			{
				if ((ExtGain)(object)((IDataObject)m_extGainValueSelection).Value == ExtGain.Preamp)
				{
					if (m_extGainPreamp == null)
					{
						return 0.0;
					}
					return (double)((IParameter<double>)m_extGainPreamp).Value;
				}
				if ((ExtGain)(object)((IDataObject)m_extGainValueSelection).Value == ExtGain.BTSGain)
				{
					if (m_extGainBTS == null)
					{
						return 0.0;
					}
					return (double)((IParameter<double>)m_extGainBTS).Value;
				}
				if (m_extGainMS == null)
				{
					return 0.0;
				}
				return (double)((IParameter<double>)m_extGainMS).Value;
			}
			return 0.0;
		}

		private void InitializeExtGainEvents()
		{
			// Handlers are attached only when a selection parameter exists, and only to the gain
			// parameters that were found.
			if (m_extGainValueSelection != null)
			{
				if (m_extGainPreamp != null)
				{
					((IDataObject)m_extGainPreamp).ValueChanged += ExtGainPreamp_ValueChanged;
				}
				if (m_extGainMS != null)
				{
					((IDataObject)m_extGainMS).ValueChanged += ExtGainMs_ValueChanged;
				}
				if (m_extGainBTS != null)
				{
					((IDataObject)m_extGainBTS).ValueChanged += ExtGainBts_ValueChanged;
				}
			}
		}

		private void ExtGainPreamp_ValueChanged(object sender, EventArgs e)
		{
			// A change restarts the measurement only if this gain is the selected one. Changes to
			// the other gains do not alter GetExtGainValue.
			if ((ExtGain)(object)((IDataObject)m_extGainValueSelection).Value == ExtGain.Preamp)
			{
				AbortAndRestart();
			}
		}

		private void ExtGainMs_ValueChanged(object sender, EventArgs e)
		{
			if ((ExtGain)(object)((IDataObject)m_extGainValueSelection).Value == ExtGain.MSGain)
			{
				AbortAndRestart();
			}
		}

		private void ExtGainBts_ValueChanged(object sender, EventArgs e)
		{
			if ((ExtGain)(object)((IDataObject)m_extGainValueSelection).Value == ExtGain.BTSGain)
			{
				AbortAndRestart();
			}
		}

		/// <summary>
		/// Calls are removed at compile time unless DEBUGMESSAGE is defined, and their arguments
		/// are then not evaluated either.
		/// </summary>
		[Conditional("DEBUGMESSAGE")]
		private void DisplayDebugMessage(string msg)
		{
			m_messageService.PostAdvisoryMsg(msg);
		}
	}
}
