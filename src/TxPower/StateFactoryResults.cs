/*
 * Builds the state parameters for a TX power measurement: the measurement method, threshold type
 * and level, absolute and relative threshold input buffers and thresholds, and the result and
 * current-result values. The constructor reads the mode from the TxPowerMeas it is given and uses
 * it to choose defaults and limits, so LTE, NR, TDSCDMA and other modes start from different
 * values. Every parameter gets a Key and starts at its DefaultValue. The constructor then calls
 * SetupScpiCommand, which links the threshold level, threshold type and method to SCPI paths built
 * from the measurement's SCPI name, and adds BPOWer aliases when that name is TXPower.
 */
using System;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;            
using Keysight.SA.Physics;


namespace BriroDor.Measurements.TxPower
{
    #region StateFactoryResults

    /// <summary>
    /// The constructor assigns every field, so none of them is null once construction returns.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryResults : BriroDor.Application.StateFactoryBase
    {
        // Meas control
        IEnumParameter m_MeasMethod;

        // Threshold adjust
        IAmplitudeParameter m_ThresholdLevel;
        IEnumParameter m_ThresholdType;
        /// <summary>
        /// The two input buffers have mode-dependent defaults and maximums. The two threshold
        /// fields below them are only keyed and defaulted here.
        /// </summary>
        IAmplitudeParameter m_AbsAmpThresholdInputBuffer;
        IRelativeAmplitudeParameter m_RelAmpThresholdInputBuffer;
        IAmplitudeParameter m_AbsAmpThreshold;
        IRelativeAmplitudeParameter m_RelAmpThreshold;

        // Results
        IAmplitudeParameter m_OutputPwr;
        /// <summary>
        /// Burst widths are time results that start at -999, the bottom of their -999..999 range.
        /// </summary>
        ITimeParameter m_FullBurstWidth;
        ITimeParameter m_MeasuredBurstWidth;
        IIntParameter m_AboveThresholdPts;  // SingleZone, AAT
        IIntParameter m_MeasuredBurstPts;   // SingleZone, BW
        IIntParameter m_SingleTimeSlotPts;  // SingleZone, TDSCDMA
        /// <summary>
        /// Slot count, limited to 1..18 and starting at 1.
        /// </summary>
        IIntParameter m_MeasureTimeSlots;

        // Current
        IAmplitudeParameter m_CurrentOutputPwr;
        /// <summary>
        /// Current maximum and minimum points use the same -999..999 range and -999 start as the
        /// current output power.
        /// </summary>
        IAmplitudeParameter m_CurrentMaxPoint;
        IAmplitudeParameter m_CurrentMinPoint;

        /// <summary>
        /// Its InternalUnit is set to dBm in the constructor.
        /// </summary>
        IAmplitudeParameter m_MaxPwrInLastAcqOrAutoAtten;

        /// <summary>
        /// Copied from the measurement at the top of the constructor, because SetupScpiCommand
        /// checks it for TDSCDMA when adding aliases.
        /// </summary>
        private MeasMode m_MeasMode;

        /// <summary>
        /// All mode-dependent choices below use theMeas.m_MeasMode. SetupScpiCommand must run last
        /// because it registers parameter objects that are only created in this body.
        /// </summary>
        public StateFactoryResults( IDataDictionary data, TxPowerMeas theMeas )
            : base( "StateFactoryResults" )
        {
            // keep mode
            m_MeasMode = theMeas.m_MeasMode;

            //========================================
            // Meas control
            //========================================
            // Method
            m_MeasMethod = new EnumParameter<MeasMethod>( false, null );
            m_MeasMethod.Key = "TXP_MeasMethod";
            // AboveAvgTh and MeasBwidth are offered in every mode; only TDSCDMA adds
            // SingleTimeSlot as a third member.
            m_MeasMethod.Members.Add( EnumUtils.CreateEnumMemberInfo( MeasMethod.AboveAvgTh, true ) );
            m_MeasMethod.Members.Add( EnumUtils.CreateEnumMemberInfo( MeasMethod.MeasBwidth, true ) );
            if (theMeas.m_MeasMode == MeasMode.TDSCDMA)
            {
               m_MeasMethod.Members.Add( EnumUtils.CreateEnumMemberInfo( MeasMethod.SingleTimeSlot, true ) );
            }
            // TDSCDMA starts on SingleTimeSlot and every other mode starts on AboveAvgTh, so each
            // mode's default is one of the members it offers.
            if ( theMeas.m_MeasMode == MeasMode.TDSCDMA )
            {
               m_MeasMethod.DefaultValue = MeasMethod.SingleTimeSlot;
            }
            else
            {
               m_MeasMethod.DefaultValue = MeasMethod.AboveAvgTh;
            }
            // Value is copied only after the mode-dependent default has been chosen, so the
            // starting value always matches that default.
            m_MeasMethod.Value = m_MeasMethod.DefaultValue;

            //========================================
            // Threshold values
            //========================================
            // ThresholdType
            m_ThresholdType = new EnumParameter<eThresholdType>(true, EnumUtils.GetEnumNullableDisplayName);
            m_ThresholdType.Key = "TXP_ThresholdType";
            m_ThresholdType.DefaultValue = eThresholdType.Relative;
            m_ThresholdType.Value = m_ThresholdType.DefaultValue; 
            
            // ThresholdLevel
            m_ThresholdLevel = new AmplitudeParameter();
            m_ThresholdLevel.Key = "TXP_ThresholdLevel";
            m_ThresholdLevel.DisplayName = "Threshold Lvl";
            m_ThresholdLevel.FormatString = "{0:A5}dBm";
            m_ThresholdLevel.FormattedValue = "-10.000 dBm";

            // The level may range from -100 to 100. StepProvider uses a linear sequence of 10.0
            // and RpgProvider one of 0.1.
            m_ThresholdLevel.MaxValue = 100.0;
            m_ThresholdLevel.MinValue = -100.0;
            m_ThresholdLevel.StepProvider = new LinearSequenceProvider ( 10.0 ) ;
            m_ThresholdLevel.RpgProvider = new LinearSequenceProvider(0.1);

            // For example, LTE, NRTDD and NRFDD start at -20, TDSCDMA at -60, and any other mode
            // at -30.
            switch ( theMeas.m_MeasMode )
            {
               case MeasMode.LTE:
               case MeasMode.NRTDD:
               case MeasMode.NRFDD:
                  {
                     m_ThresholdLevel.DefaultValue = -20;
                     break;
                  }
               case MeasMode.TDSCDMA:
                  {
                     m_ThresholdLevel.DefaultValue = -60;
                     break;
                  }
               default:
                  {
                     m_ThresholdLevel.DefaultValue = -30;
                     break;
                  }
            }
            m_ThresholdLevel.Value = m_ThresholdLevel.DefaultValue;
            
            // AbsAmpThresholdInputBuffer
            m_AbsAmpThresholdInputBuffer = new Keysight.SA.Data.AmplitudeParameter();
            m_AbsAmpThresholdInputBuffer.Key = "TXP_AbsAmpThresholdInputBuffer";
            m_AbsAmpThresholdInputBuffer.DisplayName = "Abs Threshold Lvl";
            m_AbsAmpThresholdInputBuffer.FormatString = "{0:A4}dBm";
            m_AbsAmpThresholdInputBuffer.FormattedValue = "-10.00 dBm";
            m_AbsAmpThresholdInputBuffer.StepProvider = new LinearSequenceProvider ( 10.0 ) ;
            m_AbsAmpThresholdInputBuffer.RpgProvider = new LinearSequenceProvider(0.1);
            // The minimum is -100 in every mode; only the maximum and default vary below.
            m_AbsAmpThresholdInputBuffer.MinValue = -100.0;
            // LTE, NRTDD and NRFDD give default -30 and maximum 100. TDSCDMA gives default -60 and
            // maximum 60. Any other mode gives -30 and 100. Only TDSCDMA narrows the range, to
            // -100..60.
            switch (theMeas.m_MeasMode)
            {
                case MeasMode.LTE:
                case MeasMode.NRTDD:
                case MeasMode.NRFDD:
                    {
                        m_AbsAmpThresholdInputBuffer.DefaultValue = -30;
                        m_AbsAmpThresholdInputBuffer.MaxValue = 100.0;
                        break;
                    }
                case MeasMode.TDSCDMA:
                    {
                        m_AbsAmpThresholdInputBuffer.DefaultValue = -60;
                        m_AbsAmpThresholdInputBuffer.MaxValue = 60;
                        break;
                    }
                default:
                    {
                        m_AbsAmpThresholdInputBuffer.DefaultValue = -30;
                        m_AbsAmpThresholdInputBuffer.MaxValue = 100;
                        break;
                    }
            }            
            m_AbsAmpThresholdInputBuffer.Value = m_AbsAmpThresholdInputBuffer.DefaultValue;

            // RelAmpThresholdInputBuffer
            m_RelAmpThresholdInputBuffer = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_RelAmpThresholdInputBuffer.Key = "TXP_RelAmpThresholdInputBuffer";
            m_RelAmpThresholdInputBuffer.Accuracy = AccuracyFactory.Fixed(2);
            m_RelAmpThresholdInputBuffer.DisplayName = "Rel Threshold Lvl";
            m_RelAmpThresholdInputBuffer.StepProvider = new LinearSequenceProvider(10.0);
            m_RelAmpThresholdInputBuffer.RpgProvider = new LinearSequenceProvider(0.1);
            m_RelAmpThresholdInputBuffer.MinValue = -100.0;
            // TDSCDMA caps the relative buffer at 0.0, giving a range of -100..0 with the default
            // -60 inside it. LTE and NR allow up to 100 with default -20; other modes allow up to
            // 100 with default -30.
            switch (theMeas.m_MeasMode)
            {
                case MeasMode.LTE:
                case MeasMode.NRTDD:
                case MeasMode.NRFDD:
                    {
                        m_RelAmpThresholdInputBuffer.MaxValue = 100.0;
                        m_RelAmpThresholdInputBuffer.DefaultValue = -20.0;
                        break;
                    }
                case MeasMode.TDSCDMA:
                    {
                        m_RelAmpThresholdInputBuffer.MaxValue = 0.0;
                        m_RelAmpThresholdInputBuffer.DefaultValue = -60.0;
                        break;
                    }
                default:
                    {
                        m_RelAmpThresholdInputBuffer.MaxValue = 100.0;
                        m_RelAmpThresholdInputBuffer.DefaultValue = -30.0;
                        break;
                    }
            }
            m_RelAmpThresholdInputBuffer.Value = m_RelAmpThresholdInputBuffer.DefaultValue;

            // AbsAmpThreshold
            m_AbsAmpThreshold = new Keysight.SA.Data.AmplitudeParameter();
            m_AbsAmpThreshold.Key = "TXP_AbsAmpThreshold";
            m_AbsAmpThreshold.DisplayName = "Abs Threshold Lvl";
            m_AbsAmpThreshold.FormatString = "{0:A4}dBm";
            m_AbsAmpThreshold.FormattedValue = "-10.000 dBm";
            m_AbsAmpThreshold.DefaultValue = -30.0;
            m_AbsAmpThreshold.Value = m_AbsAmpThreshold.DefaultValue;

            // RelAmpThreshold
            m_RelAmpThreshold = new Keysight.SA.Data.RelativeAmplitudeParameter();
            m_RelAmpThreshold.Key = "TXP_RelAmpThreshold";
            m_RelAmpThreshold.DisplayName = "Rel Threshold Lvl";
            // Only LTE, NRTDD and NRFDD get -20. TDSCDMA falls to the default branch and gets -30,
            // even though its threshold level and relative buffer start at -60.
            switch (theMeas.m_MeasMode)
            {
                case MeasMode.LTE:
                case MeasMode.NRTDD:
                case MeasMode.NRFDD:
                    {
                        m_RelAmpThreshold.DefaultValue = -20.0;
                        break;
                    }
                default:
                    {
                        m_RelAmpThreshold.DefaultValue = -30.0;
                        break;
                    }
            }
            m_RelAmpThreshold.Value = m_RelAmpThreshold.DefaultValue;

            //========================================
            // Results data
            //========================================
            // OutputPwr
            m_OutputPwr = new AmplitudeParameter();
            m_OutputPwr.Key = "TXP_OutputPwr";
            m_OutputPwr.DisplayName = "OutputPwr";
            m_OutputPwr.FormatString = "{0:A5}dBm";
            m_OutputPwr.FormattedValue = "-10.000 dBm";
            m_OutputPwr.MaxValue = 999.0;
            m_OutputPwr.MinValue = -999.0;
            m_OutputPwr.DefaultValue = -999.0;
            m_OutputPwr.Value = m_OutputPwr.DefaultValue;
            
            // FullBurstWidth
            m_FullBurstWidth = new TimeParameter();
            m_FullBurstWidth.Key = "TXP_FullBurstWidth";
            m_FullBurstWidth.DisplayName = "FullBurstWidth";
            m_FullBurstWidth.FormatString = "{0:A5}s";
            m_FullBurstWidth.FormattedValue = "1.0 s";
            m_FullBurstWidth.MaxValue = 999.0;
            m_FullBurstWidth.MinValue = -999.0;
            m_FullBurstWidth.DefaultValue = -999.0;
            m_FullBurstWidth.Value = m_FullBurstWidth.DefaultValue;

            // MeasBurstWidth
            m_MeasuredBurstWidth = new TimeParameter();
            m_MeasuredBurstWidth.Key = "TXP_MeasuredBurstWidth";
            m_MeasuredBurstWidth.DisplayName = "MeasuredBurstWidth";
            m_MeasuredBurstWidth.FormatString = "{0:A5}s";
            m_MeasuredBurstWidth.FormattedValue = "1.0 s";
            m_MeasuredBurstWidth.MaxValue = 999.0;
            m_MeasuredBurstWidth.MinValue = -999.0;
            m_MeasuredBurstWidth.DefaultValue = -999.0;
            m_MeasuredBurstWidth.Value = m_MeasuredBurstWidth.DefaultValue;
            
            // AboveThresholdPts
            m_AboveThresholdPts = new IntParameter();
            m_AboveThresholdPts.Key = "TXP_AboveThresholdPts";
            m_AboveThresholdPts.DisplayName = "ThresholdPts";
            m_AboveThresholdPts.MaxValue = Int32.MaxValue;
            m_AboveThresholdPts.MinValue = -Int32.MaxValue;
            m_AboveThresholdPts.DefaultValue = -999;
            m_AboveThresholdPts.Value = m_AboveThresholdPts.DefaultValue;

            // MeasuredBurstPts
            m_MeasuredBurstPts = new IntParameter();
            m_MeasuredBurstPts.Key = "TXP_MeasuredBurstPts";
            m_MeasuredBurstPts.DisplayName = "ThresholdPts";
            m_MeasuredBurstPts.MaxValue = Int32.MaxValue;
            m_MeasuredBurstPts.MinValue = -Int32.MaxValue;
            m_MeasuredBurstPts.DefaultValue = -999;
            m_MeasuredBurstPts.Value = m_MeasuredBurstPts.DefaultValue;
            
            // SingleTimeSlotPts
            m_SingleTimeSlotPts = new IntParameter();
            m_SingleTimeSlotPts.Key = "TXP_SingleTimeSlotPts";
            m_SingleTimeSlotPts.DisplayName = "ThresholdPts";
            m_SingleTimeSlotPts.MaxValue = Int32.MaxValue;
            m_SingleTimeSlotPts.MinValue = -Int32.MaxValue;
            m_SingleTimeSlotPts.DefaultValue = -999;
            m_SingleTimeSlotPts.Value = m_SingleTimeSlotPts.DefaultValue;
            
            // MeasureTimeSlots
            m_MeasureTimeSlots = new IntParameter();
            m_MeasureTimeSlots.Key = "TXP_MeasureTimeSlots";
            m_MeasureTimeSlots.DisplayName = "Meas Interval";
            m_MeasureTimeSlots.MaxValue = 18;
            m_MeasureTimeSlots.MinValue = 1;
            m_MeasureTimeSlots.DefaultValue = 1;
            m_MeasureTimeSlots.Value = 1;

            //========================================
            // Current results data
            //========================================
            // CurrentOutputPwr
            m_CurrentOutputPwr = new AmplitudeParameter();
            m_CurrentOutputPwr.Key = "TXP_CurrentOutputPwr";
            m_CurrentOutputPwr.DisplayName = "OutputPwr";
            m_CurrentOutputPwr.FormatString = "{0:A5}dBm";
            m_CurrentOutputPwr.FormattedValue = "-10.000 dBm";
            m_CurrentOutputPwr.MaxValue = 999.0;
            m_CurrentOutputPwr.MinValue = -999.0;
            m_CurrentOutputPwr.DefaultValue = -999.0;
            m_CurrentOutputPwr.Value = m_CurrentOutputPwr.DefaultValue;

            // CurrentMaxPoint
            m_CurrentMaxPoint = new AmplitudeParameter();
            m_CurrentMaxPoint.Key = "TXP_CurrentMaxPoint";
            m_CurrentMaxPoint.DisplayName = "OutputPwr";
            m_CurrentMaxPoint.FormatString = "{0:A5}dBm";
            m_CurrentMaxPoint.FormattedValue = "-10.000 dBm";
            m_CurrentMaxPoint.MaxValue = 999.0;
            m_CurrentMaxPoint.MinValue = -999.0;
            m_CurrentMaxPoint.DefaultValue = -999.0;
            m_CurrentMaxPoint.Value = m_CurrentMaxPoint.DefaultValue;

            // CurrentMinPoint
            m_CurrentMinPoint = new AmplitudeParameter();
            m_CurrentMinPoint.Key = "TXP_CurrentMinPoint";
            m_CurrentMinPoint.DisplayName = "OutputPwr";
            m_CurrentMinPoint.FormatString = "{0:A5}dBm";
            m_CurrentMinPoint.FormattedValue = "-10.000 dBm";
            m_CurrentMinPoint.MaxValue = 999.0;
            m_CurrentMinPoint.MinValue = -999.0;
            m_CurrentMinPoint.DefaultValue = -999.0;
            m_CurrentMinPoint.Value = m_CurrentMinPoint.DefaultValue;

            //------------------------
            // MaxPwrInLastAcqOrAutoAtten
            //------------------------
            m_MaxPwrInLastAcqOrAutoAtten = new AmplitudeParameter();
            m_MaxPwrInLastAcqOrAutoAtten.Key = "TXP_MaxPwrInLastAcqOrAutoAtten";
            m_MaxPwrInLastAcqOrAutoAtten.DisplayName = "MaxPwrInLastAcqOrAutoAtten";
            m_MaxPwrInLastAcqOrAutoAtten.FormatString = "{0:A5}dBm";
            m_MaxPwrInLastAcqOrAutoAtten.FormattedValue = "-999.00 dBm";
            m_MaxPwrInLastAcqOrAutoAtten.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_MaxPwrInLastAcqOrAutoAtten.MaxValue = 999.0;
            m_MaxPwrInLastAcqOrAutoAtten.MinValue = -999.0;
            m_MaxPwrInLastAcqOrAutoAtten.DefaultValue = -999.0;
            m_MaxPwrInLastAcqOrAutoAtten.Value = m_MaxPwrInLastAcqOrAutoAtten.DefaultValue;

            // SCPI cmd tie
            SetupScpiCommand(theMeas.ScpiName);
        }

        /// <summary>
        /// Each path is the node prefixed with the optional [:SENSe] header. For example, node
        /// TXPower gives [:SENSe]:TXPower:THReshold, [:SENSe]:TXPower:THReshold:TYPE and
        /// [:SENSe]:TXPower:METHod.
        /// </summary>
        protected void SetupScpiCommand(string node)
        {
            // This is default Burst node scpi.
            string extendedScpiNode = "[:SENSe]:" + node;

            // Only threshold level, threshold type and method are given SCPI commands here; no
            // other parameter in this class gets one.
            this.SetScpiCommand(m_ThresholdLevel, extendedScpiNode + ":THReshold", true, true);
            this.SetScpiCommand(m_ThresholdType, extendedScpiNode + ":THReshold:TYPE", true, true);
            this.SetScpiCommand(m_MeasMethod, extendedScpiNode + ":METHod", true, true);

            // Aliases kept backward compatible with 898x
            if ( node == "TXPower" )
            {
               // The alias root is fixed and does not use node. For example,
               // [:SENSe]:BPOWer:METHod reaches the same m_MeasMethod as [:SENSe]:TXPower:METHod.
               string extendedScpiAlias = "[:SENSe]:BPOWer";

               _scpiExtender.SetScpiAlias( m_ThresholdLevel, extendedScpiAlias + ":THReshold", true, true );
               _scpiExtender.SetScpiAlias( m_ThresholdType, extendedScpiAlias + ":THReshold:TYPE", true, true );
               _scpiExtender.SetScpiAlias( m_MeasMethod, extendedScpiAlias + ":METHod", true, true );
               // Checked inside the TXPower branch, so these aliases exist only when both the node
               // is TXPower and the mode is TDSCDMA.
               if ( m_MeasMode == MeasMode.TDSCDMA )
               {
                  // Both aliases are built from extendedScpiNode rather than the BPOWer root. They
                  // give [:SENSe]:TXPower:SWEep:TIME and [:SENSe]:TXPower:SLOT:COUNt, and both
                  // reach the one m_MeasureTimeSlots parameter.
                  _scpiExtender.SetScpiAlias(m_MeasureTimeSlots, extendedScpiNode + ":SWEep:TIME", true, true);
                  _scpiExtender.SetScpiAlias(m_MeasureTimeSlots, extendedScpiNode + ":SLOT:COUNt", true, true);
               }
            }
        }
    }
    #endregion // StateFactoryResults
}
