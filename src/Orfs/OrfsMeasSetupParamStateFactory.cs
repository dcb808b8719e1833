/*
 * Builds every Meas Setup setting of the ORFS measurement as a parameter object, gives it a
 * default and registers it both with this factory and in the data dictionary passed to the
 * constructor. The constructor runs five creation steps in a fixed order, and each step also
 * stores every object it makes in a field, so the factory, the fields and the dictionary share the
 * same instances. Small helpers cover the repeated shapes: plain values with a default, column
 * elements that carry only a range, capped custom lists and fixed-size arrays, all of which end in
 * Register. Enumerations are built inline, and all but one start at their enum's zero value.
 */
using System;
using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using static BriroDor.MAC.Orfs;

namespace BriroDor.Measurements.Orfs
{
    using MeasType = BriroDor.MAC.Orfs.MeasType;
    using MeasMethod = BriroDor.MAC.Orfs.MeasMethod;
    using ModAvgTypeLogBts = BriroDor.Data.ModAvgTypeLogBts;
    using ModAvgTypeLogMs = BriroDor.Graph.ModAvgTypeLogMs;

    /// <summary>
    /// Creates the Meas Setup parameters of the ORFS measurement: measurement type and method,
    /// offset list, averaging, the swept modulation and transient RBWs, the custom offset tables,
    /// the advanced settings (reference power averaging, average methods, DTD frequency,
    /// transient capture), the reference power settings and the multi-carrier limit exceptions.
    /// None of them has a remote command string in the measurement, so they are only keyed; the
    /// custom offset lists get their LIST commands from OrfsMeasurement.AddScpi.
    /// </summary>
    [DesignerCategory("")]
    public class OrfsMeasSetupParamStateFactory : StateFactoryBase
    {
        #region Data Members

        /// <summary>
        /// Each field refers to the very object registered under its key, so a change made through
        /// the dictionary shows here as well.
        /// </summary>
        private IEnumParameter<MeasType> m_measType;
        private IEnumParameter<MeasMethod> m_measMethod;
        private IEnumParameter<OrfsMeasurement.ModulationMethod> m_modMethod;
        private IEnumParameter<MultiOffsetFreqencyList> m_multiOffsetFreqList;
        private IFrequencyParameter m_singleOffsetFreq;
        private IBooleanParameter m_widebandNoise;
        private IBooleanParameter m_fastAverage;
        private IBooleanParameter m_fastPeakDet;

        /// <summary>
        /// The average count starts at 0 with averaging off; no range bounds the count here.
        /// </summary>
        private IIntParameter m_orfsAverageNumber;
        private IBooleanParameter m_orfsAverageState;
        private IDoubleParameter m_orfsAveragePercentage;

        private IFrequencyParameter m_modCarrierRbw;
        private IBooleanParameter m_modCarrierRbwAuto;
        private IFrequencyParameter m_modCloseOffsetRbw;
        private IFrequencyParameter m_modFarOffsetRbw;
        private IFrequencyParameter m_modFar2OffsetRbw;
        private IFrequencyParameter m_transCarrierRbw;
        private IFrequencyParameter m_transCloseOffsetRbw;
        private IFrequencyParameter m_transFarOffsetRbw;
        private IFrequencyParameter m_txBandExtensionForMC;
        private IIntParameter m_phaseNoiseOption;

        /// <summary>
        /// Column elements carry only a minimum and a maximum; no default is set on them.
        /// </summary>
        private IFrequencyParameter m_customModOffsetFreq;
        private IFrequencyParameter m_customModResBw;
        private IRelativeAmplitudeParameter m_customModRelLimit;
        private IRelativeAmplitudeParameter m_customModAbsLimit;
        private IFrequencyParameter m_customTransOffsetFreq;
        private IFrequencyParameter m_customTransResBw;
        private IRelativeAmplitudeParameter m_customTransRelLimit;
        private IRelativeAmplitudeParameter m_customTransAbsLimit;

        /// <summary>
        /// Each list column starts empty and may grow to NUM_OF_SCPI_TRACES entries. The modulation
        /// and transient tables have the same six columns: frequency, state, RBW, relative limit,
        /// absolute limit and apply.
        /// </summary>
        private IListParameter m_customModFreqList;
        private IListParameter m_customModStateList;
        private IListParameter m_customModResBwList;
        private IListParameter m_customModRelLimList;
        private IListParameter m_customModAbsLimList;
        private IListParameter m_customModApplyList;
        private IListParameter m_customTransFreqList;
        private IListParameter m_customTransStateList;
        private IListParameter m_customTransResBwList;
        private IListParameter m_customTransRelLimList;
        private IListParameter m_customTransAbsLimList;
        private IListParameter m_customTransApplyList;

        /// <summary>
        /// Arrays are sized to NUM_OF_SCPI_TRACES when created, however many entries the lists
        /// hold.
        /// </summary>
        private IFrequencyParameterArray m_customModFreqArray;
        private IBooleanParameterArray m_customModStateArray;
        private IFrequencyParameterArray m_customModResBwArray;
        private IRelativeAmplitudeParameterArray m_customModRelLimArray;
        private IRelativeAmplitudeParameterArray m_customModAbsLimArray;
        private IEnumParameterArray m_customModApplyArray;
        private IFrequencyParameterArray m_customTransFreqArray;
        private IBooleanParameterArray m_customTransStateArray;
        private IFrequencyParameterArray m_customTransResBwArray;
        private IRelativeAmplitudeParameterArray m_customTransRelLimArray;
        private IRelativeAmplitudeParameterArray m_customTransAbsLimArray;
        private IEnumParameterArray m_customTransApplyArray;

        /// <summary>
        /// The reference power count defaults to 10 while its state defaults to off.
        /// </summary>
        private IIntParameter m_refPowerAverage;
        private IBooleanParameter m_refPowerAverageState;
        private IEnumParameter<ModAverage> m_modAverageMethod;
        private IEnumParameter<ModAverage> m_transAverageMethod;
        private IEnumParameter<ModAvgTypeLogBts> m_modAvgMethodTypeLogBts;
        private IEnumParameter<ModAvgTypeLogMs> m_modAvgMethodTypeLogMs;
        private IFrequencyParameter m_minFreqUsingDtd;
        private IIntParameter m_transCaptureTime;
        private IEnumParameter<OrfsMeasurement.T0Detect> m_t0Detect;

        /// <summary>
        /// Both reference powers default to 0.0, with their auto flags off.
        /// </summary>
        private IEnumParameter<PowRefCarrierType> m_pwrRefCarrierType;
        private IAmplitudeParameter m_modRefPower;
        private IBooleanParameter m_modRefPowerAuto;
        private IAmplitudeParameter m_transRefPower;
        private IBooleanParameter m_transRefPowerAuto;
        private IEnumParameter<TransRefPowerType> m_transRefPowerType;

        /// <summary>
        /// Limit exception settings; the two frequency lists among them have no length cap.
        /// </summary>
        private IBooleanParameter m_multiCarrierLimitException;
        private IEnumParameter<TestLimitExceptionType> m_testLimitExceptionType;
        private IBooleanParameter m_multiCarrierLimitExceptionCutOff;
        private IListParameter m_limitedCustomOffsetList;
        private IListParameter m_customExceptionBandList;
        private IIntParameter m_orderOfIntermodProducts;
        private IEnumParameter<NonContiguousRegion> m_nonContiguousRegion;

        #endregion

        /// <summary>
        /// The measurement node and its alias are taken like the other ORFS factories take them;
        /// no parameter of this factory has a command of its own under them.
        /// </summary>
        public OrfsMeasSetupParamStateFactory(string measNode, string measAliasNode, IDataDictionary dic)
            : base("OrfsMeasSetupParamStateFactory")
        {
            // Everything is created in the constructor, so all parameters exist and are in the
            // dictionary once construction ends.
            CreateDataObjects(dic);
        }

        private void CreateDataObjects(IDataDictionary data)
        {
            // No step reads what an earlier one made, so this order only decides the order in
            // which parameters are added to the factory.
            CreateMeasurementDataObjects(data);
            CreateRbwDataObjects(data);
            CreateCustomOffsetDataObjects(data);
            CreateAdvancedDataObjects(data);
            CreateLimitExceptionDataObjects(data);
        }

        /// <summary>
        /// Measurement type and method, the modulation method that SelectModulationMethodDepInfo
        /// keeps in step with the method, the offset list, the single offset and the averaging.
        /// </summary>
        private void CreateMeasurementDataObjects(IDataDictionary data)
        {
            // MeasType alone starts at a named member; the other enums in this file start at
            // default(T), their zero value, whichever member that is.
            EnumParameter<MeasType> measType = new EnumParameter<MeasType>(true);
            measType.DefaultValue = MeasType.ModAndTxSpectrum;
            // Value is set from DefaultValue so the parameter starts at its default; every
            // creation in this file follows the same pattern.
            measType.Value = measType.DefaultValue;
            m_measType = measType;
            Register(data, measType, OrfsNameStrings.MeasType);

            EnumParameter<MeasMethod> measMethod = new EnumParameter<MeasMethod>(true);
            measMethod.DefaultValue = default(MeasMethod);
            measMethod.Value = measMethod.DefaultValue;
            m_measMethod = measMethod;
            Register(data, measMethod, OrfsNameStrings.MeasMethod);

            EnumParameter<OrfsMeasurement.ModulationMethod> modMethod = new EnumParameter<OrfsMeasurement.ModulationMethod>(true);
            modMethod.DefaultValue = default(OrfsMeasurement.ModulationMethod);
            modMethod.Value = modMethod.DefaultValue;
            m_modMethod = modMethod;
            Register(data, modMethod, OrfsNameStrings.ModulationMethod);

            // The multi-offset list choice starts at the enum's zero member.
            EnumParameter<MultiOffsetFreqencyList> multiOffsetFreqList = new EnumParameter<MultiOffsetFreqencyList>(true);
            multiOffsetFreqList.DefaultValue = default(MultiOffsetFreqencyList);
            multiOffsetFreqList.Value = multiOffsetFreqList.DefaultValue;
            m_multiOffsetFreqList = multiOffsetFreqList;
            Register(data, multiOffsetFreqList, OrfsNameStrings.MultiOffsetFreqList);

            // A negative offset is the lower side (OrfsMeasurement looks it up in the lower
            // exception table), so the offset has no range here.
            m_singleOffsetFreq = CreateFrequency(data, OrfsNameStrings.SingleOffsetFreq, 0.0);

            // Wideband noise, fast averaging and fast peak detection all start off, because
            // CreateBoolean gives every flag false.
            m_widebandNoise = CreateBoolean(data, OrfsNameStrings.WidebandNoise);
            m_fastAverage = CreateBoolean(data, OrfsNameStrings.FastAverage);
            m_fastPeakDet = CreateBoolean(data, OrfsNameStrings.FastPeakDet);

            // Zero averages by default, with no minimum or maximum set.
            m_orfsAverageNumber = CreateInt(data, OrfsNameStrings.OrfsAverageNumber, 0);
            m_orfsAverageState = CreateBoolean(data, OrfsNameStrings.OrfsAverageState);

            // The averaging progress the engine reports back.
            DoubleParameter orfsAveragePercentage = new DoubleParameter();
            // The averaging progress starts at 0.0 and has no range set.
            orfsAveragePercentage.DefaultValue = 0.0;
            orfsAveragePercentage.Value = orfsAveragePercentage.DefaultValue;
            m_orfsAveragePercentage = orfsAveragePercentage;
            Register(data, orfsAveragePercentage, OrfsNameStrings.OrfsAveragePercentage);
        }

        /// <summary>
        /// Swept modulation and transient RBWs, the multi-carrier Tx band extension and the phase
        /// noise option the engine is given.
        /// </summary>
        private void CreateRbwDataObjects(IDataDictionary data)
        {
            // 30 kHz is the carrier RBW ModCarrierRbwDepInfo sets while the auto flag is on
            // (REFERENCE_RBW_1).
            m_modCarrierRbw = CreateFrequency(data, OrfsNameStrings.ModCarrierRbw, OrfsMeasurement.REFERENCE_RBW_1);
            // Starts off like every flag made by CreateBoolean, while the carrier RBW above
            // already starts at REFERENCE_RBW_1.
            m_modCarrierRbwAuto = CreateBoolean(data, OrfsNameStrings.ModCarrierRbwAuto);
            // The remaining modulation and transient RBWs start at 0 Hz, with no range set.
            m_modCloseOffsetRbw = CreateFrequency(data, OrfsNameStrings.ModCloseOffsetRbw, 0.0);
            m_modFarOffsetRbw = CreateFrequency(data, OrfsNameStrings.ModFarOffsetRbw, 0.0);
            m_modFar2OffsetRbw = CreateFrequency(data, OrfsNameStrings.ModFar2OffsetRbw, 0.0);
            m_transCarrierRbw = CreateFrequency(data, OrfsNameStrings.TransCarrierRbw, 0.0);
            m_transCloseOffsetRbw = CreateFrequency(data, OrfsNameStrings.TransCloseOffsetRbw, 0.0);
            m_transFarOffsetRbw = CreateFrequency(data, OrfsNameStrings.TransFarOffsetRbw, 0.0);
            // The multi-carrier Tx band extension also starts at 0 Hz.
            m_txBandExtensionForMC = CreateFrequency(data, OrfsNameStrings.BandExtensionForMC, 0.0);

            // Keyed by this literal text, spaces included, rather than by an OrfsNameStrings
            // constant, so any lookup must use exactly the same string.
            m_phaseNoiseOption = CreateInt(data, "Phase Noise Opt", 0);
        }

        /// <summary>
        /// The custom offset tables: one element parameter per column that gives the column's range
        /// (the range the LIST commands and the list dependencies check against), the parallel
        /// lists the LIST commands set, and the arrays of NUM_OF_SCPI_TRACES elements the lists are
        /// mirrored into.
        /// </summary>
        private void CreateCustomOffsetDataObjects(IDataDictionary data)
        {
            // The ranges the MIN and MAX queries of the LIST commands report: offsets 0 Hz to
            // 12 MHz, RBWs 1 kHz to 5 MHz, limits -200 to 200.
            m_customModOffsetFreq = CreateFrequencyElement(data, OrfsNameStrings.CustomModOffsetFreq, 0.0, 12.0e6);
            // A 500 Hz entry falls below this column's lower bound, while a 1 MHz entry lies
            // inside it.
            m_customModResBw = CreateFrequencyElement(data, OrfsNameStrings.CustomModResBw, 1000.0, 5.0e6);
            // The relative and absolute limit columns both come from CreateLimitElement and so
            // share one pair of bounds.
            m_customModRelLimit = CreateLimitElement(data, OrfsNameStrings.CustomModRelLimit);
            m_customModAbsLimit = CreateLimitElement(data, OrfsNameStrings.CustomModAbsLimit);
            // The transient columns repeat the modulation ranges one for one.
            m_customTransOffsetFreq = CreateFrequencyElement(data, OrfsNameStrings.CustomTransOffsetFreq, 0.0, 12.0e6);
            m_customTransResBw = CreateFrequencyElement(data, OrfsNameStrings.CustomTransResBw, 1000.0, 5.0e6);
            m_customTransRelLimit = CreateLimitElement(data, OrfsNameStrings.CustomTransRelLimit);
            m_customTransAbsLimit = CreateLimitElement(data, OrfsNameStrings.CustomTransAbsLimit);

            // Each list gets an element prototype and an empty array of matching type: double for
            // frequencies and limits, bool for states.
            m_customModFreqList = CreateCustomList(data, OrfsNameStrings.CustomModFreqList, new FrequencyParameter(), new double[0]);
            m_customModStateList = CreateCustomList(data, OrfsNameStrings.CustomModStateList, new BooleanParameter(), new bool[0]);
            m_customModResBwList = CreateCustomList(data, OrfsNameStrings.CustomModResBwList, new FrequencyParameter(), new double[0]);
            m_customModRelLimList = CreateCustomList(data, OrfsNameStrings.CustomModRelLimList, new RelativeAmplitudeParameter(), new double[0]);
            m_customModAbsLimList = CreateCustomList(data, OrfsNameStrings.CustomModAbsLimList, new RelativeAmplitudeParameter(), new double[0]);
            // The apply columns use the ApplyLevelOffset enum both as element type and as the type
            // of their empty default array.
            m_customModApplyList = CreateCustomList(data, OrfsNameStrings.CustomModApplyList,
                new EnumParameter<OrfsMeasurement.ApplyLevelOffset>(true), new OrfsMeasurement.ApplyLevelOffset[0]);
            m_customTransFreqList = CreateCustomList(data, OrfsNameStrings.CustomTransFreqList, new FrequencyParameter(), new double[0]);
            m_customTransStateList = CreateCustomList(data, OrfsNameStrings.CustomTransStateList, new BooleanParameter(), new bool[0]);
            m_customTransResBwList = CreateCustomList(data, OrfsNameStrings.CustomTransResBwList, new FrequencyParameter(), new double[0]);
            m_customTransRelLimList = CreateCustomList(data, OrfsNameStrings.CustomTransRelLimList, new RelativeAmplitudeParameter(), new double[0]);
            m_customTransAbsLimList = CreateCustomList(data, OrfsNameStrings.CustomTransAbsLimList, new RelativeAmplitudeParameter(), new double[0]);
            m_customTransApplyList = CreateCustomList(data, OrfsNameStrings.CustomTransApplyList,
                new EnumParameter<OrfsMeasurement.ApplyLevelOffset>(true), new OrfsMeasurement.ApplyLevelOffset[0]);

            // List and array are separate objects under separate keys, and nothing in this factory
            // copies one into the other.
            m_customModFreqArray = RegisterArray(data, new FrequencyParameterArray(), OrfsNameStrings.CustomModFreqArray);
            m_customModStateArray = RegisterArray(data, new BooleanParameterArray(), OrfsNameStrings.CustomModStateArray);
            m_customModResBwArray = RegisterArray(data, new FrequencyParameterArray(), OrfsNameStrings.CustomModResBWArray);
            m_customModRelLimArray = RegisterArray(data, new RelativeAmplitudeParameterArray(), OrfsNameStrings.CustomModRelLimArray);
            m_customModAbsLimArray = RegisterArray(data, new RelativeAmplitudeParameterArray(), OrfsNameStrings.CustomModAbsLimArray);
            // Enum arrays come from EasyCreateEnumParameterArray, which is given
            // default(ApplyLevelOffset), the enum's zero member, as the element default.
            m_customModApplyArray = RegisterArray(data,
                EnumParameterArray<OrfsMeasurement.ApplyLevelOffset>.EasyCreateEnumParameterArray(default(OrfsMeasurement.ApplyLevelOffset)),
                OrfsNameStrings.CustomModApplyArray);
            m_customTransFreqArray = RegisterArray(data, new FrequencyParameterArray(), OrfsNameStrings.CustomTransFreqArray);
            m_customTransStateArray = RegisterArray(data, new BooleanParameterArray(), OrfsNameStrings.CustomTransStateArray);
            m_customTransResBwArray = RegisterArray(data, new FrequencyParameterArray(), OrfsNameStrings.CustomTransResBWArray);
            m_customTransRelLimArray = RegisterArray(data, new RelativeAmplitudeParameterArray(), OrfsNameStrings.CustomTransRelLimArray);
            m_customTransAbsLimArray = RegisterArray(data, new RelativeAmplitudeParameterArray(), OrfsNameStrings.CustomTransAbsLimArray);
            m_customTransApplyArray = RegisterArray(data,
                EnumParameterArray<OrfsMeasurement.ApplyLevelOffset>.EasyCreateEnumParameterArray(default(OrfsMeasurement.ApplyLevelOffset)),
                OrfsNameStrings.CustomTransApplyArray);
        }

        /// <summary>
        /// Reference power averaging, the modulation and transient average methods (the log
        /// methods are kept apart for BTS and MS), the DTD frequency, the transient capture and
        /// the T0 detection.
        /// </summary>
        private void CreateAdvancedDataObjects(IDataDictionary data)
        {
            // 10 is the count RefPowerAverageDepInfo sets while the averaging state is on.
            m_refPowerAverage = CreateInt(data, OrfsNameStrings.RefPowerAveraqge, 10);
            // Starts off; the count above keeps its default of 10 either way.
            m_refPowerAverageState = CreateBoolean(data, OrfsNameStrings.RefPowerAverageState);

            // The modulation and transient average methods share the ModAverage enum but are
            // separate parameters, so each can be set on its own.
            EnumParameter<ModAverage> modAverageMethod = new EnumParameter<ModAverage>(true);
            modAverageMethod.DefaultValue = default(ModAverage);
            modAverageMethod.Value = modAverageMethod.DefaultValue;
            m_modAverageMethod = modAverageMethod;
            Register(data, modAverageMethod, OrfsNameStrings.ModAverageMethod);

            EnumParameter<ModAverage> transAverageMethod = new EnumParameter<ModAverage>(true);
            transAverageMethod.DefaultValue = default(ModAverage);
            transAverageMethod.Value = transAverageMethod.DefaultValue;
            m_transAverageMethod = transAverageMethod;
            Register(data, transAverageMethod, OrfsNameStrings.TransAverageMethod);

            // The BTS and MS log types are different enums reached through the using aliases at
            // the top, so their members and zero defaults need not match.
            EnumParameter<ModAvgTypeLogBts> modAvgMethodTypeLogBts = new EnumParameter<ModAvgTypeLogBts>(true);
            modAvgMethodTypeLogBts.DefaultValue = default(ModAvgTypeLogBts);
            modAvgMethodTypeLogBts.Value = modAvgMethodTypeLogBts.DefaultValue;
            m_modAvgMethodTypeLogBts = modAvgMethodTypeLogBts;
            Register(data, modAvgMethodTypeLogBts, OrfsNameStrings.ModAvgMethodTypeLogBts);

            EnumParameter<ModAvgTypeLogMs> modAvgMethodTypeLogMs = new EnumParameter<ModAvgTypeLogMs>(true);
            modAvgMethodTypeLogMs.DefaultValue = default(ModAvgTypeLogMs);
            modAvgMethodTypeLogMs.Value = modAvgMethodTypeLogMs.DefaultValue;
            m_modAvgMethodTypeLogMs = modAvgMethodTypeLogMs;
            Register(data, modAvgMethodTypeLogMs, OrfsNameStrings.ModAvgMethodTypeLogMs);

            // The minimum frequency for DTD starts at 0 Hz, with no range set.
            m_minFreqUsingDtd = CreateFrequency(data, OrfsNameStrings.MinFreqUsingDtd, 0.0);
            // The transient capture time is a plain integer starting at 0; neither a unit nor
            // bounds are set here.
            m_transCaptureTime = CreateInt(data, OrfsNameStrings.TransCaptureTime, 0);

            // T0 detection starts at the enum's zero member.
            EnumParameter<OrfsMeasurement.T0Detect> t0Detect = new EnumParameter<OrfsMeasurement.T0Detect>(true);
            t0Detect.DefaultValue = default(OrfsMeasurement.T0Detect);
            t0Detect.Value = t0Detect.DefaultValue;
            m_t0Detect = t0Detect;
            Register(data, t0Detect, OrfsNameStrings.T0Detect);
        }

        /// <summary>
        /// Reference power settings (a user value turns its auto flag off, ModRefPwrDepInfo and
        /// TransRefPwrDepInfo), the multi-carrier limit exception rules, the jammer offset and
        /// exception band lists (frequencies; their dependencies only warn past the count the
        /// carriers allow), the intermod order and the non-contiguous region.
        /// </summary>
        private void CreateLimitExceptionDataObjects(IDataDictionary data)
        {
            // The reference carrier type starts at the enum's zero member.
            EnumParameter<PowRefCarrierType> pwrRefCarrierType = new EnumParameter<PowRefCarrierType>(true);
            pwrRefCarrierType.DefaultValue = default(PowRefCarrierType);
            pwrRefCarrierType.Value = pwrRefCarrierType.DefaultValue;
            m_pwrRefCarrierType = pwrRefCarrierType;
            Register(data, pwrRefCarrierType, OrfsNameStrings.PowRefCarrierType);

            // The reference powers start at 0.0 with no range, and their auto flags start off.
            m_modRefPower = CreateAmplitude(data, OrfsNameStrings.ModRefPower);
            m_modRefPowerAuto = CreateBoolean(data, OrfsNameStrings.ModRefPowerAuto);
            m_transRefPower = CreateAmplitude(data, OrfsNameStrings.TransRefPower);
            m_transRefPowerAuto = CreateBoolean(data, OrfsNameStrings.TransRefPowerAuto);

            // Only the transient side has a reference power type parameter; the modulation side
            // has none.
            EnumParameter<TransRefPowerType> transRefPowerType = new EnumParameter<TransRefPowerType>(true);
            transRefPowerType.DefaultValue = default(TransRefPowerType);
            transRefPowerType.Value = transRefPowerType.DefaultValue;
            m_transRefPowerType = transRefPowerType;
            Register(data, transRefPowerType, OrfsNameStrings.TransRefPowerType);

            // The multi-carrier limit exception and its cut-off both start off.
            m_multiCarrierLimitException = CreateBoolean(data, OrfsNameStrings.MultiCarrierLimitException);

            // The exception type starts at its enum's zero member.
            EnumParameter<TestLimitExceptionType> testLimitExceptionType = new EnumParameter<TestLimitExceptionType>(true);
            testLimitExceptionType.DefaultValue = default(TestLimitExceptionType);
            testLimitExceptionType.Value = testLimitExceptionType.DefaultValue;
            m_testLimitExceptionType = testLimitExceptionType;
            Register(data, testLimitExceptionType, OrfsNameStrings.TestLimitExceptionType);

            m_multiCarrierLimitExceptionCutOff = CreateBoolean(data, OrfsNameStrings.MultiCarrierLimitExceptionCutOff);

            // Built inline instead of through CreateCustomList, so no MaxLength is set and the
            // list can hold more than NUM_OF_SCPI_TRACES entries.
            ListParameter limitedCustomOffsetList = new ListParameter(new FrequencyParameter());
            // The empty default is given as a double array to match the frequency element.
            limitedCustomOffsetList.DefaultValue = new ListValue(new double[0]);
            limitedCustomOffsetList.Value = limitedCustomOffsetList.DefaultValue;
            m_limitedCustomOffsetList = limitedCustomOffsetList;
            Register(data, limitedCustomOffsetList, OrfsNameStrings.LimitedCustomOffsetList);

            // Same shape as the jammer offset list: frequency elements, empty at the start, no
            // length cap.
            ListParameter customExceptionBandList = new ListParameter(new FrequencyParameter());
            customExceptionBandList.DefaultValue = new ListValue(new double[0]);
            customExceptionBandList.Value = customExceptionBandList.DefaultValue;
            m_customExceptionBandList = customExceptionBandList;
            Register(data, customExceptionBandList, OrfsNameStrings.CustomExceptionBandList);

            // Only odd orders count (OrderOfIntermodProductsDepInfo); 3 and up adds the third
            // order products, 5 and up the fifth order ones (InterModFreqArrayDepInfo).
            m_orderOfIntermodProducts = CreateInt(data, OrfsNameStrings.OrderOfIntermodProducts, 0);

            // The non-contiguous region starts at the enum's zero member.
            EnumParameter<NonContiguousRegion> nonContiguousRegion = new EnumParameter<NonContiguousRegion>(true);
            nonContiguousRegion.DefaultValue = default(NonContiguousRegion);
            nonContiguousRegion.Value = nonContiguousRegion.DefaultValue;
            m_nonContiguousRegion = nonContiguousRegion;
            Register(data, nonContiguousRegion, OrfsNameStrings.NonContiguousRegion);
        }

        /// <summary>
        /// Every flag starts false, so a flag meant to start on has to be set after creation.
        /// </summary>
        private IBooleanParameter CreateBoolean(IDataDictionary data, string key)
        {
            BooleanParameter parameter = new BooleanParameter();
            parameter.DefaultValue = false;
            parameter.Value = parameter.DefaultValue;
            Register(data, parameter, key);
            return parameter;
        }

        /// <summary>
        /// Sets only the default and the value, with no MinValue or MaxValue, so the parameter type
        /// alone decides what is accepted.
        /// </summary>
        private IIntParameter CreateInt(IDataDictionary data, string key, int defaultValue)
        {
            IntParameter parameter = new IntParameter();
            parameter.DefaultValue = defaultValue;
            parameter.Value = parameter.DefaultValue;
            Register(data, parameter, key);
            return parameter;
        }

        /// <summary>
        /// Works like CreateInt for frequencies: a default and no bounds.
        /// </summary>
        private IFrequencyParameter CreateFrequency(IDataDictionary data, string key, double defaultValue)
        {
            FrequencyParameter parameter = new FrequencyParameter();
            parameter.DefaultValue = defaultValue;
            parameter.Value = parameter.DefaultValue;
            Register(data, parameter, key);
            return parameter;
        }

        /// <summary>
        /// The default is fixed at 0.0 for every amplitude made here.
        /// </summary>
        private IAmplitudeParameter CreateAmplitude(IDataDictionary data, string key)
        {
            AmplitudeParameter parameter = new AmplitudeParameter();
            parameter.DefaultValue = 0.0;
            parameter.Value = parameter.DefaultValue;
            Register(data, parameter, key);
            return parameter;
        }

        /// <summary>
        /// A column's range holder; its value is not read.
        /// </summary>
        private IFrequencyParameter CreateFrequencyElement(IDataDictionary data, string key, double minValue, double maxValue)
        {
            FrequencyParameter parameter = new FrequencyParameter();
            // Only the bounds are set; default and value stay as FrequencyParameter starts them.
            parameter.MinValue = minValue;
            parameter.MaxValue = maxValue;
            Register(data, parameter, key);
            return parameter;
        }

        private IRelativeAmplitudeParameter CreateLimitElement(IDataDictionary data, string key)
        {
            // Every limit column gets the same fixed bounds and no default.
            RelativeAmplitudeParameter parameter = new RelativeAmplitudeParameter();
            parameter.MinValue = -200.0;
            parameter.MaxValue = 200.0;
            Register(data, parameter, key);
            return parameter;
        }

        /// <summary>
        /// A custom table column: empty, and at most NUM_OF_SCPI_TRACES entries, the length the
        /// list dependencies check it against.
        /// </summary>
        private IListParameter CreateCustomList(IDataDictionary data, string key, IParameter elementType, Array defaultValues)
        {
            ListParameter list = new ListParameter(elementType);
            // The cap matches the Size that RegisterArray gives each array, so a full list fits
            // its array one entry to one element.
            list.MaxLength = OrfsMeasurement.NUM_OF_SCPI_TRACES;
            // The default wraps the typed empty array the caller passes in a ListValue.
            list.DefaultValue = new ListValue(defaultValues);
            list.Value = list.DefaultValue;
            Register(data, list, key);
            return list;
        }

        /// <summary>
        /// Constrained to ISetting so Register accepts the array and to IParameterArray so Size can
        /// be set; returning the same typed object lets each field keep its specific interface.
        /// </summary>
        private TArray RegisterArray<TArray>(IDataDictionary data, TArray array, string key) where TArray : ISetting, IParameterArray
        {
            // Size is set before the array is stored, so anything that finds the array in the
            // dictionary sees its full length.
            array.Size = OrfsMeasurement.NUM_OF_SCPI_TRACES;
            Register(data, array, key);
            return array;
        }

        /// <summary>
        /// Keys the parameter, keeps it in this factory and stores it in the data dictionary under
        /// its key, where the measurement and its dependencies find it.
        /// </summary>
        private void Register(IDataDictionary data, ISetting parameter, string key)
        {
            parameter.Key = key;
            // Marks the parameter with SaveRecallType.State, so every parameter of this factory is
            // saved and recalled as part of the state.
            parameter.SaveRecallType = SaveRecallType.State;
            // Added to the factory whether or not a dictionary is given.
            Add(parameter);
            // With a null dictionary the parameters still exist in the factory and its fields, but
            // none can be found by key.
            if (data != null)
            {
                // Stored under the same key the parameter carries, so its Key and its dictionary
                // entry agree.
                data[key] = parameter;
            }
        }
    }
}
