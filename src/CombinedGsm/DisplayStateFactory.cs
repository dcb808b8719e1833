/*
 * Builds and configures the parameter objects for the combined GSM result display: view frequency
 * and burst selectors, zero-span reference value and scale, per-category enable masks for the
 * PFER, EDGE, ORFS and PVT views, and a group of PVT values. The constructor first creates every
 * field in DefineDataObjects and then calls Initialize, which binds four of them to commands under
 * the :DISPlay:CGSM node. Of these objects, only the per-frequency ORFS modulation and transient
 * arrays are added to the dictionary passed to the constructor.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// display state factory
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]//To eliminate warning.
    public class DisplayStateFactory : StateFactoryBase
    {
        #region ViewMode Members
        /// <summary>
        /// Selected frequency index, limited to 1 through 8 and starting at 1. Its save/recall type
        /// is TestResult.
        /// </summary>
        private IIntParameter m_ViewFreqIndex;
        /// <summary>
        /// Selected burst index, limited to 1 through 16 and starting at 1. Its save/recall type is
        /// also TestResult.
        /// </summary>
        private IIntParameter m_ViewBurstIndex;
        #endregion

        #region Zerospan display state factory members
        /// <summary>
        /// Zero-span reference value held in dBm, with a range of -250 to 250 and a default of 10.
        /// </summary>
        private IAmplitudeParameter m_zeroSpanRefValue;
        /// <summary>
        /// Zero-span vertical scale per division, with a range of 0.1 to 20 and a default of 10.
        /// </summary>
        private IRelativeAmplitudeParameter m_zeroSpanScalePerDiv;
        #endregion
        /// <summary>
        /// Eight-slot enable mask. DefineDataObjects sets only element 0 to true, and the ORFS and
        /// PVT category masks follow the same pattern.
        /// </summary>
        private IBooleanParameterArray m_ViewPferCatEnableArray;
        /// <summary>
        /// Same eight-slot layout as the other category masks, but setup writes no element of it.
        /// </summary>
        private IBooleanParameterArray m_ViewEdgeCatEnableArray;
        private IBooleanParameterArray m_ViewOrfsCatEnableArray;
        /// <summary>
        /// Eight modulation enable arrays, one per index 0 to 7. Each holds 90 flags built from one
        /// shared 15-entry pattern.
        /// </summary>
        private IBooleanParameterArray[] m_ViewOrfsModEnableArray;
        /// <summary>
        /// Eight transient enable arrays of 90 flags each. Setup writes none of their flags.
        /// </summary>
        private IBooleanParameterArray[] m_ViewOrfsTransEnableArray;
        private IBooleanParameterArray m_ViewPvtCatEnableArray;
        /// <summary>
        /// Ninety-six-flag enable array whose first six flags come from a fixed pattern.
        /// </summary>
        private IBooleanParameterArray m_ViewPvtEnableArray;

        #region PVT group member
        private ITimeParameter m_ActualSampleInterval;
        private IFrequencyParameter m_ActualIFBW;
        private IIntParameter m_ActualNumOfSamples;
        private IIntParameter m_ViewPvtTestResult;
        private ITimeParameter m_View1stErrorTime;
        private IIntParameter m_ViewPvTNumOfSamples;
        private IAmplitudeParameter m_ViewAveragedPwr;
        private IAmplitudeParameter m_ViewCurrentMaxPwr;
        private IIntParameter m_ViewPvTOffset;
        private IIntParameter m_ViewPvtTestBit;
        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data">dictionary</param>
        public DisplayStateFactory(IDataDictionary data)
            : base("DisplayStateFactory")
        {
            // DefineDataObjects has to run first, because Initialize passes these fields to
            // SetScpiCommand and they are null until created.
            DefineDataObjects(data);
            Initialize();
        }
        /// <summary>
        /// Define state object
        /// </summary>
        /// <param name="data">dictionary</param>
        private void DefineDataObjects(IDataDictionary data)
        {
            // Each index copies its default into Value right away, so the view opens on frequency
            // 1 and burst 1.
            m_ViewFreqIndex = new IntParameter();
            m_ViewFreqIndex.Key = "ViewFreqIndex";
            m_ViewFreqIndex.DisplayName = "Frequency Index";
            m_ViewFreqIndex.MaxValue = 8;
            m_ViewFreqIndex.MinValue = 1;
            m_ViewFreqIndex.DefaultValue = 1;
            m_ViewFreqIndex.Value = m_ViewFreqIndex.DefaultValue;
            m_ViewFreqIndex.SaveRecallType = SaveRecallObjectType.TestResult;

            m_ViewBurstIndex = new IntParameter();
            m_ViewBurstIndex.Key = "ViewBurstIndex";
            m_ViewBurstIndex.DisplayName = "Burst Index";
            m_ViewBurstIndex.MaxValue = 16;
            m_ViewBurstIndex.MinValue = 1;
            m_ViewBurstIndex.DefaultValue = 1;
            m_ViewBurstIndex.Value = m_ViewBurstIndex.DefaultValue;
            m_ViewBurstIndex.SaveRecallType = SaveRecallObjectType.TestResult;

            m_zeroSpanRefValue = new AmplitudeParameter();
            m_zeroSpanRefValue.Key = "ZeroSpanRefValue";
            m_zeroSpanRefValue.DisplayName = "Marker Meas. Ref Value";
            m_zeroSpanRefValue.FormatString = "{0:A4}dBm";
            m_zeroSpanRefValue.FormattedValue = "0.00 dBm";
            m_zeroSpanRefValue.InternalUnit = AntennaAmplitudeUnit.Dbm;
            // Default and current value are both 10 dBm, inside the ±250 limits set just below.
            m_zeroSpanRefValue.DefaultValue = 10;
            m_zeroSpanRefValue.Value = 10;
            m_zeroSpanRefValue.MinValue = -250D;
            m_zeroSpanRefValue.MaxValue = 250D;
            m_zeroSpanRefValue.SaveRecallType = SaveRecallObjectType.TestResult;


            m_zeroSpanScalePerDiv = new RelativeAmplitudeParameter();

            m_zeroSpanScalePerDiv.Key = "ZeroSpanScalePerDiv";
            m_zeroSpanScalePerDiv.DisplayName = "Marker Meas. Scale/Div";
            m_zeroSpanScalePerDiv.DefaultValue = 10;
            m_zeroSpanScalePerDiv.Value = 10;
            m_zeroSpanScalePerDiv.MinValue = 0.1;
            m_zeroSpanScalePerDiv.MaxValue = 20;
            m_zeroSpanScalePerDiv.SaveRecallType = SaveRecallObjectType.TestResult;

            //Array Parameter
            m_ViewPferCatEnableArray = new BooleanParameterArray();
            // Size is set before any element is indexed, so the write to element 0 lands within
            // the eight slots.
            m_ViewPferCatEnableArray.Key = "ViewPferCatEnableArray";
            m_ViewPferCatEnableArray.Size = 8;
            m_ViewPferCatEnableArray.SaveRecallType = SaveRecallObjectType.None;
            m_ViewPferCatEnableArray[0].Value = true;

            m_ViewEdgeCatEnableArray = new BooleanParameterArray();
            m_ViewEdgeCatEnableArray.Key = "ViewEdgeCatEnableArray";
            m_ViewEdgeCatEnableArray.Size = 8;
            m_ViewEdgeCatEnableArray.SaveRecallType = SaveRecallObjectType.None;

            m_ViewOrfsCatEnableArray = new BooleanParameterArray();
            m_ViewOrfsCatEnableArray.Key = "ViewOrfsCatEnableArray";
            m_ViewOrfsCatEnableArray.Size = 8;
            m_ViewOrfsCatEnableArray.SaveRecallType = SaveRecallObjectType.None;
            m_ViewOrfsCatEnableArray[0].Value = true;

            m_ViewOrfsModEnableArray = new BooleanParameterArray[8];
            {
                // Each of these 15 flags is copied into six consecutive slots, giving 90 elements.
                // Entry 0 fills slots 0 to 5 with true, entry 1 fills 6 to 11 with false, entries
                // 2 to 5 fill 12 to 35 with true, and entries 6 to 14 fill 36 to 89 with false.
                bool[] value = new bool[] {
                    true, false, true, true, true, 
                    true, false, false, false, false, 
                    false, false, false, false, false
                };
                for (int i = 0; i < 8; i++)
                {
                    m_ViewOrfsModEnableArray[i] = new BooleanParameterArray();
                    m_ViewOrfsModEnableArray[i].Key = "ViewOrfsModEnableArray_" + i.ToString();
                    m_ViewOrfsModEnableArray[i].Size = 90;
                    m_ViewOrfsModEnableArray[i].SaveRecallType = SaveRecallObjectType.None;
                    // pi keeps counting across both inner loops and ends at 15 × 6 = 90, matching
                    // Size. If the pattern length or the repeat count grows without Size growing
                    // too, the writes run past the end.
                    int pi = 0;
                    for (int j = 0; j < 15; j++)
                    {
                        for (int k = 0; k < 6; k++)
                        {
                            m_ViewOrfsModEnableArray[i][pi++].Value = value[j];
                        }
                    }
                    // Each array is added under its numbered key, ViewOrfsModEnableArray_0 through
                    // ViewOrfsModEnableArray_7, and every array receives an identical pattern.
                    data.Add(m_ViewOrfsModEnableArray[i].Key, m_ViewOrfsModEnableArray[i]);
                }
            }
            m_ViewOrfsTransEnableArray = new BooleanParameterArray[8];
            for (int i = 0; i < 8; i++)
            {
                m_ViewOrfsTransEnableArray[i] = new BooleanParameterArray();
                m_ViewOrfsTransEnableArray[i].Key = "ViewOrfsOransEnableArray_" + i.ToString();
                m_ViewOrfsTransEnableArray[i].Size = 90;
                m_ViewOrfsTransEnableArray[i].SaveRecallType = SaveRecallObjectType.None;
                // Each array is added to the dictionary under the numbered key built above, one
                // per index 0 to 7.
                data.Add(m_ViewOrfsTransEnableArray[i].Key, m_ViewOrfsTransEnableArray[i]);
            }

            m_ViewPvtCatEnableArray = new BooleanParameterArray();
            m_ViewPvtCatEnableArray.Key = "ViewPvtCatEnableArray";
            m_ViewPvtCatEnableArray.Size = 8;
            m_ViewPvtCatEnableArray.SaveRecallType = SaveRecallObjectType.None;
            m_ViewPvtCatEnableArray[0].Value = true;

            m_ViewPvtEnableArray = new BooleanParameterArray();
            {
                // Only these six entries are written, into elements 0 to 5. Elements 6 to 95 keep
                // whatever initial value the array gives them.
                bool[] value = new bool[] {
                    true, true, true, false, true, 
                    true
                };
                m_ViewPvtEnableArray.Key = "ViewPvtEnableArray";
                m_ViewPvtEnableArray.Size = 96;
                m_ViewPvtEnableArray.SaveRecallType = SaveRecallObjectType.None;
                for (int i = 0; i < value.Length; i++)
                {
                    m_ViewPvtEnableArray[i].Value = value[i];
                }
            }

            //Actual value group
            m_ActualSampleInterval = new TimeParameter();
            // The actual-value and PVT fields from here on use the Preferences save/recall type,
            // and SetupScpiCommand binds none of them.
            m_ActualSampleInterval.Key = "ActualSampleInterval";
            m_ActualSampleInterval.FormatString = "{0:A5}s";
            m_ActualSampleInterval.SaveRecallType = SaveRecallObjectType.Preferences;

            m_ActualIFBW = new FrequencyParameter();
            m_ActualIFBW.Key = "SampleInterval";
            m_ActualIFBW.FormatString = "{0:A5}Hz";
            m_ActualIFBW.SaveRecallType = SaveRecallObjectType.Preferences;

            m_ActualNumOfSamples = new IntParameter();
            m_ActualNumOfSamples.Key = "ActualNumOfSamples";
            m_ActualNumOfSamples.FormatString = "{0:D}";
            m_ActualNumOfSamples.SaveRecallType = SaveRecallObjectType.Preferences;

            m_ViewPvtTestResult = new IntParameter();
            m_ViewPvtTestResult.Key = "ViewPvtTestResult";
            // The test result starts at -1 until another value is written.
            m_ViewPvtTestResult.DefaultValue = -1;
            m_ViewPvtTestResult.SaveRecallType = SaveRecallObjectType.Preferences;

            m_View1stErrorTime = new TimeParameter();
            m_View1stErrorTime.Key = "View1stErrorTime";
            m_View1stErrorTime.FormatString = "{0:A3}s";
            // Starts at -999 s. The averaged power, current maximum power and offset fields below
            // also default to -999.
            m_View1stErrorTime.DefaultValue = -999;
            m_View1stErrorTime.SaveRecallType = SaveRecallObjectType.Preferences;

            m_ViewPvTNumOfSamples = new IntParameter();
            m_ViewPvTNumOfSamples.Key = "ViewPvTNumOfSamples";
            m_ViewPvTNumOfSamples.FormatString = "{0:D}";
            m_ViewPvTNumOfSamples.DefaultValue = 0;
            m_ViewPvTNumOfSamples.SaveRecallType = SaveRecallObjectType.Preferences;

            m_ViewAveragedPwr = new AmplitudeParameter();
            m_ViewAveragedPwr.Key = "ViewAveragedPwr";
            m_ViewAveragedPwr.FormatString = "{0:F2}dBm";
            m_ViewAveragedPwr.InternalUnit = AntennaAmplitudeUnit.Dbm;
            m_ViewAveragedPwr.DefaultValue = -999;
            m_ViewAveragedPwr.SaveRecallType = SaveRecallObjectType.Preferences;

            m_ViewCurrentMaxPwr = new AmplitudeParameter();
            m_ViewCurrentMaxPwr.Key = "ViewCurrentMaxPwr";
            m_ViewCurrentMaxPwr.FormatString = "{0:F2}dBm";
            m_ViewCurrentMaxPwr.InternalUnit = AntennaAmplitudeUnit.Dbm;
            m_ViewCurrentMaxPwr.DefaultValue = -999;
            m_ViewCurrentMaxPwr.SaveRecallType = SaveRecallObjectType.Preferences;

            m_ViewPvTOffset = new IntParameter();
            m_ViewPvTOffset.Key = "ViewPvTOffset";
            m_ViewPvTOffset.FormatString = "{0:D}";
            m_ViewPvTOffset.DefaultValue = -999;
            m_ViewPvTOffset.SaveRecallType = SaveRecallObjectType.Preferences;

            m_ViewPvtTestBit = new IntParameter();
            m_ViewPvtTestBit.Key = "ViewPvtTestBit";
            m_ViewPvtTestBit.DefaultValue = 1;
            m_ViewPvtTestBit.SaveRecallType = SaveRecallObjectType.Preferences;
        }
        /// <summary>
        /// Binds the display parameters to their SCPI node
        /// </summary>
        private void Initialize()
        {
            // Every display command is built on this root. For example, the frequency index
            // becomes :DISPlay:CGSM:VIEW1:FREQuency.
            string node = ":DISPlay:CGSM";
            SetupScpiCommand(node);
        }
        /// <summary>
        /// SCPI Setup
        /// </summary>
        /// <param name="node">node</param>
        protected void SetupScpiCommand(string node)
        {
            // Only these four parameters are bound here. Because the method is protected, a
            // derived class can call it with another root node.
            SetScpiCommand(m_ViewFreqIndex, node + ":VIEW1:FREQuency");
            SetScpiCommand(m_ViewBurstIndex, node + ":VIEW1:BURSt");

            // In SCPI notation the bracketed [:SCALe] is an optional level, so the command is
            // accepted with or without it.
            SetScpiCommand(m_zeroSpanRefValue, node + ":ZSPan:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommand(m_zeroSpanScalePerDiv, node + ":ZSPan:TRACe:Y[:SCALe]:PDIVision");
        }
    }
}
