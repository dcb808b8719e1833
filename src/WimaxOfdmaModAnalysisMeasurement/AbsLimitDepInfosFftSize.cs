/*
 * When the FFT size dependency fires, Adjust overwrites the absolute spectral-flatness limit lists
 * of the currently selected radio device with fixed defaults. The constructor looks up twelve list
 * parameter arrays from the data dictionary once and keeps them, while FFT size and radio device
 * are read fresh on each Adjust call. Only the start and stop subcarrier defaults depend on FFT
 * size: one of four table pairs is picked by a switch, and the other ten lists are written from
 * fixed arrays. Each list has six entries, one per limit segment, and only the first two segments
 * are enabled by default.
 */
using System;
using Data = Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using AgM = Keysight.Ccl.Api.UI;
namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class AbsLimitDepInfosFftSize :global::Common.DR.DependencyInfo
    {
        /// <summary>
        /// Enable flags for the six segments: segments one and two are on, and the other four stay
        /// off, which matches the zeros they hold in every other table.
        /// </summary>
        bool[] m_defState = new bool[6] { true, true, false, false, false, false };
        static private System.Type[] m_superiors = new Type[] { typeof(DepInfoFftSize) };
        /// <summary>
        /// Start subcarrier defaults, one table per FFT size. Adjust uses the table that matches
        /// the current size and pairs it with the stop table of the same size.
        /// </summary>
        int[] m_defAbsStartSubc128 = new int[6] { 1, 21, 0, 0, 0, 0 };
        int[] m_defAbsStartSubc512 = new int[6] { 1, 105, 0, 0, 0, 0 };
        int[] m_defAbsStartSubc1024 = new int[6] { 1, 210, 0, 0, 0, 0 };
        int[] m_defAbsStartSubc2048 = new int[6] { 1, 420, 0, 0, 0, 0 };
        /// <summary>
        /// Stop subcarrier defaults. In each table the first segment's stop equals the second
        /// segment's start; for 512, for example, segment one is 1..105 and segment two is
        /// 105..210.
        /// </summary>
        int[] m_defAbsStopSubc128 = new int[6] { 21, 42, 0, 0, 0, 0 };
        int[] m_defAbsStopSubc512 = new int[6] { 105, 210, 0, 0, 0, 0 };
        int[] m_defAbsStopSubc1024 = new int[6] { 210, 420, 0, 0, 0, 0 };
        int[] m_defAbsStopSubc2048 = new int[6] { 420, 840, 0, 0, 0, 0 };
        LimitOffsetSide[] m_defSide = new LimitOffsetSide[6] { LimitOffsetSide.Both, LimitOffsetSide.Both, LimitOffsetSide.Both, LimitOffsetSide.Both, LimitOffsetSide.Both, LimitOffsetSide.Both };
        /// <summary>
        /// Upper mask is +2.0 at both ends of both active segments, so each upper limit is flat.
        /// The lower mask is -2.0 for segment one and -4.0 for segment two.
        /// </summary>
        double[] m_defAbsUpperMaskStart = new double[6] { 2.0, 2.0, 0, 0, 0, 0 };
        double[] m_defAbsUpperMaskStop = new double[6] { 2.0, 2.0, 0, 0, 0, 0 };
        double[] m_defAbsLowerMaskStart = new double[6] { -2.0, -4.0, 0, 0, 0, 0 };
        double[] m_defAbsLowerMaskStop = new double[6] { -2.0, -4.0, 0, 0, 0, 0 };
        bool[] m_defAbsUpperMaskState = new bool[6] { true, true, false, false, false, false };
        bool[] m_defAbsLowerMaskState = new bool[6] { true, true, false, false, false, false };
        /// <summary>
        /// All six segments default to Auto for both the upper and lower mask stop.
        /// </summary>
        ManualAuto[] m_defUpperMaskAuto = new ManualAuto[6] { ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto };
        ManualAuto[] m_defLowerMaskAuto = new ManualAuto[6] { ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto };
        /// <summary>
        /// Each array holds one list parameter per radio device. Adjust indexes it with the integer
        /// value of the "Radio Device" enum.
        /// </summary>
        private Keysight.SA.Data.IListParameterArray m_State;
        private Keysight.SA.Data.IListParameterArray m_StartSubc;
        private Keysight.SA.Data.IListParameterArray m_StopSubc;
        private Keysight.SA.Data.IListParameterArray m_Side;
        private Keysight.SA.Data.IListParameterArray m_UpperMaskStart;
        private Keysight.SA.Data.IListParameterArray m_UpperMaskStop;
        private Keysight.SA.Data.IListParameterArray m_LowerMaskStart;
        private Keysight.SA.Data.IListParameterArray m_LowerMaskStop;
        private Keysight.SA.Data.IListParameterArray m_UpperMaskState;
        private Keysight.SA.Data.IListParameterArray m_LowerMaskState;
        private Keysight.SA.Data.IListParameterArray m_UpperMaskAuto;
        private Keysight.SA.Data.IListParameterArray m_LowerMaskAuto;
        private IDataDictionary m_data;
        /// <summary>
        /// The `as` casts give null for an entry of another type, so every key must name a list
        /// parameter array before Adjust runs. The base receives DepInfoFftSize as the type this
        /// info is tied to.
        /// </summary>
        public AbsLimitDepInfosFftSize(IDataDictionary info)
            : base(new Type[] { typeof(DepInfoFftSize) })
        {
            m_data = info;
            m_State             = info["SetupAbsSpecState"]             as Keysight.SA.Data.IListParameterArray;
            m_StartSubc         = info["SetupAbsSpecStartSubCarrier"]   as Keysight.SA.Data.IListParameterArray;
            m_StopSubc          = info["SetupAbsSpecStopSubCarrier"]    as Keysight.SA.Data.IListParameterArray;
            m_Side              = info["SetupAbsSpecSide"]              as Keysight.SA.Data.IListParameterArray;
            m_UpperMaskStart    = info["SetupAbsSpecUpperMaskStart"]    as Keysight.SA.Data.IListParameterArray;
            m_UpperMaskStop     = info["SetupAbsSpecUpperMaskStop"]     as Keysight.SA.Data.IListParameterArray;
            m_LowerMaskStart    = info["SetupAbsSpecLowerMaskStart"]    as Keysight.SA.Data.IListParameterArray;
            m_LowerMaskStop     = info["SetupAbsSpecLowerMaskStop"]     as Keysight.SA.Data.IListParameterArray;
            m_UpperMaskState    = info["SetupAbsSpecUpperMaskState"]    as Keysight.SA.Data.IListParameterArray;
            m_LowerMaskState    = info["SetupAbsSpecLowerMaskState"]    as Keysight.SA.Data.IListParameterArray;
            // The two Auto fields are bound to the "...StopAuto" keys, so the Auto defaults land
            // in the stop-auto lists.
            m_UpperMaskAuto     = info["SetupAbsSpecUpperMaskStopAuto"] as Keysight.SA.Data.IListParameterArray;
            m_LowerMaskAuto     = info["SetupAbsSpecLowerMaskStopAuto"] as Keysight.SA.Data.IListParameterArray;
        }
        public override void Adjust()
        {
            int[] defAbsStartSubc;
            int[] defAbsStopSubc;
            // FFT size is read at each call. Any size other than 128, 512, 1024 or 2048 falls to
            // the 1024 tables; a size of 256, for example, gets starts {1,210} and stops
            // {210,420}.
            switch((int)((Keysight.SA.Data.IParameter<int>)m_data.SafeGet<Keysight.SA.Data.IIntParameter>("WimaxOfdmaFFTSize")).Value)
            {
                case 128:
                    defAbsStartSubc = m_defAbsStartSubc128; defAbsStopSubc = m_defAbsStopSubc128; break;
                case 512:
                    defAbsStartSubc = m_defAbsStartSubc512; defAbsStopSubc = m_defAbsStopSubc512; break;
                case 1024:
                    defAbsStartSubc = m_defAbsStartSubc1024; defAbsStopSubc = m_defAbsStopSubc1024; break;
                case 2048:
                    defAbsStartSubc = m_defAbsStartSubc2048; defAbsStopSubc = m_defAbsStopSubc2048; break;
                default:
                    defAbsStartSubc = m_defAbsStartSubc1024;
                    defAbsStopSubc = m_defAbsStopSubc1024;
                    break;
            }
            // The enum's integer value selects which device's lists are overwritten. The lists of
            // other radio devices keep their current values, and each list is replaced by a new
            // ListValue built from the default array.
            int iRadioDevice = (int)((Keysight.SA.Data.IParameter<RadioDevice>)(m_data["Radio Device"] as Keysight.SA.Data.IEnumParameter<RadioDevice>)).Value;
            ((Keysight.SA.Data.IParameter<AgM.ListValue>)m_State[iRadioDevice]).Value                      = new AgM.ListValue(m_defState);             
            ((Keysight.SA.Data.IParameter<AgM.ListValue>)m_StartSubc[iRadioDevice]).Value                  = new AgM.ListValue(defAbsStartSubc);       
            ((Keysight.SA.Data.IParameter<AgM.ListValue>)m_StopSubc[iRadioDevice]).Value                   = new AgM.ListValue(defAbsStopSubc);        
            ((Keysight.SA.Data.IParameter<AgM.ListValue>)m_Side[iRadioDevice]).Value                       = new AgM.ListValue(m_defSide);               
            ((Keysight.SA.Data.IParameter<AgM.ListValue>)m_UpperMaskStart[iRadioDevice]).Value             = new AgM.ListValue(m_defAbsUpperMaskStart);    
            ((Keysight.SA.Data.IParameter<AgM.ListValue>)m_UpperMaskStop[iRadioDevice]).Value              = new AgM.ListValue(m_defAbsUpperMaskStop);     
            ((Keysight.SA.Data.IParameter<AgM.ListValue>)m_LowerMaskStart[iRadioDevice]).Value             = new AgM.ListValue(m_defAbsLowerMaskStart);    
            ((Keysight.SA.Data.IParameter<AgM.ListValue>)m_LowerMaskStop[iRadioDevice]).Value              = new AgM.ListValue(m_defAbsLowerMaskStop);     
            ((Keysight.SA.Data.IParameter<AgM.ListValue>)m_UpperMaskState[iRadioDevice]).Value             = new AgM.ListValue(m_defAbsUpperMaskState);
            ((Keysight.SA.Data.IParameter<AgM.ListValue>)m_LowerMaskState[iRadioDevice]).Value             = new AgM.ListValue(m_defAbsLowerMaskState);
            ((Keysight.SA.Data.IParameter<AgM.ListValue>)m_UpperMaskAuto[iRadioDevice]).Value  = new AgM.ListValue(m_defUpperMaskAuto);
            ((Keysight.SA.Data.IParameter<AgM.ListValue>)m_LowerMaskAuto[iRadioDevice]).Value  = new AgM.ListValue(m_defLowerMaskAuto);
        }
    }
}
