/*
 * Builds the settings for six EMI limit lines and binds them to SCPI commands. Each slot holds a
 * display flag, test trace, interpolation modes, relative modes, margin, X/Y offsets, and
 * frequency and amplitude point lists. A few single settings sit beside the slots: the selected
 * limit, the test enable, the per-MHz flag and the editor state. The constructor stores the data
 * dictionary and node, creates every parameter, and only then binds commands, since SetSCPIs reads
 * the parameter fields and needs them to exist. Each parameter gets a key, a default and
 * save/recall flags that choose which save, preset and recall paths carry it. Separate "Stored"
 * arrays with the same shape as the live display, frequency and upper-amplitude arrays are kept
 * under their own keys.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System.ComponentModel;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Application;

namespace BriroDor.Measurements
{
     public class EmiLimitsStateFactory : StateFactoryBase
     {

        /// <summary>
        /// The base class is given a fixed name string, and the dictionary and node name are kept
        /// for the rest of the object's setup.
        /// </summary>
        public EmiLimitsStateFactory(IDataDictionary data, string measNode)
               : base("EmiLimitsStateFactory")
          {
               m_data = data;
               m_measNode = measNode;

               // m_data must be assigned before this call, because the step providers and the
               // impedance lookup inside it read the dictionary; swapping this assignment and the
               // call would hand them an unset reference.
               InitializeDataObjects();
               SetSCPIs();
          }

        #region Private Functions

        /// <summary>
        /// Creates every parameter in a fixed order. The amplitude element parameters must exist
        /// before the upper-limit lists, which reuse them as element types.
        /// </summary>
        private void InitializeDataObjects()
        {
            m_selectedLimit = new IntParameter();
            m_selectedLimit.Key = "SelectedLimit";
            m_selectedLimit.DefaultValue = 1;
            m_selectedLimit.Value = m_selectedLimit.DefaultValue ;
            m_selectedLimit.MinValue =1;
            // The selected limit is one-based, from 1 to NumLimits (6), while the per-limit arrays
            // below are indexed 0 to 5.
            m_selectedLimit.MaxValue = NumLimits;
            // These flags are combined with bitwise OR. This setting carries Auto, Preset and
            // Production but not User, unlike the interpolation and relative settings further
            // down.
            m_selectedLimit.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Auto | Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production;
            

          m_limitStateArray = new BooleanParameterArray();
          m_limitStateArray.Size = NumLimits;
          m_limitStateArray.Key = "LimitDisplay";
          m_limitStateArray.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Auto | Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production;
          // Every display flag starts off, with both default and current value set to false, and
          // WrapAround is enabled on each.
          for (int ii = 0; ii < NumLimits; ii++)
          {
              m_limitStateArray[ii].DefaultValue = m_limitStateArray[ii].Value = false;
              m_limitStateArray[ii].WrapAround = true;
          }
          
          // Built the same way as the live display array, but under its own key and with no SCPI
          // command bound later.
          m_limitStateArrayStored = new BooleanParameterArray();
          m_limitStateArrayStored.Size = NumLimits;
          m_limitStateArrayStored.Key = "LimitDisplayStored";
          m_limitStateArrayStored.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Auto | Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production;
          for (int ii = 0; ii < NumLimits; ii++)
          {
              m_limitStateArrayStored[ii].DefaultValue = m_limitStateArrayStored[ii].Value = false;
              m_limitStateArrayStored[ii].WrapAround = true;
          }

          m_limitType = new EnumParameterArray<LimitUpperLower>();
          m_limitType.Size = NumLimits;
          m_limitType.Key = "LimitType";
          m_limitType.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production | Keysight.SA.Data.SettingTypeEnum.SaveRecallType.User;
          for (int ii = 0; ii < NumLimits; ii++)
          {
              // Each element gets its own member table built from the enum type, and defaults to
              // Upper, so a fresh slot is an upper limit.
              m_limitType[ii].Members = new EnumMemberInfoHashtable(typeof(LimitUpperLower));
              m_limitType[ii].DefaultValue = m_limitType[ii].Value = LimitUpperLower.Upper;
          }

          m_testTraceArray = new IntParameterArray();
          m_testTraceArray.Size = NumLimits;
          m_testTraceArray.Key = "LimitTrace";
          for (int ii = 0; ii < NumLimits; ii++)
          {
              // Pairs the limits onto traces. For ii = 0..5, (ii + 2) / 2.0 gives 1, 1.5, 2, 2.5,
              // 3 and 3.5, which floor to 1, 1, 2, 2, 3 and 3. Every default stays inside the 1–3
              // range set just below.
              int defaultTrace = (int)Math.Floor((ii + 2) / 2.0);
              m_testTraceArray[ii].DefaultValue = defaultTrace;
              m_testTraceArray[ii].Value = defaultTrace;
              m_testTraceArray[ii].MinValue = 1;
              m_testTraceArray[ii].MaxValue = 3;
          }
          // Unlike most arrays here, the save/recall flags for the test trace are set after the
          // per-element loop. That order has no effect on the element values.
          m_testTraceArray.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Auto | Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production;

          m_freqInterpArray = new EnumParameterArray<EnumLogLin>();
          m_freqInterpArray.Size = NumLimits;
          m_freqInterpArray.Key = "LimitControlInterpolate";
          foreach (EnumParameter<EnumLogLin> parameter in m_freqInterpArray)
          {
              parameter.Members = new EnumMemberInfoHashtable(typeof(EnumLogLin));
              // Frequency interpolation defaults to Linear, while amplitude interpolation below
              // defaults to Log.
              parameter.DefaultValue = parameter.Value = EnumLogLin.Linear;
          }
          m_freqInterpArray.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
          Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production | Keysight.SA.Data.SettingTypeEnum.SaveRecallType.User;

          m_ampInterpArray = new EnumParameterArray<EnumLogLin>();
          m_ampInterpArray.Size = NumLimits;
          m_ampInterpArray.Key = "LimitAmplitudeInterpolate";
          m_ampInterpArray.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production | Keysight.SA.Data.SettingTypeEnum.SaveRecallType.User;
          foreach (EnumParameter<EnumLogLin> parameter in m_ampInterpArray)
          {
              parameter.Members = new EnumMemberInfoHashtable(typeof(EnumLogLin));
              parameter.DefaultValue = parameter.Value = EnumLogLin.Log;
          }

          m_relativeToCFArray = new BooleanParameterArray();
          m_relativeToCFArray.Size = NumLimits;
          m_relativeToCFArray.Key = "LimitRelToCF";
          // Only an array-level default is set here. Element values are not assigned one by one,
          // as they are for the display flags.
          m_relativeToCFArray.DefaultValue = false;
          m_relativeToCFArray.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production | Keysight.SA.Data.SettingTypeEnum.SaveRecallType.User;

          m_relativeToRLArray = new BooleanParameterArray();
          m_relativeToRLArray.Size = NumLimits;
          m_relativeToRLArray.Key = "LimitRelToRL";
          m_relativeToRLArray.DefaultValue = false;
          m_relativeToRLArray.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production | Keysight.SA.Data.SettingTypeEnum.SaveRecallType.User;

          m_description = new ListParameter();
          m_description.Key = "LimitDescription";
          m_description.ElementType = new StringParameter() { DisplayName = "Description", DefaultValue = "", Value = "" };
          // MaxLength caps the list at NumLimits entries, one description per limit.
          m_description.MaxLength = NumLimits;
          // The default lists six empty strings, written out as literals, to match NumLimits; if
          // NumLimits changes, this list and the comment list below have to change with it.
          m_description.DefaultValue = new ListValue(new string[] { "", "", "", "", "", "" });
          m_description.Value = m_description.DefaultValue;
          m_description.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production | Keysight.SA.Data.SettingTypeEnum.SaveRecallType.User;

          m_comment = new ListParameter();
          m_comment.Key = "LimitComment";
          m_comment.ElementType = new StringParameter() { DisplayName = "Comment", Value = "", DefaultValue = "" };
          m_comment.MaxLength = NumLimits;
          m_comment.DefaultValue = new ListValue(new string[] { "", "", "", "", "", "" });
          m_comment.Value = m_comment.DefaultValue;
          m_comment.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production | Keysight.SA.Data.SettingTypeEnum.SaveRecallType.User;


          m_marginValArray = new RelativeAmplitudeParameterArray();
          m_marginValArray.Size = NumLimits;
          m_marginValArray.Key = "LimitMarginVal";
          // The margin is limited to the range from -40 dB to 0 dB and defaults to 0 dB.
          m_marginValArray.MaximumValue = 0.0;
          m_marginValArray.MinimumValue = -40.0;
          m_marginValArray.DefaultValue = 0.0;
          foreach (IRelativeAmplitudeParameter parameter in m_marginValArray)
          {
              parameter.DisplayName = "Margin";
              parameter.FormatString = "{0:F2} dB";
              parameter.Accuracy = AccuracyFactory.Fixed(2);
              parameter.RpgTicksPerRevolution = 48;
              // Step keys move the margin by 1 dB and the knob provider by 0.1 dB, shown with two
              // decimal places.
              parameter.StepProvider = new ConstantStepProvider(1);
              parameter.RpgProvider = new ConstantStepProvider(0.1);
          }
          m_marginValArray.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production | Keysight.SA.Data.SettingTypeEnum.SaveRecallType.User;

          m_marginStateArray = new BooleanParameterArray();
          m_marginStateArray.Size = NumLimits;
          m_marginStateArray.Key = "LimitMarginState";
          m_marginStateArray.DefaultValue = false;
          m_marginStateArray.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Auto | Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production;

          m_xOffsetArray = new TimeFreqParameterArray();
          m_xOffsetArray.Size = NumLimits;
          m_xOffsetArray.Key = "LimitXOffset";
          // The X offset is symmetric about zero, up to 500 times GigaHertzToHertz either way. The
          // same bounds are repeated on each element below.
          m_xOffsetArray.MaximumValue = 500 * GigaHertzToHertz;   //max for meas bw and freq span CF fixed offset
          m_xOffsetArray.MinimumValue = -500 * GigaHertzToHertz;  //max for meas bw and freq span CF fixed offset
          m_xOffsetArray.DefaultValue = 0;
          for (int ii = 0; ii < NumLimits; ii++)
          {
              ITimeFreqParameter param = m_xOffsetArray[ii];
              param.DisplayName = "X Offset";
              param.InternalUnit = Keysight.SA.Data.TimeFrequencyUnit.Frequency;
              param.FormatString = "{0:A13}Hz";
              // Frequencies display with 15 significant digits, while time values use a relative
              // accuracy of 6.
              param.FrequencyAccuracy = AccuracyFactory.Complex(15, 0); //display 15 digit
              param.MaxValue = 500 * GigaHertzToHertz;   //max for meas bw and freq span CF fixed offset
              param.MinValue = -500 * GigaHertzToHertz;
              param.TimeAccuracy = AccuracyFactory.Relative(6);
              // Each step provider is built from the dictionary and this limit's index. The factor
              // is 1 for the step keys and .1 for the knob, so every slot steps on its own terms.
              param.StepProvider = new LimitXOffsetStepProvider(m_data, ii, 1);
              param.RpgTicksPerRevolution = 24;
              param.RpgProvider = new LimitXOffsetStepProvider(m_data, ii, .1); // Add for RPG
          }
          m_xOffsetArray.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Auto | Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production;

          m_yOffsetArray = new RelativeAmplitudeParameterArray();
          m_yOffsetArray.Size = NumLimits;
          m_yOffsetArray.Key = "LimitYOffset";
          // The Y offset has no finite bounds: the limits are set to the positive and negative
          // infinities.
          m_yOffsetArray.MaximumValue = Double.PositiveInfinity;
          m_yOffsetArray.MinimumValue = Double.NegativeInfinity;
          m_yOffsetArray.DefaultValue = 0;
          for (int ii = 0; ii < NumLimits; ii++)
          {
              IRelativeAmplitudeParameter param = m_yOffsetArray[ii];
              param.DisplayName = "Y Offset";
              param.FormatString = "{0:F2} dB";
              param.Accuracy = AccuracyFactory.Fixed(2);
              // The Y offset uses the same per-index pattern as the X offset, with
              // LimitYOffsetStepProvider factors of 1 and .1.
              param.StepProvider = new LimitYOffsetStepProvider(m_data, ii, 1);
              param.RpgTicksPerRevolution = 24;
              param.RpgProvider = new LimitYOffsetStepProvider(m_data, ii, .1);// Add for RPG
          }
          m_yOffsetArray.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Auto | Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production;

          m_testLimits = new BooleanParameter();
          m_testLimits.Key = "LimitTest";
          // Limit testing is a single setting that is on by default. It is not per limit, and it
          // includes the User recall flag.
          m_testLimits.DefaultValue = m_testLimits.Value = true;
          m_testLimits.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production | Keysight.SA.Data.SettingTypeEnum.SaveRecallType.User;

          // Holds the frequency points for each limit. The File flag appears on these point-data
          // arrays, which leave out Auto and User.
          m_limitControlArray = new ListParameterArray();
          m_limitControlArray.Size = NumLimits;
          m_limitControlArray.Key = "LimitX";
          m_limitControlArray.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.File |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production;
          for (int ii = 0; ii < NumLimits; ii++)
          {
              // A new TimeFreqParameter is made for each slot, so changing one limit's element
              // formatting does not touch another's.
              ITimeFreqParameter param = new TimeFreqParameter();
              param.InternalUnit = Keysight.SA.Data.TimeFrequencyUnit.Frequency;
              param.FormatString = "{0:A15} Hz";
              param.FrequencyAccuracy = AccuracyFactory.Fixed(3);
              param.FrequencyPrecision = new Precision(15, 3);
              param.TimeAccuracy = AccuracyFactory.Relative(6);
              param.StepProvider = new LimitXOffsetStepProvider(m_data, ii, 1);
              param.RpgTicksPerRevolution = 24;
              param.RpgProvider = new LimitXOffsetStepProvider(m_data, ii, .1); // Add for RPG
              IListParameter parameter = m_limitControlArray[ii];
              parameter.ElementType = param;
              // A limit can hold at most 2000 frequency points.
              parameter.MaxLength = 2000;
              // A zero-length double array gives an empty point list, so a preset limit has no
              // points.
              parameter.DefaultValue = new ListValue(new double[0] {});
              parameter.Value = parameter.DefaultValue;
              parameter.DisplayName = "Frequency";
          }

          // Built the same way as the live frequency lists, but with its own element parameters,
          // key and no SCPI binding.
          _limitControlArrayStored = new ListParameterArray();
          _limitControlArrayStored.Size = NumLimits;
          _limitControlArrayStored.Key = "LimitXStored";
          _limitControlArrayStored.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.File |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production;
          for (int ii = 0; ii < NumLimits; ii++)
          {
              ITimeFreqParameter param = new TimeFreqParameter();
              param.InternalUnit = Keysight.SA.Data.TimeFrequencyUnit.Frequency;
              param.FormatString = "{0:A15} Hz";
              param.FrequencyAccuracy = AccuracyFactory.Fixed(3);
              param.FrequencyPrecision = new Precision(15, 3);
              param.TimeAccuracy = AccuracyFactory.Relative(6);
              param.StepProvider = new LimitXOffsetStepProvider(m_data, ii, 1);
              param.RpgTicksPerRevolution = 24;
              param.RpgProvider = new LimitXOffsetStepProvider(m_data, ii, .1); // Add for RPG
              IListParameter parameter = _limitControlArrayStored[ii];
              parameter.ElementType = param;
              parameter.MaxLength = 2000;
              parameter.DefaultValue = new ListValue(new double[0] { });
              parameter.Value = parameter.DefaultValue;
              parameter.DisplayName = "Frequency";
          }

          m_relativeLimitAmpls = new RelativeAmplitudeParameterArray();
          m_relativeLimitAmpls.Size = NumLimits;
          m_relativeLimitAmpls.Key = "LimitRelAmpls";
          // Relative amplitudes are bounded to ±1000 dB, with only formatting set; no step
          // providers are attached.
          m_relativeLimitAmpls.MaximumValue = 1000.0;
          m_relativeLimitAmpls.MinimumValue = -1000.0;
          m_relativeLimitAmpls.DefaultValue = 0;
          m_relativeLimitAmpls.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.File |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production;
          foreach (IRelativeAmplitudeParameter parameter in m_relativeLimitAmpls)
          {
              parameter.FormatString = "{0:F2} dB";
              parameter.Accuracy = AccuracyFactory.Fixed(2);
          }

          m_absoluteLimitAmpls = new AmplitudeParameterArray();
          m_absoluteLimitAmpls.Size = NumLimits;
          m_absoluteLimitAmpls.Key = "LimitAbsAmpls";
          m_absoluteLimitAmpls.DefaultValue = 0;
          m_absoluteLimitAmpls.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.File |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production;
          for (int ii = 0; ii < NumLimits; ii++)
          {
              IAmplitudeParameter parameter = m_absoluteLimitAmpls[ii];
              parameter.FormatString = "{0:F2} dBm";
              parameter.Accuracy = AccuracyFactory.Fixed(2);
              parameter.InternalUnit = AntennaAmplitudeUnit.dBm;
              // The impedance parameter is fetched from the dictionary under the key "Impedance".
              // This is one reason m_data must be set before initialization.
              parameter.Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
              parameter.StepProvider = new LimitYOffsetStepProvider(m_data, ii, 1);
              parameter.RpgTicksPerRevolution = 24;
              parameter.RpgProvider = new LimitYOffsetStepProvider(m_data, ii, .1);// Add for RPG
              // The ±1000 bounds match DisconLimitAmptd (1000).
              parameter.MaxValue = 1000.0;
              parameter.MinValue = -1000.0;
          }

     
          m_upperLimitArray = new ListParameterArray();
          m_upperLimitArray.Size = NumLimits;
          m_upperLimitArray.Key = "LimitUpper";
          m_upperLimitArray.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.File |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production;
          for (int ii = 0; ii < NumLimits; ii++)
          {
              IListParameter parameter = m_upperLimitArray[ii];
              // The live upper list for limit ii uses m_absoluteLimitAmpls[ii] as its element
              // type. The stored list below does the same, so both lists for one limit share dBm
              // formatting, impedance, steps and bounds.
              parameter.ElementType = m_absoluteLimitAmpls[ii];
              // Like the frequency lists, each amplitude list holds up to 2000 points and starts
              // empty.
              parameter.MaxLength = 2000;
              parameter.DefaultValue = new ListValue(new double[0] { });
              parameter.Value = parameter.DefaultValue;
              parameter.DisplayName = "Amplitude";
          }

       
          _upperLimitArrayStored = new ListParameterArray();
          _upperLimitArrayStored.Size = NumLimits;
          _upperLimitArrayStored.Key = "LimitUpperStored";
          _upperLimitArrayStored.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.File |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production;
          for (int ii = 0; ii < NumLimits; ii++)
          {
              IListParameter parameter = _upperLimitArrayStored[ii];
              // This is the same element instance as the live list, not a copy, so changing its
              // settings affects both lists.
              parameter.ElementType = m_absoluteLimitAmpls[ii];
              parameter.MaxLength = 2000;
              parameter.DefaultValue = new ListValue(new double[0] { });
              parameter.Value = parameter.DefaultValue;
              parameter.DisplayName = "Amplitude";
          }
          // A single flag for all limits, defaulting to false, saved with the File, Preset and
          // Production flags.
          _isLimitUpperInPerMHz = new BooleanParameter();
          _isLimitUpperInPerMHz.Key = "IsLimitUpperInPerMHz";
          _isLimitUpperInPerMHz.DefaultValue = false;
          _isLimitUpperInPerMHz.Value = _isLimitUpperInPerMHz.DefaultValue;
          _isLimitUpperInPerMHz.SaveRecallType = Keysight.SA.Data.SettingTypeEnum.SaveRecallType.File |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Preset |
         Keysight.SA.Data.SettingTypeEnum.SaveRecallType.Production;

          // No save/recall flags are assigned to the editor state here, unlike every other
          // parameter in this method.
          m_limitsTableEditorState = new BooleanParameter();
          m_limitsTableEditorState.Key = "LimitsTableEditorState";
          m_limitsTableEditorState.DefaultValue = false;
          m_limitsTableEditorState.Value = m_limitsTableEditorState.DefaultValue;
          }


          /// <summary>
          /// Each index placeholder is built by concatenating NumLimits; for example, the first
          /// call yields ":CALCulate:LLINe&lt;6&gt;:DISPlay". Most arrays get a primary LLINe
          /// command plus an FSCan alias. The display flags, test enable and control data instead
          /// get both paths through SetScpiCommand. Limit type, descriptions, comments, amplitude
          /// arrays, stored copies, the selected limit, the per-MHz flag and the editor state get
          /// no command in this method.
          /// </summary>
          void SetSCPIs()
          {
            SetScpiCommand(m_limitStateArray, ":CALCulate:LLINe<" + NumLimits + ">:DISPlay"); // limits display ON or OFF
            SetScpiCommand(m_limitStateArray, ":CALCulate:FSCan:LLINe<" + NumLimits + ">:DISPlay");
            // A third path under LIMit maps onto the same display flags.
            SetScpiCommandAlias(m_limitStateArray, ":CALCulate:LIMit<" + NumLimits + ">:STATe"); // limits display ON or OFF

            SetScpiCommand(m_testTraceArray, ":CALCulate:LLINe<" + NumLimits + ">:TRACe");  // testing trace
            SetScpiCommandAlias(m_testTraceArray, ":CALCulate:FSCan:LLINe<" + NumLimits + ">:TRACe");

            SetScpiCommand(m_freqInterpArray, ":CALCulate:LLINe<" + NumLimits + ">:CONTrol:INTerpolate:TYPE");
            SetScpiCommandAlias(m_freqInterpArray, ":CALCulate:FSCan:LLINe<" + NumLimits + ">:CONTrol:INTerpolate:TYPE");
            SetScpiCommand(m_ampInterpArray, ":CALCulate:LLINe<" + NumLimits + ">:AMPLitude:INTerpolate:TYPE");
            SetScpiCommandAlias(m_ampInterpArray, ":CALCulate:FSCan:LLINe<" + NumLimits + ">:AMPLitude:INTerpolate:TYPE");

            SetScpiCommand(m_relativeToCFArray, ":CALCulate:LLINe<" + NumLimits + ">:FREQuency:CMODe:RELative");
            SetScpiCommandAlias(m_relativeToCFArray, ":CALCulate:FSCan:LLINe<" + NumLimits + ">:FREQuency:CMODe:RELative");
            SetScpiCommand(m_relativeToRLArray, ":CALCulate:LLINe<" + NumLimits + ">:AMPLitude:CMODe:RELative");
            SetScpiCommandAlias(m_relativeToRLArray, ":CALCulate:FSCan:LLINe<" + NumLimits + ">:AMPLitude:CMODe:RELative");

            SetScpiCommand(m_marginValArray, ":CALCulate:LLINe<" + NumLimits + ">:MARGin");
            SetScpiCommandAlias(m_marginValArray, ":CALCulate:FSCan:LLINe<" + NumLimits + ">:MARGin");
            SetScpiCommand(m_marginStateArray, ":CALCulate:LLINe<" + NumLimits + ">:MARGin:STATe");
            SetScpiCommandAlias(m_marginStateArray, ":CALCulate:FSCan:LLINe<" + NumLimits + ">:MARGin:STATe");

            SetScpiCommand(m_xOffsetArray, ":CALCulate:LLINe<" + NumLimits + ">:OFFSet:X");
            SetScpiCommandAlias(m_xOffsetArray, ":CALCulate:FSCan:LLINe<" + NumLimits + ">:OFFSet:X");
            SetScpiCommand(m_yOffsetArray, ":CALCulate:LLINe<" + NumLimits + ">:OFFSet:Y");
            SetScpiCommandAlias(m_yOffsetArray, ":CALCulate:FSCan:LLINe<" + NumLimits + ">:OFFSet:Y");

            // The test enable is a single parameter, so its commands use an empty "<>" instead of
            // a count.
            SetScpiCommand(m_testLimits, ":CALCulate:LLINe<>:TEST");
            SetScpiCommand(m_testLimits, ":CALCulate:FSCan:LLINe<>:TEST");

            SetScpiCommand(m_limitControlArray, ":CALCulate:LLINe<" + NumLimits + ">:CONTrol[:DATA]");
            SetScpiCommand(m_limitControlArray, ":CALCulate:FSCan:LLINe<" + NumLimits + ">:CONTrol[:DATA]");
            // The control data is also reachable through a LIMit alias, matching the display flags
            // above.
            SetScpiCommandAlias(m_limitControlArray, ":CALCulate:LIMit<" + NumLimits + ">:CONTrol[:DATA]");
          }      // SetSCPIs

        #endregion

        #region Public Fields
        /// <summary>
        /// This value equals the ±1000 bound on the absolute limit amplitudes.
        /// </summary>
        public const float DisconLimitAmptd = 1000;  // dBm
        /// <summary>
        /// NumLimits sets the size of every per-limit array, the selected limit's maximum and the
        /// index suffix of each SCPI command.
        /// </summary>
        public const int NumLimits = 6;
        #endregion

          #region Protected Variables

        /// <summary>
        /// The data dictionary handed to step providers and used for the impedance lookup.
        /// </summary>
        protected IDataDictionary m_data;

        /// <summary>
        /// The measurement node name passed to the constructor.
        /// </summary>
        protected string m_measNode;

        /// <summary>
        /// The one-based index of the limit being edited, from 1 to NumLimits.
        /// </summary>
        protected IIntParameter m_selectedLimit;

        /// <summary>
        /// The per-limit display flags, bound to the DISPlay and STATe commands.
        /// </summary>
        protected IBooleanParameterArray m_limitStateArray;

        /// <summary>
        /// Same shape and defaults as the display flags, but with no SCPI binding.
        /// </summary>
        protected IBooleanParameterArray m_limitStateArrayStored;

        /// <summary>
        /// The trace each limit is tested against, from 1 to 3, defaulting to the pairing
        /// 1,1,2,2,3,3.
        /// </summary>
        protected IIntParameterArray m_testTraceArray;

        /// <summary>
        /// The per-limit frequency interpolation, defaulting to Linear.
        /// </summary>
        protected IEnumParameterArray<EnumLogLin> m_freqInterpArray;

        /// <summary>
        /// The per-limit amplitude interpolation, defaulting to Log.
        /// </summary>
        protected IEnumParameterArray<EnumLogLin> m_ampInterpArray;

        /// <summary>
        /// The per-limit relative-to-CF flags, bound to the FREQuency:CMODe:RELative commands.
        /// </summary>
        protected IBooleanParameterArray m_relativeToCFArray;

        /// <summary>
        /// The per-limit relative-to-RL flags, bound to the AMPLitude:CMODe:RELative commands.
        /// </summary>
        protected IBooleanParameterArray m_relativeToRLArray;

        // Description list with one entry per limit
        protected IListParameter m_description;
        // Comment list with one entry per limit
        protected IListParameter m_comment;

        // Make the Limit Line margin value a relative amplitude param to make it dynamic with the limit line graticule
        protected IRelativeAmplitudeParameterArray m_marginValArray;

        /// <summary>
        /// The per-limit margin enable flags, defaulting to false and saved with the Auto flag
        /// rather than User.
        /// </summary>
        protected IBooleanParameterArray m_marginStateArray;

        /// <summary>
        /// The per-limit X offsets in frequency units, bounded to ±500 times GigaHertzToHertz.
        /// </summary>
        protected ITimeFreqParameterArray m_xOffsetArray;

        /// <summary>
        /// The per-limit Y offsets in dB, with no finite bounds.
        /// </summary>
        protected IRelativeAmplitudeParameterArray m_yOffsetArray;

        // Acts like a control to test the data
        protected IBooleanParameter m_testLimits;

        // Represents whether each limit is an upper or a lower limit
        protected IEnumParameterArray<LimitUpperLower> m_limitType;

        // Represents the X graph
        protected IListParameterArray m_limitControlArray;
        // Represents the X graph used for storing the original file limits
        protected IListParameterArray _limitControlArrayStored;

        // Represents the Y Upper graph
        protected IRelativeAmplitudeParameterArray m_relativeLimitAmpls;
        // Represents the Y Upper graph
        protected IAmplitudeParameterArray m_absoluteLimitAmpls;

        // Represents the Y Upper graph as a list per limit
        protected IListParameterArray m_upperLimitArray;
        // Represents the Y Upper graph used for storing the original file limits
        protected IListParameterArray _upperLimitArrayStored;

        // Indicate if limit upper array is in /MHz mode.
        protected IBooleanParameter _isLimitUpperInPerMHz;

        // Controls the Limit Line Editor open or close
        protected IBooleanParameter m_limitsTableEditorState;
        #endregion Protected Variables
     }
}
