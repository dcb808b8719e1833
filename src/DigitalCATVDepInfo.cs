/*
 * Dependency objects for digital CATV settings that tie the radio standard, demodulation type and
 * symbol rate together. A change handled by DigitalCATVRadioStdDepInfo picks a default demod type
 * and, when the symbol-rate auto flag is set, a standard symbol rate. DigitalCATVDemodTypeDepInfo
 * applies the same rate table keyed on demod type and corrects demod types that the standard or
 * the licence do not allow, and DigitalCATVSymbolRateAutoDepInfo fills in the rate while auto is
 * on. FirstChange on the symbol-rate and center-frequency-step objects clears the matching auto
 * flag. DigitalCATVRestartDepInfo aborts and restarts the measurement, with radio standard, symbol
 * rate, demod type and center frequency as its superiors.
 */
using System;

using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.Interfaces;
using BriroDor.Measurement;
using BriroDor.PlatformDatabase;

using DR = Common.DR;

namespace BriroDor.Measurements
{
    #region Digital CATV
    #region Dependencies

    /// <summary>
    /// No superiors are passed here; demod type and symbol rate both list this type as a superior.
    /// </summary>
    public class DigitalCATVRadioStdDepInfo : DR.DataObjDepInfo
    {
        /// <summary>
        /// The governed standard plus the demod type, auto flag and rate that FirstChange writes.
        /// </summary>
        IEnumParameter m_radioStd;
        IEnumParameter m_demodType;
        IBooleanParameter m_symbolRateState;
        IDoubleParameter m_symbolRate;
        /// <summary>
        /// All four handles come from SafeGet on the same dictionary, and the base receives the
        /// standard as the governed object.
        /// </summary>
        public DigitalCATVRadioStdDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Radio Std"), data)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_demodType = data.SafeGet<IEnumParameter>("Demod Type");
            m_symbolRateState = data.SafeGet<IBooleanParameter>("Symbol Rate State");
            m_symbolRate = data.SafeGet<IDoubleParameter>("Symbol Rate");
        }

        /// <summary>
        /// Resets the demod type for the standard, then sets the rate only if auto is on; with auto
        /// off the rate is left as entered.
        /// </summary>
        public override void FirstChange()
        {
            DR.DependencyInfo instigator = _dependencyResolver.Instigator;

            // A standard other than J83A, J83B and J83C matches no case and changes nothing.
            switch ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value)
            {
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83A:
                    // J83A defaults to QAM16 and takes 6.9E6 as its auto rate.
                    m_demodType.Value = DigitalCATVModeParamStateFactory.enumDemodType.QAM16;
                    if (m_symbolRateState.Value.Equals(true))
                    {
                        m_symbolRate.Value = 6.9E6;
                        m_symbolRateState.Value = true;
                    }
                        
                    break;

                case DigitalCATVModeParamStateFactory.enumRadioStd.J83B:
                    // J83B defaults to QAM64, and the demod checks below read the parameter after
                    // this write, so with QAM64 read back the rate becomes 5.056941E6.
                    m_demodType.Value = DigitalCATVModeParamStateFactory.enumDemodType.QAM64;
                    if (m_symbolRateState.Value.Equals(true))
                    {
                        // The QAM256 and QAM1024 branches give 5.360537E6, but they are reached
                        // only if the demod type reads back as something other than the QAM64
                        // written above.
                        if ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.QAM64)
                            m_symbolRate.Value = 5.056941E6;
                        else if ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.QAM256)
                            m_symbolRate.Value = 5.360537E+6;
                        else if ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.QAM1024)
                            m_symbolRate.Value = 5.360537E+6;
                        m_symbolRateState.Value = true;
                    }
                    break;

                case DigitalCATVModeParamStateFactory.enumRadioStd.J83C:
                    // J83C defaults to QAM64 and always gets 5.274E6 when auto is on, whatever the
                    // demod type.
                    m_demodType.Value = DigitalCATVModeParamStateFactory.enumDemodType.QAM64;
                    if (m_symbolRateState.Value.Equals(true))
                    {
                        m_symbolRate.Value = 5.274E6;
                        m_symbolRateState.Value = true;
                    }
                    break;
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            DR.DependencyInfo instigator = _dependencyResolver.Instigator;
        }
    }

    /// <summary>
    /// Governs the symbol rate itself.
    /// </summary>
    public class DigitalCATVSymbolRateDepInfo : DR.DataObjDepInfo
    {
        IEnumParameter m_radioStd;
        IEnumParameter m_demodType;
        IBooleanParameter m_symbolRateState;
        IDoubleParameter m_symbolRate;

        /// <summary>
        /// These are the three inputs that the rate table reads: standard, demod type and the auto
        /// flag's object.
        /// </summary>
        private static Type[] m_superiors = { typeof(DigitalCATVRadioStdDepInfo),
                                                typeof(DigitalCATVDemodTypeDepInfo),
                                                typeof(DigitalCATVSymbolRateAutoDepInfo)};
        public DigitalCATVSymbolRateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("Symbol Rate"), data, m_superiors)
    {
            m_radioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_demodType = data.SafeGet<IEnumParameter>("Demod Type");
            m_symbolRateState = data.SafeGet<IBooleanParameter>("Symbol Rate State");
            m_symbolRate = data.SafeGet<IDoubleParameter>("Symbol Rate");
        }

        /// <summary>
        /// With the flag cleared, every auto-rate branch in this file is skipped, so the rate keeps
        /// its value across later standard and demod changes.
        /// </summary>
        public override void FirstChange()
    {
            // Turn auto off
            m_symbolRateState.Value = false;
        }

        /// <summary>
        /// Empty, so no recalculation happens here.
        /// </summary>
        public override void Adjust()
    {
          
        }
    }

    /// <summary>
    /// Governs the auto flag and has an empty superior list.
    /// </summary>
    public class DigitalCATVSymbolRateAutoDepInfo : DR.DataObjDepInfo
    {
        IEnumParameter m_radioStd;
        IEnumParameter m_demodType;
        IBooleanParameter m_symbolRateState;
        IDoubleParameter m_symbolRate;

        private static Type[] m_sups = { };
        /// <summary>
        /// The base gets the flag entry from the dictionary indexer, and the typed handle for the
        /// same key is fetched again below.
        /// </summary>
        public DigitalCATVSymbolRateAutoDepInfo(IDataDictionary data)
            : base(data["Symbol Rate State"], data, m_sups)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_demodType = data.SafeGet<IEnumParameter>("Demod Type");
            m_symbolRateState = data.SafeGet<IBooleanParameter>("Symbol Rate State");
            m_symbolRate = data.SafeGet<IDoubleParameter>("Symbol Rate");
        }

        /// <summary>
        /// When the flag is true, this fills the rate from the current standard and demod type;
        /// when it is false, the rate is left alone.
        /// </summary>
        public override void FirstChange()
        {
            DR.DependencyInfo instigator = _dependencyResolver.Instigator;
            if (m_symbolRateState.Value.Equals(true))
            {
                switch ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value)
                {
                    // J83A and J83C each have a single rate regardless of demod type.
                    case DigitalCATVModeParamStateFactory.enumRadioStd.J83A:
                        m_symbolRate.Value = 6.9E6;
                        m_symbolRateState.Value = true;
                        break;

                    // J83B depends on demod type: QAM64 gives 5.056941E6, QAM256 or QAM1024 gives
                    // 5.360537E6, and any other demod type leaves the rate as it was.
                    case DigitalCATVModeParamStateFactory.enumRadioStd.J83B:
                        if ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.QAM64)
                        {
                            m_symbolRate.Value = 5.056941E6;
                            m_symbolRateState.Value = true;
                        }
                        else if ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.QAM256 ||
                            (DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.QAM1024)
                        {
                            m_symbolRate.Value = 5.360537E+6;
                            m_symbolRateState.Value = true;
                        }
                        break;

                    case DigitalCATVModeParamStateFactory.enumRadioStd.J83C:
                        m_symbolRate.Value = 5.274E6;
                        m_symbolRateState.Value = true;
                        break;
                }
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            DR.DependencyInfo instigator = _dependencyResolver.Instigator;
        }
    }

    /// <summary>
    /// Governs the demod type, with radio standard as its only superior.
    /// </summary>
    public class DigitalCATVDemodTypeDepInfo : DR.DataObjDepInfo
    {
        IEnumParameter m_radioStd;
        IEnumParameter m_demodType;
        IBooleanParameter m_symbolRateState;
        IDoubleParameter m_symbolRate;

        private static Type[] m_superiors = {   typeof(DigitalCATVRadioStdDepInfo)};
        public DigitalCATVDemodTypeDepInfo (IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Demod Type"), data, m_superiors)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_demodType = data.SafeGet<IEnumParameter>("Demod Type");
            m_symbolRate = data.SafeGet<IDoubleParameter>("Symbol Rate");
            m_symbolRateState = _data.SafeGet<IBooleanParameter>("Symbol Rate State");
        }
        
        /// <summary>
        /// A rate table keyed on demod type, then standard, applied only while auto is on: J83A
        /// with QAM16 through QAM256 gives 6.9E6, J83C with the same gives 5.274E6, and J83B gives
        /// 5.056941E6 with QAM64 and 5.360537E6 with QAM256 or QAM1024.
        /// </summary>
        public override void FirstChange()
        {
            DR.DependencyInfo instigator = _dependencyResolver.Instigator;
            switch ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value)
            {
                // QAM16, QAM32 and QAM128 cover only J83A and J83C; with J83B they leave the rate
                // unchanged.
                case DigitalCATVModeParamStateFactory.enumDemodType.QAM16:
                    if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value == DigitalCATVModeParamStateFactory.enumRadioStd.J83A)
                    {
                        if (m_symbolRateState.Value.Equals(true))
                        {
                            m_symbolRate.Value = 6.9E6;
                            m_symbolRateState.Value = true;
                        }
                    }
                    if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value == DigitalCATVModeParamStateFactory.enumRadioStd.J83C)
                    {
                        if (m_symbolRateState.Value.Equals(true))
                        {
                            m_symbolRate.Value = 5.274E6;
                            m_symbolRateState.Value = true;
                        }
                    }
                    break;

                case DigitalCATVModeParamStateFactory.enumDemodType.QAM32:
                    if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value == DigitalCATVModeParamStateFactory.enumRadioStd.J83A)
                    {
                        if (m_symbolRateState.Value.Equals(true))
                        {
                            m_symbolRate.Value = 6.9E6;
                            m_symbolRateState.Value = true;
                        }
                    }
                    if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value == DigitalCATVModeParamStateFactory.enumRadioStd.J83C)
                    {
                        if (m_symbolRateState.Value.Equals(true))
                        {
                            m_symbolRate.Value = 5.274E6;
                            m_symbolRateState.Value = true;
                        }
                    }
                    break;

                // QAM64 and QAM256 are the only cases that cover all three standards.
                case DigitalCATVModeParamStateFactory.enumDemodType.QAM64:
                    if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value == DigitalCATVModeParamStateFactory.enumRadioStd.J83A)
                    {
                        if (m_symbolRateState.Value.Equals(true))
                        {
                            m_symbolRate.Value = 6.9E6;
                            m_symbolRateState.Value = true;
                        }
                    }
                    if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value == DigitalCATVModeParamStateFactory.enumRadioStd.J83B)
                    {
                        if (m_symbolRateState.Value.Equals(true))
                        {
                            m_symbolRate.Value = 5.056941E6;
                            m_symbolRateState.Value = true;
                        }
                    }
                    if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value == DigitalCATVModeParamStateFactory.enumRadioStd.J83C)
                    {
                        if (m_symbolRateState.Value.Equals(true))
                        {
                            m_symbolRate.Value = 5.274E6;
                            m_symbolRateState.Value = true;
                        }
                    }
                    break;

                case DigitalCATVModeParamStateFactory.enumDemodType.QAM128:
                    if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value == DigitalCATVModeParamStateFactory.enumRadioStd.J83A)
                    {
                        if (m_symbolRateState.Value.Equals(true))
                        {
                            m_symbolRate.Value = 6.9E6;
                            m_symbolRateState.Value = true;
                        }
                    }
                    if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value == DigitalCATVModeParamStateFactory.enumRadioStd.J83C)
                    {
                        if (m_symbolRateState.Value.Equals(true))
                        {
                            m_symbolRate.Value = 5.274E6;
                            m_symbolRateState.Value = true;
                        }
                    }
                    break;

                case DigitalCATVModeParamStateFactory.enumDemodType.QAM256:
                    
                    if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value == DigitalCATVModeParamStateFactory.enumRadioStd.J83A)
                    {
                        if (m_symbolRateState.Value.Equals(true))
                        {
                            m_symbolRate.Value = 6.9E6;
                            m_symbolRateState.Value = true;
                        }
                    }
                    if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value == DigitalCATVModeParamStateFactory.enumRadioStd.J83B)
                    {
                        if (m_symbolRateState.Value.Equals(true))
                        {
                            // Under J83B, QAM256 shares the 5.360537E6 rate with QAM1024.
                            m_symbolRate.Value = 5.360537E6;
                            m_symbolRateState.Value = true;
                        }
                    }
                    if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value == DigitalCATVModeParamStateFactory.enumRadioStd.J83C)
                    {
                        if (m_symbolRateState.Value.Equals(true))
                        {
                            m_symbolRate.Value = 5.274E6;
                            m_symbolRateState.Value = true;
                        }
                    }
                    break;
                
                // QAM1024 sets a rate only under J83B; with J83A or J83C the rate is left as it
                // was.
                case DigitalCATVModeParamStateFactory.enumDemodType.QAM1024:
                    if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value == DigitalCATVModeParamStateFactory.enumRadioStd.J83B)
                    {
                        if (m_symbolRateState.Value.Equals(true))
                        {
                            m_symbolRate.Value = 5.360537E6;
                            m_symbolRateState.Value = true;
                        }
                    }
                    break;                                                
            }

        }

        /// <summary>
        /// Corrects demod types that the standard cannot take. The two checks act on disjoint
        /// standards, so at most one of them changes the demod type.
        /// </summary>
        public override void Adjust()
        {
            DR.DependencyInfo instigator = _dependencyResolver.Instigator;

            // Without the AFP option, QAM1024 is kept only for J83B; for example, J83C with
            // QAM1024 falls back to QAM16.
            if (!DigitalCATVLicenseUtils.IsOptionAFPLicensed)
            {
                if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value != DigitalCATVModeParamStateFactory.enumRadioStd.J83B &&
                    (DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.QAM1024)
                    m_demodType.Value = DigitalCATVModeParamStateFactory.enumDemodType.QAM16;
            } 

            // J83B accepts only QAM64, QAM256 and QAM1024, so J83B with QAM16 is forced to QAM64;
            // this check runs whether or not the option is licensed.
            if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value == DigitalCATVModeParamStateFactory.enumRadioStd.J83B &&
                                (DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value != DigitalCATVModeParamStateFactory.enumDemodType.QAM64 &&
                                (DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value != DigitalCATVModeParamStateFactory.enumDemodType.QAM256 &&
                                (DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value != DigitalCATVModeParamStateFactory.enumDemodType.QAM1024)
                m_demodType.Value = DigitalCATVModeParamStateFactory.enumDemodType.QAM64;
        }
    }

    /// <summary>
    /// Plain wrapper for the center frequency parameter, with no superiors.
    /// </summary>
    public class DigitalCATVCenterFreqDepInfo : DR.DataObjDepInfo
    {
       public DigitalCATVCenterFreqDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Center Frequency"), data)
        {

        }
    }

    public class DigitalCATVCFStepStateDepInfo : DR.DataObjDepInfo
    {
        public DigitalCATVCFStepStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Center Frequency Step State"), data)
        {
        }
    }

    /// <summary>
    /// The step depends only on its state flag, and no auto step value is computed because Adjust
    /// is empty.
    /// </summary>
    public class DigitalCATVCFStepDepInfo : DR.DataObjDepInfo
    {
        IFrequencyParameter m_CFStep;
        IBooleanParameter m_CFStepState;

        private static Type[] m_superiors = {typeof(DigitalCATVCFStepStateDepInfo)};
        public DigitalCATVCFStepDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Center Frequency Step"), data, m_superiors)
        {
            m_CFStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
            m_CFStepState = data.SafeGet<IBooleanParameter>("Center Frequency Step State");
        }

        /// <summary>
        /// The base handling runs first, then auto is cleared so the step stays as set.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // Turn CF step auto off
            m_CFStepState.Value = false;
        }

        public override void Adjust()
        {
        }
    }

    public class DigitalCATVRestartDepInfo : DR.DependencyInfo
    {
        IMeasurement m_theMeas;
        /// <summary>
        /// The auto flag and the step objects are not in this list; only these four types are
        /// superiors of the restart.
        /// </summary>
        private static Type[] m_superiors = { typeof(DigitalCATVRadioStdDepInfo),
                                                typeof(DigitalCATVSymbolRateDepInfo),
                                                typeof(DigitalCATVDemodTypeDepInfo),
                                                typeof(DigitalCATVCenterFreqDepInfo)};
        /// <summary>
        /// Holds the measurement so that Adjust can restart it.
        /// </summary>
        public DigitalCATVRestartDepInfo(IMeasurement theMeas)
            : base(m_superiors)
        {
            m_theMeas = theMeas;
        }
        /// <summary>
        /// Does no parameter work; it aborts and restarts the measurement given to the constructor.
        /// </summary>
        public override void Adjust()
        {
            m_theMeas.AbortAndRestart();
        }
    }

    #endregion Dependencies
    #endregion Digital CATV
}
