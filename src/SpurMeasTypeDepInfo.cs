/*
 * Keeps the spurious-emission measurement type in step with the average mode: when the dependency
 * framework calls Adjust, Exp selects Examine and Repeat selects Full.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    public class SpurMeasTypeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// measType is the governed parameter, and SpurAverageModeDepInfo is registered as its
        /// superior type.
        /// </summary>
        public SpurMeasTypeDepInfo(IEnumParameter measType, IExpRepeatParameter averageMode)
            : base(measType, new Type[] { typeof(SpurAverageModeDepInfo) })
        {
            m_measType = measType;
            m_averageMode = averageMode;
        }

        public override void Adjust()
        {
            // Any average mode other than Exp or Repeat leaves the measurement type unchanged.
            switch (m_averageMode.Value)
            {
                case ExpRepeatParameter.ExpRepeat.Exp:
                    m_measType.Value = MeasTypeSelection.Examine;
                    break;
                case ExpRepeatParameter.ExpRepeat.Repeat:
                    m_measType.Value = MeasTypeSelection.Full;
                    break;

            }
        }
        private IEnumParameter m_measType;
        private IExpRepeatParameter m_averageMode;
    }
}
