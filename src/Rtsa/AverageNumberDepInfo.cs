/*
 * Caps the average-number parameter at a storage limit from the platform database. It uses the PvT
 * limit when the PvT view is active and the spectrum array limit otherwise. When trace-count
 * coupling is on, it also copies a positive acquisitions-per-trigger count into the average
 * number. The constructor resolves every parameter and both limits once, and Adjust applies them
 * after the base adjustment runs.
 */
namespace BriroDor.Measurements.Rtsa
{
    using System;
    using BriroDor.Data;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;
    using System.Collections;

    /// <summary>
    /// Limits average number to data storage size
    /// </summary>
    public class AverageNumberDepInfo : global::Common.DR.DataObjDepInfo
    {
        #region Fields

        private IIntParameter m_averageNumber;
        private IEnumParameter m_viewMenu;
        private int _maxAvgNumSpectrum;
        private int _maxAvgNumPvT;
        protected IBooleanParameter _coupleTrigToNumTraces;
        protected IIntParameter _acqsPerTrigger;

        private static Type[] m_superiors = { typeof(RtsaViewMenuDepInfo), typeof(AcqPerTriggerDepInfo), typeof(CoupleTrigToNumTracesDepInfo) };
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for the external Rtsa Average Number dependency
        /// </summary>
        /// <param name="data"></param>
        public AverageNumberDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("Average Number"), data, m_superiors)
        {
            m_averageNumber = _externalObj as IIntParameter;
            m_viewMenu = data.SafeGet<IEnumParameter>("RtsaViewMenu");
            
            // The unboxing casts throw if either entry is absent or is not a boxed int, so both
            // keys must be present before construction.
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            _maxAvgNumSpectrum = (int)platformDatabase["ArrayMaxStorage"];
            _maxAvgNumPvT = (int)platformDatabase["PvtStorageSize"];

            // This can be null. Adjust treats a null here the same as coupling being off.
            _coupleTrigToNumTraces = data.SafeGetIfExists<IBooleanParameter>("CoupleTrigToNumTraces");
            _acqsPerTrigger = data.SafeGet<IIntParameter>("AcqsPerTrigger");
        }
        #endregion
        /// <summary>
        /// Calculate the average number
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            
            if (RtsaCommon.IsPvtView(_data))
            {
                m_averageNumber.MaxValue = _maxAvgNumPvT;
            }
            else
            {
                m_averageNumber.MaxValue = _maxAvgNumSpectrum;
            }
            // Only a positive count is copied. For example, AcqsPerTrigger 5 sets the average
            // number to 5, while 0 or less leaves it unchanged.
            if (_coupleTrigToNumTraces != null && _coupleTrigToNumTraces.Value)
            {
                m_averageNumber.Value = _acqsPerTrigger.Value > 0 ? _acqsPerTrigger.Value : m_averageNumber.Value;
            }
        }
    }
}
