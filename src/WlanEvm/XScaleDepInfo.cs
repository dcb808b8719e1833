/*
 * Keeps the x-axis scale of several WLAN EVM result views in step with their data while auto
 * scaling is on. Each view has a scale-per-division object and a reference object. Each one holds
 * the parameter it drives, plus the auto flag and, depending on the view, a trace, the radio
 * standard or a subcarrier count, and recomputes its value in Adjust. The auto-switch and
 * reference-position classes wrap single parameters and name, through static type arrays, the
 * dependency-info types they are linked with; auto switches and scale objects list each other. The
 * unused-tone-error views delegate the arithmetic to XScaleUtilities, while the PFE views compute
 * inline and convert points to time with the radio's PFE sample time.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Common.DR;
namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Dependencym info for XScaleRefPosGainImbalance
    /// </summary>
    public class XScaleRefPosGainImbalanceDepInfo : XScaleRefPosDepInfo
    {
        /// <summary>
        /// Hands only the gain-imbalance reference-position enum to the base; the quad-skew,
        /// EVM-carrier and PFE reference-position classes differ only in the key they read.
        /// </summary>
        public XScaleRefPosGainImbalanceDepInfo(IDataDictionary info)
            :base((info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosGainImbalance)))
        {                        
        }
    }
    /// <summary>
    /// Dependencym info for XScaleRefPosQuadSkew
    /// </summary>
    public class XScaleRefPosQuadSkewDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosQuadSkewDepInfo(IDataDictionary info)
            : base((info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosQuadSkew)))
        {
        }
    }
    /// <summary>
    /// Dependencym info for XScaleRefPosEvmCarrierforImpairView
    /// </summary>
    public class XScaleRefPosEVMCarrImpairDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosEVMCarrImpairDepInfo(IDataDictionary info)
            : base((info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosEvmCarrierforImpairView)))
        {
        }
    }
    /// <summary>
    /// Links the PFE auto-scale flag to the PFE division and reference objects. The cast throws
    /// InvalidCastException when a non-null entry under the key is not an IBooleanParameter.
    /// </summary>
    public class XAutoScalingPFEDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Type list handed to the base; both types named here list this class back in their own
        /// arrays.
        /// </summary>
        private static Type[] m_sups = new Type[] { typeof(XScaleDivPFEDepInfo), typeof(XScaleRefPFEDepInfo) };

        public XAutoScalingPFEDepInfo(IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.XScaleAutoPFE], m_sups)
        {
        }
    }

    public class XScaleDivPFEDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_xScaleDiv;
        private IBooleanParameter m_xAutoScaling;
        private SAListParameter<float> m_trace;
        private IEnumParameter m_radio;

        /// <summary>
        /// Besides the auto switch, names the trace-update and radio-standard types, whose values
        /// Adjust reads.
        /// </summary>
        private static Type[] m_sups = new Type[] { typeof(XAutoScalingPFEDepInfo), 
                                                    typeof(TraceUpdatedDepInfo), typeof(WLANRadioStdDepInfo) };

        public XScaleDivPFEDepInfo(IDataDictionary info)
            : base(info[NameStrings.XScaleDivPFE], info, m_sups)
        {
            this.m_xScaleDiv = (IDoubleParameter)this._externalObj;
            this.m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoPFE);
            // The trace and radio standard are read from the base's _data dictionary rather than
            // from info.
            this.m_trace = this._data.SafeGet<SAListParameter<float>>(NameStrings.OFDMPreFreqErrV);
            this.m_radio = this._data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        public override void Adjust()
        {
            // Returns with the division untouched when the resolver's Instigator is null, even if
            // auto scaling is on.
            if (this._dependencyResolver.Instigator == null) return;

            if (this.m_xAutoScaling.Value)
            {
                // Ten divisions span point indices 0 to Length-1, then convert to time with the
                // PFE sample time. For example, 101 trace points give (100-0)/10 = 10 points per
                // division, so the division becomes 10 times the sample time.
                double start = 0;
                double stop = this.m_trace.Value.Length - 1;
                double intitDiv = (stop - start) / 10.0;

                this.m_xScaleDiv.Value = intitDiv * Utilities.GetPFESampleTime(this.m_radio);
            }
        }
    }

    public class XScaleRefPFEDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_xScaleRef;
        private IEnumParameter m_xScaleRefPos;
        private IBooleanParameter m_xAutoScaling;
        private SAListParameter<float> m_trace;
        private IEnumParameter m_radio;

        private static Type[] m_sups = new Type[] { typeof(XScaleRefPosPFEDepInfo), typeof(XAutoScalingPFEDepInfo), 
                                                    typeof(TraceUpdatedDepInfo), typeof(WLANRadioStdDepInfo) };

        public XScaleRefPFEDepInfo(IDataDictionary info)
            : base(info[NameStrings.XScaleRefPFE], info, m_sups)
        {
            this.m_xScaleRef = (IDoubleParameter)this._externalObj;
            this.m_xScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosPFE);
            this.m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoPFE);
            this.m_trace = this._data.SafeGet<SAListParameter<float>>(NameStrings.OFDMPreFreqErrV);
            this.m_radio = this._data.SafeGet<IEnumParameter>("WLANRadioStd");
        }


        public override void Adjust()
        {
            // Same guard as the division class: no instigator, no change.
            if (this._dependencyResolver.Instigator == null) return;

            if (this.m_xAutoScaling.Value)
            {
                // The axis runs over negative point offsets: start is minus the bypass point count
                // and stop lies Length+1 points lower. For example, 2 bypass points and 100 trace
                // points give start -2 and stop -103.
                double start = -Utilities.GetPFEByPassPoints(this.m_radio);
                double stop = -(double)this.m_trace.Value.Length + start - 1;
                int refPos = (int)this.m_xScaleRefPos.Value;

                // The reference position, taken as a whole number out of 10, weights the two ends:
                // 0 yields stop and 10 yields start. With the example above, position 5 gives (-10
                // + -515)/10 = -52.5 points before conversion by the sample time.
                double intitRef = (start * refPos + stop * (10 - refPos)) / 10.0;

                this.m_xScaleRef.Value = intitRef * Utilities.GetPFESampleTime(this.m_radio);
            }
        }
    }

    public class XScaleRefPosPFEDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosPFEDepInfo(IDataDictionary info)
            : base((info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosPFE)))
        {
        }
    }
    /// <summary>
    /// Dependencym info for Unused Tone Error view XScaleDivUnusedToneError
    /// </summary>
    public class XScaleDivUnusedToneErrorDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_xScaleDiv;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_subCarrNum;

        private static Type[] m_sups = new Type[] { typeof(XAutoScalingUnusedToneErrorDepInfo), 
                                                    typeof(WlanModeSetupRadioStdDepInfo),
                                                    typeof(TotalSubCarrierNumDepInfo)};

        public XScaleDivUnusedToneErrorDepInfo(IDataDictionary info)
            : base(info[NameStrings.XScaleDivUnusedToneError], info, m_sups)
        {
            this.m_xScaleDiv = (IDoubleParameter)this._externalObj;
            this.m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoUnusedToneError);
            this.m_subCarrNum = info.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);
        }

        /// <summary>
        /// There is no Instigator check here, so any Adjust call recomputes the division whenever
        /// auto scaling is on.
        /// </summary>
        public override void Adjust()
        {
            XScaleUtilities.SetScaleDivValue(this.m_xAutoScaling, this.m_subCarrNum, this.m_xScaleDiv);
        }
    }
       
     
    /// <summary>
    /// Dependencym info for Unused Tone Error view XScaleRefUnusedToneError
    /// </summary>
    public class XScaleRefUnusedToneErrorDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_xScaleRef;
        private IEnumParameter m_xScaleRefPos;
        private IBooleanParameter m_xAutoScaling;
        private IIntParameter m_subCarrNum;

        private static Type[] m_sups = new Type[] { typeof(XScaleRefPosUnusedToneErrorDepInfo), 
                                                    typeof(XAutoScalingUnusedToneErrorDepInfo) ,
                                                    typeof(WlanModeSetupRadioStdDepInfo),
                                                    typeof(TotalSubCarrierNumDepInfo)};

        public XScaleRefUnusedToneErrorDepInfo(IDataDictionary info)
            : base(info[NameStrings.XScaleRefUnusedToneError], info, m_sups)
        {
            this.m_xScaleRef = (IDoubleParameter)this._externalObj;
            this.m_xScaleRefPos = info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosUnusedToneError);
            this.m_xAutoScaling = info.SafeGet<IBooleanParameter>(NameStrings.XScaleAutoUnusedToneError);
            this.m_subCarrNum = info.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);

        }

        public override void Adjust()
        {
            // The reference is placed on a subcarrier axis centred on zero; SetCarrScaleRefValue
            // holds the integer arithmetic.
            XScaleUtilities.SetCarrScaleRefValue(this.m_xAutoScaling, this.m_subCarrNum, this.m_xScaleRefPos, this.m_xScaleRef);   
        }
    }

    /// <summary>
    /// Dependencym info for Unused Tone Error view XAutoScalingUnusedToneError
    /// </summary>
    public class XAutoScalingUnusedToneErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Pairs the unused-tone-error auto flag with its division and reference objects, which
        /// each list this type back.
        /// </summary>
        private static Type[] m_sups = new Type[] { typeof(XScaleDivUnusedToneErrorDepInfo), typeof(XScaleRefUnusedToneErrorDepInfo) };

        public XAutoScalingUnusedToneErrorDepInfo(IDataDictionary info)
            : base((IBooleanParameter)info[NameStrings.XScaleAutoUnusedToneError], m_sups)
        {
        }
    }

    /// <summary>
    /// Dependencym info for Unused Tone Error view XScaleRefPosUnusedToneError
    /// </summary>
    public class XScaleRefPosUnusedToneErrorDepInfo : XScaleRefPosDepInfo
    {
        public XScaleRefPosUnusedToneErrorDepInfo(IDataDictionary info)
            : base((info.SafeGet<IEnumParameter>(NameStrings.XScaleRefPosUnusedToneError)))
        {
        }
    }

    /// <summary>
    /// Stateless helpers that write an x-axis value only when the given auto flag is set; otherwise
    /// the target parameter keeps its value.
    /// </summary>
    public class XScaleUtilities
    {
        public static void SetScaleDivValue(
            IBooleanParameter autoScaling,
            IIntParameter resultLen,
            IDoubleParameter scaleDiv)
        {
            // Ten divisions cover indices 0 to resultLen-1; for example, 53 results give 52/10 =
            // 5.2 per division.
            if (autoScaling.Value)
            {
                double start = 0;
                double stop = resultLen.Value - 1;
                scaleDiv.Value = (stop - start) / 10.0;
            }
        }

        /// <summary>
        /// Places the reference between start = offsetInt and stop = offsetInt + resultLen - 1, in
        /// tenths set by the reference position, so position 0 gives start and 10 gives stop. For
        /// example, offset -26, 53 results and position 5 give stop 26 and a reference of (-130 +
        /// 130)/10 = 0.
        /// </summary>
        public static void SetScaleRefValue(
            IBooleanParameter autoScaling,
            int offsetInt,
            IIntParameter resultLen,
            IEnumParameter scaleRefPos,
            IDoubleParameter scaleRef)
        {
            if (autoScaling.Value)
            {
                double start = offsetInt;
                double stop = resultLen.Value + start - 1;
                int refPos = (int)scaleRefPos.Value;
                scaleRef.Value = (start * (10 - refPos) + stop * refPos) / 10.0;
            }
        }

        public static void SetCarrScaleRefValue(
            IBooleanParameter autoScaling,
            IIntParameter carrNum,
            IEnumParameter scaleRefPos,
            IDoubleParameter scaleRef)
        {
            if (autoScaling.Value)
            {
                // All of this is int arithmetic. Unary minus binds before the division, and C#
                // truncates toward zero, so 52 carriers give start -51/2 = -25 and stop 26, while
                // 53 carriers give start -26 and stop 26.
                int start = -(carrNum.Value - 1) / 2;
                int stop = carrNum.Value + start - 1;
                int refPos = (int)scaleRefPos.Value;
                // The division by 10 is also integer and truncates toward zero before the result
                // is stored as a double. For example, 53 carriers at position 3 give (-182 +
                // 78)/10 = -104/10 = -10, not -10.4.
                scaleRef.Value = (start * (10 - refPos) + stop * refPos) / 10;
            }
        }
    }
}
