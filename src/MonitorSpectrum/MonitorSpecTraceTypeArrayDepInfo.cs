/*
 * Keeps trace types in line with the averaging state. When Average State is on and no trace is
 * Average, trace 0 changes from Write to Average. When Average State is off, trace 0 changes from
 * Average back to Write. Changing a trace's type also makes that trace updated and visible.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using IVS = BriroDor.Vsa.Interfaces;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class MonitorSpecTraceTypeArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// AverageStateDepInfo is the single type passed with the trace type array; the base then
        /// watches that array.
        /// </summary>
        public MonitorSpecTraceTypeArrayDepInfo(IDataDictionary dataDictionary)
            : base(GetExternalObject(dataDictionary), dataDictionary, new Type[] { typeof(BriroDor.Measurements.AverageStateDepInfo) })
        {
            ConnectDataTouchedEvent();
        }

        private static IEnumParameterArray GetExternalObject(IDataDictionary dataDictionary)
        {
            return dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.TraceTypeArray);
        }

        #region DependencyInfo Implementation

        /// <summary>
        /// Only the changed index is touched, and other traces keep their flags.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            // The user has adjusted the TraceType, so insure that it's Updated and Visible.
            TraceUpdateArray[indexThatChanged].Value = true;
            TraceVisibleArray[indexThatChanged].Value = true;
        }

        public override void Adjust()
        {
            if (AverageState.Value)
            {
                // A trace that is already Average is enough, and no trace is changed. For example,
                // trace 2 set to Average leaves trace 0 as Write.
                for (int i = 0; i < TraceTypeArray.Size; i++)
                {
                    if (TraceTypeArray[i].Value.Equals(TraceType.Average))
                    {
                        return;
                    }
                }

                // Only trace 0 is switched, and only when it is Write; trace 0 of any other type
                // stays as it is.
                if (((TraceType)TraceTypeArray[0].Value).Equals(TraceType.Write))
                {
                    TraceTypeArray[0].Value = TraceType.Average;
                }
            }
            else
            {
                // When averaging is off, only trace 0 is reverted to Write; other Average traces
                // are left unchanged.
                if(((TraceType)TraceTypeArray[0].Value).Equals(TraceType.Average))
                {
                    TraceTypeArray[0].Value = TraceType.Write;
                }
            }
        }
        #endregion

        #region Parameters

        /// <summary>
        /// Each property looks the parameter up in the dictionary on every access and does not
        /// cache it.
        /// </summary>
        IEnumParameterArray TraceTypeArray { get { return _data.SafeGet<IEnumParameterArray>(NameStrings.TraceTypeArray); } }
        IBooleanParameter AverageState { get { return _data.SafeGet<IBooleanParameter>("Average State"); } }
        IBooleanParameterArray TraceUpdateArray { get { return _data.SafeGet<IBooleanParameterArray>(NameStrings.TraceUpdateArray); } }
        IBooleanParameterArray TraceVisibleArray { get { return _data.SafeGet<IBooleanParameterArray>(NameStrings.TraceVisibleArray); } }
        #endregion
    }
}
