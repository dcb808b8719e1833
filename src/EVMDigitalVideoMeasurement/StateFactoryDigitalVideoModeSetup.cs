/*
 * Dependency-info classes for the digital video EVM setup. Each one is bound to one parameter
 * fetched by key from the shared IDataDictionary, and is handed to its base class together with an
 * optional list of superior dependency types. The overriding hooks react to those dependencies:
 * the center-frequency handler picks a default from the platform database and applies new limits,
 * the IF bandwidth handler re-derives its maximum, and the FFT size handler restricts DVB-T to 2k
 * or 8k sizes.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;
using System.Collections;
using Common.DR;
using System.ComponentModel;
using BriroDor.Graph;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.SystemInternal;
using BriroDor.Types;


namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    #region CurrentCFMinMaxDepInfo

    public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        public CurrentCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        {
        }

        /// <summary>
        /// The default starts at the platform's CFDefault and is replaced by the 75-ohm default
        /// only when RF input 2 is selected and the platform reports that input. On RF input 2
        /// without it, an exception is published but the generic default is still used. The min/max
        /// limits are applied before the default is written.
        /// </summary>
        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            IFrequencyParameter centerFreq = _dic.SafeGet<IFrequencyParameter>("Center Frequency");
            IEnumParameter inputPort = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter rfInputPort = _dic.SafeGet<IEnumParameter>("RF Input Port");
            Hashtable platform = _dic.SafeGet<Hashtable>("PlatformDatabase");
            ActiveDatabase activeDb = _dic.SafeGet<ActiveDatabase>("ActiveDB");

            double defaultCF = (double)platform["CFDefault"];
            bool isRfInput2 = inputPort.Value.Equals(SignalInput.RF) &&
                              rfInputPort.Value.Equals(RfInputPort.RFIn2);
            // True only when the platform reports a 75-ohm RF input 2 and that port is the one
            // selected; & evaluates both sides, so the platform entry is cast even when another
            // port is selected.
            bool rfInput2_75ohm = (bool)platform["RFInput2_75ohm_Available"] & isRfInput2;
            bool rfPreselector = (bool)platform["RF Preselector Avail"] & isRfInput2;

            if (isRfInput2)
            {
                if (rfInput2_75ohm)
                {
                    defaultCF = (double)platform["RF2_75ohm_CFDefault"];
                }
                else
                {
                    MessageLogger.Instance.PublishException(
                        new InvalidOperationException("The selected RF Input Port is not valid. Could not set center frequency."));
                }

                // On RF input 2, a center frequency above the new upper limit is pulled to half
                // that limit before the range is applied, e.g. clipMax 1 GHz with a current 1.5
                // GHz gives 500 MHz.
                if (centerFreq.Value > clipMax)
                {
                    centerFreq.Value = clipMax / 2;
                }
            }

            FreqAdjUtilities.SafeSetMinMaxValue(centerFreq, clipMin, clipMax);
            centerFreq.DefaultValue = defaultCF;
        }
    }

    #endregion

    #region IfBwDepInfo

    public class IfBwDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IFrequencyParameter m_IFBW;
        private double m_MaxIFBW;
        private Hashtable m_Platform;

        /// <summary>
        /// Superior dependency types handed to the base for this bandwidth: the signal input port
        /// and the baseband IQ signal input.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(SignalInputPortDepInfo),
                                                         typeof(BbiqSignalInputDepInfo)
        };

        public IfBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("SetupInfoBw"), data, m_superiors)
        {
            m_IFBW = data.SafeGet<IFrequencyParameter>("SetupInfoBw");
            m_Platform = (Hashtable)data["PlatformDatabase"];
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform);
        }

        /// <summary>
        /// Lets InfoBwUtils recompute the bandwidth parameter's upper limit from the platform
        /// database, then refreshes the cached maximum from the same source.
        /// </summary>
        public override void Adjust()
        {
            InfoBwUtils.AdjustMaxValue(m_IFBW, m_Platform);
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform);

        }        
    }

    #endregion

    public class AdcDitherStateDepInfo : AdcDitherStateDepInfoBase
    {
        /// <summary>
        /// Passes the dither flag, the info bandwidth and IF gain parameters and the I/O input port
        /// to the shared dither base. It declares the IF bandwidth, IF gain and input port
        /// dependencies as superiors.
        /// </summary>
        public AdcDitherStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("AdcDitherState"),
                   data,
                   false,
                   null,
                   data.SafeGet<IFrequencyParameter>("SetupInfoBw"),
                   data.SafeGet<IBooleanParameter>("IFGain"),
                   BriroDor.Utils.IoUtils.InputPort,
                   new Type[] {
                                typeof(IfBwDepInfo),
                                typeof(IfGainStateDepInfo),
                                typeof(SignalInputPortDepInfo)
                              })
        {

        }
    }

    #region GIDepInfo

    public class GIDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Wraps the guard interval parameter with no superior types and no Adjust override.
        /// </summary>
        public GIDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Guard Interval"), data)
        {
        }
    }

    #endregion

    #region FFTSizeDepInfo

    public class FFTSizeDepInfo : global::Common.DR.DataObjDepInfo
    {
        IEnumParameter m_RadioStd;
        IEnumParameter m_FFTSize;

        public FFTSizeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("FFT Size"), data, m_superiors)
        {
            m_RadioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_FFTSize = data.SafeGet<IEnumParameter>("FFT Size");
        }

        /// <summary>
        /// Only DVB-T is constrained: an FFT size whose integer value is neither 2048 nor 8192,
        /// such as 4096, is reset to car_num2k, while other radio standards leave the size
        /// unchanged.
        /// </summary>
        public override void Adjust()
        {

            if (m_RadioStd.Value.Equals(StateFactoryDigitalVideoModeSetup.enumRadioStd.DVBT))
            {
                if ((int)m_FFTSize.Value != 2048 &&
                    (int)m_FFTSize.Value != 8192)
                {
                    m_FFTSize.Value = enumFFTSize.car_num2k;
                }
            }
        }

        /// <summary>
        /// Static, so it is initialized before the constructor passes it to the base, even though
        /// it is declared below the constructor.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(RadioStdDepInfo) };

    }

    #endregion
}//END-NAMESPACE
