/*
 * Derives the span-RBW ratio and the max ratio from the platform window table. It maps the
 * selected RBW member to a window length and the shape to a filter type, then scans for windows of
 * that type whose MaxIFBW covers the FFT width. The window of the selected length supplies "Span
 * Rbw Ratio", and the 1024-length window supplies "RtsaMaxRatio". RbwDepInfo and RbwOnKeysDepInfo
 * then divide by these values. RbwEnumDepInfo is listed as a superior.
 */
namespace BriroDor.Measurements.Rtsa
{
    using System;
    using System.Collections;

    using BriroDor.Data;
    using BriroDor.GPSA.Rules;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Agilent.SAPhysics.RealTimeSA;
    using Keysight.SA.Data;

    /// <summary>
    /// Sets the span rbw ratio based on the chosen Rbw bandwidth
    /// </summary>
    public class SpanRbwRatioDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IDoubleParameter m_spanRbwRatio;
        private IEnumParameter m_rbwEnum;
        private IEnumParameter m_rbwShape;
        private IDoubleParameter m_maxRatio;
        private object[] m_physicsWindows;
        private IFrequencyParameter m_fftWidth;

        static string[] m_superiors = { "RtsaRBWShape", typeof(RbwEnumDepInfo).Name, "FftWidthDepInfo" };

        /// <summary>
        /// create the dependencies
        /// </summary>
        /// <param name="info"></param>
        public SpanRbwRatioDepInfo(IDataDictionary info)
            : base(info["Span Rbw Ratio"], info, m_superiors, "SpanRbwRatioDepInfo")
        {
            m_spanRbwRatio = (IDoubleParameter)_externalObj;
            m_rbwEnum = info.SafeGet<IEnumParameter>("RtsaRBWs");
            m_rbwShape = info.SafeGet<IEnumParameter>("RtsaRBWShape");
            m_maxRatio = info.SafeGet<IDoubleParameter>("RtsaMaxRatio");

            Hashtable platDB = _data.SafeGet<Hashtable>("PlatformDatabase");
            m_physicsWindows = platDB["RTSAWindows"] as object[];
            m_fftWidth = _data.SafeGet<IFrequencyParameter>("FftWidth");
        }

        public override void Adjust()
        {
            var selectedWindow = PhysicsTypeRules.MapUIBwToWindowLength((RtsaBWType)m_rbwEnum.Value);
            var filterType = PhysicsTypeRules.MapUItoPhysicsType(((RtsaFilterType)m_rbwShape.Value));
            // Zero marks "not found". The loop stops once both values are non-zero, so a later
            // matching entry can replace one already found while the other is still missing. A
            // window whose RBWRatio is 0 counts as not found.
            double filterConstant = 0.0;
            double maxFilterConstant = 0.0;
            for (int j = 0; (filterConstant == 0 || maxFilterConstant == 0) && (j < m_physicsWindows.Length); j++)
            {
                Hashtable window = (Hashtable)m_physicsWindows[j];
                // When the selected length is 1024, one window matches both tests and sets both
                // ratios.
                if ((FFTWindowType)window["Enum"] == filterType && (double)window["MaxIFBW"] >= m_fftWidth.Value && (int)window["Length"] == 1024)
                {
                    maxFilterConstant = (double)window["RBWRatio"];
                }
                if ((FFTWindowType)window["Enum"] == filterType && (double)window["MaxIFBW"] >= m_fftWidth.Value && (int)window["Length"] == selectedWindow)
                {
                    filterConstant = (double)window["RBWRatio"];
                }
            }

            // If no window matched, the parameter keeps its previous value rather than being set
            // to zero.
            if (filterConstant > 0)
            {
                m_spanRbwRatio.Value = filterConstant;
            }

            if (maxFilterConstant > 0)
            {
                m_maxRatio.Value = maxFilterConstant;
            }
        }
    }
}
