/*
 * Holds dependency objects that copy the multi-standard carrier count into the ACP carrier count
 * array, constants for a WLAN measurement, and a DepInfo that sets the channel number range for
 * each WLAN radio standard. The carrier count goes from the NumOfCarriers parameter, wrapped by
 * one DepInfo, to a second DepInfo that names the first as its only superior and copies the count
 * into element 0 of AcpNumberOfCarriers.
 */
using System;

using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

using Agilent.Physics;
using BriroDor.Measurements.Msr;
using BriroDor.Types;
using Common.DR;
using BriroDor.Graph.DrawEngine;
using BriroDor.Measurements.WlanIbspMeasurement;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
#region dep info

    #region NumOfCarriersDepInfo

    public class MsrAcprNumOfCarriersDepInfos : DataObjDepInfo
    {
        public MsrAcprNumOfCarriersDepInfos(IDataDictionary dict)
            : base(
            GetExternalObject(dict))
        {
        }

        /// <summary>
        /// Returns the NumOfCarriers parameter, or null when the entry is not an integer parameter.
        /// </summary>
        static private IIntParameter GetExternalObject(IDataDictionary dict)
        {
            IIntParameter retVal = dict.SafeGet("NumOfCarriers") as IIntParameter;
            if (retVal == null)
                return null;
            else
                return retVal;
        }


        private static System.Type[] m_superiours = new System.Type[0];
    }


	public class AcprNumOfCarriersDepInfos : ParameterArrayDepInfo
	{
		private IIntParameter _MsrNumOfCarriers;

		public AcprNumOfCarriersDepInfos(IDataDictionary dict)
			: base((IParameterArray)(dict.SafeGet("AcpNumberOfCarriers")as IIntParameterArray), dict, m_superiours)
		{
			_MsrNumOfCarriers = dict.SafeGet<IIntParameter>("NumOfCarriers");
		}

		public override void Adjust()
		{
			IIntParameterArray externalObject = base.ExternalObject as IIntParameterArray;
			// Only element 0 is written; the other elements of the array are left as they are.
			externalObject[0].Value = _MsrNumOfCarriers.Value;
		}


		private static System.Type[] m_superiours = new System.Type[]
		{
			typeof(MsrAcprNumOfCarriersDepInfos),
		};
	}


	#endregion NumOfCarriersDepInfo
	#endregion
}

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class Constants
    {
        public const string SCPI_ROOT = "ACLRatio";
        public const int MaxAcqPoints = 4194304;
        public const int NUM_MARKERS = 12;
        public const int NUM_SCPI_RESULTS = 3;
        public const int MAX_CHANNEL_NUM = 42;
        public const int START_CHAN_NUM = 21;

        public const double MAX_CENTER_FREQUENCY = 790000000;
        public const double MIN_CENTER_FREQUENCY = 470000000;

        public const double RESOLUTION_BW = 10000;
        public const double SPAN_SPACE = 8e6;
        public const double RELATIVE_TRIGGER_RESET_THRESHOLD = 0.5;
        public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 0.005;
        public const double HALF_INTEGRATION_BW = 5e3;
        public const double INTEGRATION_SPAN = 8e6;
        public const double Max_Span = 320e6;
        public const double START_FREQ_OFFSET = 550000;
        public const double SWEEP_SAMPLE_INTERVAL = 350e-8;
        /// <summary>
        /// Unlike the const fields, TRACE_NUM is static readonly, so it is read at run time rather
        /// than copied into the code that uses it.
        /// </summary>
        public static readonly int TRACE_NUM = 2;
    }

    public class ChannelNumberDepInfo : DataObjDepInfo
    {
        IEnumParameter m_radioStd;
        IIntParameter m_txChanNum;

        public ChannelNumberDepInfo(IDataDictionary dd)
            : base(
            (IIntParameter)dd["ChannelNum"], dd, sups)
        {
            m_radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_txChanNum = _data.SafeGet<IIntParameter>("ChannelNum");
        }

        public override void Adjust()
        {
            base.Adjust();
            // After the base adjustment, each of the three listed radio standards gets its own
            // channel range and the channel is reset to that range's minimum: 14 to 51 for 11A, 28
            // to 69 for 11J and 21 to 60 for 11Y. Any other standard leaves both the range and the
            // value untouched, while a listed standard discards the current channel each time
            // Adjust runs.
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Radio11A)
            {
                m_txChanNum.MaxValue = 51;
                m_txChanNum.MinValue = 14;
                m_txChanNum.Value = 14;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Radio11J)
            {
                m_txChanNum.MaxValue = 69;
                m_txChanNum.MinValue = 28;
                m_txChanNum.Value = 28;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Radio11Y)
            {
                m_txChanNum.MaxValue = 60;
                m_txChanNum.MinValue = 21;
                m_txChanNum.Value = 21;
            }
        }

        /// <summary>
        /// The radio-standard setup DepInfo is the only superior.
        /// </summary>
        private static Type[] sups = new Type[] { typeof(WlanModeSetupRadioStdDepInfo) };
    }
}
