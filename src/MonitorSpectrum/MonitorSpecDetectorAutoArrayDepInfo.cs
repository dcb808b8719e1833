/*
 * Copies the scalar "Detector Auto" value into every element of the per-trace detector auto array.
 * It is ordered after DetectorAutoDepInfo, so changing the single setting sets all TRACE_NUM
 * traces the same way.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;

namespace BriroDor.Measurements.MonitorSpectrum
{
    /// <summary>
    /// Based on the detector auto boolean value, this class modifies 
    /// the detector auto array boolean values.
    /// </summary>
    public class MonitorSpecDetectorAutoArrayDepInfo : ParameterArrayDepInfo
    {
        #region Constructors

        public MonitorSpecDetectorAutoArrayDepInfo(IDataDictionary dataDictionary)
            : base(GetExternalObject(dataDictionary), dataDictionary, 
                   typeof(DetectorAutoDepInfo))
        {
        }

        private static IParameterArray GetExternalObject(IDataDictionary dataDictionary)
        {
            return dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.DetectorAutoArray);
        }
        #endregion

        #region IDataDependentObjectBase Members
        /// <summary>
        /// DataObjDepInfo Adjust.
        /// </summary>
        public override void Adjust()
        {
            IBooleanParameter detectorAuto = _data.SafeGet<IBooleanParameter>("Detector Auto");
            IBooleanParameterArray detectorAutoArray = _data.SafeGet<IBooleanParameterArray>(NameStrings.DetectorAutoArray);
            for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; i++)
            {
                // Any earlier per-trace choice is overwritten. For example, Detector Auto true
                // with trace 2 set to manual makes trace 2 auto again.
                detectorAutoArray[i].Value = detectorAuto.Value;
            }
        }
        #endregion
    }
}
