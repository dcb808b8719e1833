/*
 * Rounds the X scale per division up so that a full ten-division screen spans a whole number of
 * measurement times. The check is repeated whenever XScaleDivDepInfo changes.
 */
using System;

using BriroDor.Utils;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Application;

using Common;
using Common.DR;

using Keysight.SA.Data;

using Names = BriroDor.Names;

namespace BriroDor.Measurements.StripChart
{
    public class CaptureTimeDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[] { typeof(XScaleDivDepInfo) };

        private IDoubleParameter m_xScaleDiv;
        private ITimeParameter m_sweepTime;

        public CaptureTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet(Names.MeasTime) as ITimeParameter,
                    data, m_superiors)
        {
            m_sweepTime = data.SafeGet(Names.MeasTime) as ITimeParameter;
            m_xScaleDiv = data.SafeGet(NameStrings.XScalePerDiv) as IDoubleParameter;
        }

        public override void Adjust()
        {
            double newXScaleDiv;

            // timeMod is the remainder of the ten-division span over the measurement time.
            // Example: scale 1.0 and time 3 give 10 - 3*3 = 1 and a ratio of 3.33, so the scale
            // becomes ceil(3.33)*3/10 = 1.2, rounded to three decimals.
            double timeMod = m_xScaleDiv.Value * 10 - 
                                    Math.Floor(m_xScaleDiv.Value * 10 /
                                                m_sweepTime.Value) * m_sweepTime.Value;
            double ratio = m_xScaleDiv.Value * 10 / m_sweepTime.Value;
            // The relative 1e-9 tolerance keeps a ratio that is whole except for floating-point
            // error from being bumped up a full step.
            if (timeMod != 0 && !(Math.Abs(ratio - Math.Round(ratio)) <= 1e-9 * Math.Abs(ratio)))
            {
                newXScaleDiv = 
                    Math.Round(Math.Ceiling(m_xScaleDiv.Value * 10 /
                                      m_sweepTime.Value) * m_sweepTime.Value / 
                              10, 3);
                m_xScaleDiv.Value = newXScaleDiv;
            }
            return;
        }
    }
}
