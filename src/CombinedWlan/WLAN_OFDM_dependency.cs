/*
 * Sets the five transmit output offset limits, A to E, from the selected radio standard. Each
 * class wraps one relative-amplitude limit parameter and names RadioStdDepInfo as its only
 * superior. Its Adjust reads RadioStd through DDUtil.ExtractEnumVal and writes a fixed value:
 * STD_A and G_OFDM share one limit, and every other standard falls to the default branch. The
 * classes share no state, and each writes only its own parameter.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.CombinedWlan
{
    /// <summary>
    /// Transmit output offset A limit parameter dependency class
    /// </summary>
    public class TxOutputOffsetALimitDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superior list passed to the base constructor; RadioStdDepInfo is named because Adjust
        /// derives the limit from RadioStd.
        /// </summary>
        static Type[] m_superiors = new Type[] { typeof(RadioStdDepInfo) };

        public TxOutputOffsetALimitDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IRelativeAmplitudeParameter>("TxOutputOffsetALimit"), data, m_superiors)
        { }

        /// <summary>
        /// Overwrites the limit on every call, so a user-entered value is replaced whenever this
        /// runs.
        /// </summary>
        public override void Adjust()
        {
            WlanModeParamFactory.RadioStd Standard = (WlanModeParamFactory.RadioStd)DDUtil.ExtractEnumVal(_data, "RadioStd");
            // Cast to the relative-amplitude type this class registers with its base; the limit is
            // written through this reference.
            IRelativeAmplitudeParameter TxOutputOffsetALimit0 = (IRelativeAmplitudeParameter)_externalObj;
            switch (Standard)
            {
                // STD_A and G_OFDM get 0 and every other standard gets -30; A is the only one of
                // the five limits whose OFDM value is 0.
                case WlanModeParamFactory.RadioStd.STD_A:
                case WlanModeParamFactory.RadioStd.G_OFDM:
                    TxOutputOffsetALimit0.Value = 0;
                    break;

                // Any standard other than STD_A or G_OFDM takes this branch, including values not
                // named in the switch.
                default:	                                          // limit for a
                    TxOutputOffsetALimit0.Value = -30;
                    break;

            }
        }

    }// end of class TxOutputOffsetALimitDepInfo


    /// <summary>
    /// Transmit output offset B limit parameter dependency class
    /// </summary>
    public class TxOutputOffsetBLimitDepInfo : DataObjDepInfo
    {
        static Type[] m_superiors = new Type[] { typeof(RadioStdDepInfo) };

        public TxOutputOffsetBLimitDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IRelativeAmplitudeParameter>("TxOutputOffsetBLimit"), data, m_superiors)
        { }

        public override void Adjust()
        {
            WlanModeParamFactory.RadioStd Standard = (WlanModeParamFactory.RadioStd)DDUtil.ExtractEnumVal(_data, "RadioStd");
            IRelativeAmplitudeParameter TxOutputOffsetBLimit0 = (IRelativeAmplitudeParameter)_externalObj;
            switch (Standard)
            {
                case WlanModeParamFactory.RadioStd.STD_A:
                case WlanModeParamFactory.RadioStd.G_OFDM:
                    // The OFDM limit is -20 against -50 for other standards, a gap of 30; C, D and
                    // E use the same -50 fallback.
                    TxOutputOffsetBLimit0.Value = -20;
                    break;

                default:	                                          // limit for b
                    TxOutputOffsetBLimit0.Value = -50;
                    break;

            }
        }

    }// end of class TxOutputOffsetBLimitDepInfo


    /// <summary>
    /// Transmit output offset C limit parameter dependency class
    /// </summary>
    public class TxOutputOffsetCLimitDepInfo : DataObjDepInfo
    {
        static Type[] m_superiors = new Type[] { typeof(RadioStdDepInfo) };

        public TxOutputOffsetCLimitDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IRelativeAmplitudeParameter>("TxOutputOffsetCLimit"), data, m_superiors)
        { }

        public override void Adjust()
        {
            WlanModeParamFactory.RadioStd Standard = (WlanModeParamFactory.RadioStd)DDUtil.ExtractEnumVal(_data, "RadioStd");
            IRelativeAmplitudeParameter TxOutputOffsetCLimit0 = (IRelativeAmplitudeParameter)_externalObj;
            switch (Standard)
            {
                case WlanModeParamFactory.RadioStd.STD_A:
                case WlanModeParamFactory.RadioStd.G_OFDM:
                    // C tightens the OFDM limit to -28 while keeping the shared -50 fallback.
                    TxOutputOffsetCLimit0.Value = -28;
                    break;

                default:	                                          // limit for c
                    TxOutputOffsetCLimit0.Value = -50;
                    break;

            }
        }

    }// end of class TxOutputOffsetCLimitDepInfo


    /// <summary>
    /// Transmit output offset D limit parameter dependency class
    /// </summary>
    public class TxOutputOffsetDLimitDepInfo : DataObjDepInfo
    {
        static Type[] m_superiors = new Type[] { typeof(RadioStdDepInfo) };

        public TxOutputOffsetDLimitDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IRelativeAmplitudeParameter>("TxOutputOffsetDLimit"), data, m_superiors)
        { }

        public override void Adjust()
        {
            // The standard is read fresh from _data on each call; nothing is cached between calls.
            WlanModeParamFactory.RadioStd Standard = (WlanModeParamFactory.RadioStd)DDUtil.ExtractEnumVal(_data, "RadioStd");
            IRelativeAmplitudeParameter TxOutputOffsetDLimit0 = (IRelativeAmplitudeParameter)_externalObj;
            switch (Standard)
            {
                case WlanModeParamFactory.RadioStd.STD_A:
                case WlanModeParamFactory.RadioStd.G_OFDM:
                    // D and E hold identical values, -40 for STD_A and G_OFDM and -50 otherwise,
                    // but each is written separately, so editing one table does not change the
                    // other.
                    TxOutputOffsetDLimit0.Value = -40;
                    break;

                default:	                                          // limit for d
                    TxOutputOffsetDLimit0.Value = -50;
                    break;

            }
        }

    }// end of class TxOutputOffsetDLimitDepInfo


    /// <summary>
    /// Transmit output offset E limit parameter dependency class
    /// </summary>
    public class TxOutputOffsetELimitDepInfo : DataObjDepInfo
    {
        static Type[] m_superiors = new Type[] { typeof(RadioStdDepInfo) };

        public TxOutputOffsetELimitDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IRelativeAmplitudeParameter>("TxOutputOffsetELimit"), data, m_superiors)
        { }

        public override void Adjust()
        {
            WlanModeParamFactory.RadioStd Standard = (WlanModeParamFactory.RadioStd)DDUtil.ExtractEnumVal(_data, "RadioStd");
            IRelativeAmplitudeParameter TxOutputOffsetELimit0 = (IRelativeAmplitudeParameter)_externalObj;
            // A standard added to RadioStd lands in default and gets -50 here without any change
            // to this switch.
            switch (Standard)
            {
                case WlanModeParamFactory.RadioStd.STD_A:
                case WlanModeParamFactory.RadioStd.G_OFDM:
                    // Same -40/-50 pair as the D limit; across A to E the OFDM limits run 0, -20,
                    // -28, -40, -40.
                    TxOutputOffsetELimit0.Value = -40;
                    break;

                default:	                                          // limit for e
                    TxOutputOffsetELimit0.Value = -50;
                    break;
            }
        }
    }

}
