using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Vsa;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// Dependency Class for Sweep State
    /// </summary>
    public class SweepStateArrayDepInfo : ParameterArrayDepInfo
    {
        private readonly IBooleanParameterArray m_SweepStateArray;
        private readonly IIntParameter m_NumOfSweep;

        public SweepStateArrayDepInfo(IDataDictionary data) :
            base(data.SafeGet<IParameterArray>("SweepStateArray"), data)
        {
            m_SweepStateArray = (IBooleanParameterArray)_externalObj;
            m_NumOfSweep = data.SafeGet<IIntParameter>("NumOfSweep");
        }

        // stop collision like delete last turning off sweep
        public override void ElementFirstChanged(int indexThatChanged)
        {
            AdjustSweepStateArray();
        }

        //Stop collision
        public override void Adjust()
        {
            AdjustSweepStateArray();
        }

        /// <summary>
        /// Keeps sweep 0 always on. When NumOfSweep cannot exceed 1, every other sweep is forced
        /// off.
        /// </summary>
        public void AdjustSweepStateArray()
        {
            // at least one sweep should be enabled
            if (!m_SweepStateArray[0].Value)
            {
                m_SweepStateArray[0].Value = true;
            }

            // if num of sweeps remains in maximum value 1, other sweep states should be turned off
            if (m_NumOfSweep.MaxValue == 1)
            {
                // Starts at 1 because sweep 0 was forced on just above.
                for (int i = 1; i < m_SweepStateArray.Size; i++)
                {
                    if (m_SweepStateArray[i].Value != false)
                    {
                        m_SweepStateArray[i].Value = false;
                    }
                }
            }

        }
    }
}
