/*
 * Keeps CenterOfAcquisition at half of Sweep Time and is adjusted after SweepTimeRestartDepInfo,
 * the dependency info that wraps Sweep Time.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement 
{
    public class CenterOfAcquisitionTimeDefInfo : DataObjDepInfo
    {
        private static System.Type[] sups = new System.Type[] { typeof(SweepTimeRestartDepInfo) };

        private ITimeParameter m_acquisitionTime;
		public CenterOfAcquisitionTimeDefInfo(IDataDictionary dd)
            : base((IParameter)dd.SafeGet<ITimeParameter>("CenterOfAcquisition"), dd, sups)
		{ m_acquisitionTime = _data.SafeGet<ITimeParameter>("Sweep Time"); }

        /// <summary>
        /// Runs the base adjustment first and then writes half the sweep time to _externalObj, so
        /// 10 ms gives 5 ms.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            _externalObj.Value = m_acquisitionTime.Value / 2;
        }
    }
}
