/*
 * Keeps the left edge of each marker's band function in step with that marker. On Adjust it
 * centres the band on the marker's absolute X value, and then pulls the left edge down to the
 * right edge if it has passed it. When the absolute X value is NaN, half the used capture time is
 * used as the centre. It works on the element index held in the base class's m_IndexInAdjust, and
 * it does nothing while presetting or when the resolver reports no instigator.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Common.DR;
using BriroDor.MacUtilities;

namespace BriroDor.Measurements.Waveform
{
    public class MarkerFunctionLeftDepInfo : MarkerIndexBaseDepInfo
    {
        #region Constructor

        /// <summary>
        /// The left-edge array is handed to the base class as the watched parameter and is also
        /// kept in m_BandFunctionLeft. m_superiors is static, so it is already initialised when the
        /// base constructor receives it.
        /// </summary>
        public MarkerFunctionLeftDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR)
            : base(data.SafeGet<ITimeParameterArray>("WAV_MarkerFunctionBandLeft"), data, m_superiors, app, theDR)
        {
            m_BandFunctionLeft = data.SafeGet<ITimeParameterArray>("WAV_MarkerFunctionBandLeft");
            m_BandFunctionRight = data.SafeGet<ITimeParameterArray>("WAV_MarkerFunctionBandRight");
            m_BandFunctionSpan = data.SafeGet<ITimeParameterArray>("WAV_MarkerFunctionBandWidth");
            m_BandFunctionType = data.SafeGet<IEnumParameterArray>("WAV_MarkerFunctionType");
            m_CenterFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");
            m_UsedCaptureTime = data.SafeGet<ITimeParameter>("WAV_Used_CaptureTime");
            m_MarkerXValueAbs = data.SafeGet<ITimeParameterArray>("WAV_MarkerXValueAbs");
            m_RfEnvTrace = data.SafeGet<NativeSingleListParameter>("WAV_RfEnvelopeTrace");
            m_ITrace = data.SafeGet<NativeSingleListParameter>("WAV_ITrace");
            m_QTrace = data.SafeGet<NativeSingleListParameter>("WAV_QTrace");
        }

        #endregion


        #region ISADependencyInfo Members

        override public void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);

            if (m_IsPresettingFlag)
                return;
        }

        override public void Adjust()
        {
            // The base adjustment runs first, and only after it are the presetting flag and the
            // instigator checked.
            base.Adjust();
            if (m_IsPresettingFlag)
                return;

            if (_dependencyResolver.Instigator == null)
                return;

            string mInstigatorName = _dependencyResolver.Instigator.Name;

            int il = m_IndexInAdjust;

            // A negative index means there is no marker element to adjust.
            if (il < 0)
                return;

            double marker_value = m_MarkerXValueAbs[il].Value;

            // For example, with a capture time of 2 ms and a NaN marker, the centre becomes 1 ms.
            // A 0.4 ms span then gives a left edge of 0.8 ms.
            if (double.IsNaN(marker_value))
                marker_value = m_UsedCaptureTime.Value / 2.0; ;

            // Instigators are matched by type name. When the right-edge info started this pass,
            // the left edge keeps its value and only the clamp below runs.
            if (mInstigatorName != typeof(MarkerFunctionRightDepInfo).Name)
            {
                m_BandFunctionLeft[il].Value = marker_value - m_BandFunctionSpan[il].Value / 2.0;
            }

            // The right edge wins: a right edge of 0.5 with a left edge of 0.8 sets left to 0.5,
            // which gives a zero-width band.
            if (m_BandFunctionRight[il].Value < m_BandFunctionLeft[il].Value)
            {
                m_BandFunctionLeft[il].Value = m_BandFunctionRight[il].Value;
            }

           

        }

        #endregion

        #region Private Parameters

        private ITimeParameterArray m_BandFunctionLeft;
        private ITimeParameterArray m_BandFunctionRight;
        private ITimeParameterArray m_BandFunctionSpan;
        private IEnumParameterArray m_BandFunctionType;
        IFrequencyParameter m_CenterFrequency;

        ITimeParameter m_UsedCaptureTime;
        ITimeParameterArray m_MarkerXValueAbs;

        NativeSingleListParameter m_RfEnvTrace;

        NativeSingleListParameter m_ITrace;
        NativeSingleListParameter m_QTrace;

        #endregion

        /// <summary>
        /// The span dependency info is this info's superior.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(MarkerFunctionSpanDepInfo) };
    }
}
