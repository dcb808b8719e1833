/*
 * Keeps the "Center Frequency" parameter in step with "DVB Channel Number". When an adjustment
 * pass reaches it, Adjust rounds the channel number up to a whole channel and copies that
 * channel's CF from the plan table that DVBUtilities.GetPlanTable builds from the data dictionary.
 * This class and DVBChanNumDepInfo list each other as superiors, and DVBChanNumDepInfo does the
 * reverse mapping from frequency to channel number.
 */
using System;
using System.Collections;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Graph;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Dsp;
using BriroDor.BackusDsp;
using BriroDor.Application.ResourceCatalog;
using BriroDor.MacUtilities;
using BriroDor.GpsaTypes;
using BriroDor.GpsaEngine;
using BriroDor.InstConfInterfaces;
using BriroDor.InternalSource;
using Keysight.Dca.Hooks;
using Common.DR;
using Keysight.SAPhysics.Interfaces30;

namespace BriroDor.Measurements
{
    public class DVBCFDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superior types passed to the base constructor; DVBChanNumDepInfo is the only one.
        /// </summary>
        private static Type[] m_superiors = new Type[]{typeof(DVBChanNumDepInfo)}; 
        private IDataDictionary m_DataDic;
        private IDoubleParameter m_ChanNum;            
        private IIntParameter m_ChanNumStep;           
        private IEnumParameter m_ChanTable;            
        private IEnumParameter m_NTSCMTable;        
        private IEnumParameter m_NTSCJTable;                        
        private IEnumParameter m_NTSCBTable;        
        private IEnumParameter m_PALMTable;         
        private IEnumParameter m_PALITable;        
        private IEnumParameter m_PALBGTable;        
        private IEnumParameter m_PALDKTable;        
        private IFrequencyParameter m_CF;
        private DVBUtilities m_DVBUtilities;
        
        public DVBCFDepInfo(IDataDictionary data) : base(data.SafeGet<IFrequencyParameter>("Center Frequency"), data, m_superiors)
        {      
            m_ChanNum = data.SafeGet<IDoubleParameter>("DVB Channel Number");
            m_ChanNumStep = data.SafeGet<IIntParameter>("DVB Channel Number Step");
            m_ChanTable = data.SafeGet<IEnumParameter>("DVB Channel Table");
            m_NTSCMTable = data.SafeGet<IEnumParameter>("DVB NTSC-M Table");
            m_NTSCJTable = data.SafeGet<IEnumParameter>("DVB NTSC-J Table");
            m_NTSCBTable = data.SafeGet<IEnumParameter>("DVB NTSC-B Table");
            m_PALMTable = data.SafeGet<IEnumParameter>("DVB Pal-M Table");
            m_PALITable = data.SafeGet<IEnumParameter>("DVB Pal-I Table");
            m_PALBGTable = data.SafeGet<IEnumParameter>("DVB Pal-B/G Table");
            m_PALDKTable = data.SafeGet<IEnumParameter>("DVB Pal-D/K Table");
            m_CF = data.SafeGet<IFrequencyParameter>("Center Frequency");   
            m_DataDic = data;
            m_DVBUtilities = new DVBUtilities();
        }

        /// <summary>
        /// Does nothing unless the resolver's Instigator is a DataObjDepInfo. The plan table is a
        /// flat Hashtable keyed by planKey joined to names with dots. The keys ending in
        /// DVBUtilities.Name_StartChan and Name_ChanNum hold the first channel and the channel
        /// count. The key planKey.N holds a nested Hashtable for channel N, whose key ending in
        /// Name_ChanCF holds that channel's frequency as a double.
        /// </summary>
        public override void Adjust()
        {
            DataObjDepInfo instigatorDepInfo = _dependencyResolver.Instigator as DataObjDepInfo;

            if (instigatorDepInfo != null)
            {
                Hashtable planTable = new Hashtable();
                string planKey = "";
                m_DVBUtilities.GetPlanTable(m_DataDic, ref planTable, ref planKey);
                // Rounding up makes a half value select the next channel: 21.5 becomes 22, while
                // 22.0 stays 22.
                int delta = (int)Math.Ceiling(m_ChanNum.Value);

                // Both entries must be present as boxed ints, or the casts throw. Example: start
                // 21 and count 49 give channels 21 through 69.
                int startChanNum = (int)planTable[planKey + "." + DVBUtilities.Name_StartChan];
                int endChanNum = (int)planTable[planKey + "." + DVBUtilities.Name_StartChan] + (int)planTable[planKey + "." + DVBUtilities.Name_ChanNum] - 1;
                // endChanNum is the last channel in the table. Outside the range the center
                // frequency is left unchanged.
                if (delta >= startChanNum && delta <= endChanNum)
                {
                    Hashtable cmTable = (Hashtable)planTable[planKey + "." + delta.ToString()];
                    m_CF.Value = (double)cmTable[planKey + "." + delta.ToString() + "." + DVBUtilities.Name_ChanCF];
                }   
            }

        }    
    }
}
