/*
 * Keeps three frequency parameters in step with others: the acquisition span copies MsrRFBW, the
 * channel integration bandwidth copies the channel span, and the reference-channel video bandwidth
 * is set from resolution bandwidth times the VBW/RBW ratio while its auto flag is on. The two
 * subclasses at the end fix the device slot, 0 for BTS and 1 for MS, along with the superior names
 * and dependency name of the VBW rule.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// DataObjDepInfo to adjust Span, according MsrRFBW.
    /// </summary>
    internal class MsrRefAcquisitionSpanDepInfo:DataObjDepInfo
    {
        /// <summary>
        /// Looked up once in the constructor from the same dictionary that supplies the "MsrRFBW"
        /// superior name, so Adjust reads the current value without another lookup.
        /// </summary>
        private IFrequencyParameter m_RFBW;
        internal MsrRefAcquisitionSpanDepInfo(IFrequencyParameter span, IDataDictionary dic, string name): base(span, dic, new string[]{"MsrRFBW"}, name)
        {
            m_RFBW = dic.SafeGet<IFrequencyParameter>(Msr.Constants.Name.MsrRFBW);
        }

        /// <summary>
        /// calculate Span according MsrRFBW.
        /// </summary>
        public override void Adjust()
        {
            ((IFrequencyParameter)_externalObj).Value = m_RFBW.Value;
        }
    }

	/// <summary>
	/// DataObjDepInfo to adjust channel integration BW according channel span.
	/// </summary>
	internal class MsrChanIntegBWDepInfo:DataObjDepInfo
	{
		private IFrequencyParameter m_ChanSpan;
		/// <summary>
		/// Unlike the span rule, this one takes the source parameter directly instead of reading it
		/// from a dictionary.
		/// </summary>
		public MsrChanIntegBWDepInfo(IFrequencyParameter ChanIntegBW, IFrequencyParameter ChanSpan, string[] superiorNames, string DepInfoName) : base(ChanIntegBW, superiorNames, DepInfoName)
		{
			m_ChanSpan = ChanSpan;
		}
		/// <summary>
		/// The first change and every later adjustment do the same thing, so the integration
		/// bandwidth always equals the channel span.
		/// </summary>
		public override void FirstChange()
		{
			adjustIntegBW();
		}
		public override void Adjust()
		{
			adjustIntegBW();
		}
		private void adjustIntegBW()
		{
			IFrequencyParameter ChanIntegBW = _externalObj as IFrequencyParameter;
			ChanIntegBW.Value = m_ChanSpan.Value;
		}
	}

	/// <summary>
	/// DataObjDepInfo to adjust ReferenceChannelVBW according Ref ch Type.
	/// </summary>
	public class MsrSemRefChannelVbwDepInfo:DataObjDepInfo
	{
		/// <summary>
		/// Slot in the per-device arrays ChanVideoBW, ChanVideoBWAuto, ChanResBW and
		/// ChanVbwRbwRatio that this rule reads and writes.
		/// </summary>
		readonly int _deviceIndex;

		/// <summary>
		/// The managed object is picked out of the ChanVideoBW array by device index before the
		/// base constructor runs, which is why ExtractExternalObject is static.
		/// </summary>
		public MsrSemRefChannelVbwDepInfo(IDataDictionary dictionary, int deviceIndex, string[] superiors, string depInfoName) : base(ExtractExternalObject(dictionary, deviceIndex), dictionary, superiors, depInfoName)
		{
			_deviceIndex = deviceIndex;

			ConnectDataTouchedEvent();
		}

		static IFrequencyParameter ExtractExternalObject(IDataDictionary dictionary, int deviceIndex)
		{
			var externalObj = dictionary.SafeGet<IFrequencyParameterArray>("ChanVideoBW");
			return externalObj[deviceIndex];
		}
		static int BoolToDeviceIndex(bool isBts)
		{
			return isBts ? 0 : 1;
		}


		/// <summary>
		/// When the video bandwidth is changed directly, auto is cleared for this device only, so
		/// Adjust stops overwriting the value.
		/// </summary>
		public override void FirstChange()
		{
            var vbwAuto = _data.SafeGet<IBooleanParameterArray>("ChanVideoBWAuto");

			vbwAuto[_deviceIndex].Value = false;
		}
		public override void Adjust()
		{
			var vbwAuto = _data.SafeGet<IBooleanParameterArray>("ChanVideoBWAuto");
			// Only in auto mode is VBW derived, for example RBW 30 kHz with ratio 3 gives VBW 90
			// kHz; with auto off the value is left as set.
			if(vbwAuto[_deviceIndex].Value == true)
			{
				var vbw = (IFrequencyParameter)ExternalObject;
				var rbw = _data.SafeGet<IFrequencyParameterArray>("ChanResBW");
				var vbwRbwRatio = _data.SafeGet<IDoubleParameterArray>("ChanVbwRbwRatio");

				vbw.Value = rbw[_deviceIndex].Value * vbwRbwRatio[_deviceIndex].Value;
			}
		}
    }
    public class MsrSemRefChannelBtsVbwDepInfo:MsrSemRefChannelVbwDepInfo
    {
        /// <summary>
        /// Superior names for the BTS slot: a change to auto, RBW or ratio for the BTS reference
        /// channel triggers this rule.
        /// </summary>
        private static string[] superiors = new string[]{"VbwAutoDepInfo_BtsRefCh", "RbwDepInfo_BtsRefCh", "VbwRbwRatioDepInfo_BtsRefCh"};
        const int deviceIndexForBts = 0;
        public MsrSemRefChannelBtsVbwDepInfo(IDataDictionary dictionary) : base(dictionary, deviceIndexForBts, superiors, "VbwDepInfo_BtsRefCh")
        {
        }
    }

    public class MsrSemRefChannelMsVbwDepInfo:MsrSemRefChannelVbwDepInfo
    {
        private static string[] superiors = new string[]{"VbwAutoDepInfo_MsRefCh", "RbwDepInfo_MsRefCh", "VbwRbwRatioDepInfo_MsRefCh"};
        const int deviceIndexForMs = 1;
        public MsrSemRefChannelMsVbwDepInfo(IDataDictionary dictionary) : base(dictionary, deviceIndexForMs, superiors, "VbwDepInfo_MsRefCh")
        {
        }
    }
}
