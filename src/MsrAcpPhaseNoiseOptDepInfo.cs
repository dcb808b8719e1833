/*
 * When phase noise optimization is in auto mode, turns the enabled ACP offsets into a frequency
 * range measured from the carrier center and lets that range choose the phase noise setting.
 * Adjust rebuilds the sorted MSR carrier list and reads the total RF bandwidth and the channel
 * spacing of the lower and upper carriers. It then finds the nearest start and farthest stop of
 * the six offset integration bands, according to how offsets are defined. Both thresholds go to
 * m_map.AutoRule_ACP, and its integer result becomes the external parameter's value. The
 * constructor sets the object's name to the base class's name.
 */
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Measurements.Msr;
using BriroDor.Measurements.Acpr;

namespace BriroDor.Measurements
{
	public class MsrAcpPhaseNoiseOptDepInfo : AcpPhaseNoiseOptDepInfo
	{
		#region member variables
		private AcprMeasurement m_acpMeasurement;
		#endregion

		static string[] ConstructSperiors()
		{
			List<string> superiors = new List<string>();
			superiors.Add("CarrierRefFreq");
			superiors.Add("CarrierFreqOffset");
			superiors.Add("NumOfCarriers");
			superiors.Add("CarrierIndex");
			superiors.Add("CarrierRadioFormat");
			superiors.Add(typeof(PhaseNoiseOptAutoDepInfo).Name);
			superiors.Add(typeof(DeviceSelectionDepInfo).Name);
			superiors.Add(typeof(OffsetFreqDefineListArrayDepInfo).Name);
			superiors.Add(typeof(OffsetFrequencyStateArrayDepInfo_BS).Name);
			superiors.Add(typeof(OffsetFrequencyStateArrayDepInfo_MS).Name);
			superiors.Add(typeof(OffsetFrequencyArrayDepInfo_BS).Name);
			superiors.Add(typeof(OffsetFrequencyArrayDepInfo_MS).Name);
			superiors.Add(typeof(OffsetIntegrationBandwidthArrayDepInfo_BS).Name);
			superiors.Add(typeof(OffsetIntegrationBandwidthArrayDepInfo_MS).Name);
			return superiors.ToArray();
		}



		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="acprMeasurement"></param>
		public MsrAcpPhaseNoiseOptDepInfo(AcprMeasurement acprMeasurement)
			: base(acprMeasurement, ConstructSperiors())
		{
			m_acpMeasurement = acprMeasurement;
			_name = typeof(AcpPhaseNoiseOptDepInfo).Name;
		}
		#endregion

		#region public functions

		
		public override void Adjust()
		{
			if (PhaseNoiseOptionAuto.Value)
			{
				// Create sorted carrier list
				MsrEntireCarrierInfo.CreateMsrAscendingOrderEntireCarrierInfo();

				// Read after the list is rebuilt above; their channel spacings are used only by
				// the Center and Semicenter cases.
				int LowerCarrierIndex = MsrEntireCarrierInfo.LowerCarrierIndex;
				int UpperCarrierIndex = MsrEntireCarrierInfo.UpperCarrierIndex;
				double UpperCarrierChannleSpace = MsrEntireCarrierInfo.MsrCarrierInfoList[UpperCarrierIndex].ChannelSpacing;
				double LowerCarrierChannleSpace = MsrEntireCarrierInfo.MsrCarrierInfoList[LowerCarrierIndex].ChannelSpacing;
				double rfBw = 0.0;

				// calculation Total bandwidth
				rfBw = MsrEntireCarrierInfo.RFBW;
				double stopThreshold;
				double startThreshold;
				OffsetFreqDefineType offsetFreqDefine = (OffsetFreqDefineType)OffsetDefine.Value;
				switch (offsetFreqDefine)
				{
					// Cumulative: each offset frequency marks the middle of its integration band,
					// so the band covers the offset plus or minus half its bandwidth, counted from
					// rfBw/2. Example: with rfBw 20 MHz and one offset at 5 MHz with 1 MHz
					// bandwidth, start is 10 + 4.5 = 14.5 MHz and stop is 15.5 MHz.
					case OffsetFreqDefineType.Cumulative:
						{
							double minOffsetFreq = double.MaxValue;
							double maxOffsetFreq = double.MinValue;
							// Exactly six offsets are read, so the arrays need at least six
							// elements. With none enabled, minimum and maximum keep their
							// sentinels and the thresholds end up near double.MaxValue and
							// double.MinValue.
							for (int i = 0; i < 6; i++)
							{
								if (OffsetStateArray[i].Value)
								{
									double tmpMin = OffsetFrequencyArray[i].Value - 0.5 * OffsetIntegBwArray[i].Value;
									if (minOffsetFreq > tmpMin) minOffsetFreq = tmpMin;
									double tmpMax = OffsetFrequencyArray[i].Value + 0.5 * OffsetIntegBwArray[i].Value;
									if (maxOffsetFreq < tmpMax) maxOffsetFreq = tmpMax;
								}
							}
							startThreshold = rfBw / 2 + minOffsetFreq;
							stopThreshold = rfBw / 2 + maxOffsetFreq;
						}
						break;
					// Standard: the offset frequency is the inner edge of the band, which extends
					// a full bandwidth outward. The same example gives a start of 15 MHz and a
					// stop of 16 MHz.
					case OffsetFreqDefineType.Standard:
						{
							double minOffsetFreq = double.MaxValue;
							double maxOffsetFreq = double.MinValue;
							for (int i = 0; i < 6; i++)
							{
								if (OffsetStateArray[i].Value)
								{
									double tmpMin = OffsetFrequencyArray[i].Value;
									if (minOffsetFreq > tmpMin) minOffsetFreq = tmpMin;
									double tmpMax = OffsetFrequencyArray[i].Value + OffsetIntegBwArray[i].Value;
									if (maxOffsetFreq < tmpMax) maxOffsetFreq = tmpMax;
								}
							}
							startThreshold = rfBw / 2 + minOffsetFreq;
							stopThreshold = rfBw / 2 + maxOffsetFreq;
						}
						break;
					case OffsetFreqDefineType.Center:
						{
							double minOffsetFreq = double.MaxValue;
							double maxOffsetFreq = double.MinValue;
							for (int i = 0; i < 6; i++)
							{
								if (OffsetStateArray[i].Value)
								{
									double tmpMin = OffsetFrequencyArray[i].Value - 0.5 * OffsetIntegBwArray[i].Value;
									if (minOffsetFreq > tmpMin) minOffsetFreq = tmpMin;
									double tmpMax = OffsetFrequencyArray[i].Value + 0.5 * OffsetIntegBwArray[i].Value;
									if (maxOffsetFreq < tmpMax) maxOffsetFreq = tmpMax;
								}
							}
							// Center: bands as in Cumulative, but counted from each outer
							// carrier's channel edge, which is rfBw/2 minus half that carrier's
							// spacing; the smaller edge sets the start and the larger one sets the
							// stop. Example: with rfBw 20 MHz and spacings of 5 MHz upper and 10
							// MHz lower, the edges are 7.5 and 5 MHz, so start is 5 + min and stop
							// is 7.5 + max.
							double negativeSideStartFreq = rfBw / 2 - UpperCarrierChannleSpace / 2;
							double positiveSideStartFreq = rfBw / 2 - LowerCarrierChannleSpace / 2;

							if (negativeSideStartFreq > positiveSideStartFreq)
							{
								startThreshold = positiveSideStartFreq + minOffsetFreq;
								stopThreshold = negativeSideStartFreq + maxOffsetFreq;
							}
							else
							{
								startThreshold = negativeSideStartFreq + minOffsetFreq;
								stopThreshold = positiveSideStartFreq + maxOffsetFreq;
							}
						}
						break;
					case OffsetFreqDefineType.Semicenter:
						{
							double minOffsetFreq = double.MaxValue;
							double maxOffsetFreq = double.MinValue;
							for (int i = 0; i < 6; i++)
							{
								if (OffsetStateArray[i].Value)
								{
									double tmpMin = OffsetFrequencyArray[i].Value;
									if (minOffsetFreq > tmpMin) minOffsetFreq = tmpMin;
									double tmpMax = OffsetFrequencyArray[i].Value + OffsetIntegBwArray[i].Value;
									if (maxOffsetFreq < tmpMax) maxOffsetFreq = tmpMax;
								}
							}
							// Semicenter: inner-edge bands as in Standard, combined with the
							// carrier-edge reference of Center.
							double negativeSideStartFreq = rfBw / 2 - UpperCarrierChannleSpace / 2;
							double positiveSideStartFreq = rfBw / 2 - LowerCarrierChannleSpace / 2;

							if (negativeSideStartFreq > positiveSideStartFreq)
							{
								startThreshold = positiveSideStartFreq + minOffsetFreq;
								stopThreshold = negativeSideStartFreq + maxOffsetFreq;
							}
							else
							{
								startThreshold = negativeSideStartFreq + minOffsetFreq;
								stopThreshold = positiveSideStartFreq + maxOffsetFreq;
							}
						}
						break;
					default:
						// Any other define type leaves the external parameter unchanged.
						return;
				}   //switch (offsetFreqDefine)


				// The external object is used without a null check, so it must be an integer
				// parameter.
				IIntParameter externalObj = ExternalObject as IIntParameter;
				externalObj.Value = m_map.AutoRule_ACP(startThreshold, stopThreshold);
			}
		}
		
		#endregion
	}
}
