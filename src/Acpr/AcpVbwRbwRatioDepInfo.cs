using System;

using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Types;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Sets the auto VBW/RBW ratio from the detector, the averaging state and the marker functions.
    /// It registers under the VbwRbwRatioDepInfo name so it takes the place of that dependency.
    /// </summary>
    public class AcpVbwRbwRatioDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_vbwRbwRatio;
        private IBooleanParameter m_vbwRbwRatioAuto;
        private IEnumParameter m_detectorMode;
        private IBooleanParameter m_averageState;
        private IBooleanParameterArray m_isMarkerFctnOnArray;


        public AcpVbwRbwRatioDepInfo(IDoubleParameter vbwRbwRatio,
                                     IBooleanParameter vbwRbwRatioAuto,
                                     IEnumParameter detectorMode,
                                     IBooleanParameter averageState,
                                     IBooleanParameterArray isMarkerFctnOnArray)
            : base(vbwRbwRatio, new Type[] { typeof(VbwRbwRatioAutoDepInfo), 
                                             typeof(DetectorDepInfo),
                                             typeof(AverageStateDepInfo),
                                             typeof(IsMarkerFctnOnArrayDepInfo)})
        {
            _name = typeof(VbwRbwRatioDepInfo).Name;
            m_vbwRbwRatio = vbwRbwRatio;
            m_vbwRbwRatioAuto = vbwRbwRatioAuto;
            m_detectorMode = detectorMode;
            m_averageState = averageState;
            m_isMarkerFctnOnArray = isMarkerFctnOnArray;
        }

        /// <summary>
        /// Turning auto off on the first change keeps a ratio the user sets explicitly from being
        /// recalculated.
        /// </summary>
        public override void FirstChange()
        {
            m_vbwRbwRatioAuto.Value = false;
        }

        public override void Adjust()
        {
            // !!! Vbw/Rbw Ratio used to decouple vbw with rbw.
            // !!! In ACP, this Change MUST be down to MANUAL first,(-11 error raised if trying to set vbw)
            if (m_vbwRbwRatioAuto.Value == true)
            {
                if ((Detector)m_detectorMode.Value == Detector.Sample)
                    m_vbwRbwRatio.Value = 1.0; // sam does not average, so need to maintain a VBW that approximates a no-op
                else if ((Detector)m_detectorMode.Value == Detector.Normal)
                    m_vbwRbwRatio.Value = 0.1; // normal detector in older versions only used 0.1, no determination made based on da 
                else
                {
                    // For the other detectors, averaging or having no marker functions on both
                    // allow a ratio of 0.1. Otherwise the ratio is 1.0.
                    bool averagingEnabled = m_averageState.Value;
                    if (averagingEnabled)
                    {
                        m_vbwRbwRatio.Value = 0.1;
                    }
                    else
                    {
                        bool markerFunctionsOff = IsMarkerFunctionOff();
                        if (markerFunctionsOff)
                        {
                            m_vbwRbwRatio.Value = 0.1;
                        }
                        else
                        {
                            m_vbwRbwRatio.Value = 1.0; // not quite as safe, need to sample as accurately as we can
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when every marker function flag is false, which includes an empty array.
        /// </summary>
        private bool IsMarkerFunctionOff()
        {
            bool retVal = true;

            foreach (IBooleanParameter param in m_isMarkerFctnOnArray)
            {
                if (param.Value)
                    retVal = false;
            }

            return retVal;
        }
    }
}
