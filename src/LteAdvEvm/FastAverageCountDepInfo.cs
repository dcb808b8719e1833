/*
 * Ties the fast-average (average update) count to the number of averages through two nodes.
 * FastAverageAutoDepInfo acts when the auto flag changes: with auto on, it copies the number of
 * averages into the count. FastAverageCountDepInfo acts when the count is edited: it caps the
 * count at the number of averages and turns auto off. Because AverageNumberDepInfo is its
 * superior, a change to the number of averages also re-runs its Adjust, which makes the count
 * follow while auto is on.
 */
using System;

using Keysight.SA.Data;
using BriroDor.Vsa;
using BriroDor.Measurements;
using BriroDor.Measurements.VSA;
using Agilent.Vsa.Measurement;
using BriroDor.Instrument.Shared;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class FastAverageAutoDepInfo : DataObjDepInfo
    {
        protected IIntParameter _averageFastCount;
        protected IIntParameter _averageNumber;
        protected IBooleanParameter _averageFastCountAuto;
        public FastAverageAutoDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>(NameStringMeas.AverageUpdateIsCnt), data)
        {
            _averageFastCount = data.SafeGet<IIntParameter>(NameStringMeas.AverageUpdate);
            _averageNumber = data.SafeGet<IIntParameter>("LteAdvEvmNumberOfAverages");
            _averageFastCountAuto = data.SafeGet<IBooleanParameter>(NameStringMeas.AverageUpdateIsCnt);
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // Example: with 10 averages, switching auto on sets the count to 10.
            if (_averageFastCountAuto.Value)
            {
                _averageFastCount.Value = _averageNumber.Value;
            }
        }
    }

    public class FastAverageCountDepInfo : DataObjDepInfo
    {
        protected IIntParameter _averageFastCount;
        protected IIntParameter _averageNumber;
        protected IBooleanParameter _averageFastCountAuto;
        public FastAverageCountDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>(NameStringMeas.AverageUpdate), data, _superiors)
        {
            _averageFastCount = data.SafeGet<IIntParameter>(NameStringMeas.AverageUpdate);
            _averageNumber = data.SafeGet<IIntParameter>("LteAdvEvmNumberOfAverages");
            _averageFastCountAuto = data.SafeGet<IBooleanParameter>(NameStringMeas.AverageUpdateIsCnt);
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Example: a count of 20 with 10 averages becomes 10; a count at or below the number
            // of averages is kept.
            if (_averageFastCount.Value > _averageNumber.Value)
            {
                _averageFastCount.Value = _averageNumber.Value;
            }

            // A direct edit always leaves auto off, even when the count was capped.
            _averageFastCountAuto.Value = false;
        }

        public override void Adjust()
        {
            base.Adjust();

            if (_averageFastCountAuto.Value)
            {
                _averageFastCount.Value = _averageNumber.Value;
            }
        }

        /// <summary>
        /// Ensures that a change to the number of averages reaches Adjust.
        /// </summary>
        static Type[] _superiors = new Type[] { typeof(AverageNumberDepInfo) };
    }
}
