/*
 * Keeps the total capture time and the count of active sweeps in step with the per-sweep time and
 * on/off arrays. It recomputes both from the first 50 array entries whenever a superior dependency
 * triggers Adjust.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    public class CaptureTimeDepInfo : global::Common.DR.DataObjDepInfo
    {
        ITimeParameter m_CaptureTime;
        ITimeParameterArray m_SweepTimeArray;
        IBooleanParameterArray m_SweepStateArray;
        IIntParameter m_NumOfSweep;

        public CaptureTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("LPS_CaptureTime"), data, m_superiors)
        {
            m_CaptureTime = (ITimeParameter)this._externalObj;
            m_SweepTimeArray = (ITimeParameterArray)data.SafeGet("SweepTimeArray");
            m_SweepStateArray = (IBooleanParameterArray)data.SafeGet("SweepStateArray");
            m_NumOfSweep = (IIntParameter)data.SafeGet("NumOfSweep");
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            int numOfUsedSweep = 0;
            double accumSweepTime = 0.0;
            // Entry 0 always counts, whatever its state flag; later entries count only when their
            // state is true. Example: times 1,2,3,4 with states 1..3 = true,false,true gives a
            // count of 3 and a total of 1+2+4 = 7. Both arrays must have at least 50 elements.
            for (int i = 0; i < 50; i++)
            {
                if (i == 0 || m_SweepStateArray[i].Value)
                {
                    numOfUsedSweep++;
                    accumSweepTime += m_SweepTimeArray[i].Value;
                }
            }
            m_NumOfSweep.Value = numOfUsedSweep;
            m_CaptureTime.Value = accumSweepTime;
        }

        /// <summary>
        /// Static initializers run before any instance is built, so this array is already set when
        /// the constructor passes it to the base, even though it is declared below.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(ListSweepTimeDepInfo), typeof(SweepStateArrayDepInfo)};
    }
}
