/*
 * Syncs a list parameter of RF power range mode flags with a per-range boolean parameter array.
 * FirstChange casts each list entry to bool and writes it unchanged to the array at the same
 * position. It then calls Adjust, which rebuilds the list from the array.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace BriroDor.Measurements {
    public class SpurRangeRfPowerRangeModeListDepInfo : DataObjDepInfo {
        private IListParameter m_rangeRfPowerRangeModeList;
        private IBooleanParameterArray m_rangeRfPowerRangeModeArray;

        public SpurRangeRfPowerRangeModeListDepInfo(IListParameter rangeRfPowerRangeModeList, IBooleanParameterArray rangeRfPowerRangeModeArray,
            String[] superiors) : base(rangeRfPowerRangeModeList, superiors) {
            m_rangeRfPowerRangeModeList = rangeRfPowerRangeModeList;
            m_rangeRfPowerRangeModeArray = rangeRfPowerRangeModeArray;
        }

        public override void FirstChange() {
            var rfPowerRangeModeList = m_rangeRfPowerRangeModeList.Value;
            // Copies only as many entries as the list holds; array slots past that length keep
            // their earlier values and are written back into the list by Adjust.
            for (int i = 0; i < rfPowerRangeModeList.Length; i++) {
                m_rangeRfPowerRangeModeArray[i].Value = (bool) rfPowerRangeModeList[i];
            }
            Adjust();
        }

        public override void Adjust() {
            // Fixed length of c_NumberOfRanges, so the list written back holds one flag per range.
            bool[] rangeRfPowerRangeModeArrayValues = new bool[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++) {
                rangeRfPowerRangeModeArrayValues[i] = m_rangeRfPowerRangeModeArray[i].Value;
            }
            m_rangeRfPowerRangeModeList.Value = new ListValue(rangeRfPowerRangeModeArrayValues);
        }
    }
}
