/*
 * Snaps a newly entered PLP ID to an ID from the list of available PLP IDs and stores that entry's
 * position in PLPIndex. FirstChange compares the new ID with the previous one to find the
 * direction of the edit. When the ID goes up, it takes the nearest listed ID above; otherwise it
 * takes the nearest one below. An exact match wins in either direction. If the list is missing or
 * empty, the edit is undone.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    public class PLPIDDepInfo : DataObjDepInfo
    {

        // Declarations
        private SAListParameter<int> m_PLPIDV;
        private IIntParameter m_PLPID;
        private IIntParameter m_PLPIndex;



        public PLPIDDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("PLPID"), data)
        {
            m_PLPIDV = data.SafeGet<SAListParameter<int>>("Vector-PLP ID");
            m_PLPID = data.SafeGet<IIntParameter>("PLPID");
            m_PLPIndex = data.SafeGet<IIntParameter>("PLPIndex");

        }

        public override void FirstChange()
        {
            base.FirstChange();
            if (m_PLPIDV != null && m_PLPIDV.Value.Length > 0)
            {
                // Example: with list {1,4,7}, previous 4 and new 5, there is no match and 7 is the
                // smallest larger entry, so the index becomes 2 and the ID becomes 7.
                if(m_PLPID.PreviousValue < m_PLPID.Value)
                {
                    int currentMin = int.MaxValue;
                    for (int i = 0; i < m_PLPIDV.Value.Length; i++)
                    {
                        if (m_PLPIDV.Value[i] == m_PLPID.Value)
                        {
                            m_PLPIndex.Value = i;
                            break;
                        }
                        else if (m_PLPIDV.Value[i] > m_PLPID.Value && m_PLPIDV.Value[i] < currentMin)
                        {
                            currentMin = m_PLPIDV.Value[i];
                            m_PLPIndex.Value = i;
                        }
                    }
                }
                else
                {
                    // An unchanged value also takes this downward branch. Example: with list
                    // {1,4,7}, previous 4 and new 3, only 1 lies below, so the index becomes 0.
                    int currentMax = int.MinValue;
                    for (int i = 0; i < m_PLPIDV.Value.Length; i++)
                    {
                        if (m_PLPIDV.Value[i] == m_PLPID.Value)
                        {
                            m_PLPIndex.Value = i;
                            break;
                        }
                        else if (m_PLPIDV.Value[i] < m_PLPID.Value && m_PLPIDV.Value[i] > currentMax)
                        {
                            currentMax = m_PLPIDV.Value[i];
                            m_PLPIndex.Value = i;
                        }
                    }
                }
                // If no listed ID lies in the chosen direction, PLPIndex keeps its earlier value,
                // and the ID becomes whatever entry that index names.
                m_PLPID.Value = (int)m_PLPIDV.Value[m_PLPIndex.Value];
            }
            else
            {
                // A missing or empty list reverts the ID to its previous value.
                m_PLPID.Value = m_PLPID.PreviousValue;
            }
        }
    }
}
