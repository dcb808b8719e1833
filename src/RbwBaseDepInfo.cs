/*
 * Keeps a resolution bandwidth parameter and its companion 3 dB value (m_rbwx) in step with each
 * other and with the EMC standard, filter shape and filter bandwidth type. The constructor pulls
 * the parameters and bandwidth tables from the data dictionary and then calls
 * EmiConnectDataTouchedEvent. Adjust first rebuilds both parameters' value lists and limits and
 * copies rbwx into rbw; in EMI mode it then picks rbw from the center frequency band and copies it
 * back to rbwx. FirstChange instead leaves EMI mode and copies rbw into rbwx. Both finish by
 * choosing the display format for rbw from the final state.
 */
using System;
using System.Collections;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.Types;
using Names = BriroDor.Names;
using BriroDor.GPSA;
using Keysight.Ccl.Api.UI;
namespace BriroDor.Measurements
{
    /// <summary>
    /// Helper method to adjust RBW Related Parameter
    /// </summary>
    public class RbwBaseDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Indicates the Rbw mode to either Normal Mode or EMI Mode.
        /// </summary>
        protected IBooleanParameter m_rbwMode;
        /// <summary>
        /// Specifies the Resolution Bandwidth. Rbw & Rbwx together are Parameterized for EMI
        /// </summary>
        protected IFrequencyParameter m_rbw;
        /// <summary>
        /// Specifies the Resolution Bandwidth. Rbw & Rbwx together are Parameterized for EMI
        /// </summary>
        protected IFrequencyParameter m_rbwx;
        /// <summary>
        /// Enum specifes the Shape of the Resolution Bandwidth.
        /// </summary>
        protected IEnumParameter m_rbwShape;
        /// <summary>
        /// Enum specifies the Bandwidth of the Resolution Bandwidth Filter.
        /// </summary>
        protected IEnumParameter m_rbwFilterBW;
        /// <summary>
        /// Specifies the Center frequency
        /// </summary>
        protected IFrequencyParameter m_centerFreq;
        /// <summary>
        /// Specifies the step size for the Center frequency
        /// </summary>
        protected IFrequencyParameter m_freqStep;
        /// <summary>
        /// Indicates the if the Center frequency is in Step mode or not.
        /// </summary>
        protected IBooleanParameter m_freqStepState;
        /// <summary>
        /// Enum specifies the EMC Standard chosen by User.
        /// </summary>
        protected IEnumParameter m_emcStd;
        /// <summary>
        /// Array of RBW for 3dB BW
        /// </summary>
        protected double[] m_rbw3dBTable;
        /// <summary>
        /// Array of RBW for 6dB BW
        /// </summary>
        protected double[] m_rbw6dBTable;
        /// <summary>
        /// Array of RBW for Noise BW
        /// </summary>
        protected double[] m_rbwNoiseTable;
        /// <summary>
        /// Array of RBW for Impulse
        /// </summary>
        protected double[] m_rbwImpulseTable;
        /// <summary>
        /// Array of RBW for Flattop
        /// </summary>
        protected double[] m_rbwFlattopTable;

        /// <summary>
        /// Constructor for RbwBaseDepInfo, initializes all the member variables initially
        /// </summary>
        /// <param name="info">DataDictionary Information</param>
        /// <param name="superiors">Array of Superior Types</param>
        public RbwBaseDepInfo(IDataDictionary info, Type[] superiors)
            : base(info["Resolution Band Width"], info, superiors, null)
        {
            // The same "Resolution Band Width" entry is also the first base constructor argument;
            // m_rbwx is the value that stays on a 3 dB list and is paired with it.
            m_rbw = _data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_rbwx = _data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw");
            m_rbwMode = _data.SafeGet<IBooleanParameter>("RbwMode");

            m_rbwShape = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            m_rbwFilterBW = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Filter Bandwidth");

            m_centerFreq = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            // These two use an `as` cast, so they are null when the entry is not of the expected
            // type.
            m_freqStep = _data["Center Frequency Step"] as IFrequencyParameter;
            m_freqStepState = _data["Center Frequency Step State"] as IBooleanParameter;
            m_emcStd = _data.SafeGet<IEnumParameter>(Names.EmcStandard);
            // All five tables come from one shared Hashtable. A missing key gives null, and a
            // value that is not a double[] throws InvalidCastException at the cast. The four
            // Gaussian tables are treated as parallel: the sync methods move between them by using
            // the same index.
            Hashtable platformDataBase = _data.SafeGet<Hashtable>("PlatformDatabase");
            m_rbw3dBTable = (Double[])platformDataBase["RbwSetTenPercent"];
            m_rbw6dBTable = (Double[])platformDataBase["RbwSixdBTable"];
            m_rbwNoiseTable = (Double[])platformDataBase["RbwNoiseTable"];
            m_rbwImpulseTable = (Double[])platformDataBase["RbwImpulseTable"];
            m_rbwFlattopTable = (Double[])platformDataBase["RbwFlattopTable"];
            // This virtual call comes from the constructor, so an override in a derived class runs
            // before that derived class's own constructor body has set its fields.
            EmiConnectDataTouchedEvent();

        }
        /// <summary>
        /// Changing the Rbw Mode to Normal, Rbw value is kept, Rbwx is synchronized to Rbw
        /// </summary>
        public override void FirstChange()
        {
            m_rbwMode.Value = false;
            // Only rbwx moves here. The one exception is Flattop, where rbw is first snapped to
            // its own quantizer.
            SyncRbwToRbwX();
            AdjustDisplayFormat();
        }
        /// <summary>
        /// Selects the Rbw value depending on Center Frequency in EMI Mode, otherwise based on Rbw filter selected(3dB,6dB,Noise,Impulse,Flattop)
        /// </summary>
        public override void Adjust()
        {
            // Rebuilds both quantizers from the current rbw, standard, shape and filter bandwidth,
            // and copies rbwx into rbw. This runs before the EMI branch so that the band value
            // chosen below is not overwritten by that copy.
            SelectRbwEntryQuantizer();

            // EMI mode changes rbw only for CISPR and MIL. For any other standard, including None,
            // rbw keeps what the quantizer step left.
            if (m_rbwMode.Value)
            {
                if (m_emcStd.Value == EmcStandard.Cispr)
                {
                    // CISPR bands are half-open: below 150 kHz gives 200 Hz, 150 kHz up to 30 MHz
                    // gives 9 kHz, 30 MHz up to 1 GHz gives 120 kHz, and 1 GHz or more gives 1
                    // MHz. For example, a 50 MHz center gives 120 kHz.
                    if (m_centerFreq.Value < 150e3)
                    {
                        m_rbw.Value = 200;
                    }
                    else if (m_centerFreq.Value >= 150e3 && m_centerFreq.Value < 30e6)
                    {
                        m_rbw.Value = 9e3;
                    }
                    else if (m_centerFreq.Value >= 30e6 && m_centerFreq.Value < 1e9)
                    {
                        m_rbw.Value = 120e3;
                    }
                    else if (m_centerFreq.Value >= 1e9)
                    {
                        m_rbw.Value = 1e6;
                    }
                    // The rbwx list depends on the rbw value just chosen (band A/B, C/D or
                    // general). SelectRbwEntryQuantizer built that list from the value before this
                    // change, so it is rebuilt here before rbw is copied into rbwx.
                    SelectRbwxEntryQuantizer();
                    StateHelpersBase.SetRbwToRbwxForEmi(_data);
                }
                else if (m_emcStd.Value == EmcStandard.Mil)
                {
                    // MIL bands: below 1 kHz gives 10 Hz, then 100 Hz up to 10 kHz, 1 kHz up to
                    // 150 kHz, 10 kHz up to 30 MHz, 100 kHz up to 1 GHz, and 1 MHz at or above 1
                    // GHz. For example, a 2 MHz center gives 10 kHz.
                    if(m_centerFreq.Value < 1e3)
                    {
                        m_rbw.Value = 10;
                    }
                    else if (m_centerFreq.Value >= 1e3 && m_centerFreq.Value < 10e3)
                    {
                        m_rbw.Value = 100;
                    }
                    else if (m_centerFreq.Value >= 10e3 && m_centerFreq.Value < 150e3)
                    {
                        m_rbw.Value = 1e3;
                    }
                    else if (m_centerFreq.Value >= 150e3 && m_centerFreq.Value < 30e6)
                    {
                        m_rbw.Value = 10e3;
                    }
                    else if (m_centerFreq.Value >= 30e6 && m_centerFreq.Value < 1e9)
                    {
                        m_rbw.Value = 100e3;
                    }
                    else
                    {
                        m_rbw.Value = 1e6;
                    }
                    // No quantizer rebuild is needed here, because the MIL rbwx list does not
                    // depend on the rbw value.
                    StateHelpersBase.SetRbwToRbwxForEmi(_data);
                }

            }
            else
            {
                // Outside EMI mode rbw follows rbwx. The EMC helper handles any standard, and the
                // table mapping handles the plain Gaussian or Flattop case.
                if (m_emcStd.Value != EmcStandard.None)
                {
                    StateHelpersBase.SetRbwxToRbwForEmi(_data);
                    
                }
                else
                {
                    SyncRbwxToRbw();
                }
            }

            // Runs last so the format matches the final rbw, since exactly 120 kHz and the 4 MHz
            // threshold select different formats.
            AdjustDisplayFormat();
        }

        /// <summary>
        /// Establishes all required Connections.
        /// </summary>
        public virtual void EmiConnectDataTouchedEvent()
        {
            // Called once from the constructor; a derived override inherits the constructor-order
            // caveat noted there.
            ConnectDataTouchedEvent();
        }
        /// <summary>
        /// Based on the Mode,Adjust the Display Format for Rbw
        /// </summary>
        protected void AdjustDisplayFormat()
        {
            // Only the digit after "A" differs between the cases. With any standard, MIL always
            // uses A1, and the others use A2 only at exactly 120 kHz. Without a standard, Gaussian
            // 3 dB and Flattop use A1 from 4 MHz up and A2 below, and every other combination uses
            // A3. For example, Gaussian 6 dB at 1.41 Hz gets A3.
            if (m_emcStd.Value != EmcStandard.None)
            {
                if (m_emcStd.Value == EmcStandard.Mil)
                {
                    m_rbw.FormatString = "{0:A1}Hz";
                }
                else if (m_rbw.Value == 120e3)
                {
                    m_rbw.FormatString = "{0:A2}Hz";
                }
                else
                {
                    m_rbw.FormatString = "{0:A1}Hz";
                }
            }
            else
            {
                if (((RbwShape)m_rbwShape.Value == RbwShape.Gaussian && (RbwFilterBw)m_rbwFilterBW.Value == RbwFilterBw.Threedb) || (RbwShape)m_rbwShape.Value == RbwShape.Flattop)
                {
                    if(m_rbw.Value >= 4e6)
                    {
                        m_rbw.FormatString = "{0:A1}Hz";
                    }
                    else
                    {
                        m_rbw.FormatString = "{0:A2}Hz";
                    }
                }
                else
                {
                    m_rbw.FormatString = "{0:A3}Hz";
                }
            }
        }
        /// <summary>
        /// Synchronizes Rbw to Rbwx. Called in Normal Mode or FirstChange() only.
        /// </summary>
        protected void SyncRbwToRbwX()
        {
            // Any EMC standard goes to the helper regardless of shape. Shapes other than Gaussian
            // and Flattop leave rbwx unchanged.
            if (m_emcStd.Value != EmcStandard.None)
            {
                StateHelpersBase.SetRbwToRbwxForEmi(_data); 
            }
            else if ((RbwShape)m_rbwShape.Value == RbwShape.Gaussian)
            {
                // Finds where rbw sits in the table for its own filter bandwidth type, and
                // SetRbwToRbwX then takes the 3 dB entry at that same index. If the filter
                // bandwidth matches no case, i stays 0 and rbwx becomes the first 3 dB entry.
                int i = 0;
                switch ((RbwFilterBw)m_rbwFilterBW.Value)
                {
                    case RbwFilterBw.Threedb:
                        i = RbwStepProvider.GetIndexOfRbwTable(m_rbw3dBTable, m_rbw.Value);
                        break;
                    case RbwFilterBw.Sixdb:
                        i = RbwStepProvider.GetIndexOfRbwTable(m_rbw6dBTable, m_rbw.Value);
                        break;
                    case RbwFilterBw.Noise:
                        i = RbwStepProvider.GetIndexOfRbwTable(m_rbwNoiseTable, m_rbw.Value);
                        break;
                    case RbwFilterBw.Impulse:
                        i = RbwStepProvider.GetIndexOfRbwTable(m_rbwImpulseTable, m_rbw.Value);
                        break;
                }
                SetRbwToRbwX(i);
            }
            else if ((RbwShape)m_rbwShape.Value == RbwShape.Flattop)
            {
                // Flattop uses one value for both: rbw is first passed through whatever quantizer
                // it currently has, then copied unchanged to rbwx.
                m_rbw.Value = m_rbw.EntryQuantizer.AdjustValue(m_rbw.Value);
                m_rbwx.Value = m_rbw.Value;
            }
        }
        /// <summary>
        /// Synchronizes Rbwx to Rbw
        /// </summary>
        protected void SyncRbwxToRbw()
        {
            if (m_emcStd.Value != EmcStandard.None)
            {
                StateHelpersBase.SetRbwxToRbwForEmi(_data);
            }
            else if ((RbwShape)m_rbwShape.Value == RbwShape.Gaussian)
            {
                int i = 0;

                // This is the reverse mapping. The index always comes from the 3 dB table using
                // rbwx, and the entry at that index in the selected filter table becomes rbw. An
                // unmatched filter bandwidth leaves rbw unchanged.
                i = RbwStepProvider.GetIndexOfRbwTable(m_rbw3dBTable, m_rbwx.Value);
                switch ((BriroDor.GPSA.RbwFilterBw)m_rbwFilterBW.Value)
                {
                    case BriroDor.GPSA.RbwFilterBw.Threedb:
                        SetRbwxToRbw(m_rbw3dBTable, i, true);
                        break;
                    case BriroDor.GPSA.RbwFilterBw.Sixdb:
                        SetRbwxToRbw(m_rbw6dBTable, i, false);
                        break;
                    case BriroDor.GPSA.RbwFilterBw.Noise:
                        SetRbwxToRbw(m_rbwNoiseTable, i, false);
                        break;
                    case BriroDor.GPSA.RbwFilterBw.Impulse:
                        SetRbwxToRbw(m_rbwImpulseTable, i, false);
                        break;
                }
            }
            else if ((RbwShape)m_rbwShape.Value == RbwShape.Flattop)
            {
                // Flattop copies the other way: rbwx is passed through its quantizer, which
                // SelectRbwEntryQuantizer sets to the 3 dB list when no standard is chosen, and
                // rbw then takes the same value.
                m_rbwx.Value = m_rbwx.EntryQuantizer.AdjustValue(m_rbwx.Value);
                m_rbw.Value = m_rbwx.Value;
            }
        }

        //setting RBW to Rbwx according to the index found
        /// <summary>
        /// Set Rbw to Rbwx(3dB table)
        /// </summary>
        /// <param name="index">Index</param>
        protected void SetRbwToRbwX(int index)
        {
            // Clamps the index into 0 to Length-1 before reading the 3 dB table. For a 100-entry
            // table, 120 becomes 99 and -1 becomes 0.
            if (index >= m_rbw3dBTable.Length - 1)
            {
                index = m_rbw3dBTable.Length - 1;
            }
            else if (index < 0)
            {
                index = 0;
            }
            m_rbwx.Value = m_rbw3dBTable[index];
            return;
        }

        /// <summary>
        /// Set Rbwx to Rbw(Argument rbwTable)
        /// </summary>
        /// <param name="rbwTable">Array of doubles</param>
        /// <param name="index">Index</param>
        /// <param name="isRbw3dB">indicates if the mode is 3dB</param>
        protected void SetRbwxToRbw(double[] rbwTable, int index, bool isRbw3dB)
        {
            // The top usable index is Length-1 for the 6 dB, noise and impulse tables but Length-3
            // for the 3 dB table, so the last two 3 dB entries are never chosen here. With a
            // 100-entry 3 dB table, index 99 becomes 97; with a 100-entry 6 dB table it stays 99.
            int workIdx = 1;
            if (isRbw3dB)
            {
                workIdx = 3;
            }
            if (index >= rbwTable.Length - workIdx)
            {
                index = rbwTable.Length - workIdx;
            }
            else if (index < 0)
            {
                index = 0;
            }
            m_rbw.Value = rbwTable[index];
        }
        
        /// <summary>
        /// Select EntryQuantizer for Rbwx.
        /// </summary>
        protected void SelectRbwxEntryQuantizer()
        {
            // The CISPR rbwx list depends on the current rbw. 200 Hz or 9 kHz picks the band A/B
            // list, 120 kHz picks the band C/D list, and anything else picks the general CISPR 3
            // dB list. Any standard other than CISPR uses the platform MIL 3 dB table, and no
            // standard uses the normal 3 dB table.
            Hashtable platformDataBase = _data.SafeGet<Hashtable>("PlatformDatabase");
            EmcStandard emcStandard = m_emcStd.Value;
            if (emcStandard != EmcStandard.None)
            {
                if (emcStandard == EmcStandard.Cispr)
                {
                    double[] cisprRbw;
                    if (m_rbw.Value == 200 || m_rbw.Value == 9e3)
                    {
                        cisprRbw = StateHelpersBase.GetCispr3dbBandABRbwTable(_data);
                    }
                    else if (m_rbw.Value == 120e3)
                    {
                        cisprRbw = StateHelpersBase.GetCispr3dbBandCDRbwTable(_data);
                    }
                    else
                    {
                        cisprRbw = StateHelpersBase.GetCispr3dbRbwTable(_data);
                    }
                    var cisprRbwListProvider = new ExplicitSequenceProvider(new ExplicitSequence(cisprRbw));
                    m_rbwx.EntryQuantizer = cisprRbwListProvider;
                }
                else
                {
                    double[] milRbw = (Double[])platformDataBase["RbwMil3dbTable"];
                    var milRbwListProvider = new ExplicitSequenceProvider(new ExplicitSequence(milRbw));
                    m_rbwx.EntryQuantizer = milRbwListProvider;
                }
            }
            else 
            {
                var rbwListProvider = new ExplicitSequenceProvider(new ExplicitSequence(m_rbw3dBTable));
                m_rbwx.EntryQuantizer = rbwListProvider;
            }
            // After the list is swapped, the current rbwx is passed through the new quantizer so
            // it matches the new list.
            m_rbwx.Value = m_rbwx.EntryQuantizer.AdjustValue(m_rbwx.Value);
        }
        /// <summary>
        /// Select Entry Quantizer for Rbw
        /// </summary>
        protected void SelectRbwEntryQuantizer()
        {
            // This first half repeats SelectRbwxEntryQuantizer exactly. It uses rbw as it stands
            // before Adjust picks a band value.
            Hashtable platformDataBase = _data.SafeGet<Hashtable>("PlatformDatabase");
            EmcStandard emcStandard = m_emcStd.Value;
            if (emcStandard != EmcStandard.None)
            {
                if (emcStandard == EmcStandard.Cispr)
                {
                    double[] cisprRbw;
                    if (m_rbw.Value == 200 || m_rbw.Value == 9e3)
                    {
                        cisprRbw = StateHelpersBase.GetCispr3dbBandABRbwTable(_data);
                    }
                    else if (m_rbw.Value == 120e3)
                    {
                        cisprRbw = StateHelpersBase.GetCispr3dbBandCDRbwTable(_data);
                    }
                    else
                    {
                        cisprRbw = StateHelpersBase.GetCispr3dbRbwTable(_data);
                    }
                    var cisprRbwListProvider = new ExplicitSequenceProvider(new ExplicitSequence(cisprRbw));
                    m_rbwx.EntryQuantizer = cisprRbwListProvider;
                }
                else
                {
                    double[] milRbw = (Double[])platformDataBase["RbwMil3dbTable"];
                    var milRbwListProvider = new ExplicitSequenceProvider(new ExplicitSequence(milRbw));
                    m_rbwx.EntryQuantizer = milRbwListProvider;
                }
                
            }
            else
            {
               
                var rbwListProvider = new ExplicitSequenceProvider(new ExplicitSequence(m_rbw3dBTable));
                m_rbwx.EntryQuantizer = rbwListProvider;
            }
            m_rbwx.Value = m_rbwx.EntryQuantizer.AdjustValue(m_rbwx.Value);

            // Sets the rbw list and limits. Any standard gets 10 Hz to 10 MHz, with the CISPR
            // table for CISPR and the MIL table for every other standard. Without a standard, the
            // list depends on shape and filter bandwidth. Every path then calls SyncRbwxToRbw at
            // least once, after the quantizer and limits are in place, so the copied value lands
            // under the new list.
            if (emcStandard != EmcStandard.None)
            {
                double[] emRbw;
                if (emcStandard == EmcStandard.Cispr)
                {
                    emRbw = (Double[])platformDataBase["RbwCisprTable"];
                }
                else
                {
                    emRbw = (Double[])platformDataBase["RbwMilTable"];
                }
                var emRbwListprovider = new ExplicitSequenceProvider(new ExplicitSequence(emRbw));
                m_rbw.EntryQuantizer = emRbwListprovider;
                m_rbw.MinValue = 10;
                m_rbw.MaxValue = 10e6;
                SyncRbwxToRbw();
            }
            else
            {
                // Flattop allows 3 Hz to 8 MHz; every shape other than Flattop takes the Gaussian
                // path below.
                if ((RbwShape)m_rbwShape.Value == RbwShape.Flattop)
                {
                    var flatTopRbw = new ExplicitSequenceProvider(new ExplicitSequence(m_rbwFlattopTable));
                    m_rbw.EntryQuantizer = flatTopRbw;
                    m_rbw.MinValue = 3;
                    m_rbw.MaxValue = 8e6;
                    SyncRbwxToRbw();
                }
                else
                {
                    // Each filter bandwidth type gets its own list and limits: 3 dB 1 Hz to 8 MHz,
                    // 6 dB 1.41 Hz to 8.07 MHz, noise 1.06 Hz to 7.21 MHz, and impulse 1.49 Hz to
                    // 6.90 MHz. A type that matches no case keeps the previous list and limits.
                    var filterBwIdx = (RbwFilterBw)m_rbwFilterBW.Value;
                    switch (filterBwIdx)
                    {
                        case RbwFilterBw.Threedb:
                            var normalRbw3db = new ExplicitSequenceProvider(new ExplicitSequence(m_rbw3dBTable));
                            m_rbw.EntryQuantizer = normalRbw3db;
                            m_rbw.MinValue = 1;
                            m_rbw.MaxValue = 8e6;
                            SyncRbwxToRbw();
                            break;
                        case RbwFilterBw.Sixdb:
                            var normalRbw6db = new ExplicitSequenceProvider(new ExplicitSequence(m_rbw6dBTable));
                            m_rbw.EntryQuantizer = normalRbw6db;
                            m_rbw.MinValue = 1.41;
                            m_rbw.MaxValue = 8.07e6;
                            break;
                        case RbwFilterBw.Noise:
                            var normalRbwNoise = new ExplicitSequenceProvider(new ExplicitSequence(m_rbwNoiseTable));
                            m_rbw.EntryQuantizer = normalRbwNoise;
                            m_rbw.MinValue = 1.06;
                            m_rbw.MaxValue = 7.210e6;
                            break;
                        case RbwFilterBw.Impulse:
                            var normalRbwImpulse = new ExplicitSequenceProvider(new ExplicitSequence(m_rbwImpulseTable));
                            m_rbw.EntryQuantizer = normalRbwImpulse;
                            m_rbw.MinValue = 1.49;
                            m_rbw.MaxValue = 6.90e6;
                            break;
                    }
                    // Runs for every filter type, including one that matches no case.
                    SyncRbwxToRbw();
                }
            }
        }
    }
}
