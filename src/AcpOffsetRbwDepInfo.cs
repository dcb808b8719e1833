/*
 * Keeps the ACP offset resolution bandwidth (RBW) settings consistent with each other and with the
 * main RBW. AcpOffsetRbwDepInfo holds a displayed (UI) and a hardware (HW) offset RBW. FirstChange
 * clears the coupling mode and derives HW from UI by filter type and bandwidth. Adjust copies the
 * main RBW pair when coupled, then refreshes the display format and the table of allowed values
 * read from the platform database. The mode-array classes register the base-station (BS) and
 * mobile-station (MS) boolean arrays, and the list-array classes mirror them into a two-element
 * list, element 0 for BS and element 1 for MS, six flags each.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;
using System.Collections;

namespace BriroDor.Measurements
{
    #region AcpOffsetRbwDependency
    public class AcpOffsetRbwDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// The UI offset RBW is the object handed to the base, and superiors lists the dependency
        /// names it waits on.
        /// </summary>
        public AcpOffsetRbwDepInfo(string name, IFrequencyParameter offsetRbwUI, IFrequencyParameter offsetRbwHW, IBooleanParameter offsetRbwMode, IEnumParameter offsetFilterType, IEnumParameter offsetFilterBw, IFrequencyParameter rbwUI, IFrequencyParameter rbwHW, Hashtable platformDatabase, string[] superiors)
            :
            base(offsetRbwUI, superiors, name)
        {
            m_offsetRbwUI = offsetRbwUI;
            m_offsetRbwHW = offsetRbwHW;
            m_offsetRbwMode = offsetRbwMode;
            m_offsetFilterType = offsetFilterType;
            m_offsetFilterBw = offsetFilterBw;
            m_rbwUI = rbwUI;
            m_rbwHW = rbwHW;
            m_platformDatabase = platformDatabase;
        }

        public override void FirstChange()
        {
            // Clearing the mode stops Adjust from later overwriting the offset RBW with the main
            // RBW.
            m_offsetRbwMode.Value = false;
            // Flattop and Gaussian −3 dB use the UI value unchanged as the hardware value. Any
            // other filter type or bandwidth leaves the HW value as it was.
            if (((FilterType)m_offsetFilterType.Value) == FilterType.Flattop)
            {
                m_offsetRbwHW.Value = m_offsetRbwUI.Value;
            }
            else if (((FilterType)(m_offsetFilterType.Value)) == FilterType.Gaussian)
            {
                if (((Acpr.FilterBW)m_offsetFilterBw.Value) == Acpr.FilterBW.Minus3dB)
                {
                    m_offsetRbwHW.Value = m_offsetRbwUI.Value;
                }
                else if (((Acpr.FilterBW)m_offsetFilterBw.Value) == Acpr.FilterBW.Minus6dB)
                {
                    // This is an exact equality test. 9.7 MHz maps to 8 MHz instead of the roughly
                    // 6.894 MHz the division would give, so this branch only runs when the UI
                    // value is exactly that entry.
                    if (m_offsetRbwUI.Value == 9.7e6)
                    {
                        m_offsetRbwHW.Value = 8e6;
                    }
                    else
                    {
                        // Example: a UI value of 1.407 MHz gives a hardware value of 1 MHz.
                        m_offsetRbwHW.Value = m_offsetRbwUI.Value / 1.407;
                    }
                }
            }
            // The format comes from the current filter settings and UI value. The entry table is
            // not reselected here, only in Adjust.
            AdjustDisplayFormat();
        }

        public override void Adjust()
        {
            if (m_offsetRbwMode.Value)
            {
                // Both values are copied directly, rather than deriving HW from UI as FirstChange
                // does.
                m_offsetRbwUI.Value = m_rbwUI.Value;
                m_offsetRbwHW.Value = m_rbwHW.Value;
            }
            AdjustDisplayFormat();
            // Runs after the format is chosen and can still rewrite both the UI and HW values
            // against the new table and maximum.
            SelectRbwEntryQuantizer();
            
        }

        /// <summary>
        /// Gaussian −6 dB always uses the A3 format. Otherwise the cutoff is 4 MHz inclusive, so 4
        /// MHz takes A1 and 3.9 MHz takes A2.
        /// </summary>
        private void AdjustDisplayFormat()
        {
            if (((FilterType)(m_offsetFilterType.Value)) == FilterType.Gaussian && ((Acpr.FilterBW)m_offsetFilterBw.Value) == Acpr.FilterBW.Minus6dB)
            {
                m_offsetRbwUI.FormatString = "{0:A3}Hz";
            }
            else
            {
                if (m_offsetRbwUI.Value >= 4e6)
                {
                    m_offsetRbwUI.FormatString = "{0:A1}Hz";
                }
                else
                {
                    m_offsetRbwUI.FormatString = "{0:A2}Hz";
                }
            }
        }

        /// <summary>
        /// Picks the allowed-value table by filter type and bandwidth, sets the maximum, and then
        /// realigns the UI and HW values to it. Any other filter type or bandwidth leaves the
        /// quantizer, maximum and values as they were.
        /// </summary>
        private void SelectRbwEntryQuantizer()
        {
            if (((FilterType)m_offsetFilterType.Value) == FilterType.Gaussian)
            {
                if (((Acpr.FilterBW)m_offsetFilterBw.Value) == Acpr.FilterBW.Minus3dB)
                {
                    // The table is looked up by key in the platform hashtable and wrapped in an
                    // explicit sequence provider, which becomes the UI value's entry quantizer.
                    double[] rbw3DBTensHardwareValue = (double[])m_platformDatabase["RbwSetTenPercent"];
                    Keysight.Ccl.Api.UI.ExplicitSequence rbw3DBTensHardwareValueExp = new Keysight.Ccl.Api.UI.ExplicitSequence(rbw3DBTensHardwareValue);
                    Keysight.Ccl.Api.UI.ExplicitSequenceProvider rbw3DBTensHardwareValueExpProv = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(rbw3DBTensHardwareValueExp);
                    m_offsetRbwUI.EntryQuantizer = rbw3DBTensHardwareValueExpProv;
                    m_offsetRbwUI.MaxValue = 8e6;
                    // Reads the value and assigns it back so the assignment happens under the new
                    // quantizer and 8 MHz maximum. HW then takes the resulting UI value.
                    double temp = m_offsetRbwUI.Value;
                    m_offsetRbwUI.Value = temp;
                    m_offsetRbwHW.Value = m_offsetRbwUI.Value;
                }
                else if (((Acpr.FilterBW)m_offsetFilterBw.Value) == Acpr.FilterBW.Minus6dB)
                {
                    double[] rbw6DBHardwareValue = (double[])m_platformDatabase["RbwSixdBTable"];
                    Keysight.Ccl.Api.UI.ExplicitSequence rbw6DBHardwareValueExp = new Keysight.Ccl.Api.UI.ExplicitSequence(rbw6DBHardwareValue);
                    Keysight.Ccl.Api.UI.ExplicitSequenceProvider rbw6DBHardwareValueExpProv = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(rbw6DBHardwareValueExp);
                    m_offsetRbwUI.EntryQuantizer = rbw6DBHardwareValueExpProv;
                    // The maximum here is 9.7 MHz, against 8 MHz for the other two tables.
                    m_offsetRbwUI.MaxValue = 9.7e6;
                    // This branch runs the other way: UI is rebuilt from HW, so HW 1 MHz gives UI
                    // 1.407 MHz. HW is then derived again from the UI value as assigned, with 9.7
                    // MHz mapping to 8 MHz as in FirstChange.
                    m_offsetRbwUI.Value = m_offsetRbwHW.Value * 1.407;
                    m_offsetRbwHW.Value = (m_offsetRbwUI.Value == 9.7e6) ? 8e6 : m_offsetRbwUI.Value / 1.407;
                }
            }
            else if (((FilterType)m_offsetFilterType.Value) == FilterType.Flattop)
            {
                // Flattop uses the same read-back and HW-equals-UI steps as Gaussian −3 dB, only
                // with its own table.
                double[] flatTopHardwareValue = (double[])m_platformDatabase["RbwFlattopTable"];
                Keysight.Ccl.Api.UI.ExplicitSequence flatTopHardwareValueExp = new Keysight.Ccl.Api.UI.ExplicitSequence(flatTopHardwareValue);
                Keysight.Ccl.Api.UI.ExplicitSequenceProvider flatTopHardwareValueExpProv = new Keysight.Ccl.Api.UI.ExplicitSequenceProvider(flatTopHardwareValueExp);
                m_offsetRbwUI.EntryQuantizer = flatTopHardwareValueExpProv;
                m_offsetRbwUI.MaxValue = 8e6;
                double temp = m_offsetRbwUI.Value;
                m_offsetRbwUI.Value = temp;
                m_offsetRbwHW.Value = m_offsetRbwUI.Value;
            }

        }

        /// <summary>
        /// UI and HW values of the offset RBW. For Gaussian −6 dB they differ by the 1.407 factor;
        /// for Flattop and Gaussian −3 dB they are set equal.
        /// </summary>
        private IFrequencyParameter m_offsetRbwUI;
        private IFrequencyParameter m_offsetRbwHW;
        private IBooleanParameter m_offsetRbwMode;
        private IEnumParameter m_offsetFilterType;
        private IEnumParameter m_offsetFilterBw;
        /// <summary>
        /// Main RBW pair, copied into the offset pair while the mode flag is true.
        /// </summary>
        private IFrequencyParameter m_rbwUI;
        private IFrequencyParameter m_rbwHW;
        /// <summary>
        /// Holds the RBW tables as double arrays under the keys RbwSetTenPercent, RbwSixdBTable and
        /// RbwFlattopTable.
        /// </summary>
        private Hashtable m_platformDatabase;

    }
    #endregion

    #region AcpOffsetRbwModerDataDependency

    /// <summary>
    /// Registers the BS boolean mode array as a dependency object and adds no behaviour of its own.
    /// </summary>
    public class OffsetRbwModeArrayDepInfo_BS : global::Common.DR.ParameterArrayDepInfo
    {
        public OffsetRbwModeArrayDepInfo_BS(IDataDictionary dictionary)
            : base(dictionary.SafeGet<IBooleanParameterArray>("AcpOffsetResolutionBandwidthModeArrayBS"), dictionary)
        { }
    }

    public class OffsetRbwModeArrayDepInfo_MS : global::Common.DR.ParameterArrayDepInfo
    {
        public OffsetRbwModeArrayDepInfo_MS(IDataDictionary dictionary)
            : base(dictionary.SafeGet<IBooleanParameterArray>("AcpOffsetResolutionBandwidthModeArrayMS"), dictionary)
        { }
    }
    /// <summary>
    /// Keeps the two-element list form of the offset RBW modes in step with the BS and MS boolean
    /// arrays, which are its superiors.
    /// </summary>
    public class OffsetRbwModeListArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        public OffsetRbwModeListArrayDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IListParameterArray>("AcpOffsetResolutionBandwidthModeListArray"), dict, m_superiors)
        { }

        /// <summary>
        /// Copies the list into the arrays: element 0 goes to BS and element 1 to MS, at most six
        /// flags each. A shorter list leaves the later array entries unchanged, and extra entries
        /// are ignored. The closing SyncValue then rewrites both list elements with six flags, so a
        /// three-flag BS list comes back with six.
        /// </summary>
        public override void FirstChange()
        {
            IListParameterArray resolutionBwModeListArray = this.ExternalObject as IListParameterArray;
            // Returns without changes when the external object is not a list array.
            if (resolutionBwModeListArray == null)
            {
                return;
            }
            IBooleanParameterArray resolutionBwModeArrayBs = this._data.SafeGet<IBooleanParameterArray>("AcpOffsetResolutionBandwidthModeArrayBS");
            Keysight.Ccl.Api.UI.ListValue temp = resolutionBwModeListArray[0].Value;
            if (temp.Length > 0)
            {
                resolutionBwModeArrayBs[0].Value = (bool)(temp)[0];
            }
            if (temp.Length > 1)
            {
                resolutionBwModeArrayBs[1].Value = (bool)(temp)[1];
            }
            if (temp.Length > 2)
            {
                resolutionBwModeArrayBs[2].Value = (bool)(temp)[2];
            }
            if (temp.Length > 3)
            {
                resolutionBwModeArrayBs[3].Value = (bool)(temp)[3];
            }
            if (temp.Length > 4)
            {
                resolutionBwModeArrayBs[4].Value = (bool)(temp)[4];
            }
            if (temp.Length > 5)
            {
                resolutionBwModeArrayBs[5].Value = (bool)(temp)[5];
            }
            IBooleanParameterArray resolutionBwModeArrayMs = this._data.SafeGet<IBooleanParameterArray>("AcpOffsetResolutionBandwidthModeArrayMS");
            Keysight.Ccl.Api.UI.ListValue temp2 = resolutionBwModeListArray[1].Value;
            if (temp2.Length > 0)
            {
                resolutionBwModeArrayMs[0].Value = (bool)(temp2)[0];
            }
            if (temp2.Length > 1)
            {
                resolutionBwModeArrayMs[1].Value = (bool)(temp2)[1];
            }
            if (temp2.Length > 2)
            {
                resolutionBwModeArrayMs[2].Value = (bool)(temp2)[2];
            }
            if (temp2.Length > 3)
            {
                resolutionBwModeArrayMs[3].Value = (bool)(temp2)[3];
            }
            if (temp2.Length > 4)
            {
                resolutionBwModeArrayMs[4].Value = (bool)(temp2)[4];
            }
            if (temp2.Length > 5)
            {
                resolutionBwModeArrayMs[5].Value = (bool)(temp2)[5];
            }

            SyncValue();
        }
        /// <summary>
        /// Runs in one direction only, from the arrays into the list, so here the arrays override
        /// the list.
        /// </summary>
        public override void Adjust()
        {
            SyncValue();
        }

        /// <summary>
        /// Rebuilds each list element from the first six entries of its array, so both arrays need
        /// at least six elements.
        /// </summary>
        private void SyncValue()
        {
            IListParameterArray resolutionBwModeListArray = this.ExternalObject as IListParameterArray;
            IBooleanParameterArray resolutionBwModeArrayBs = this._data.SafeGet<IBooleanParameterArray>("AcpOffsetResolutionBandwidthModeArrayBS");
            bool[] bs = new bool[]{resolutionBwModeArrayBs[0].Value,
                                   resolutionBwModeArrayBs[1].Value,
                                   resolutionBwModeArrayBs[2].Value,
                                   resolutionBwModeArrayBs[3].Value,
                                   resolutionBwModeArrayBs[4].Value,
                                   resolutionBwModeArrayBs[5].Value 
                                  };
            resolutionBwModeListArray[0].Value = new Keysight.Ccl.Api.UI.ListValue(bs);
            IBooleanParameterArray resolutionBwModeArrayMs = this._data.SafeGet<IBooleanParameterArray>("AcpOffsetResolutionBandwidthModeArrayMS");
            bool[] ms = new bool[]{resolutionBwModeArrayMs[0].Value,
                                   resolutionBwModeArrayMs[1].Value,
                                   resolutionBwModeArrayMs[2].Value,
                                   resolutionBwModeArrayMs[3].Value,
                                   resolutionBwModeArrayMs[4].Value,
                                   resolutionBwModeArrayMs[5].Value 
                                  };
            resolutionBwModeListArray[1].Value = new Keysight.Ccl.Api.UI.ListValue(ms);
        }

        /// <summary>
        /// Static and initialized before any constructor runs, so it can be passed to the base
        /// constructor.
        /// </summary>
        private readonly static Type[] m_superiors = new Type[] { typeof(OffsetRbwModeArrayDepInfo_BS), typeof(OffsetRbwModeArrayDepInfo_MS) };
    }


    public class InnerOffsetRbwModeArrayDepInfo_BS : global::Common.DR.ParameterArrayDepInfo
    {
        public InnerOffsetRbwModeArrayDepInfo_BS(IDataDictionary dictionary)
            : base(dictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetResolutionBandwidthModeArrayBS"), dictionary)
        { }
    }

    public class InnerOffsetRbwModeArrayDepInfo_MS : global::Common.DR.ParameterArrayDepInfo
    {
        public InnerOffsetRbwModeArrayDepInfo_MS(IDataDictionary dictionary)
            : base(dictionary.SafeGet<IBooleanParameterArray>("AcpInnerOffsetResolutionBandwidthModeArrayMS"), dictionary)
        { }
    }

    /// <summary>
    /// Same BS/MS list sync for the inner offsets, done by the generic base with the keys below.
    /// </summary>
    public class InnerOffsetRbwModeListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<bool>
    {
        public InnerOffsetRbwModeListArrayDepInfo(IDataDictionary dict)
            : base(dict, Superiors, DataObjectKeys)
        {
        }


        protected static readonly Type[] Superiors = new Type[]{ typeof(InnerOffsetRbwModeArrayDepInfo_BS), typeof(InnerOffsetRbwModeArrayDepInfo_MS) };
             
        /// <summary>
        /// Keys are given in the order list array, BS array, MS array.
        /// </summary>
        private static readonly ObjectKeys DataObjectKeys = new ObjectKeys(
                                                                    "AcpInnerOffsetResolutionBandwidthModeListArray",
                                                                    "AcpInnerOffsetResolutionBandwidthModeArrayBS",
                                                                    "AcpInnerOffsetResolutionBandwidthModeArrayMS");
    }
    #endregion
}
