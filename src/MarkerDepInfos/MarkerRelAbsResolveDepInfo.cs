/*
 * Keeps a marker's absolute X and entered X in step for the element the instigator reports as
 * changed. A REL marker's absolute X becomes its reference marker's absolute X plus its own
 * offset; any other marker copies X straight across. Afterwards, REL markers that refer to the
 * changed marker get new offsets. The base is given no parameter array and a type list naming
 * MarkerRelXArrayDepInfo.
 */
using BriroDor.InstInterfaces;
using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MarkerDepInfos
{
    public class MarkerRelAbsResolveDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        protected IDoubleParameterArray _markerAbsXArray;
        protected IDoubleParameterArray _markerXArray;
        protected IEnumParameterArray _markerTypeArray;
        protected IIntParameterArray _markerRefArray;

        public MarkerRelAbsResolveDepInfo(IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray,
            IEnumParameterArray markerTypeArray, IIntParameterArray markerRefArray)
            : base(null, null, new Type[] { typeof(MarkerRelXArrayDepInfo) })
        {
            _markerAbsXArray = markerAbsXArray;
            _markerXArray = markerXArray;
            _markerTypeArray = markerTypeArray;
            _markerRefArray = markerRefArray;
        }


        public override void Adjust()
        {
            // An instigator that is not array-based has no ChangedIndex, so nothing is changed.
            global::Common.DR.ParameterArrayDepInfo paramInfo = _dependencyResolver.Instigator as global::Common.DR.ParameterArrayDepInfo;
            if (paramInfo == null)
            {
                return;
            }
            
            int index = paramInfo.ChangedIndex;

            if (_markerTypeArray[index].Value.Equals(MarkerType.REL))
            {
                // A ref value of 1 selects element 0; refs are 1-based.
                int relativeTo = _markerRefArray[index].Value - 1;

                // Example: 2.0 GHz + 5 MHz = 2.005 GHz; a NaN on either side leaves the absolute X
                // unchanged.
                if (!double.IsNaN(_markerAbsXArray[relativeTo].Value) && !double.IsNaN(_markerXArray[index].Value))
                    _markerAbsXArray[index].Value = _markerAbsXArray[relativeTo].Value + _markerXArray[index].Value;
            }
            else
                _markerAbsXArray[index].Value = _markerXArray[index].Value;// absolute

            // update every relative marker that refers to the changed marker
            for (int i = 0; i < _markerXArray.Size; i++)
            {
                // A dependent's absolute X is held, so its offset absorbs the move; for example,
                // 2.010 GHz - 2.005 GHz = 5 MHz.
                if (i != index &&
                _markerRefArray[i].Value == (index + 1) &&
                _markerTypeArray[i].Value.Equals(MarkerType.REL))
                _markerXArray[i].Value = _markerAbsXArray[i].Value
                    - _markerAbsXArray[index].Value;
            }
        }
    }
}
