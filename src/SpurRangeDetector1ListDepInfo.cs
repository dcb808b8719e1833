/*
 * Mirrors a list parameter of first detectors into a per-range enum parameter array and back.
 * FirstChange copies each list entry into the array, replacing RMS with Normal, then calls Adjust
 * to rebuild the whole list from the array. As a result, RMS does not remain in any list position
 * that was copied.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace BriroDor.Measurements {
    public class SpurRangeDetector1ListDepInfo : DataObjDepInfo {
        private IListParameter m_rangeDetector1List;
        private IEnumParameterArray  m_rangeDetector1Array;

        public SpurRangeDetector1ListDepInfo(IListParameter rangeDetector1List, IEnumParameterArray rangeDetector1Array,
            String[] superiors) : base(rangeDetector1List, superiors) {
            m_rangeDetector1List = rangeDetector1List;
            m_rangeDetector1Array = rangeDetector1Array;
        }

        public override void FirstChange() {
            var detector1List = m_rangeDetector1List.Value;
            // Runs over the list's length, not c_NumberOfRanges, so with a shorter list the
            // trailing array entries keep their earlier values and come back into the list after
            // Adjust.
            for (int i = 0; i < detector1List.Length; i++) {
                var detector = (Detector1Selection)detector1List[i];
                if (detector == Detector1Selection.RMS) {
                    detector = Detector1Selection.Normal;
                }
                m_rangeDetector1Array[i].Value = detector;
            }
            Adjust();
        }

        public override void Adjust() {
            Detector1Selection[] rangeDetector1ArrayValues = new Detector1Selection[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            // Reads exactly c_NumberOfRanges entries, so the rebuilt list has one value per range;
            // for example, a list starting [RMS, Normal] comes back with Normal in both of its
            // first two entries.
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++) {
                rangeDetector1ArrayValues[i] = (Detector1Selection) m_rangeDetector1Array[i].Value;
            }
            m_rangeDetector1List.Value = new ListValue(rangeDetector1ArrayValues);
        }
    }
}
