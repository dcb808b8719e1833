/*
 * Wraps the "Current Component Carrier" enum as a dependency node under the link type, carrier
 * count and multi-carrier array nodes. On a direct change and on an adjustment alike, it calls
 * ShowHideMessage(false) on the measurement. It does this only while that measurement is the
 * application's current one; when another measurement is current, nothing happens.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.LtePvT
{
    public class LteAdvCurrentCCDepInfo : DataObjDepInfo
    {
        #region Constructor
        public LteAdvCurrentCCDepInfo(IDataDictionary data, IMeasurement meas)
            : base(data.SafeGet<IEnumParameter>("Current Component Carrier"), data, m_superiors)
        {
            _meas = meas;
        }
        #endregion

        public override void FirstChange()
        {
            base.FirstChange();
            if (_meas.ParentApplication.CurrentMeasurement == _meas)
            {
                (_meas as LteAdvPvTMeasurement).ShowHideMessage(false);
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            if (_meas.ParentApplication.CurrentMeasurement == _meas)
            {
                (_meas as LteAdvPvTMeasurement).ShowHideMessage(false);
            }
        }

        #region Private features
        private static Type[] m_superiors = new Type[]
        {
            typeof(LinkTypeDepInfo),
            typeof(NumberOfComponentCarriersDepInfo),
            typeof(MultiCarrierArrayDepInfo),
       };

        private IMeasurement _meas;
        #endregion
    }
}
