/*
 * Builds the calculation-stage parameter set for the combined WLAN measurement. It holds on/off
 * switches for the transmit power and output spectrum limit tests, a total-power limit in dBm, a
 * spectral-density limit, a fail flag with its clear flag, and five relative offset limits, kept
 * both as separate parameters and as one five-element array. The constructor first creates and
 * defaults every parameter, then runs Initialize, which hands the ":CALCulate:CWLan" node to
 * SetupScpiCommand. Each parameter's Value is seeded from its DefaultValue when it is created, and
 * most parameters are tagged for measurement-level save and recall.
 */
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
namespace BriroDor.Measurements.CombinedWlan
{
   ///<summary>
   /// This factory defines variables related to state of variables.Factory has all the parameters
   /// to save and recall CalcState variables.
   ///</summary>
   [DesignerCategory("")]
   public class CalcStateFactory : StateFactoryBase
   {
      #region Private Data Members: IParameter object

      /// <summary>
      /// Switch for the transmit power limit test, stored under the key "TxPowerLimitState"; it
      /// starts enabled.
      /// </summary>
      private IBooleanParameter m_TxPowerLimitTestState;
      /// <summary>
      /// Absolute total-power limit in dBm, limited to -999..999 and defaulting to -10.
      /// </summary>
      private IAmplitudeParameter m_TxPowerTotalPowerLimit;
      /// <summary>
      /// Plain double limit for power spectral density, not an amplitude type, so it carries a
      /// fixed three-decimal format instead of a unit suffix.
      /// </summary>
      private IDoubleParameter m_TxPowerPSDLimit;
      /// <summary>
      /// Switch for the output spectrum limit test, stored under the key "TxOutputLimitState"; it
      /// starts enabled.
      /// </summary>
      private IBooleanParameter m_TxOutputSpecLimitTestState;
      /// <summary>
      /// Fail flag for the output limit test; it starts false, and TxOutputLimitFailClear beside it
      /// also starts false.
      /// </summary>
      private IBooleanParameter m_TxOutputLimitFail;
      private IBooleanParameter m_TxOutputLimitFailClear;
      /// <summary>
      /// Offsets A to E are relative limits in dB with defaults 0, -20, -28, -40 and -50, the same
      /// values the array below holds in slots 0 to 4.
      /// </summary>
      private IRelativeAmplitudeParameter m_OffsetA;
      private IRelativeAmplitudeParameter m_OffsetB;
      private IRelativeAmplitudeParameter m_OffsetC;
      private IRelativeAmplitudeParameter m_OffsetD;
      private IRelativeAmplitudeParameter m_OffsetE;
      /// <summary>
      /// Five-slot form of the offset limits, with a narrower allowed range (-200..50 dB) than the
      /// single offset parameters (-999..999 dB).
      /// </summary>
      private IRelativeAmplitudeParameterArray m_TxOutputOffsetLimitArray;



      #endregion

      #region Constructor
      /// <summary>
      /// Calc State Constructor
      /// </summary>
      public CalcStateFactory()
         : base("CalcStateFactory")
      {
         // Parameters must exist before Initialize runs, because the SCPI setup step works on the
         // members created here.
         DefineDataObjects();
         Initialize();
      }

      #endregion

      #region define data object
      /// <summary>
      /// Creates each parameter and sets its key, range, format and default; each Value is copied
      /// from DefaultValue so a new factory starts in its default state.
      /// </summary>
      private void DefineDataObjects()
      {
         m_TxPowerLimitTestState = new BooleanParameter();
         m_TxPowerLimitTestState.Key = "TxPowerLimitState";
         m_TxPowerLimitTestState.DefaultValue = true;
         m_TxPowerLimitTestState.Value = m_TxPowerLimitTestState.DefaultValue;
         // Measurement save-recall type, so this switch is stored and restored with the
         // measurement's settings.
         m_TxPowerLimitTestState.SaveRecallType = DataObjectSaveRecallType.Measurement;

         
         m_TxPowerTotalPowerLimit = new AmplitudeParameter();
         m_TxPowerTotalPowerLimit.Key = "TxTotalPowerLimit";
         m_TxPowerTotalPowerLimit.DisplayName = "OutputPwrLimit";
         m_TxPowerTotalPowerLimit.FormatString = "{0:A5}dBm";
         // Initial display text for the limit, set separately from Value.
         m_TxPowerTotalPowerLimit.FormattedValue = "-10.00 dBm";
         m_TxPowerTotalPowerLimit.MaxValue = 999.0;
         m_TxPowerTotalPowerLimit.MinValue = -999.0;
         m_TxPowerTotalPowerLimit.DefaultValue = -10;
         m_TxPowerTotalPowerLimit.Value = m_TxPowerTotalPowerLimit.DefaultValue;
         m_TxPowerTotalPowerLimit.SaveRecallType = DataObjectSaveRecallType.Measurement;

         // Range and format are set here, but no SaveRecallType is assigned to this parameter.
         m_TxPowerPSDLimit = new DoubleParameter();
         m_TxPowerPSDLimit.Key = "TxPowerPSDLimit";
         m_TxPowerPSDLimit.DisplayName = "TxPowerPSDLimit";
         m_TxPowerPSDLimit.MaxValue = 999.0;
         m_TxPowerPSDLimit.MinValue = -999.0;
         m_TxPowerPSDLimit.DefaultValue = -20;
         m_TxPowerPSDLimit.FormatString = "{0:F3}";
         m_TxPowerPSDLimit.Value = m_TxPowerPSDLimit.DefaultValue;


         m_TxOutputSpecLimitTestState = new BooleanParameter();
         m_TxOutputSpecLimitTestState.Key = "TxOutputLimitState";
         m_TxOutputSpecLimitTestState.DefaultValue = true;
         m_TxOutputSpecLimitTestState.Value = m_TxOutputSpecLimitTestState.DefaultValue;
         m_TxOutputSpecLimitTestState.SaveRecallType = DataObjectSaveRecallType.Measurement;


         m_TxOutputLimitFail = new BooleanParameter();
         m_TxOutputLimitFail.Key = "TxOutputLimitFail";
         m_TxOutputLimitFail.DefaultValue = false;
         m_TxOutputLimitFail.Value = m_TxOutputLimitFail.DefaultValue;
         m_TxOutputLimitFail.SaveRecallType = DataObjectSaveRecallType.Measurement;

         m_TxOutputLimitFailClear = new BooleanParameter();
         m_TxOutputLimitFailClear.Key = "TxOutputLimitFailClear";
         m_TxOutputLimitFailClear.DefaultValue = false;
         m_TxOutputLimitFailClear.Value = m_TxOutputLimitFailClear.DefaultValue;
         m_TxOutputLimitFailClear.SaveRecallType = DataObjectSaveRecallType.Measurement;

         // The five offset parameters share one shape: a dB format, a -999..999 range and
         // measurement save-recall; only the key and the default differ.
         m_OffsetA = new RelativeAmplitudeParameter();
         m_OffsetA.Key = "TxOutputOffsetALimit";
         m_OffsetA.DisplayName = "TxOutputOffsetALimit";
         m_OffsetA.FormatString = "{0:A5}dB";
         m_OffsetA.FormattedValue = "-10.00 dB";
         m_OffsetA.MaxValue = 999.0;
         m_OffsetA.MinValue = -999.0;
         m_OffsetA.DefaultValue = 0;
         m_OffsetA.Value = m_OffsetA.DefaultValue;
         m_OffsetA.SaveRecallType = DataObjectSaveRecallType.Measurement;

         m_OffsetB = new RelativeAmplitudeParameter();
         m_OffsetB.Key = "TxOutputOffsetBLimit";
         m_OffsetB.DisplayName = "TxOutputOffsetBLimit";
         m_OffsetB.FormatString = "{0:A5}dB";
         m_OffsetB.FormattedValue = "-10.00 dB";
         m_OffsetB.MaxValue = 999.0;
         m_OffsetB.MinValue = -999.0;
         m_OffsetB.DefaultValue = -20;
         m_OffsetB.Value = m_OffsetB.DefaultValue;
         m_OffsetB.SaveRecallType = DataObjectSaveRecallType.Measurement;

         m_OffsetC = new RelativeAmplitudeParameter();
         m_OffsetC.Key = "TxOutputOffsetCLimit";
         m_OffsetC.DisplayName = "TxOutputOffsetCLimit";
         m_OffsetC.FormatString = "{0:A5}dB";
         m_OffsetC.FormattedValue = "-10.00 dB";
         m_OffsetC.MaxValue = 999.0;
         m_OffsetC.MinValue = -999.0;
         m_OffsetC.DefaultValue = -28;
         m_OffsetC.Value = m_OffsetC.DefaultValue;
         m_OffsetC.SaveRecallType = DataObjectSaveRecallType.Measurement;

         m_OffsetD = new RelativeAmplitudeParameter();
         m_OffsetD.Key = "TxOutputOffsetDLimit";
         m_OffsetD.DisplayName = "TxOutputOffsetDLimit";
         m_OffsetD.FormatString = "{0:A5}dB";
         m_OffsetD.FormattedValue = "-10.00 dB";
         m_OffsetD.MaxValue = 999.0;
         m_OffsetD.MinValue = -999.0;
         m_OffsetD.DefaultValue = -40;
         m_OffsetD.Value = m_OffsetD.DefaultValue;
         m_OffsetD.SaveRecallType = DataObjectSaveRecallType.Measurement;

         m_OffsetE = new RelativeAmplitudeParameter();
         m_OffsetE.Key = "TxOutputOffsetELimit";
         m_OffsetE.DisplayName = "TxOutputOffsetELimit";
         m_OffsetE.FormatString = "{0:A5}dB";
         m_OffsetE.FormattedValue = "-10.00 dB";
         m_OffsetE.MaxValue = 999.0;
         m_OffsetE.MinValue = -999.0;
         m_OffsetE.DefaultValue = -50;
         m_OffsetE.Value = m_OffsetE.DefaultValue;
         m_OffsetE.SaveRecallType = DataObjectSaveRecallType.Measurement;

         // Array-wide bounds are set first; defaults and values are then written slot by slot, and
         // each slot's own bounds are set last in the loop below.
         m_TxOutputOffsetLimitArray = new RelativeAmplitudeParameterArray();
         m_TxOutputOffsetLimitArray.Key = "TxOutputOffsetLimitArray";
         // Size must be set before the indexer is used, since slots 0 to 4 are written next.
         m_TxOutputOffsetLimitArray.Size = 5;
         m_TxOutputOffsetLimitArray.MaximumValue = 50.0;
         m_TxOutputOffsetLimitArray.MinimumValue = -200.0;
         m_TxOutputOffsetLimitArray.SaveRecallType = DataObjectSaveRecallType.Measurement;
         // Each slot's Value is set to the same number as its DefaultValue, so for example slot 2
         // starts at -28 dB.
         m_TxOutputOffsetLimitArray[0].DefaultValue = 0;
         m_TxOutputOffsetLimitArray[0].Value = 0;
         m_TxOutputOffsetLimitArray[1].DefaultValue = -20;
         m_TxOutputOffsetLimitArray[1].Value = -20;
         m_TxOutputOffsetLimitArray[2].DefaultValue = -28;
         m_TxOutputOffsetLimitArray[2].Value = -28;
         m_TxOutputOffsetLimitArray[3].DefaultValue = -40;
         m_TxOutputOffsetLimitArray[3].Value = -40;
         m_TxOutputOffsetLimitArray[4].DefaultValue = -50;
         m_TxOutputOffsetLimitArray[4].Value = -50;

         // Applies -200..50 to each slot; every default written above (0 down to -50) lies inside
         // this range.
         for (int i = 0; i < m_TxOutputOffsetLimitArray.Size; i++)
         {
            m_TxOutputOffsetLimitArray[i].MaxValue = 50.0;
            m_TxOutputOffsetLimitArray[i].MinValue = -200.0;
         }
      }

      #endregion

      #region private function
      /// <summary>
      /// Initialize State variables.
      /// </summary>
      private void Initialize()
      {
         // Root SCPI node for the calculation settings of this measurement.
         string node = ":CALCulate:CWLan";
         SetupScpiCommand(node);
      }

      /// <summary>
      /// Sets up the SCPI commands under the given node; none are registered at present.
      /// </summary>
      /// <param name="node"> node</param>
      protected void SetupScpiCommand(string node)
      {
      }
      #endregion
   }
}
