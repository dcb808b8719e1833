/*
 * Keeps "DVB Channel Number" consistent with the selected channel plan and with "Center
 * Frequency". FirstChange snaps a newly entered number onto a channel present in the plan. Adjust
 * reacts to whichever dependency instigated the pass: the step parameter, the frequency, one of
 * the table parameters, or anything else. Every lookup goes through the plan table that
 * DVBUtilities.GetPlanTable fills from the data dictionary. The application's StateRecalling and
 * StateRecalled events set and clear a flag, and while it is set Adjust also rebuilds the channel
 * range and recomputes the channel number from the frequency.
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
    public class DVBChanNumDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superior types passed to the base constructor: the step, the channel table, the seven
        /// other table types and DVBCFDepInfo, which in turn lists this class as its superior.
        /// </summary>
        private static Type[] m_superiors = new Type[]{typeof(DVBChanNumStepDepInfo), typeof(DVBChanTableDepInfo), typeof(DVBNTSCMTableDepInfo),
                                                        typeof(DVBNTSCJTableDepInfo), typeof(DVBNTSCBTableDepInfo), typeof(DVBPALMTableDepInfo), typeof(DVBPALITableDepInfo),
                                                        typeof(DVBPALBGTableDepInfo), typeof(DVBPALDKTableDepInfo), typeof(DVBCFDepInfo)}; 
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
        /// <summary>
        /// Adjust moves the channel number from the frequency only when this port reads RF1, except
        /// in the table branch, which does not check it.
        /// </summary>
        private IEnumParameter m_inputPort;
        private DVBUtilities m_DVBUtilities;
        protected MeasurementBase m_theMeas;
        /// <summary>
        /// True between the application's StateRecalling and StateRecalled events. It stays false
        /// when the measurement is null, because the handlers are then never attached.
        /// </summary>
        protected bool m_IsStateRecallingFlag;
        
        public DVBChanNumDepInfo(MeasurementBase meas, IDataDictionary data) : base(data.SafeGet<IDoubleParameter>("DVB Channel Number"), data, m_superiors)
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

            m_inputPort = m_DataDic.SafeGet<IEnumParameter>("Input Port"); 
            m_theMeas = meas;
            if (m_theMeas != null)         // unit test initiates DataObjDepInfo with a null meas object
            {
                // A recall is bracketed by these two events, so the flag is set only while a state
                // is being restored.
                m_theMeas.ParentApplication.StateRecalling += new EventHandler(app_StateRecalling);                 
                m_theMeas.ParentApplication.StateRecalled += new EventHandler(app_StateRecalled);        
            }
        }
        
        /// <summary>
        /// Snaps a channel number that is not in the plan onto the nearest present channel in the
        /// direction of the change. The value is rounded up first. If that key is absent, the
        /// search moves up to MaxValue when the new value exceeds PreviousValue, and down to
        /// MinValue otherwise, including when the two are equal. Example: stepping from 36 to 37
        /// with 37 absent and 38 present gives 38. A half value whose rounded-up channel exists,
        /// such as 21.5 with 22 present, is kept as is, and if nothing is found the value is left
        /// as entered.
        /// </summary>
        public override void FirstChange()
        {
            DataObjDepInfo instigatorDepInfo = _dependencyResolver.Instigator as DataObjDepInfo;
            Hashtable planTable = new Hashtable();
            string planKey = "";
            m_DVBUtilities.GetPlanTable(m_DataDic, ref planTable, ref planKey);
            int delta = (int)Math.Ceiling(m_ChanNum.Value);
            if (!planTable.ContainsKey(planKey + "." + delta.ToString()))
            {
                if (m_ChanNum.Value > m_ChanNum.PreviousValue)
                {
                    for (int i = delta; i <= m_ChanNum.MaxValue; i++)
                    {
                        if (planTable.ContainsKey(planKey + "." + i.ToString()))
                        {
                            m_ChanNum.Value = i;
                            return;
                        }
                    }
                }
                else
                {
                    for (int i = delta; i >= m_ChanNum.MinValue; i--)
                    {
                        if (planTable.ContainsKey(planKey + "." + i.ToString()))
                        {
                            m_ChanNum.Value = i;
                            return;
                        }
                    }
                }
            }
        }     

        /// <summary>
        /// Rebuilds the plan table on every call, then branches on the type of the resolver's
        /// Instigator. After that, independent of the instigator, the recall block at the end runs
        /// whenever the recall flag is set and the port is RF1, even if the instigator is null.
        /// </summary>
        public override void Adjust()
        {
            DataObjDepInfo instigatorDepInfo = _dependencyResolver.Instigator as DataObjDepInfo;
            Hashtable planTable = new Hashtable();
            Hashtable cmTable = new Hashtable();
            string planKey = "";
            m_DVBUtilities.GetPlanTable(m_DataDic, ref planTable, ref planKey);

            if (instigatorDepInfo != null)
            {
                if (instigatorDepInfo is DVBChanNumStepDepInfo)
                {
                    // A step change only replaces the step provider; the channel number itself is
                    // not moved.
                    m_ChanNum.StepProvider = new LinearSequenceProvider(m_ChanNumStep.Value);
                }
                else if (instigatorDepInfo is DVBCFDepInfo)
                {
                    if ((SignalInput)m_inputPort.Value == SignalInput.RF1)
                    {
                        // Finds the channel whose CF is nearest the current frequency, then
                        // encodes which side of it the frequency lies on as a half step. Here
                        // endChanNum is one past the last channel, so the loop covers start
                        // through start+count-1. The starting distance of 1e12 exceeds any
                        // difference, and the strict comparison keeps the lower channel on a tie.
                        double delta = 1e12;

                        int channumindex = 0;
                        double CF;
                        int startChanNum = (int)planTable[planKey + "." + DVBUtilities.Name_StartChan];
                        int endChanNum = (int)planTable[planKey + "." + DVBUtilities.Name_StartChan] + (int)planTable[planKey + "." + DVBUtilities.Name_ChanNum];
                        for (int i = startChanNum; i < endChanNum; i++)
                        {
                            cmTable = (Hashtable)planTable[planKey + "." + i.ToString()];
                            CF = (double)cmTable[planKey + "." + i.ToString() + "." + DVBUtilities.Name_ChanCF];
                            if ((Math.Abs(CF - m_CF.Value) < delta))
                            {
                                channumindex = i;
                                delta = Math.Abs(CF - m_CF.Value);
                            }
                        }
                        cmTable = (Hashtable)planTable[planKey + "." + channumindex.ToString()];
                        CF = (double)cmTable[planKey + "." + channumindex.ToString() + "." + DVBUtilities.Name_ChanCF];
                        // Example: nearest channel 30 with the frequency above its CF gives 30.5,
                        // or 29.5 if 30.5 would exceed MaxValue. Below its CF it gives 29.5, or
                        // 30.5 if 29.5 is under MinValue, and an exact match gives 30.
                        // DVBCFDepInfo's ceiling maps 30.5 back to channel 31 and 29.5 to 30.
                        if (m_CF.Value > CF)
                        {
                            if (channumindex + 0.5 > m_ChanNum.MaxValue)
                            {
                                m_ChanNum.Value = channumindex - 0.5;
                            }
                            else
                            {
                                m_ChanNum.Value = channumindex + 0.5;
                            }
                        }
                        else if (m_CF.Value < CF)
                        {
                            if (channumindex - 0.5 < m_ChanNum.MinValue)
                            {
                                m_ChanNum.Value = channumindex + 0.5;
                            }
                            else
                            {
                                m_ChanNum.Value = channumindex - 0.5;
                            }
                        }
                        else
                        {
                            m_ChanNum.Value = channumindex;
                        }
                    }
                    
                }
                else if (instigatorDepInfo is DVBChanTableDepInfo || instigatorDepInfo is DVBNTSCMTableDepInfo || instigatorDepInfo is DVBNTSCJTableDepInfo
                    || instigatorDepInfo is DVBNTSCBTableDepInfo || instigatorDepInfo is DVBPALMTableDepInfo || instigatorDepInfo is DVBPALITableDepInfo
                    || instigatorDepInfo is DVBPALBGTableDepInfo || instigatorDepInfo is DVBPALDKTableDepInfo)
                {
                    // A table change redefines the allowed range as start through start+count-1.
                    // It then snaps both the channel number and the frequency to a whole channel,
                    // without checking the input port.
                    int startChanNum = (int)planTable[planKey + "." + DVBUtilities.Name_StartChan];
                    int chanCount = (int)planTable[planKey + "." + DVBUtilities.Name_ChanNum];

                    if (startChanNum < m_ChanNum.MaxValue)//the range should be from small to max value
                    {
                        // If the new start is below the current MaxValue, MinValue is set first;
                        // otherwise MaxValue is set first. Either way MinValue never exceeds
                        // MaxValue between the two assignments, given a count of at least one.
                        m_ChanNum.MinValue = startChanNum;
                        m_ChanNum.MaxValue = startChanNum + chanCount - 1;
                    }
                    else
                    {
                        m_ChanNum.MaxValue = startChanNum + chanCount - 1;
                        m_ChanNum.MinValue = startChanNum;
                    }

                    double delta = 1e12;
                    int channumindex = 0;
                    double CF;
                    // This search runs inclusively over the new MinValue through MaxValue, the
                    // same channels the frequency branch covers with its exclusive end.
                    for (int i = Convert.ToInt32(m_ChanNum.MinValue); i <= m_ChanNum.MaxValue; i++)
                    {
                        cmTable = (Hashtable)planTable[planKey + "." + i.ToString()];
                        CF = (double)cmTable[planKey + "." + i.ToString() + "." + DVBUtilities.Name_ChanCF];
                        if ((Math.Abs(CF - m_CF.Value) < delta))
                        {
                            channumindex = i;
                            delta = Math.Abs(CF - m_CF.Value);
                        }
                    }
                    // The channel number becomes a whole channel and the frequency moves onto that
                    // channel's CF, so this branch lands exactly on a channel.
                    m_ChanNum.Value = channumindex;
                    cmTable = (Hashtable)planTable[planKey + "." + channumindex.ToString()];
                    m_CF.Value = (double)cmTable[planKey + "." + channumindex.ToString() + "." + DVBUtilities.Name_ChanCF];
                } 
                else 
                {
                    // Any other instigator gets the same nearest-channel half-step mapping as the
                    // frequency branch, again only on RF1.
                    if ((SignalInput)m_inputPort.Value == SignalInput.RF1)
                    {
                        double delta = 1e12;

                        int channumindex = 0;
                        double CF;
                        int startChanNum = (int)planTable[planKey + "." + DVBUtilities.Name_StartChan];
                        int endChanNum = (int)planTable[planKey + "." + DVBUtilities.Name_StartChan] + (int)planTable[planKey + "." + DVBUtilities.Name_ChanNum];
                        for (int i = startChanNum; i < endChanNum; i++)
                        {
                            cmTable = (Hashtable)planTable[planKey + "." + i.ToString()];
                            CF = (double)cmTable[planKey + "." + i.ToString() + "." + DVBUtilities.Name_ChanCF];
                            if ((Math.Abs(CF - m_CF.Value) < delta))
                            {
                                channumindex = i;
                                delta = Math.Abs(CF - m_CF.Value);
                            }
                        }
                        cmTable = (Hashtable)planTable[planKey + "." + channumindex.ToString()];
                        CF = (double)cmTable[planKey + "." + channumindex.ToString() + "." + DVBUtilities.Name_ChanCF];
                        if (m_CF.Value > CF)
                        {
                            if (channumindex + 0.5 > m_ChanNum.MaxValue)
                            {
                                m_ChanNum.Value = channumindex - 0.5;
                            }
                            else
                            {
                                m_ChanNum.Value = channumindex + 0.5;
                            }
                        }
                        else if (m_CF.Value < CF)
                        {
                            if (channumindex - 0.5 < m_ChanNum.MinValue)
                            {
                                m_ChanNum.Value = channumindex + 0.5;
                            }
                            else
                            {
                                m_ChanNum.Value = channumindex - 0.5;
                            }
                        }
                        else
                        {
                            m_ChanNum.Value = channumindex;
                        }
                    }
                }
            }

            // While a state is being restored, the range is rebuilt from the plan as in the table
            // branch. The channel number is then recomputed from the current frequency as in the
            // frequency branch.
            if (m_IsStateRecallingFlag && (SignalInput)m_inputPort.Value == SignalInput.RF1)
            {
                double delta = 1e12;
                int channumindex = 0;
                double CF;
                int startChanNum = (int)planTable[planKey + "." + DVBUtilities.Name_StartChan];
                // endChanNum is exclusive here, while chanCount gives the inclusive MaxValue of
                // start+count-1.
                int endChanNum = (int)planTable[planKey + "." + DVBUtilities.Name_StartChan] + (int)planTable[planKey + "." + DVBUtilities.Name_ChanNum];
                int chanCount = (int)planTable[planKey + "." + DVBUtilities.Name_ChanNum];
                if (startChanNum < m_ChanNum.MaxValue)//the range should be from small to max value
                {
                    m_ChanNum.MinValue = startChanNum;
                    m_ChanNum.MaxValue = startChanNum + chanCount - 1;
                }
                else
                {
                    m_ChanNum.MaxValue = startChanNum + chanCount - 1;
                    m_ChanNum.MinValue = startChanNum;
                }

                for (int i = startChanNum; i < endChanNum; i++)
                {
                    cmTable = (Hashtable)planTable[planKey + "." + i.ToString()];
                    CF = (double)cmTable[planKey + "." + i.ToString() + "." + DVBUtilities.Name_ChanCF];
                    if ((Math.Abs(CF - m_CF.Value) < delta))
                    {
                        channumindex = i;
                        delta = Math.Abs(CF - m_CF.Value);
                    }
                }
                cmTable = (Hashtable)planTable[planKey + "." + channumindex.ToString()];
                CF = (double)cmTable[planKey + "." + channumindex.ToString() + "." + DVBUtilities.Name_ChanCF];
                if (m_CF.Value > CF)
                {
                    if (channumindex + 0.5 > m_ChanNum.MaxValue)
                    {
                        m_ChanNum.Value = channumindex - 0.5;
                    }
                    else
                    {
                        m_ChanNum.Value = channumindex + 0.5;
                    }
                }
                else if (m_CF.Value < CF)
                {
                    if (channumindex - 0.5 < m_ChanNum.MinValue)
                    {
                        m_ChanNum.Value = channumindex + 0.5;
                    }
                    else
                    {
                        m_ChanNum.Value = channumindex - 0.5;
                    }
                }
                else
                {
                    m_ChanNum.Value = channumindex;
                }

            }
        }

        /// <summary>
        /// Set when the application starts recalling a state and cleared by app_StateRecalled;
        /// Adjust reads it.
        /// </summary>
        protected void app_StateRecalling(object sender, EventArgs e)
        {
            m_IsStateRecallingFlag = true;
        }

        protected void app_StateRecalled(object sender, EventArgs e)
        {
            m_IsStateRecallingFlag = false;
        }
    
    }
}
