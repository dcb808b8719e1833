/*
 * Loads the Offset Resolution BW frequency parameter from the Resolution BW List entry chosen by
 * the current Offset Selection, each time Adjust runs. The base class is given the parameter, the
 * dictionary and the two sups types.
 */
using System;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    class BasicPSDOffsetResBWDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_offsetSelection;
        private IFrequencyParameter m_offsetResBW;
        private IListParameter m_offsetResBWList;

        private double[] offsetResBWArray;

        private static Type[] sups = new Type[] { typeof(BasicPSDOffsetSelectionDepInfo), typeof(BasicPSDOffsetResBWListDepInfo)};

        public BasicPSDOffsetResBWDepInfo(IDataDictionary data) 
            : base(data.SafeGet<IFrequencyParameter>("Basic PSD Offset Resolution BW"), data, sups)
        {
            m_offsetSelection = _data.SafeGet<IEnumParameter>("Basic PSD Offset Selection");
            m_offsetResBW = _data.SafeGet<IFrequencyParameter>("Basic PSD Offset Resolution BW");
            m_offsetResBWList = _data.SafeGet<IListParameter>("Basic PSD Offset Resolution BW List");
        }

        public override void Adjust()
        {
            base.Adjust();
            int offsetSelection = (int)m_offsetSelection.Value;
            offsetResBWArray = (double[])m_offsetResBWList.Value.ToArray();
            // There is no bounds check: the list needs more than offsetSelection entries, so at
            // least two for selection 1, or this line throws.
            m_offsetResBW.Value = offsetResBWArray[offsetSelection];

        }
    }
}
