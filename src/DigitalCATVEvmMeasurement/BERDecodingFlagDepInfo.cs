/*
 * Turns the BER DecodingFlag off and posts a settings-conflict error when it is on together with
 * 1024QAM, unless the standard is not J83B and option AFP is licensed. FirstChange and Adjust
 * apply the same rule, so the check runs both on the first change and on each later adjustment,
 * with the demod type node as the only superior.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class BERDecodingFlagDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_BERDecodingFlag;
        IEnumParameter m_radioStd;
        IEnumParameter m_demodType;

        /// <summary>
        /// Only the demod type node is listed; the radio standard is read by the rule, but its node
        /// is not a superior here.
        /// </summary>
        private static Type[] m_superiors = new Type[] { 
            typeof(DigitalCATVDemodTypeDepInfo) };

        public BERDecodingFlagDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("DecodingFlag"), data, m_superiors)
        {
            m_BERDecodingFlag = data.SafeGet<IBooleanParameter>("DecodingFlag");
            // Radio Std and Demod Type are read through _data rather than through the constructor
            // argument.
            m_radioStd = _data.SafeGet<IEnumParameter>("Radio Std");
            m_demodType = _data.SafeGet<IEnumParameter>("Demod Type");
        }

        /// <summary>
        /// Trace: J83B, 1024QAM and flag on posts the error and clears the flag; J83A, 1024QAM and
        /// flag on does the same only when option AFP is unlicensed; 64QAM never triggers it.
        /// </summary>
        public override void FirstChange()
        {
            if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value == DigitalCATVModeParamStateFactory.enumRadioStd.J83B)
            {
                if ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.QAM1024)
                {
                    if (m_BERDecodingFlag.Value)
                    {
                        // The message service is fetched only once a conflict is found, and the
                        // message is posted before the flag is cleared.
                        IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                        msg.PostErrorMsg(
                            Keysight.Ccl.Api.ScpiStatusNumber.EXECUTION_ERROR_SETTINGS_CONFLICT,
                            "BER calculation doesn't support 1024QAM!");

                        m_BERDecodingFlag.Value = false;
                    }
                }
            }
            else if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value != DigitalCATVModeParamStateFactory.enumRadioStd.J83B)
            {
                // Reached for every non-J83B standard, since the outer test is the exact negation
                // of the first one.
                if (!DigitalCATVLicenseUtils.IsOptionAFPLicensed)
                {
                    if ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.QAM1024)
                    {
                        if (m_BERDecodingFlag.Value)
                        {
                            IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                            msg.PostErrorMsg(
                                Keysight.Ccl.Api.ScpiStatusNumber.EXECUTION_ERROR_SETTINGS_CONFLICT,
                                "BER calculation doesn't support 1024QAM!");

                            m_BERDecodingFlag.Value = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same rule as FirstChange, checked again on each later adjustment; the two bodies must be
        /// changed together to stay consistent.
        /// </summary>
        public override void Adjust()
        {
            if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value == DigitalCATVModeParamStateFactory.enumRadioStd.J83B)
            {
                if ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.QAM1024)
                {
                    if (m_BERDecodingFlag.Value)
                    {
                        IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                        msg.PostErrorMsg(
                            Keysight.Ccl.Api.ScpiStatusNumber.EXECUTION_ERROR_SETTINGS_CONFLICT,
                            "BER calculation doesn't support 1024QAM!");

                        // Writing false makes the flag test fail on the next pass, so the error is
                        // posted once per conflicting change.
                        m_BERDecodingFlag.Value = false;

                    }
                }
            }
            else if ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value != DigitalCATVModeParamStateFactory.enumRadioStd.J83B)
            {
                if (!DigitalCATVLicenseUtils.IsOptionAFPLicensed)
                {
                    if ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.QAM1024)
                    {
                        if (m_BERDecodingFlag.Value)
                        {
                            IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                            msg.PostErrorMsg(
                                Keysight.Ccl.Api.ScpiStatusNumber.EXECUTION_ERROR_SETTINGS_CONFLICT,
                                "BER calculation doesn't support 1024QAM!");

                            m_BERDecodingFlag.Value = false;
                        }
                    }
                }
            }
        }
    }
}
