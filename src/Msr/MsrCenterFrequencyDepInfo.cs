/*
 * Keeps MSR carrier-layout parameters consistent through dependency infos. Each class is tied to
 * one parameter: its Adjust writes a value derived from the infos it follows, and FirstChange
 * handles a direct edit. Carrier bandwidth and the sub-block bandwidths, centers and gap are
 * copied from the static MsrEntireCarrierInfo results, so that object must be current when Adjust
 * runs. Center frequency, its offset, its auto flag and the carrier reference form a loop: in auto
 * mode the center follows reference plus offset, and in manual mode the offset becomes center
 * minus reference. The selected carrier and the operating-band start frequency are clamped against
 * the carrier count and the stop frequency.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Msr;

namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// Wraps the carrier reference frequency so that the other infos can name it as a dependency by
    /// type name; it adds no behavior of its own.
    /// </summary>
    public class CarrierRefFrequencyDepInfo : DataObjDepInfo
    {
        public CarrierRefFrequencyDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IFrequencyParameter>("CarrierRefFreq"), dict)
        {

        }
    }

    /// <summary>
    /// Wraps the per-carrier frequency offset array so that the carrier-layout infos below can list
    /// it by type name.
    /// </summary>
    public class CarrierFreqOffsetDepInfo : ParameterArrayDepInfo
    {
        public CarrierFreqOffsetDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IFrequencyParameterArray>("CarrierFreqOffset"), dict)
        {

        }
    }

    /// <summary>
    /// Copies the overall RF bandwidth and its center frequency from the static
    /// MsrEntireCarrierInfo into two parameters. The base receives the names of the infos this
    /// result is tied to: carrier count, offsets, reference, format, band and three CEVM bandwidth
    /// infos.
    /// </summary>
    public class MsrRFBWDepInfo: DependencyInfo 
    {
        IDataDictionary _dataDictionary;
        public MsrRFBWDepInfo(IDataDictionary dict)
            : base(typeof (NumberOfCarriersDepInfo).Name, typeof (CarrierFreqOffsetDepInfo).Name, typeof (CarrierRefFrequencyDepInfo).Name, typeof (CarrierRadioFormatAndPSetDepInfo).Name,
                typeof (BandCategoryDepInfo).Name, "CevmModeBWDepInfo0", "CevmModeBWDepInfo1","CevmModeBWDepInfo2")
        {
            _dataDictionary = dict;
        }

        /// <summary>
        /// Both SafeGet results are written without a null check, so the dictionary must hold
        /// MsrRFBW and MsrRFBWCenterFrequency as frequency parameters.
        /// </summary>
        public override void Adjust()
        {
            _dataDictionary.SafeGet<IFrequencyParameter>("MsrRFBW").Value = MsrEntireCarrierInfo.RFBW;
            _dataDictionary.SafeGet<IFrequencyParameter>("MsrRFBWCenterFrequency").Value = MsrEntireCarrierInfo.RFBWCenterFrequency;
        }

    }
    
    

    /// <summary>
    /// Fills the SubBlockBandWidth array with per-sub-block bandwidths. Its dependency names add
    /// the LTE FDD parameter set, the sub-block break point and the allocation state to the list
    /// the RF bandwidth info uses.
    /// </summary>
    public class SubBlockBwDepInfo : ParameterArrayDepInfo
    {
        public SubBlockBwDepInfo( IDataDictionary dict )
            : base( dict, "SubBlockBandWidth",
                    new[] {
                    typeof( NumberOfCarriersDepInfo ).Name,
                    typeof( CarrierFreqOffsetDepInfo ).Name,
                    typeof( CarrierRefFrequencyDepInfo ).Name,
                    typeof( CarrierRadioFormatAndPSetDepInfo ).Name,
                    typeof( BandCategoryDepInfo ).Name,
                    typeof( LteFddFormatParamSetDepInfo ).Name,
                    typeof( SubBlockAllocBreakPtCarrierDepInfo ).Name,
                    typeof( CarrierAllocationStateDepInfo ).Name,
                    "CevmModeBWDepInfo0", "CevmModeBWDepInfo1", "CevmModeBWDepInfo2" },
                    typeof(SubBlockBwDepInfo).Name)
        {
        }


        public override void Adjust()
        {
            IFrequencyParameterArray subBlockArray = ExternalObject as IFrequencyParameterArray;
            // If the external object is not a frequency array, nothing is written and the previous
            // values stay.
            if (subBlockArray != null)
            {
                int size = subBlockArray.Size;
                for (int i = 0; i < size; i++)
                {
                    // Array slots are zero-based but sub-blocks are numbered from 1: with Size 3,
                    // slots 0, 1 and 2 receive SubBlockBw(1), SubBlockBw(2) and SubBlockBw(3).
                    subBlockArray[i].Value = MsrEntireCarrierInfo.SubBlockBw( i + 1 );
                    
                }
            }
        }
    }

    /// <summary>
    /// Same dependency list as the bandwidth info, but fills SubBlockCenterFreq with each
    /// sub-block's center frequency.
    /// </summary>
    public class SubBlockCenterFreqDepInfo : ParameterArrayDepInfo
    {
        public SubBlockCenterFreqDepInfo(IDataDictionary dict)
            : base(dict, "SubBlockCenterFreq",
                    new[] {
                    typeof(NumberOfCarriersDepInfo).Name,
                    typeof(CarrierFreqOffsetDepInfo).Name,
                    typeof(CarrierRefFrequencyDepInfo).Name,
                    typeof(CarrierRadioFormatAndPSetDepInfo).Name,
                    typeof(BandCategoryDepInfo).Name,
                    typeof(LteFddFormatParamSetDepInfo).Name,
                    typeof(SubBlockAllocBreakPtCarrierDepInfo).Name,
                    typeof(CarrierAllocationStateDepInfo).Name,
                      "CevmModeBWDepInfo0", "CevmModeBWDepInfo1", "CevmModeBWDepInfo2" },
                     typeof(SubBlockCenterFreqDepInfo).Name)
        {
        }


        public override void Adjust()
        {
            IFrequencyParameterArray subBlockArray = ExternalObject as IFrequencyParameterArray;
            if (subBlockArray != null)
            {
                int size = subBlockArray.Size;
                for (int i = 0; i < size; i++)
                {
                    // Slot i holds sub-block i + 1, so this array lines up slot for slot with the
                    // bandwidth array.
                    subBlockArray[i].Value = MsrEntireCarrierInfo.SubBlockCenterFreq( i + 1 );
                }
            }
        }
    }

    /// <summary>
    /// Holds a single gap value rather than an array, and is tied to the same names as the
    /// sub-block arrays.
    /// </summary>
    public class SubBlockGapDepInfo : DataObjDepInfo
    {
        public SubBlockGapDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IFrequencyParameter>("SubBlockGap"), dict,
                    new[] {
                    typeof(NumberOfCarriersDepInfo).Name,
                    typeof(CarrierFreqOffsetDepInfo).Name,
                    typeof(CarrierRefFrequencyDepInfo).Name,
                    typeof(CarrierRadioFormatAndPSetDepInfo).Name,
                    typeof(BandCategoryDepInfo).Name,
                    typeof(LteFddFormatParamSetDepInfo).Name,
                    typeof(SubBlockAllocBreakPtCarrierDepInfo).Name,
                    typeof(CarrierAllocationStateDepInfo).Name,
                    "CevmModeBWDepInfo0", "CevmModeBWDepInfo1", "CevmModeBWDepInfo2" },
                     typeof(SubBlockGapDepInfo).Name)
        {

        }
        public override void Adjust()
        {
            // Only SubBlockGap(1) is stored, because the parameter is a single frequency; gaps for
            // higher sub-block numbers are not kept here.
            ExternalObject.Value = MsrEntireCarrierInfo.SubBlockGap( 1 );
        }
    }

        /// <summary>
        /// Wraps the allocation break point integer so that the sub-block infos can list it by type
        /// name.
        /// </summary>
        public class SubBlockAllocBreakPtCarrierDepInfo : DataObjDepInfo
    {
        public SubBlockAllocBreakPtCarrierDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IIntParameter>("AllocationBreakPoint"))
        {
        }
    }

    public class CarrierAllocationStateDepInfo : DataObjDepInfo
    {
        public CarrierAllocationStateDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IEnumParameter>("CarrierAllocation"))
        {
            
        }
    }
    /// <summary>
    /// Wraps the carrier count. SelectCarrierDepInfo is built against this type and reads the same
    /// NumOfCarriers entry.
    /// </summary>
    public class NumberOfCarriersDepInfo : DataObjDepInfo
    {
        public NumberOfCarriersDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IIntParameter>("NumOfCarriers"))
        {

        }
    }

    /// <summary>
    /// Keeps the selected carrier number no greater than the carrier count. It checks the number on
    /// a direct edit and again in Adjust, and its base is given NumberOfCarriersDepInfo.
    /// </summary>
    public class SelectCarrierDepInfo : DataObjDepInfo
    {
        private readonly Keysight.SA.Data.IIntParameter _numCarriers;
        private readonly Keysight.SA.Data.IIntParameter _selectCarrier;

        public SelectCarrierDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IIntParameter>("SelectCarrier"), typeof(NumberOfCarriersDepInfo))
        {
            // The selection is read through this field, while writes go through ExternalObject;
            // both come from the same SelectCarrier entry.
            _numCarriers = dict.SafeGet<IIntParameter>("NumOfCarriers");
            _selectCarrier = dict.SafeGet<IIntParameter>("SelectCarrier");
        }

        public override void FirstChange()
        {
            LimitCheck();
        }

        public override void Adjust()
        {
            LimitCheck();            
        }
        
        private void LimitCheck()
        {
            // Only the upper bound is enforced: with 3 carriers a selection of 5 becomes 3, while
            // values at or below the count, including 0 or negative ones, are left as they are.
            if (_selectCarrier.Value > _numCarriers.Value)
            {
                this.ExternalObject.Value = _numCarriers.Value;
            }
        }
    }

    /// <summary>
    /// Sets Center Frequency from the carrier reference frequency plus CenterFreqOffset, and is
    /// tied to the reference, offset and auto-flag infos.
    /// </summary>
    public class MsrCenterFrequencyDepInfo : DataObjDepInfo
    {
        private readonly IFrequencyParameter _centerFreqParam;
        private readonly IFrequencyParameter _centerFreqOffsetParam;
        private readonly IBooleanParameter _centerFreqAutoParam;
        private readonly IFrequencyParameter _carrierRefFreqParam;

        public MsrCenterFrequencyDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameter>("Center Frequency"), dict,
                typeof (CarrierRefFrequencyDepInfo), typeof (CenterFrequencyOffsetDepInfo), typeof (CenterFrequencyAutoDepInfo))
        {
            _centerFreqParam = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            _centerFreqOffsetParam = _data.SafeGet<IFrequencyParameter>("CenterFreqOffset");
            _centerFreqAutoParam = _data.SafeGet<IBooleanParameter>("CenterFrequencyAuto");
            _carrierRefFreqParam = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
        }

        /// <summary>
        /// A direct edit of the center turns auto off. With auto off, CenterFrequencyOffsetDepInfo
        /// derives the offset from the new center instead of keeping it fixed. The null check
        /// allows a dictionary without the auto flag.
        /// </summary>
        public override void FirstChange()
        {            
            if(_centerFreqAutoParam != null && _centerFreqAutoParam.Value == true)                
            {                
                _centerFreqAutoParam.Value = false;
            }
        }

        public override void Adjust()
        {
            // Adjust needs the CenterFrequencyAuto, CarrierRefFreq and CenterFreqOffset entries to
            // exist, because it reads them directly.
            bool isAuto = _centerFreqAutoParam.Value;            
            if (isAuto)
            {
                // Auto example: a reference of 1.000 GHz and an offset of 10 MHz give a center of
                // 1.010 GHz.
                ExternalObject.Value = _carrierRefFreqParam.Value + _centerFreqOffsetParam.Value;
            }
            else
            {
                // With auto off, a move of the reference frequency leaves the center where it is,
                // and the offset info then recomputes center minus reference. Any other
                // instigator, such as an offset edit, resets the center to reference plus offset.
                if (!(_dependencyResolver.Instigator is CarrierRefFrequencyDepInfo))
                {
                    ExternalObject.Value = _carrierRefFreqParam.Value + _centerFreqOffsetParam.Value;
                }
            }
        }
    }

    public class CenterFrequencyAutoDepInfo : DataObjDepInfo
    {
        public CenterFrequencyAutoDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IBooleanParameter>("CenterFrequencyAuto"))
        {
        }
    }

    /// <summary>
    /// Holds the offset between the center frequency and the carrier reference, kept in the range
    /// that lets reference plus offset stay within the center frequency limits.
    /// </summary>
    public class CenterFrequencyOffsetDepInfo : DataObjDepInfo
    {
        private readonly IFrequencyParameter _centerFreqParam;
        private readonly IBooleanParameter _centerFreqAutoParam;
        private readonly IFrequencyParameter _carrierRefFreqParam;

        /// <summary>
        /// Names passed to the base as the infos this one is tied to: center frequency, reference
        /// frequency and the auto flag.
        /// </summary>
        private static readonly string[] Superios = new[] { typeof(MsrCenterFrequencyDepInfo).Name, typeof(CarrierRefFrequencyDepInfo).Name, typeof(CenterFrequencyAutoDepInfo).Name };

        public CenterFrequencyOffsetDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IFrequencyParameter>("CenterFreqOffset"), dict, Superios)
        {
            _centerFreqParam = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            _centerFreqAutoParam = _data.SafeGet<IBooleanParameter>("CenterFrequencyAuto");
            _carrierRefFreqParam = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
        }

        /// <summary>
        /// A direct offset edit is only clamped here. The center side is handled by
        /// MsrCenterFrequencyDepInfo, which lists this type.
        /// </summary>
        public override void FirstChange()
        {            
            LimitCheck();
        }

        public override void Adjust()
        {
            bool isAuto = _centerFreqAutoParam.Value;
            // In auto mode the offset is the input and stays unchanged. In manual mode it is
            // derived: a center of 2.1 GHz with a reference of 2.0 GHz gives 100 MHz.
            if (!isAuto)
            {
                double centerFreq = _centerFreqParam.Value;
                double carrierRefFreq = _carrierRefFreqParam.Value;
                double offsetFreq = centerFreq - carrierRefFreq;
                ExternalObject.Value = offsetFreq;
                LimitCheck();
            }
        }

        private void LimitCheck()
        {
            // The bounds are the center frequency limits shifted by the reference: with a center
            // range of 0 to 10 GHz and a reference of 2 GHz, offsets run from -2 GHz to 8 GHz, so
            // an offset of 9 GHz is clamped to 8 GHz.
            double centerFreqMax = _centerFreqParam.MaxValue;
            double centerFreqMin = _centerFreqParam.MinValue;
            double refCarrierFreq = _carrierRefFreqParam.Value;
            double offsetFreqMin = centerFreqMin - refCarrierFreq;
            double offsetFreqMax = centerFreqMax - refCarrierFreq;
            double offsetValue = (double)ExternalObject.Value;

            //limit check
            if (offsetValue < offsetFreqMin)
            {
                offsetValue = offsetFreqMin;
            }
            if (offsetValue > offsetFreqMax)
            {
                offsetValue = offsetFreqMax;
            }

            ExternalObject.Value = offsetValue;
        }

    }

    /// <summary>
    /// Holds the operating-band start frequency. In auto mode it is taken from a per-band table
    /// through MsrUtils; otherwise it is kept no higher than OBStopFreq.
    /// </summary>
    public class OBStartFreqDepInfo : DataObjDepInfo
    {
        public OBStartFreqDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IFrequencyParameter>("OBStartFreq"), dict,
            new[] { "OBStartFreqAuto", "OperatingBand", typeof(OBStopFreqDepInfo).Name }, typeof(OBStartFreqDepInfo).Name)
        {

        }

        public override void FirstChange()
        {
            // A direct edit turns auto off so the band table no longer replaces the typed value.
            // The new value is then checked against the stop frequency.
            IBooleanParameter obStartFreqAutoParam = _data.SafeGet<IBooleanParameter>("OBStartFreqAuto");
            
            if (obStartFreqAutoParam != null && obStartFreqAutoParam.Value)
            {
                obStartFreqAutoParam.Value = false;
            }
            LimitCheck();
        }

        public override void Adjust()
        {
            IBooleanParameter obStartFreqAutoParam = _data.SafeGet<IBooleanParameter>("OBStartFreqAuto");
            bool isAuto = obStartFreqAutoParam.Value;

            // In auto mode LimitCheck is not run, so the table value is not compared with
            // OBStopFreq.
            if (isAuto)
            {
                IEnumParameter bandCategory = _data.SafeGet<IEnumParameter>("OperatingBand");
                OperatingBand selBand = (OperatingBand)bandCategory.Value;
                // With no operating band selected, the current start frequency is left unchanged
                // even in auto mode.
                if(selBand != OperatingBand.None)
                {
                    ExternalObject.Value = MsrUtils.GetBsObStartFreq(selBand);                    
                }
            }
            else
            {
                LimitCheck();
            }
        }

        private void LimitCheck()
        {
            // Example: a start of 3.0 GHz with a stop of 2.5 GHz becomes 2.5 GHz, and equal values
            // are allowed. Pulling the start down also clears auto, so a later auto Adjust does
            // not replace the clamped value from the band table.
            double obStartFreq = (double)ExternalObject.Value;
            double obStopFreq = _data.SafeGet<IFrequencyParameter>("OBStopFreq").Value;

            //limit check
            if (obStartFreq > obStopFreq)
            {
                ExternalObject.Value = obStopFreq;

                IBooleanParameter obStartFreqAutoParam = _data.SafeGet<IBooleanParameter>("OBStartFreqAuto");
                if (obStartFreqAutoParam != null && obStartFreqAutoParam.Value)
                {
                    obStartFreqAutoParam.Value = false;
                }
            }
        }
    }
}
