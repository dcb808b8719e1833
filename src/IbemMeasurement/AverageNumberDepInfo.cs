/*
 * Keeps averaging in line with the measurement method: each Adjust, after the base step, switches
 * "Average State" off and, under FFT, copies "SweepNum" into "Average Number". The four parameters
 * are looked up once in the constructor, and the base also receives the sweep-number and
 * measurement-method dependency types.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Serialize;
using BriroDor.Measurements.BluetoothEnums;

namespace BriroDor.Measurements.IbemMeasurement {
    public class AverageNumberDepInfo : DataObjDepInfo {
        IBooleanParameter m_averagestate;
        IIntParameter m_averageNumber;
        IEnumParameter m_measMethod;
        IIntParameter m_sweepNum;
        private static Type[] sups = new Type[] {  typeof(SweepNumDepInfo), typeof(MeasMethodDepInfo)};

        public AverageNumberDepInfo(BriroDor.InstInterfaces.IDataDictionary dd)
            : base(dd["Average Number"], dd, sups) {
            // The `as` casts leave a field null if an entry is missing or of another type, so
            // these entries must exist with these parameter types before Adjust runs.
            m_averagestate = _data["Average State"] as IBooleanParameter;
            m_averageNumber = _data["Average Number"] as IIntParameter;
            m_measMethod = _data["MeasMethod"] as IEnumParameter;
            m_sweepNum = _data["SweepNum"] as IIntParameter;
        }

        public override void Adjust() {
            base.Adjust();
            m_averagestate.Value = false;

            // Under Sweep the average count keeps whatever value it had; under FFT it follows the
            // sweep count, e.g. SweepNum 10 gives Average Number 10.
            if ((MeasureMethod)m_measMethod.Value == MeasureMethod.FFT)
                m_averageNumber.Value = m_sweepNum.Value;
        }
    }
}
