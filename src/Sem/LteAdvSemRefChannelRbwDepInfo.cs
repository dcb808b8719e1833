/*
 * Keeps one device's element of the ChanResBW array in step with the carrier setup while that
 * device's ChanResBWAuto flag is on. The constructor picks the element by device index and gives
 * it to the base as the external object. FirstChange turns the auto flag off, and Adjust
 * recomputes the value only while the flag stays on. In auto mode the value comes from the channel
 * span, or, when SemChanSpanAutoMan is true, from per-carrier SEM_rbw values in
 * LteAdvEntireCarrierInfo chosen by PowerReferenceType.
 */
using System;
using System.Linq;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Measurements.LteAdvCommon;

namespace BriroDor.Measurements.Sem
{
	public class LteAdvSemRefChannelRbwDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Set to 0 or 1 by the subclasses and used to index every per-device parameter array read
		/// in this class.
		/// </summary>
		private readonly int _deviceIndex;

		public LteAdvSemRefChannelRbwDepInfo(IDataDictionary dictionary, int deviceIndex, string[] superiors, string depInfoName)
			: base(ExtractExternalObject(dictionary, deviceIndex), dictionary, superiors, depInfoName)
		{
			_deviceIndex = deviceIndex;
			ConnectDataTouchedEvent();
		}

		/// <summary>
		/// Static because it runs as a base-constructor argument, before any instance field such as
		/// _deviceIndex has been assigned.
		/// </summary>
		private static IFrequencyParameter ExtractExternalObject(IDataDictionary dictionary, int deviceIndex)
		{
			var array = dictionary.SafeGet<IFrequencyParameterArray>("ChanResBW");
			return array[deviceIndex];
		}

		/// <summary>
		/// Clearing this device's auto flag makes every later Adjust call skip its recomputation,
		/// so the value is left as it is.
		/// </summary>
		public override void FirstChange()
		{
			var autoArray = _data.SafeGet<IBooleanParameterArray>("ChanResBWAuto");
			autoArray[_deviceIndex].Value = false;
		}

		public override void Adjust()
		{
			var autoArray = _data.SafeGet<IBooleanParameterArray>("ChanResBWAuto");

			if (autoArray[_deviceIndex].Value)
			{
				var chanSpanAutoManArray = _data.SafeGet<IBooleanParameterArray>("SemChanSpanAutoMan");
				var extObj = (IFrequencyParameter) ExternalObject;

				// Manual span: the RBW follows the span alone, e.g. a ChanSpan of 10.6 MHz gives
				// 100 kHz.
				if (!chanSpanAutoManArray[_deviceIndex].Value)
				{
					var chanSpanArray = _data.SafeGet<IFrequencyParameterArray>("ChanSpan");
					var chanSpan = chanSpanArray[_deviceIndex];
					extObj.Value = chanSpan.Value/106d;
				}
				else
				{
					var refType = _data.SafeGet<IEnumParameter>("PowerReferenceType");
					var refTypeEnum = (PowerRefTypeStateFactory.PowerRefType) refType.Value;
					switch (refTypeEnum)
					{
						case PowerRefTypeStateFactory.PowerRefType.LandRCarriers:
							// double.MaxValue marks a side with no carrier found, so Math.Min
							// below picks whichever side was set. If both stay unset in the inner
							// case, carrier 0 is used.
							var lowAlloc = double.MaxValue;
							var highAlloc = double.MaxValue;
							if (SemUtilities.IsInnerMc(_data))
							{
								// InnerMc case
								var lsubbCarrInfo = LteAdvEntireCarrierInfo.GetSubblockHighestCarrierInfo(1);
								if (lsubbCarrInfo != null)
								{
									highAlloc = CalculateRbw(_data, lsubbCarrInfo.Index);
								}

								var hsubbCarrInfo = LteAdvEntireCarrierInfo.GetSubblockLowestCarrierInfo(2);
								if (hsubbCarrInfo != null)
								{
									lowAlloc = CalculateRbw(_data, hsubbCarrInfo.Index);
								}

								// In case no subblock is available
								if (highAlloc == double.MaxValue && lowAlloc == double.MaxValue)
								{
									highAlloc = CalculateRbw(_data, 0);
								}
							}
							else
							{
								lowAlloc = CalculateRbw(_data, LteAdvEntireCarrierInfo.UpperActiveCarrierIndex);
								highAlloc = CalculateRbw(_data, LteAdvEntireCarrierInfo.LowerActiveCarrierIndex);
							}
							// The smaller of the two edge carriers' RBWs becomes the value.
							extObj.Value = Math.Min(lowAlloc, highAlloc);
							break;
						case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier:
						case PowerRefTypeStateFactory.PowerRefType.Manual:
						case PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock:
						case PowerRefTypeStateFactory.PowerRefType.RFBandwidth:
							{
								extObj.Value = CalculateRbw(_data);
							}
							break;
						case PowerRefTypeStateFactory.PowerRefType.CarrierIndex:
							var carrierIndex = _data.SafeGet<IIntParameter>("CarrierIndex");
							// CarrierIndex is one-based here, e.g. a value of 3 reads list entry
							// 2.
							extObj.Value = CalculateRbw(_data, carrierIndex.Value - 1);
							break;
						default:
							AssertUtil.DebugAssert("LteAdvSemRefChannelRbwDepInfo.Adjust", false, "Unknown PowerRefType",
													"Unknown PowerRefType: " + (PowerRefTypeStateFactory.PowerRefType)refType.Value);
							throw new InvalidOperationException("LteAdvSemRefChannelRbwDepInfo.Adjust detected unknown PowerRefType: " + (PowerRefTypeStateFactory.PowerRefType)refType.Value);
					}
				}
			}
		}

		/// <summary>
		/// Takes the smallest SEM_rbw among the first NumberOfCarriers entries that have MeasureOn
		/// set. If none does, DefaultIfEmpty makes the result entry 0's SEM_rbw.
		/// </summary>
		private double CalculateRbw(IDataDictionary dict)
		{
		    var rbw = 
		            LteAdvEntireCarrierInfo.LteAdvCarrierInfoList.Take(LteAdvEntireCarrierInfo.NumberOfCarriers)
                                                                 .Where(c => c.MeasureOn).DefaultIfEmpty(LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[0])
                                                                 .Min(c => c.SEM_rbw);
            return rbw;
		}

		/// <summary>
		/// Reads one carrier's SEM_rbw directly, without checking MeasureOn.
		/// </summary>
		private double CalculateRbw(IDataDictionary dict, int carrierIndex)
		{
			var carrierInfo = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[carrierIndex];
			return carrierInfo.SEM_rbw;
		}
	}
}
