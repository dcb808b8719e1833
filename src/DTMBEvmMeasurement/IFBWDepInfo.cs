using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using ADC = BriroDor.InstInterfaces.IADCEngine;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// <para><b>Dependency support for InfoBW and MaxInfoBW</b></para>
    /// </summary>
    public class IfBwDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// <para><b>Constructor.</b></para>
        /// <remarks>
        /// <para>Make all data member assigments there since they will be needed for every method.</para>
        /// </remarks>
        /// </summary>
        /// <param name="data"></param>
        public IfBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("SetupInfoBw"),
                   data,
                   m_superiors)
        {
            // The field is looked up again here, after the base constructor has already been given
            // the same parameter, so Adjust can use it directly.
            m_IFBW = data.SafeGet<IFrequencyParameter>("SetupInfoBw");
            m_Platform = (Hashtable)data["PlatformDatabase"];
            // The maximum is read once at construction so it holds a value before the first Adjust
            // runs.
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform);
        }

        /// <summary>
        /// <para> Range = From 10 Hz (400 points algorithm) to "Max InfoBW" for the respective PXA model. </para>
        /// <para> In the preset condition, InfoBW is set to the "Max InfoBW" for the respective PXA model. </para>
        /// </summary>
        public override void Adjust()
        {
            // The parameter's maximum is clamped for the current platform before the cached
            // maximum is refreshed, so both follow the same platform state.
            InfoBwUtils.AdjustMaxValue(m_IFBW, m_Platform);
            // Recomputed on every adjust because a change to an input-port superior may alter the
            // platform maximum.
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform);
        }

        /// <summary>
        /// <para> An array of object types that will be needed to fully configure this object.</para>
        /// </summary>
        private static readonly Type[] m_superiors =
        {
            typeof (SignalInputPortDepInfo),
            typeof (BbiqSignalInputDepInfo)
        };

        /// <summary>
        /// <para>Data members. </para>
        /// </summary>
        private IFrequencyParameter m_IFBW;
        /// <summary>
        /// Cached copy of the platform maximum; only the constructor and Adjust write it.
        /// </summary>
        private double m_MaxIFBW;

        /// <summary>
        /// <para>Status flag indicating whether the instrument is in the middle of a
        /// presetting sequence. </para>
        /// </summary>
        protected bool m_IsPresettingFlag;
        /// <summary>
        /// MaxInfoBW information
        /// </summary>
        private Hashtable m_Platform;

    }

    /// <summary>
    /// This class manages the setting of the ADC dither state.
    /// </summary>
    public class AdcDitherStateDepInfo : AdcDitherStateDepInfoBase
    {
        /// <summary>
        /// Constructs an instance of <see cref="AdcDitherStateDepInfo"/>.
        /// </summary>
        /// <param name="data">The data dictionary shared by the data objects.</param>
        public AdcDitherStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("AdcDitherState"),
            data,
            false,
            null,
            data.SafeGet<IFrequencyParameter>("SetupInfoBw"),
            data.SafeGet<IBooleanParameter>("IFGain"),
            IoUtils.InputPort,
            new[] { typeof(IfBwDepInfo), typeof(IfGainStateDepInfo), typeof(SignalInputPortDepInfo) }) { }
    }
}
