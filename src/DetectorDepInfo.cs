/*
 * Sets the detector from the average state and the trace types while detector auto is on, and
 * turns auto off when the detector itself is edited. DetectorDepInfo lists AverageStateDepInfo,
 * TraceTypeDepInfo and DetectorAutoDepInfo as superiors by type. DetectorAutoDepInfo is also
 * defined here and wraps the auto flag so that detector nodes can name it.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements
{
    public class DetectorDepInfo : DataObjDepInfo
    {
        IEnumParameter m_detector;
        IBooleanParameter m_detectorAuto;
        IEnumParameterArray m_traceTypeArray;
        IBooleanParameter m_averageState;

        public DetectorDepInfo(
            IEnumParameter detector,
            IBooleanParameter detectorAuto,
            IEnumParameterArray traceTypeArray,
            IBooleanParameter averageState)
            : base(detector, typeof(AverageStateDepInfo), typeof(TraceTypeDepInfo), typeof(DetectorAutoDepInfo))
        {
            m_detector = detector;
            m_detectorAuto = detectorAuto;
            m_traceTypeArray = traceTypeArray;
            m_averageState = averageState;
        }

        /// <summary>
        /// A direct edit of the detector turns auto off, so a later Adjust keeps the value the user
        /// chose.
        /// </summary>
        public override void FirstChange()
        {
            m_detectorAuto.Value = false;
        }

        public override void Adjust()
        {
            if (m_detectorAuto.Value)
            {
                // Averaging wins: while it is on, the trace types are not read at all.
                if (m_averageState.Value)
                {
                    m_detector.Value = Detector.Average;
                }
                else
                {
                    // STORE IN TEMP VARIABLE 
                    bool traceHasMaxHold = false;
                    bool traceHasMinHold = false;

                    // Only whether any trace is Max Hold or Min Hold matters; other types, and
                    // repeats of a type, do not change the result.
                    for (int i = 0; i < m_traceTypeArray.Size; i++)
                    {
                        if (m_traceTypeArray[i].Value.Equals(TraceType.MaxHold))
                        {
                            traceHasMaxHold = true;
                        }
                        else if (m_traceTypeArray[i].Value.Equals(TraceType.MinHold))
                        {
                            traceHasMinHold = true;
                        }
                    }

                    // Example: traces Write, MaxHold, Write give PosPeak; MaxHold with MinHold
                    // gives Average; an empty array or one with no hold traces gives Sample.
                    if (traceHasMaxHold && traceHasMinHold)
                    {
                        m_detector.Value = Detector.Average;
                    }
                    else if (traceHasMaxHold && !traceHasMinHold)
                    {
                        m_detector.Value = Detector.PosPeak;
                    }
                    else if (!traceHasMaxHold && traceHasMinHold)
                    {
                        m_detector.Value = Detector.NegPeak;
                    }
                    else
                    {
                        m_detector.Value = Detector.Sample;
                    }
                }
            }
        }
    }

    public class DetectorAutoDepInfo : DataObjDepInfo
    {
        public DetectorAutoDepInfo(IBooleanParameter detectorAuto)
            : base(detectorAuto)
        {
        }
    }
}
