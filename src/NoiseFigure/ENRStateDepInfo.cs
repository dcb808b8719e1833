/*
 * Ties the ENRState entry to an INoiseFigureENR object supplied by the caller, so that each
 * adjustment refreshes the measured ENR state through that object. Its type array names the ENR
 * mode, measured ENR frequency, value and frequency-list infos.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    internal class ENRStateDepInfo : DataObjDepInfo
    {
        #region privates

        INoiseFigureENR _enr;

        #endregion

        public ENRStateDepInfo(IDataDictionary info, INoiseFigureENR enr)
            : base(info["ENRState"], info, sups)
        {
            _enr = enr;
        }
        /// <summary>
        /// Does not call base.Adjust; all work is delegated to the injected object.
        /// </summary>
        public override void Adjust()
        {
            _enr.UpdateMeasEnrState();
        }

        #region DataObjDepInfo members

        #endregion

        #region ---- Statics ----
        static Type[] sups = { typeof(ENRModeDepInfo), 
                             typeof(MeasENRFrequenciesDepInfo),
                             typeof(MeasENRValuesDepInfo),
                             typeof(MeasFrequencyListDepInfo)};
        #endregion
    }
}
