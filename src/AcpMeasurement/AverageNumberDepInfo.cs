/*
 * Keeps the average state and the average number in step with the measurement method. The base
 * constructor gets the MeasMethod and SweepNum dependency types, and Adjust then turns averaging
 * on and copies the sweep number for the sliding-sweep percentage method. For every other method
 * it turns averaging off.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Measurements.BluetoothEnums;

namespace BriroDor.Measurements.AcpMeasurement
{
    //----------------------------------------------------------------------
    public class AverageNumberDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IBooleanParameter m_averagestate;
        private IIntParameter m_averageNumber;
        private IEnumParameter m_measMethod;
        private IIntParameter m_sweepNum;

        private static Type[] sups = new Type[]
        {
            typeof(MeasMethodDepInfo),
            typeof(SweepNumDepInfo)
        };

        //----------------------------------------------------------------------
        public AverageNumberDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Average Number"], dd, sups)
        {
            m_averagestate = _data["Average State"] as IBooleanParameter;
            m_averageNumber = _data["Average Number"] as IIntParameter;
            m_measMethod = _data["MeasMethod"] as IEnumParameter;
            m_sweepNum = _data["SweepNum"] as IIntParameter;
        }

        //----------------------------------------------------------------------
        public override void FirstChange()
        {
            base.FirstChange();
        }

        //----------------------------------------------------------------------
        public override void Adjust()
        {
            base.Adjust();
            if ((MeasureMethod)m_measMethod.Value == MeasureMethod.PERC_WITH_SLIDING_SWEEP)
            {
                m_averagestate.Value = true;
                // The average count mirrors the sweep count, so a SweepNum of 20 gives an Average
                // Number of 20.
                m_averageNumber.Value = m_sweepNum.Value;
            }
            else
            {
                // The average number is left at its last value here and only the state is cleared,
                // so returning to sliding sweep overwrites it again.
                m_averagestate.Value = false;
            }
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
}
