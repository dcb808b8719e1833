/*
 * Looks up each setting, trace and scalar result entry this WCDMA code domain power measurement
 * uses in the shared DataDictionary, by name, and stores a typed reference to it in a field, so
 * later code uses the fields instead of repeating string lookups. Settings and traces are fetched
 * with the generic SafeGet<T>. The sample rate and the Sres scalar result entries go through
 * DicUtil.SafeBind with a Type argument and an explicit cast. Near the end the method writes the
 * internal auto-ranging flag from whether two entries were found, calls GetReferenceOfExtGains,
 * and then fetches the input reference and routing entries. Every field is reassigned on each
 * call, so calling it again rebinds all of them to whatever the dictionary holds at that moment.
 */
namespace BriroDor.Measurements.CodeDomainWcdma
{
  using System;
  using BriroDor.Application;
  using BriroDor.Data;
  using BriroDor.Types;
  using BriroDor.Utils;
  using Keysight.SA.Data;

  /// <summary>
  /// Measurement system for WCDMA Code Domain Power
  /// </summary>
  public partial class CdpWcdmaMeasurement : MeasurementBase, IIQCaptureMeasurement
  {
    /// <summary>
    /// Set up data dictionary entries relative to the whole measurement
    /// </summary>
    private void InitializeDataObject()
    {
      // The radio device is fetched as the generic IEnumParameter<RadioDevice>, so its value is
      // typed as the RadioDevice enum, unlike the plain IEnumParameter fields below. Keys written
      // as string literals must match the dictionary entry names exactly, because no NameStrings
      // constant stands behind them.
      m_radioDevice = DataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
      m_hsdpaEnable = DataDictionary.SafeGet<IBooleanParameter>("Hsdpa Enable");

      // SyncTypeBs and SyncTypeMs are separate enum entries held in separate fields, and both are
      // bound here unconditionally.
      m_syncTypeBs = DataDictionary.SafeGet<IEnumParameter>(NameStrings.SyncTypeBs);
      m_syncTypeMs = DataDictionary.SafeGet<IEnumParameter>(NameStrings.SyncTypeMs);
      m_syncSymbolRate = DataDictionary.SafeGet<IIntParameter>(NameStrings.SyncSymbolRate);
      m_syncCodeNumber = DataDictionary.SafeGet<IIntParameter>(NameStrings.SyncCodeNumber);
      m_slotFormat = DataDictionary.SafeGet<IEnumParameter>(NameStrings.SlotFormat);
      // Several settings come as a value plus a companion boolean: PrachPreambleSignature,
      // PrimaryScrambleCode, ActiveSetThreshold and TDpch each have an Auto flag, and
      // SyncStartSlot and MichCodeNumber each have an Enable flag. Both halves of each pair are
      // bound in this method, so renaming one half means updating its own key.
      m_prachPreambleSignature = DataDictionary.SafeGet<IIntParameter>(NameStrings.PrachPreambleSignature);
      m_prachPreambleSignatureAuto = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.PrachPreambleSignatureAuto);
      m_primaryScrambleCode = DataDictionary.SafeGet<IIntParameter>(NameStrings.PrimaryScrambleCode);
      m_primaryScrambleCodeAuto = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.PrimaryScrambleCodeAuto);
      m_scrambleCodeOffset = DataDictionary.SafeGet<IIntParameter>(NameStrings.ScrambleCodeOffset);
      m_scrambleCodeType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.ScrambleCodeType);
      // "Scramble Code" is a literal key and a different entry from PrimaryScrambleCode,
      // ScrambleCodeOffset and ScrambleCodeType. Renaming that entry requires editing this
      // literal.
      m_scrambleCode = DataDictionary.SafeGet<IIntParameter>("Scramble Code");

      m_captureIntervalScpi = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.CaptureIntervalScpi);
      // "Filter Alpha" and "RRC Filter" are also literal keys, bound as a double and a boolean.
      m_filterAlpha = DataDictionary.SafeGet<IDoubleParameter>("Filter Alpha");
      m_rrcFilter = DataDictionary.SafeGet<IBooleanParameter>("RRC Filter");
      // ChipRate is typed as an IFrequencyParameter, not an IDoubleParameter like the other
      // numeric settings around it.
      m_chipRate = DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.ChipRate);
      m_measType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.MeasType);
      m_symbolRate = DataDictionary.SafeGet<IIntParameter>(NameStrings.SymbolRate);
      m_codeNumber = DataDictionary.SafeGet<IIntParameter>(NameStrings.CodeNumber);
      m_modScheme = DataDictionary.SafeGet<IEnumParameter>(NameStrings.ModScheme);
      m_iqBranch = DataDictionary.SafeGet<IEnumParameter>(NameStrings.IqBranch);
      // MeasInterval and MeasOffset are integer settings. Matching Sres entries of the same names
      // are bound separately further down, so the setting fields and the result fields are
      // distinct objects.
      m_measInterval = DataDictionary.SafeGet<IIntParameter>(NameStrings.MeasInterval);
      m_measOffset = DataDictionary.SafeGet<IIntParameter>(NameStrings.MeasOffset);
      m_spectrum = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Spectrum);
      m_activeSetThreshold = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.ActiveSetThreshold);
      m_activeSetThresholdAuto = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.ActiveSetThresholdAuto);
      m_dtxBurstDetect = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.DtxBurstDetect);
      // The tx diversity IQ axis rotation exists as two entries with different types: an enum for
      // the Fp name and a double for the Scpi name. Each is kept in its own field.
      m_txDiversityIqAxisRotationFp = DataDictionary.SafeGet<IEnumParameter>(NameStrings.TxDiversityIqAxisRotationFp);
      m_txDiversityIqAxisRotationScpi = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.TxDiversityIqAxisRotationScpi);
      m_pichCodeNumber = DataDictionary.SafeGet<IIntParameter>(NameStrings.PichCodeNumber);
      m_frequencyCompensation = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.FrequencyCompensation);
      m_phaseCompensation = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.PhaseCompensation);
      m_frequencyErrorToleranceRange = DataDictionary.SafeGet<IEnumParameter>(NameStrings.FrequencyErrorToleranceRange);
      m_schSuppression = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SchSuppression);
      m_multiChannelEstimator = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.MultiChannelEstimator);
      m_timingEstimation = DataDictionary.SafeGet<IEnumParameter>(NameStrings.TimingEstimation);
      // TDpch is an integer setting. The result register SresTDpch is a separate IIntParameter
      // bound below.
      m_tDpch = DataDictionary.SafeGet<IIntParameter>(NameStrings.TDpch);
      m_tDpchAuto = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.TDpchAuto);
      m_packedMode = DataDictionary.SafeGet<IEnumParameter>(NameStrings.PackedMode);
      m_syncStartSlot = DataDictionary.SafeGet<IIntParameter>(NameStrings.SyncStartSlot);
      m_syncStartSlotEnable = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SyncStartSlotEnable);
      m_tHsDpcch = DataDictionary.SafeGet<IIntParameter>(NameStrings.THsDpcch);
      m_michCodeNumber = DataDictionary.SafeGet<IIntParameter>(NameStrings.MichCodeNumber);
      m_michCodeNumberEnable = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.MichCodeNumberEnable);
      // ULDpchConfig is bound to the field named m_uplinkDpchConfig, so the constant name and the
      // field name differ.
      m_uplinkDpchConfig = DataDictionary.SafeGet<IEnumParameter>(NameStrings.ULDpchConfig);

      // Checking SampleRate in supporting instrument
      m_sampleRate = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SampleRate, typeof(IDoubleParameter));

      // The trace entries are list parameters with differing element types. TraceArray is an array
      // of double lists, Trace11, Trace12 and TraceDemodBits hold float, and TraceSymbolWidth and
      // TraceSlotHArqCqi hold double. Changing a type argument here changes the field's type for
      // every user of it.
      m_traceArray = DataDictionary.SafeGet<SAListParameterArray<double>>(NameStrings.TraceArray);
      m_trace11 = DataDictionary.SafeGet<SAListParameter<float>>(NameStrings.Trace11);
      m_trace12 = DataDictionary.SafeGet<SAListParameter<float>>(NameStrings.Trace12);
      m_traceSymbolWidth = DataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceSymbolWidth);
      m_traceDemodBits = DataDictionary.SafeGet<SAListParameter<float>>(NameStrings.TraceDemodBits);
      m_traceSlotHArqCqi = DataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceSlotHArqCqi);

      // Checking DoubleParameter type scalar register in supporting instrument
      m_sresSymbolEvmRms = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresSymbolEvmRms, typeof(IDoubleParameter));
      // Each SafeBind call passes a Type and casts the returned object to an interface. The typeof
      // argument and the cast must name the same interface, since an explicit cast of a non-null
      // object of another type throws InvalidCastException. A null result passes through the cast
      // as null.
      m_sresSymbolEvmPeak = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresSymbolEvmPeak, typeof(IDoubleParameter));
      m_sresSymbolMagError = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresSymbolMagError, typeof(IDoubleParameter));
      m_sresSymbolPhaseError = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresSymbolPhaseError, typeof(IDoubleParameter));

      // Total power by chip and average channel power are bound as doubles here. The total power
      // by CDP register follows as a separate entry.
      m_sresTotalPowerByChip = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresTotalPowerByChip, typeof(IDoubleParameter));
      m_sresAvgChannelPower = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresAvgChannelPower, typeof(IDoubleParameter));

      // SresTDpch sits among the power registers but is bound as IIntParameter, so its cast
      // differs from its neighbours.
      m_sresTDpch = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresTDpch, typeof(IIntParameter));
      m_sresTotalPowerByCdp = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresTotalPowerByCdp, typeof(IDoubleParameter));
      m_sresTotalActivePower = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresTotalActivePower, typeof(IDoubleParameter));
      m_sresPilotPower = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresPilotPower, typeof(IDoubleParameter));
      m_sresMaxActivePower = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresMaxActivePower, typeof(IDoubleParameter));
      m_sresAvgActivePower = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresAvgActivePower, typeof(IDoubleParameter));
      m_sresMaxInactivePower = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresMaxInactivePower, typeof(IDoubleParameter));
      m_sresAvgInactivePower = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresAvgInactivePower, typeof(IDoubleParameter));
      // SresNumOfActiveChannel is a count and is bound as IIntParameter, unlike the double power
      // registers on either side.
      m_sresNumOfActiveChannel = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresNumOfActiveChannel, typeof(IIntParameter));
      m_sresPSchPower = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresPSchPower, typeof(IDoubleParameter));
      m_sresSSchPower = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresSSchPower, typeof(IDoubleParameter));
      m_sresDpcchPower = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpcchPower, typeof(IDoubleParameter));
      m_sresDpcchBetaNominal = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpcchBetaNominal, typeof(IDoubleParameter));
      m_sresDpcchBetaMeasured = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpcchBetaMeasured, typeof(IDoubleParameter));
      m_sresDpdchBetaNominal = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdchBetaNominal, typeof(IDoubleParameter));
      // The measured DPDCH beta registers are numbered Beta1 to Beta6, with one field per number.
      // The DPDCH code level and code index registers further down follow the same 1 to 6
      // numbering.
      m_sresDpdchBeta1Measured = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdchBeta1Measured, typeof(IDoubleParameter));
      m_sresDpdchBeta2Measured = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdchBeta2Measured, typeof(IDoubleParameter));
      m_sresDpdchBeta3Measured = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdchBeta3Measured, typeof(IDoubleParameter));
      m_sresDpdchBeta4Measured = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdchBeta4Measured, typeof(IDoubleParameter));
      m_sresDpdchBeta5Measured = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdchBeta5Measured, typeof(IDoubleParameter));
      m_sresDpdchBeta6Measured = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdchBeta6Measured, typeof(IDoubleParameter));
      m_sresIChanAvgActivePower = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresIChanAvgActivePower, typeof(IDoubleParameter));
      m_sresIChanMaxInactivePower = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresIChanMaxInactivePower, typeof(IDoubleParameter));
      m_sresQChanAvgActivePower = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresQChanAvgActivePower, typeof(IDoubleParameter));
      m_sresQChanMaxInactivePower = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresQChanMaxInactivePower, typeof(IDoubleParameter));
      m_sresHsDpcchBetaNominal = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresHsDpcchBetaNominal, typeof(IDoubleParameter));
      m_sresHsDpcchBetaMeasured = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresHsDpcchBetaMeasured, typeof(IDoubleParameter));

      // SresModScheme is bound as IIntParameter, while the ModScheme setting is an IEnumParameter.
      // The result value is a plain integer, not an enum member.
      m_sresModScheme = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresModScheme, typeof(IIntParameter));
      m_sresFirstSlotNumber = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresFirstSlotNumber, typeof(IIntParameter));
      m_sresChannelCde = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresChannelCde, typeof(IDoubleParameter));
      // SresDpcchSlotFormat is the integer form. The string register SresUplinkDpcchSlotFormatStr
      // is bound later as a separate field.
      m_sresDpcchSlotFormat = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpcchSlotFormat, typeof(IIntParameter));
      m_sresPrachPreambleSignature = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresPrachPreambleSignature, typeof(IIntParameter));

      // Checking scalar register in supporting instrument - Begin

      // DoubleParameter type
      m_sresEDpcchBetaNominal = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresEDpcchBetaNominal, typeof(IDoubleParameter));
      m_sresEDpcchBetaMeasured = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresEDpcchBetaMeasured, typeof(IDoubleParameter));
      m_sresEDpdch1IBetaMeasured = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresEDpdch1IBetaMeasured, typeof(IDoubleParameter));
      m_sresEDpdch1QBetaMeasured = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresEDpdch1QBetaMeasured, typeof(IDoubleParameter));
      m_sresEDpdch2IBetaMeasured = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresEDpdch2IBetaMeasured, typeof(IDoubleParameter));
      m_sresEDpdch2QBetaMeasured = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresEDpdch2QBetaMeasured, typeof(IDoubleParameter));
      // The constant is spelled SresDetectedPscrambleCode while the field uses PScramble. The
      // entry is bound as an IDoubleParameter.
      m_sresDetectedPScrambleCode = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDetectedPscrambleCode, typeof(IDoubleParameter));

      // IntParameter type
      m_sresHsDpcchCodeLevel = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresHsDpcchCodeLevel, typeof(IIntParameter));
      // The HS-DPCCH code is described by three registers: level and index as integers, and IQ
      // phase as a string, bound with IStringParameter.
      m_sresHsDpcchCodeIndex = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresHsDpcchCodeIndex, typeof(IIntParameter));

      // StringParameter type
      m_sresHsDpcchCodeIqPhase = (IStringParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresHsDpcchCodeIqPhase, typeof(IStringParameter));

      // SresMeasOffsetSlotIndex is an integer register separate from the SresMeasOffset result
      // bound near the end.
      m_sresMeasOffsetSlotIndex = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresMeasOffsetSlotIndex, typeof(IIntParameter));
      // The uplink DPCCH slot format string is kept alongside the integer SresDpcchSlotFormat
      // bound earlier, so the two fields come from different entries.
      m_sresUplinkDpcchSlotFormatStr = (IStringParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresUplinkDpcchSlotFormatStr, typeof(IStringParameter));
      m_sresIChanAvgInactivePower = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresIChanAvgInactivePower, typeof(IDoubleParameter));
      m_sresQChanAvgInactivePower = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresQChanAvgInactivePower, typeof(IDoubleParameter));

      // IntParameter type
      m_sresDpdch1CodeLevel = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdch1CodeLevel, typeof(IIntParameter));
      // Each DPDCH and E-DPDCH channel has a code level and code index pair, bound level first and
      // then index. Adding a channel means adding both fields and both NameStrings constants.
      m_sresDpdch1CodeIndex = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdch1CodeIndex, typeof(IIntParameter));
      m_sresDpdch2CodeLevel = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdch2CodeLevel, typeof(IIntParameter));
      m_sresDpdch2CodeIndex = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdch2CodeIndex, typeof(IIntParameter));
      m_sresDpdch3CodeLevel = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdch3CodeLevel, typeof(IIntParameter));
      m_sresDpdch3CodeIndex = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdch3CodeIndex, typeof(IIntParameter));
      m_sresDpdch4CodeLevel = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdch4CodeLevel, typeof(IIntParameter));
      m_sresDpdch4CodeIndex = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdch4CodeIndex, typeof(IIntParameter));
      m_sresDpdch5CodeLevel = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdch5CodeLevel, typeof(IIntParameter));
      m_sresDpdch5CodeIndex = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdch5CodeIndex, typeof(IIntParameter));
      m_sresDpdch6CodeLevel = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdch6CodeLevel, typeof(IIntParameter));
      m_sresDpdch6CodeIndex = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresDpdch6CodeIndex, typeof(IIntParameter));
      m_sresEDpdch1ICodeLevel = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresEDpdch1ICodeLevel, typeof(IIntParameter));
      m_sresEDpdch1ICodeIndex = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresEDpdch1ICodeIndex, typeof(IIntParameter));
      m_sresEDpdch1QCodeLevel = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresEDpdch1QCodeLevel, typeof(IIntParameter));
      m_sresEDpdch1QCodeIndex = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresEDpdch1QCodeIndex, typeof(IIntParameter));
      m_sresEDpdch2ICodeLevel = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresEDpdch2ICodeLevel, typeof(IIntParameter));
      m_sresEDpdch2ICodeIndex = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresEDpdch2ICodeIndex, typeof(IIntParameter));
      m_sresEDpdch2QCodeLevel = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresEDpdch2QCodeLevel, typeof(IIntParameter));
      m_sresEDpdch2QCodeIndex = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresEDpdch2QCodeIndex, typeof(IIntParameter));
      // SresFirstSlotNumberCh is its own entry, distinct from SresFirstSlotNumber bound earlier.
      m_sresFirstSlotNumberCh = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresFirstSlotNumberCh, typeof(IIntParameter));

      // SresNumPilotBits is an integer register.
      m_sresNumPilotBits = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresNumPilotBits, typeof(IIntParameter));

      // EnumParameter type
      m_sresChannelType = (IEnumParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresChannelType, typeof(IEnumParameter));

      // DoubleParameter type
      m_sresSampleRate = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresSampleRate, typeof(IDoubleParameter));

      // IntParameter type
      m_sresCodeLevel = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresCodeLevel, typeof(IIntParameter));
      // SresCodeLevel and SresCodeNumber are result registers distinct from the CodeNumber setting
      // bound near the top. The SresIqPart enum that follows is likewise separate from the
      // IqBranch setting.
      m_sresCodeNumber = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresCodeNumber, typeof(IIntParameter));

      // EnumParameter type
      m_sresIqPart = (IEnumParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresIqPart, typeof(IEnumParameter));

      // These result registers mirror the MeasOffset and MeasInterval settings but live in
      // different dictionary entries.
      m_sresMeasOffset = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresMeasOffset, typeof(IIntParameter));
      m_sresMeasInterval = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresMeasInterval, typeof(IIntParameter));
      // SresCodeDomainComposite is a boolean register, and its symbol rate is held in a separate
      // integer register.
      m_sresCodeDomainComposite = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresCodeDomainComposite, typeof(IBooleanParameter));
      m_sresCodeDomainCompositeSymbolRate = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SresCodeDomainCompositeSymbolRate, typeof(IIntParameter));
      // Checking scalar register in supporting instrument - End

      // Set the mode according to the PeakToMeanRatio and OptAttenMinClip
      m_peakToMeanRatio = DataDictionary["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter;
      // Both entries are read through the indexer with "as", so an entry of some other type leaves
      // its field null rather than throwing. The line below relies on that null check.
      m_optAttenMinClip = DataDictionary["Optimize Mechanical Atten Range"] as IEnumParameter;
      // The internal "_IsAutoAttenEnabled" flag is fetched so this method can write it.
      m_isAutoRangingEnabled = DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
      // The flag becomes true only when both the peak-to-mean ratio and the optimize mechanical
      // atten range fields are non-null. For example, if "Optimize Mechanical Atten Range" holds
      // something other than an IEnumParameter, the field is null and the flag is false. This line
      // has to follow the two lookups above. Because it writes the flag's Value, other code that
      // reads the same entry sees the result.
      m_isAutoRangingEnabled.Value = m_peakToMeanRatio != null && m_optAttenMinClip != null;

      // GetReferenceOfExtGains runs after every field above is bound and the auto-ranging flag is
      // written, and before the reference and input entries below are fetched.
      GetReferenceOfExtGains();

      // Internal/External Reference of the Input
      m_refOscSrc = DataDictionary.SafeGet<IEnumParameter>("Reference Oscillator");
      // The external frequency reference is a frequency parameter, paired with the "Reference
      // Oscillator" enum fetched just before it.
      m_refFreq = DataDictionary.SafeGet<IFrequencyParameter>("Ext. FreqRef");
      // RF signal input, input coupling and data source are enum entries looked up by literal
      // keys.
      m_rfSignalInput = DataDictionary.SafeGet<IEnumParameter>("RF Signal Input");
      m_inputCoupling = DataDictionary.SafeGet<IEnumParameter>("Input Coupling");
      // "DataSource" has no space, unlike the other literal keys, and must be written exactly as
      // the entry name.
      m_dataSource = DataDictionary.SafeGet<IEnumParameter>("DataSource");
    }
  }
}
