/*
 * Copies one pass of single-offset ORFS results from m_macMeas into the measurement's parameters
 * and, when asked, judges pass/fail. ProcessSingleOffsetResults first picks the reference carrier
 * for the Wide BTS class. It then handles the modulation part and the transient (switching) part,
 * as m_measType selects, and ANDs the two status flags into m_passFailTotal. Modulation limits for
 * Wide-class cases with several active carriers come from SetRelAbsTestLimitForException,
 * GetLimitForLessThan1800kHz or the GetRelLimitForMcWide/GetAbsLimitForMcWide pair, chosen by
 * offset distance and nearness to intermod frequencies. Result values at or below -900 are treated
 * as absent and leave the earlier parameter values in place.
 */
namespace BriroDor.Measurements.Orfs
{
  using BriroDor.Application;
  using BriroDor.Data;
  using BriroDor.Hooks;
  using BriroDor.MAC;
  using BriroDor.Vsa;
  using Keysight.SA.Data;
  using System;
  public partial class OrfsMeasurement : MeasurementBase
  {
    // Methods
    private void ProcessSingleOffsetResults(bool judgePassFail)
    {
      double[] testLimit;
      BriroDor.MAC.Orfs.MeasType value = (BriroDor.MAC.Orfs.MeasType) this.m_measType.Value;
      // Both flags start true, so a part that is not measured (Trans when only Mod is selected) or
      // has no valid result cannot fail the total at the end.
      if (judgePassFail)
      {
        this.m_passFailStatusMod[0].Value = true;
        this.m_passFailStatusTrans[0].Value = true;
      }
      // isMultiCarrier only steers the transient section. The modulation section instead branches
      // on the Wide BTS class alone.
      bool isMultiCarrier = GsmDefs.IsMultiCarrier((BriroDor.Types.GsmBtsClass) this.m_btsClass.Value, this.m_numOfCarriers.Value);
      if ((BriroDor.Types.GsmBtsClass) this.m_btsClass.Value == BriroDor.Types.GsmBtsClass.Wide)
      {
        // Finds the strongest carrier among those whose present flag is No, as a 1-based index. If
        // no carrier qualifies, index stays 1. Example: powers -10, -5 and -8, all flagged No,
        // give index 2.
        int index = 1;
        double maxPower = double.MinValue;
        for (int i = 0; i < this.m_numOfCarriers.Value; i++)
        {
          if (((BriroDor.Types.YesNoType) this.m_carrierPwrPresentArray[i].Value == BriroDor.Types.YesNoType.No) && (this.m_carrPowerArray[i].Value > maxPower))
          {
            maxPower = this.m_carrPowerArray[i].Value;
            index = i + 1;
          }
        }
        // With Highest, the strongest carrier found above is used for both modulation and
        // transient. Otherwise the configured m_refCarrier is copied to both.
        if ((BriroDor.MAC.Orfs.PowRefCarrierType) this.m_pwrRefCarrierType.Value == BriroDor.MAC.Orfs.PowRefCarrierType.Highest)
        {
          this.m_actualRefCarrier.Value = index;
          this.m_isActualRefCarrierValid.Value = true;
          this.m_actualTransRefCarrier.Value = index;
          this.m_isActualTransRefCarrierValid.Value = true;
        }
        else
        {
          this.m_actualRefCarrier.Value = this.m_refCarrier.Value;
          this.m_isActualRefCarrierValid.Value = true;
          this.m_actualTransRefCarrier.Value = this.m_refCarrier.Value;
          this.m_isActualTransRefCarrierValid.Value = true;
        }
        // The actual reference carrier is 1-based, so this check keeps the index used below (value
        // - 1) inside the power array.
        if (this.m_actualRefCarrier.Value <= this.m_carrPowerArray.Size)
        {
          this.m_transmitPowerResult.Value = this.m_carrPowerArray[this.m_actualRefCarrier.Value - 1].Value;
        }
      }
      if ((value == BriroDor.MAC.Orfs.MeasType.Mod) || (value == BriroDor.MAC.Orfs.MeasType.Both))
      {
        if (value == BriroDor.MAC.Orfs.MeasType.Mod)
        {
          // A Mod-only run accepts a trace of more than 800 points, while Both needs more than
          // 1000 (0x3e8). A null or shorter trace leaves m_traceArray[0] unchanged.
          if ((this.m_macMeas.SingleOffsetModulationTrace != null) && (this.m_macMeas.SingleOffsetModulationTrace.Length > 800))
          {
            this.m_traceArray[0].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue<float, double>(this.m_macMeas.SingleOffsetModulationTrace, this.m_SingleOffsetModulationTrace);
          }
        }
        else if ((this.m_macMeas.SingleOffsetModulationTrace != null) && (this.m_macMeas.SingleOffsetModulationTrace.Length > 0x3e8))
        {
          this.m_traceArray[0].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue<float, double>(this.m_macMeas.SingleOffsetModulationTrace, this.m_SingleOffsetModulationTrace);
        }
        if ((BriroDor.Types.GsmBtsClass) this.m_btsClass.Value == BriroDor.Types.GsmBtsClass.Wide)
        {
          for (int j = 0; j < this.m_numOfCarriers.Value; j++)
          {
            // The length check covers a MAC list shorter than the carrier count. SetValueIfValid
            // also skips invalid entries, so those carriers keep their earlier values.
            if ((this.m_macMeas.ModCarrRefPowerList != null) && (j < this.m_macMeas.ModCarrRefPowerList.Length))
            {
              this.SetValueIfValid(this.m_macMeas.ModCarrRefPowerList, this.m_modCarrRefPowerArray, j);
            }
          }
          // Shifts the center frequency by the distance between the actual and the configured
          // reference carrier. Example: configured carrier at 900.0 MHz, actual at 900.6 MHz and
          // center 900.0 MHz give 900.6 MHz. Both indices are 1-based.
          this.m_actualRefCarrFrequency.Value = (this.m_refCarrierFreqArray[this.m_actualRefCarrier.Value - 1].Value - this.m_refCarrierFreqArray[this.m_refCarrier.Value - 1].Value) + this.m_centerFreq.Value;
          if (this.m_modRefPowerAuto.Value)
          {
            // PreventResolve is raised only around this write and cleared straight after, so the
            // automatic reference power is stored while the flag is set.
            ModRefPwrDepInfo.PreventResolve = true;
            this.m_modRefPower.Value = this.m_modCarrRefPowerArray[this.m_actualRefCarrier.Value - 1].Value;
            ModRefPwrDepInfo.PreventResolve = false;
          }
          if ((this.m_macMeas.ModCarrRbwListForSingleOffset != null) && (this.m_actualRefCarrier.Value <= this.m_macMeas.ModCarrRbwListForSingleOffset.Length))
          {
            this.m_modCarrRbwForSingleOffset.Value = this.m_macMeas.ModCarrRbwListForSingleOffset[this.m_actualRefCarrier.Value - 1];
          }
        }
        else
        {
          if ((this.m_macMeas.ModCarrRefPowerList != null) && (this.m_macMeas.ModCarrRefPowerList.Length > 0))
          {
            this.SetValueIfValid(this.m_macMeas.ModCarrRefPowerList, this.m_modCarrRefPowerArray, 0);
          }
          if ((this.m_macMeas.ModCarrRbwListForSingleOffset != null) && (this.m_macMeas.ModCarrRbwListForSingleOffset.Length > 0))
          {
            this.m_modCarrRbwForSingleOffset.Value = this.m_macMeas.ModCarrRbwListForSingleOffset[0];
          }
        }
        // A first result of -900 or less means no modulation result. The results, the auto power
        // and the pass/fail status then stay as they were, and the status stays true when judging.
        if (this.m_macMeas.SingleOffsetResults[0] > -900.0)
        {
          // In the single-carrier case the reference power comes from the MAC directly. The Wide
          // case took it from the per-carrier array above.
          if (this.m_modRefPowerAuto.Value && GsmDefs.IsSingleCarrier((BriroDor.Types.GsmBtsClass) this.m_btsClass.Value, this.m_numOfCarriers.Value))
          {
            ModRefPwrDepInfo.PreventResolve = true;
            this.m_modRefPower.Value = this.m_macMeas.ModRefPower;
            ModRefPwrDepInfo.PreventResolve = false;
          }
          // Index 0 holds the relative result and index 1 the absolute one, as the comparisons
          // against the relative and absolute limits below show.
          this.m_singleOffsetResults[0].Value = this.m_macMeas.SingleOffsetResults[0];
          this.m_singleOffsetResults[1].Value = this.m_macMeas.SingleOffsetResults[1];
          if (judgePassFail)
          {
            if (((BriroDor.Types.GsmBtsClass) this.m_btsClass.Value == BriroDor.Types.GsmBtsClass.Wide) && (this.m_numOfActiveCarriers > 1))
            {
              double pointFrequency = this.GetPointFrequency(this.m_singleOffsetFreq.Value);
              // The absolute limits are relaxed by the carrier count in dB. For example, 4 active
              // carriers give 10·log10(4) ≈ 6.02.
              double adjustment = 10.0 * Math.Log10((double) this.m_numOfActiveCarriers);
              // These 999 defaults stay in place only if no branch below assigns a limit.
              double relAtten = 999.0;
              double absAtten = 999.0;
              // In the exception path a limit of -999 means the mode was not 1, 2 or 3. The
              // modulation status is then not written and keeps its starting value.
              if (this.m_multiCarrierLimitException.Value && this.m_singleOffsetIsException.Value)
              {
                if (this.m_singleOffsetIsException.Value)
                {
                  RelAbsLimitStruct limit = new RelAbsLimitStruct(-999.0, -999.0);
                  this.SetRelAbsTestLimitForException(this.m_singleOffsetExceptionMode.Value, ref limit);
                  relAtten = limit.RelLimit;
                  absAtten = limit.AbsLimit;
                  if (absAtten != -999.0)
                  {
                    // The offset passes if either the relative or the absolute result is within
                    // its limit.
                    this.m_passFailStatusMod[0].Value = (this.m_singleOffsetResults[0].Value <= relAtten) || (this.m_singleOffsetResults[1].Value <= absAtten);
                  }
                }
              }
              else
              {
                // Beyond CLOSE_FAR2_BOUNDARY, a point within the 600 kHz intermod band gets the
                // wide limits only inside the 300 kHz band, and NO_LIMIT otherwise. It also gets
                // NO_LIMIT inside the 700 kHz band. Everywhere else it gets the wide limits.
                if (Math.Abs(this.m_singleOffsetFreq.Value) > CLOSE_FAR2_BOUNDARY)
                {
                  if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 600000.0, this.m_interModFreqList))
                  {
                    if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 300000.0, this.m_interModFreqList))
                    {
                      relAtten = this.GetRelLimitForMcWide(this.m_singleOffsetFreq.Value, adjustment, this.m_interMod3rdOrderFreqList);
                      absAtten = this.GetAbsLimitForMcWide(this.m_singleOffsetFreq.Value, adjustment);
                    }
                    else
                    {
                      relAtten = NO_LIMIT;
                      absAtten = NO_LIMIT;
                    }
                  }
                  else if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 700000.0, this.m_interModFreqList))
                  {
                    relAtten = NO_LIMIT;
                    absAtten = NO_LIMIT;
                  }
                  else
                  {
                    relAtten = this.GetRelLimitForMcWide(this.m_singleOffsetFreq.Value, adjustment, this.m_interMod3rdOrderFreqList);
                    absAtten = this.GetAbsLimitForMcWide(this.m_singleOffsetFreq.Value, adjustment);
                  }
                }
                else if (Math.Abs(this.m_singleOffsetFreq.Value) >= CLOSE_FAR_BOUNDARY)
                {
                  // Between the two boundaries the pattern is the same as the far branch, except
                  // that the inner band passed is 500 kHz instead of 300 kHz.
                  if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 600000.0, this.m_interModFreqList))
                  {
                    if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 500000.0, this.m_interModFreqList))
                    {
                      relAtten = this.GetRelLimitForMcWide(this.m_singleOffsetFreq.Value, adjustment, this.m_interMod3rdOrderFreqList);
                      absAtten = this.GetAbsLimitForMcWide(this.m_singleOffsetFreq.Value, adjustment);
                    }
                    else
                    {
                      relAtten = NO_LIMIT;
                      absAtten = NO_LIMIT;
                    }
                  }
                  else if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(pointFrequency, 700000.0, this.m_interModFreqList))
                  {
                    relAtten = NO_LIMIT;
                    absAtten = NO_LIMIT;
                  }
                  else
                  {
                    relAtten = this.GetRelLimitForMcWide(this.m_singleOffsetFreq.Value, adjustment, this.m_interMod3rdOrderFreqList);
                    absAtten = this.GetAbsLimitForMcWide(this.m_singleOffsetFreq.Value, adjustment);
                  }
                }
                else
                {
                  // Offsets below CLOSE_FAR_BOUNDARY use interpolated or stepped relative limits
                  // and the table's absolute limit.
                  this.GetLimitForLessThan1800kHz(this.m_singleOffsetFreq.Value, ref relAtten, ref absAtten);
                }
                this.m_passFailStatusMod[0].Value = (this.m_singleOffsetResults[0].Value <= relAtten) || (this.m_singleOffsetResults[1].Value <= absAtten);
              }
            }
            else if ((BriroDor.Types.GsmBtsClass) this.m_btsClass.Value == BriroDor.Types.GsmBtsClass.Wide)
            {
              // This is the Wide class with at most one active carrier. The exception limits still
              // apply when both exception flags are set, and the standard table is used otherwise.
              if (this.m_multiCarrierLimitException.Value && this.m_singleOffsetIsException.Value)
              {
                RelAbsLimitStruct limit2 = new RelAbsLimitStruct(-999.0, -999.0);
                this.SetRelAbsTestLimitForException(this.m_singleOffsetExceptionMode.Value, ref limit2);
                double relLimit = limit2.RelLimit;
                double absLimit = limit2.AbsLimit;
                if (absLimit != -999.0)
                {
                  this.m_passFailStatusMod[0].Value = (this.m_singleOffsetResults[0].Value <= relLimit) || (this.m_singleOffsetResults[1].Value <= absLimit);
                }
              }
              else
              {
                // GetTestLimit returns the relative limit at index 0 and the absolute limit at
                // index 1 for this offset.
                testLimit = this.GetTestLimit(LimitTableMeasType.Modulation, this.m_singleOffsetFreq.Value);
                this.m_passFailStatusMod[0].Value = (this.m_singleOffsetResults[0].Value <= testLimit[0]) || (this.m_singleOffsetResults[1].Value <= testLimit[1]);
              }
            }
            else
            {
              testLimit = this.GetTestLimit(LimitTableMeasType.Modulation, this.m_singleOffsetFreq.Value);
              this.m_passFailStatusMod[0].Value = (this.m_singleOffsetResults[0].Value <= testLimit[0]) || (this.m_singleOffsetResults[1].Value <= testLimit[1]);
            }
          }
        }
        // Only three entries are copied, but the source must have more than two.
        if ((this.m_macMeas.ModulationSection != null) && (this.m_macMeas.ModulationSection.Length > 2))
        {
          this.m_modulationSection[0].Value = this.m_macMeas.ModulationSection[0];
          this.m_modulationSection[1].Value = this.m_macMeas.ModulationSection[1];
          this.m_modulationSection[2].Value = this.m_macMeas.ModulationSection[2];
        }
      }
      if ((value == BriroDor.MAC.Orfs.MeasType.Trans) || (value == BriroDor.MAC.Orfs.MeasType.Both))
      {
        // The switching trace needs more than 1000 points in both the Trans and the Both mode.
        if ((this.m_macMeas.SingleOffsetSwitchingTrace != null) && (this.m_macMeas.SingleOffsetSwitchingTrace.Length > 0x3e8))
        {
          this.m_traceArray[1].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue<float, double>(this.m_macMeas.SingleOffsetSwitchingTrace, this.m_SingleOffsetSwitchingTrace);
        }
        if (isMultiCarrier)
        {
          // Per-carrier transient reference powers are copied as for modulation, but this is gated
          // on multi-carrier rather than on the Wide class.
          for (int k = 0; k < this.m_numOfCarriers.Value; k++)
          {
            if ((this.m_macMeas.TransCarrRefPowerList != null) && (k < this.m_macMeas.TransCarrRefPowerList.Length))
            {
              this.SetValueIfValid(this.m_macMeas.TransCarrRefPowerList, this.m_transCarrRefPowerArray, k);
            }
          }
          this.m_actualTransRefCarrFrequency.Value = (this.m_refCarrierFreqArray[this.m_actualTransRefCarrier.Value - 1].Value - this.m_refCarrierFreqArray[this.m_refCarrier.Value - 1].Value) + this.m_centerFreq.Value;
          if ((this.m_macMeas.TransCarrRbwListForSingleOffset != null) && (this.m_actualTransRefCarrier.Value <= this.m_macMeas.TransCarrRbwListForSingleOffset.Length))
          {
            this.m_transCarrRbwForSingleOffset.Value = this.m_macMeas.TransCarrRbwListForSingleOffset[this.m_actualTransRefCarrier.Value - 1];
          }
        }
        else
        {
          if ((this.m_macMeas.TransCarrRefPowerList != null) && (this.m_macMeas.TransCarrRefPowerList.Length > 0))
          {
            this.SetValueIfValid(this.m_macMeas.TransCarrRefPowerList, this.m_transCarrRefPowerArray, 0);
          }
          if ((this.m_macMeas.TransCarrRbwListForSingleOffset != null) && (this.m_macMeas.TransCarrRbwListForSingleOffset.Length > 0))
          {
            this.m_transCarrRbwForSingleOffset.Value = this.m_macMeas.TransCarrRbwListForSingleOffset[0];
          }
        }
        // Entries 2 and 3 are the transient relative and absolute results, validated by the same
        // -900 rule.
        if (this.m_macMeas.SingleOffsetResults[2] > -900.0)
        {
          if (this.m_transRefPowerAuto.Value)
          {
            if (isMultiCarrier)
            {
              TransRefPwrDepInfo.PreventResolve = true;
              this.m_transRefPower.Value = this.m_transCarrRefPowerArray[this.m_actualTransRefCarrier.Value - 1].Value;
              TransRefPwrDepInfo.PreventResolve = false;
            }
            else
            {
              TransRefPwrDepInfo.PreventResolve = true;
              this.m_transRefPower.Value = this.m_macMeas.TransRefPower;
              TransRefPwrDepInfo.PreventResolve = false;
            }
          }
          this.m_singleOffsetResults[2].Value = this.m_macMeas.SingleOffsetResults[2];
          this.m_singleOffsetResults[3].Value = this.m_macMeas.SingleOffsetResults[3];
          if (judgePassFail)
          {
            // Transient limits always come from the standard table, whatever the BTS class or
            // carrier count.
            testLimit = this.GetTestLimit(LimitTableMeasType.Transient, this.m_singleOffsetFreq.Value);
            this.m_passFailStatusTrans[0].Value = (this.m_singleOffsetResults[2].Value <= testLimit[0]) || (this.m_singleOffsetResults[3].Value <= testLimit[1]);
          }
        }
      }
      // The sweep time is copied even when no valid result was found.
      this.m_actualSweepTime.Value = this.m_macMeas.ActualSweepTime;
      if (judgePassFail)
      {
        // The total passes only when both parts pass. A part that was not judged still holds the
        // true set at the start.
        this.m_passFailTotal.Value = this.m_passFailStatusMod[0].Value && this.m_passFailStatusTrans[0].Value;
      }
    }

    /// <summary>
    /// Copies element i only if it is above -900 and not NaN, so invalid readings keep the target's
    /// earlier value. The caller must keep i inside both arrays.
    /// </summary>
    private void SetValueIfValid(double[] sourceArray, IDoubleParameterArray targetArray, int i)
    {
      double value = sourceArray[i];
      if ((value > -900.0) && !double.IsNaN(value))
      {
        targetArray[i].Value = value;
      }
    }

    /// <summary>
    /// The BTS class comes from the "ActualMCBtsClass" parameter in m_data. Mode 1 gives an
    /// absolute-only limit with a relative limit of -999. Modes 2 and 3 add a relative limit of
    /// -70. Any other mode returns -999 for both, which the callers take as "do not judge".
    /// </summary>
    public void SetRelAbsTestLimitForException(int mode, ref RelAbsLimitStruct limit)
    {
      BriroDor.Types.GsmMultiCarrierBtsClass exceptionTestClass = (BriroDor.Types.GsmMultiCarrierBtsClass) this.m_data.SafeGet<IEnumParameter>("ActualMCBtsClass").Value;
      switch (mode)
      {
        case 1:
          limit.RelLimit = -999.0;
          limit.AbsLimit = GsmCommonUtilities.GetExceptionPowerLevel(exceptionTestClass);
          return;

        case 2:
        case 3:
          limit.RelLimit = -70.0;
          limit.AbsLimit = GsmCommonUtilities.GetExceptionPowerLevel(exceptionTestClass);
          return;
      }
      limit.RelLimit = -999.0;
      limit.AbsLimit = -999.0;
    }

    private void GetLimitForLessThan1800kHz(double offset, ref double relLimit, ref double absLimit)
    {
      double absOffset = Math.Abs(offset);
      // Offsets under 400 kHz get 999 for both limits.
      if (absOffset < 400000.0)
      {
        relLimit = 999.0;
        absLimit = 999.0;
      }
      else
      {
        // These are breakpoints on one side of the carrier. The sign of the offset keeps every
        // lookup on the same side.
        double[] signArray = new double[] { 400000.0, 600000.0, 1200000.0, 1800000.0 };
        int sign = Math.Sign(offset);
        double[] testLimit;
        if (absOffset < signArray[1])
        {
          // Between 400 and 600 kHz the relative limit is interpolated linearly between the limits
          // at the two breakpoints. Example: -60 at 400 kHz and -70 at 600 kHz give -65 at 500
          // kHz.
          if (absOffset != signArray[0])
          {
            double[] gp = new double[2];
            for (int index = 0; index < gp.Length; index++)
            {
              double interModGp = sign * signArray[index];
              double pointFrequency = this.GetPointFrequency(interModGp);
              gp[index] = this.GetRelLimitForMc(LimitTableMeasType.Modulation, interModGp, pointFrequency, this.m_interModFreqList);
            }
            relLimit = ((gp[1] - gp[0]) * ((absOffset - 400000.0) / 200000.0)) + gp[0];
          }
          else
          {
            double offsetPointFrequency = this.GetPointFrequency(offset);
            relLimit = this.GetRelLimitForMc(LimitTableMeasType.Modulation, offset, offsetPointFrequency, this.m_interModFreqList);
          }
        }
        else
        {
          // From 600 kHz the limit at the lower breakpoint is used: 600 kHz for offsets below 1.2
          // MHz and 1.2 MHz for offsets below 1.8 MHz. At 1.8 MHz or more the loop finds no
          // breakpoint, and offset 0 with point frequency 0 is passed.
          double boundaryOffset = 0.0;
          double boundaryPointFrequency = 0.0;
          for (int i = 1; i < (signArray.Length - 1); i++)
          {
            if (absOffset < signArray[i + 1])
            {
              boundaryOffset = sign * signArray[i];
              boundaryPointFrequency = this.GetPointFrequency(boundaryOffset);
              break;
            }
          }
          relLimit = this.GetRelLimitForMc(LimitTableMeasType.Modulation, boundaryOffset, boundaryPointFrequency, this.m_interModFreqList);
        }
        // The absolute limit is always the table value at the actual offset, not at a breakpoint.
        testLimit = this.GetTestLimit(LimitTableMeasType.Modulation, offset);
        absLimit = testLimit[1];
      }
    }
  }
}
