/*
 * Keeps the list of second detectors and the per-range second-detector array in step, using the
 * same scheme as the first-detector list. FirstChange copies each list entry into the array with
 * RMS turned into Normal, then calls Adjust. Adjust rebuilds the list from c_NumberOfRanges array
 * entries.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace BriroDor.Measurements {
    public class SpurRangeDetector2ListDepInfo : DataObjDepInfo {
        IListParameter    m_rangeDetector2List;
        IEnumParameterArray   m_rangeDetector2Array;

        /// <summary>
        /// Passes the SpurRangeDetector2ArrayDepInfo type to the base, where the other list classes
        /// pass a string array of superior names.
        /// </summary>
        public SpurRangeDetector2ListDepInfo(IListParameter rangeDetector2List, IEnumParameterArray rangeDetector2Array) : base(rangeDetector2List,
            typeof(SpurRangeDetector2ArrayDepInfo)) {
            m_rangeDetector2List = rangeDetector2List;
            m_rangeDetector2Array = rangeDetector2Array;
        }

        public override void FirstChange() {
            var detector2List = m_rangeDetector2List.Value;
            for (int i = 0; i < detector2List.Length; i++) {
                var detector = (Detector2Selection)detector2List[i];
                // RMS is not written to the array; a list entry of RMS becomes Normal in the array
                // and, after Adjust, in the list as well.
                if (detector == Detector2Selection.RMS) {
                    detector = Detector2Selection.Normal;
                }
                m_rangeDetector2Array[i].Value = detector;
            }
            Adjust();
        }

        public override void Adjust() {
            Detector2Selection[] rangeDetector2ArrayValues = new Detector2Selection[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++) {
                rangeDetector2ArrayValues[i] = (Detector2Selection)m_rangeDetector2Array[i].Value;
            }
            m_rangeDetector2List.Value = new ListValue(rangeDetector2ArrayValues);
        }
    }
}
