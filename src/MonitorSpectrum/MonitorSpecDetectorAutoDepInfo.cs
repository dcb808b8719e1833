/*
 * Makes the scalar "Detector Auto" parameter follow the per-trace array, which is the reverse of
 * MonitorSpecDetectorAutoArrayDepInfo; it is ordered after that class. It reports itself under the
 * DetectorAutoDepInfo name.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;

namespace BriroDor.Measurements.MonitorSpectrum
{
    /// <summary>
    /// Based on the detector auto array, this class modifies 
    /// the detector auto value.
    /// </summary>
    public class MonitorSpecDetectorAutoDepInfo : DataObjDepInfo
    {
        #region Constructors

        public MonitorSpecDetectorAutoDepInfo(IDataDictionary dataDictionary)
            : base(GetExternalObject(dataDictionary), dataDictionary, 
                   typeof(MonitorSpecDetectorAutoArrayDepInfo))
        {
            _name = typeof(DetectorAutoDepInfo).Name;
        }

        private static IBooleanParameter GetExternalObject(IDataDictionary dataDictionary)
        {
            return dataDictionary.SafeGet<IBooleanParameter>("Detector Auto");
        }
        #endregion

        #region IDataDependentObjectBase Members
        /// <summary>
        /// DataObjDepInfo Adjust.
        /// </summary>
        public override void Adjust()
        {
            // Runs only when there is an instigator, and reads element 0 alone. If element 0 is
            // manual (false) and the others are auto, Detector Auto becomes false. A change that
            // affects only element 2 leaves the scalar equal to element 0.
            if (this.Instigator != null)
            {
                DetectorAuto.Value = DetectorAutoArray[0].Value;
            }
        }
        #endregion

        #region Private Accessors
        private IBooleanParameter DetectorAuto { get { return _data.SafeGet<IBooleanParameter>("Detector Auto"); } }
        private IBooleanParameterArray DetectorAutoArray { get { return _data.SafeGet<IBooleanParameterArray>(NameStrings.DetectorAutoArray); } }
#endregion
    }
}
