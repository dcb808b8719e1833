/*
 * Keeps each marker's absolute X and its entered X consistent for the element that the instigating
 * array reports as changed. It then recomputes the relative X of every REL marker that points at
 * that element. Reference numbers are 1-based, so a ref value of k names element k-1. The base
 * receives no parameter array and a type list naming ApdMarkerRelXArrayDepInfo.
 */
using BriroDor.InstInterfaces;
using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MarkerDepInfos
{
    public class ApdMarkerRelAbsResolveDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        protected IDoubleParameterArray _markerAbsXArray;
        protected IDoubleParameterArray _markerXArray;
        protected IEnumParameterArray _markerTypeArray;
        protected IIntParameterArray _markerRefArray;

        public ApdMarkerRelAbsResolveDepInfo(IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray,
            IEnumParameterArray markerTypeArray, IIntParameterArray markerRefArray)
            : base(null, null, new Type[] { typeof(ApdMarkerRelXArrayDepInfo) })
        {
            _markerAbsXArray = markerAbsXArray;
            _markerXArray = markerXArray;
            _markerTypeArray = markerTypeArray;
            _markerRefArray = markerRefArray;
        }


        public override void Adjust()
        {
            // Only an array-based instigator carries a ChangedIndex, so any other instigator
            // leaves every array untouched.
            global::Common.DR.ParameterArrayDepInfo paramInfo = _dependencyResolver.Instigator as global::Common.DR.ParameterArrayDepInfo;
            if (paramInfo == null)
            {
                return;
            }
            
            int index = paramInfo.ChangedIndex;

            if (_markerTypeArray[index].Value.Equals(MarkerType.REL))
            {
                // Example: a ref value of 3 selects element 2 of the arrays.
                int relativeTo = _markerRefArray[index].Value - 1;

                // Example: reference abs X 1.00 GHz plus relative X 10 MHz gives 1.01 GHz; if
                // either input is NaN, the stored absolute X keeps its old value.
                if (!double.IsNaN(_markerAbsXArray[relativeTo].Value) && !double.IsNaN(_markerXArray[index].Value))
                    _markerAbsXArray[index].Value = _markerAbsXArray[relativeTo].Value + _markerXArray[index].Value;
            }
            else
                _markerAbsXArray[index].Value = _markerXArray[index].Value;// absolute

            //This ensures that any marker that is relative to the marker whose REF LEVEL Absolute, gets updated
            for (int i = 0; i < _markerXArray.Size; i++)
            {
                // Markers that refer to this one keep their own absolute X, so only their offsets
                // shift; for example, 1.02 GHz minus a new 1.01 GHz leaves 10 MHz.
                if (i != index && 
                _markerRefArray[i].Value == (index+1)&&
                _markerTypeArray[i].Value.Equals(MarkerType.REL))
                _markerXArray[i].Value =  _markerAbsXArray[i].Value 
                    - _markerAbsXArray[index].Value;

            }
        }
    }
}
