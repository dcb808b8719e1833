/*
 * Reacts to the first change of the CoupleMeasureToMetersDetectors flag. When the flag is on, each
 * bargraph index is handed to DetectorCoupling for the meter and measure detectors. When it is
 * off, the MAM detector array is passed to EnableDetectorMamMembers instead.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class CoupleMeasureToMetersDetectorsDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _coupleMeasToMeterDet;
        private IEnumParameterArray<DetectorMAM> _mamDetArray;

        /// <see cref="Common.DR.DependencyInfo"/>.
        public CoupleMeasureToMetersDetectorsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("CoupleMeasureToMetersDetectors"), data)
        {
            _coupleMeasToMeterDet = data.SafeGet<IBooleanParameter>("CoupleMeasureToMetersDetectors");
            _mamDetArray = data.SafeGet<IEnumParameterArray<DetectorMAM>>("MAMDetector");
        }

        public override void FirstChange()
        {
            // For every index from 0 to BARGRAPH_NUM - 1, ChangeMeasureToMetersDetectors runs
            // before CoupleMeasureDetector for that same index.
            if (_coupleMeasToMeterDet.Value)
            {
                for (int i = 0; i < FreqScanMeasurement.BARGRAPH_NUM; i++)
                {
                    DetectorCoupling.ChangeMeasureToMetersDetectors(_data, i);
                    DetectorCoupling.CoupleMeasureDetector(_data, i);
                }
            }
            else
            {
                DetectorCoupling.EnableDetectorMamMembers(_mamDetArray);
            }
        }
    }
}
