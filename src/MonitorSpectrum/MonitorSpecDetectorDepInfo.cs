/*
 * Links the scalar "Detector" parameter to the per-trace detector array. It is ordered after
 * MonitorSpecDetectorArrayDepInfo and reports the DetectorDepInfo name. On a first change of the
 * scalar, it turns detector auto off and pushes the detector to every trace. On later adjusts that
 * have an instigator, it copies element 0 back into the scalar.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;

namespace BriroDor.Measurements.MonitorSpectrum
{
    /// <summary>
    /// Based on the detector object value, this class modifies 
    /// the none array detectors.
    /// </summary>
    public class MonitorSpecDetectorDepInfo : DataObjDepInfo
    {
        #region Constructors

        public MonitorSpecDetectorDepInfo(IDataDictionary dataDictionary)
            : base(GetExternalObject(dataDictionary), dataDictionary, 
                   typeof(MonitorSpecDetectorArrayDepInfo))
        {
            _name = typeof(DetectorDepInfo).Name;
        }

        private static IEnumParameter GetExternalObject(IDataDictionary dataDictionary)
        {
            return dataDictionary.SafeGet<IEnumParameter>("Detector");
        }
        #endregion

        #region IDataDependentObjectBase Members
        /// <summary>
        /// Switches detector auto off and copies the detector to every trace.
        /// </summary>
        public override void FirstChange()
        {
            // Detector Auto is cleared before the copy, so the value that is pushed is treated as
            // a manual choice.
            DetectorAuto.Value = false;
            for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; i++)
            {
                DetectorArray[i].Value = Detector.Value;
            }
        }

        /// <summary>
        /// DataObjDepInfo Adjust.
        /// </summary>
        public override void Adjust()
        {
            if (this.Instigator != null)
            {
                // Element 0 alone decides, so a detector set only on element 2 leaves the scalar
                // unchanged.
                Detector.Value = DetectorArray[0].Value;
            }
        }
        #endregion

        #region Private Accessors
        private IEnumParameter Detector { get { return _data.SafeGet<IEnumParameter>("Detector"); } }
        private IBooleanParameter DetectorAuto { get { return _data.SafeGet<IBooleanParameter>("Detector Auto"); } }
        private IEnumParameterArray DetectorArray { get { return _data.SafeGet<IEnumParameterArray>(NameStrings.DetectorArray); } } 
        #endregion
    }
}
