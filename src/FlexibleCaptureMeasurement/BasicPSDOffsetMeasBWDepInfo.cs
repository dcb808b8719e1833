/*
 * Copies the Offset Selection's entry of the Basic PSD Offset Meas BW List into the integer Meas
 * BW parameter on every Adjust. The base constructor receives that parameter, the dictionary and
 * the two sups types.
 */
using System;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class BasicPSDOffsetMeasBWDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_offsetSelection;
        private IIntParameter m_offsetMeasBW;
        private IListParameter m_offsetMeasBWList;

        private int[] offsetMeasBWArray;

        private static Type[] sups = new Type[] { typeof(BasicPSDOffsetSelectionDepInfo), typeof(BasicPSDOffsetMeasBWListDepInfo) };

        public BasicPSDOffsetMeasBWDepInfo(IDataDictionary data) 
            : base(data.SafeGet<IIntParameter>("Basic PSD Offset Meas BW"), data, sups)
        {
            m_offsetSelection = _data.SafeGet<IEnumParameter>("Basic PSD Offset Selection");
            m_offsetMeasBW = _data.SafeGet<IIntParameter>("Basic PSD Offset Meas BW");
            m_offsetMeasBWList = _data.SafeGet<IListParameter>("Basic PSD Offset Meas BW List");
        }

        public override void Adjust()
        {
            base.Adjust();
            int offsetSelection = (int)m_offsetSelection.Value;
            // This list is cast to int[], unlike the double lists of the other offset parameters,
            // so it must hold ints; selection 1 reads the second entry.
            offsetMeasBWArray = (int[])m_offsetMeasBWList.Value.ToArray();
            m_offsetMeasBW.Value = offsetMeasBWArray[offsetSelection];

        }
    }
}
