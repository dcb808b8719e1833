/*
 * Turns a marker's absolute X back into the X value the user sees, for the element that the
 * instigator reports as changed. A REL marker gets the difference from its reference marker; any
 * other type gets the absolute X itself. The four-argument constructor points the relative array
 * at the X array and leaves coupling null. The six-argument constructor takes a separate relative
 * array and a coupling flag that can stop non-relative markers from overwriting the X array.
 */
using BriroDor.InstInterfaces;
using System;
using System.Windows.Forms;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MarkerDepInfos
{
    public class ApdMarkerRelXArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        protected IDoubleParameterArray _markerXArray;
        /// <summary>
        /// Target for the relative-form value; it may be the very same array as _markerXArray, in
        /// which case both writes in Adjust land on one element.
        /// </summary>
        protected IDoubleParameterArray _markerXArrayRel;
        protected IDoubleParameterArray _markerAbsXArray;
        protected IEnumParameterArray _markerTypeArray;
        protected IIntParameterArray _markerRefArray;
        /// <summary>
        /// Null or false lets Adjust copy the absolute X into _markerXArray for non-relative
        /// markers; true leaves _markerXArray as it is.
        /// </summary>
        protected IBooleanParameter _markerCoupling;

        public ApdMarkerRelXArrayDepInfo(IDoubleParameterArray markerXArray, IDoubleParameterArray markerAbsXArray,
            IEnumParameterArray markerTypeArray, IIntParameterArray markerRefArray)
            : base(markerXArray, null, new Type[] { typeof(MarkerAbsXArrayDepInfo),
                typeof(MarkerTypeArrayDepInfo),typeof(RelativeToArrayDepInfo)})
        {
            _markerXArray = markerXArray;
            _markerAbsXArray = markerAbsXArray;
            _markerTypeArray = markerTypeArray;
            _markerRefArray = markerRefArray;

            // Aliasing makes the null check in Adjust pass, so the relative write repeats the X
            // write on the same element.
            _markerXArrayRel = markerXArray; //Assigning the default value
        }

        public ApdMarkerRelXArrayDepInfo(IDoubleParameterArray markerXArray, IDoubleParameterArray markerXArrayRel, IDoubleParameterArray markerAbsXArray,
            IEnumParameterArray markerTypeArray, IIntParameterArray markerRefArray,IBooleanParameter markerCoupling)
            : base(markerXArray, null, new Type[] { typeof(MarkerAbsXArrayDepInfo),
                typeof(MarkerTypeArrayDepInfo),typeof(RelativeToArrayDepInfo)})
        {
            _markerXArray = markerXArray;
            _markerXArrayRel = markerXArrayRel;
            _markerAbsXArray = markerAbsXArray;
            _markerTypeArray = markerTypeArray;
            _markerRefArray = markerRefArray;
            _markerCoupling = markerCoupling;
        }


        public override void Adjust()
        {
            global::Common.DR.ParameterArrayDepInfo paramInfo = _dependencyResolver.Instigator as global::Common.DR.ParameterArrayDepInfo;
            if (paramInfo == null)
            {
                return;
            }
            
            int index = paramInfo.ChangedIndex;
            if (_markerTypeArray[index].Value.Equals(MarkerType.REL))
            {
                // Ref values are 1-based; for example, 2 means element 1.
                int relativeTo = _markerRefArray[index].Value - 1;
                if (_markerXArrayRel != null)
                {
                    // Example: own abs X 1.05 GHz, reference abs X 1.00 GHz gives 50 MHz in both
                    // the relative and the X array.
                    _markerXArrayRel[index].Value = _markerAbsXArray[index].Value - _markerAbsXArray[relativeTo].Value;

                }
                _markerXArray[index].Value = _markerAbsXArray[index].Value - _markerAbsXArray[relativeTo].Value;
            }
            else
            {
                // Any exception in the non-relative branch is shown in a message box and
                // swallowed, so Adjust returns normally instead of propagating it.
                try
                {
                    if (_markerXArrayRel != null)
                    {
                        _markerXArrayRel[index].Value = _markerAbsXArray[index].Value;

                    }
                    // With coupling on, only the relative array receives the absolute X here.
                    if (_markerCoupling == null || !_markerCoupling.Value)
                    _markerXArray[index].Value = _markerAbsXArray[index].Value;
                    
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show(e.ToString());
                }


            }
        }
    }
}
