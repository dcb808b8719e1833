/*
 * Creates the view, carrier and reference-carrier parameters shared by the multi-carrier ACPR
 * factories; each gets a key, and most get saved-state behaviour and a SCPI command. The fields
 * are protected so derived factories, such as the LTE-Advanced FDD and TDD ones, can add to them.
 * The parameterless constructor only supplies a default name and all set-up lives in the named
 * constructor, so subclasses calling either get the same parameters.
 */
using System;
using System.ComponentModel;
using BriroDor.InstInterfaces;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.Assets;
using BriroDor.Application;
using BriroDor.Vsa.UI;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements;
using Common;
// ReSharper disable InconsistentNaming

namespace BriroDor.Measurements.Acpr
{
    [DesignerCategoryAttribute("")]
    public class McAcprStateFactory: StateFactoryBase
    {
        protected IIntParameter _viewNumSelection;
        protected IEnumParameter _carrierFreqType;        
        protected IEnumParameter _powerResultSelection;
        protected IBooleanParameterArray _bwccChanPwrRefAutoArray;        
        protected IFrequencyParameterArray _refCarrierFreqArray;
        protected IBooleanParameterArray _refCarrierFreqStateArray;
        protected IFrequencyParameter _McAcpCenterFrequency;
        /// <summary>
        /// Not created here; in the shown code only the FDD and TDD factories assign it, so in this
        /// class and in LteAdvAcprStateFactory it stays null.
        /// </summary>
        protected IEnumParameter _assumedAdjCh;
        public McAcprStateFactory():this("McAcprStateFactory")
        {
        }

        public McAcprStateFactory(String name) : base(name)
        {
            // view number selection
            _viewNumSelection = new IntParameter();
            _viewNumSelection.Key = "AcprViewNumSelection";        
            _viewNumSelection.MinValue = 1;
            // Two views are allowed; McAcpViewSwitchDepInfo maps 2 to carrier information and any
            // other number to the result trace.
            _viewNumSelection.MaxValue = 2;
            _viewNumSelection.DefaultValue = 1;
            _viewNumSelection.SaveRecallType = SaveRecallType.SaveState;
            SetScpiCommand(_viewNumSelection, ":DISPlay:ACPower:VIEW1:NSELect");

			// carrier freq selection
            _carrierFreqType = new EnumParameter<BriroDor.Measurements.McCarrierFreqType>(true,null);
            _carrierFreqType.Key = "CarrierFreqType";
            _carrierFreqType.DefaultValue = BriroDor.Measurements.McCarrierFreqType.Offset;
            _carrierFreqType.SaveRecallType = SaveRecallType.SaveState;
            SetScpiCommand(_carrierFreqType, ":DISPlay:ACPower:VIEW1:WINDow:CINFormation:FREQuency");

            // measured type 
            _powerResultSelection = new EnumParameter<McPowerResultsSelection>(true, null);
            _powerResultSelection.Key = "PowerResultSelection";
            _powerResultSelection.DefaultValue = McPowerResultsSelection.Outer;
            _powerResultSelection.SaveRecallType = SaveRecallType.SaveState;
            SetScpiCommand(_powerResultSelection, ":DISPlay:ACPower:VIEW1:RTYPe");

            // McAcp CenterFrequency
            _McAcpCenterFrequency = new FrequencyParameter();
            _McAcpCenterFrequency.Key = "McAcpCenterFrequency";
            // SaveRecallType is left at the enum's default value, not SaveState like the
            // parameters around it.
            _McAcpCenterFrequency.SaveRecallType = default(SaveRecallType);

            // reference channel power auto state
            _bwccChanPwrRefAutoArray = new BooleanParameterArray();
            _bwccChanPwrRefAutoArray.DefaultValue =true;       
            _bwccChanPwrRefAutoArray.Key = "BWCCChannelPowerReferenceAuto";
            _bwccChanPwrRefAutoArray.SaveRecallType = SaveRecallType.SaveState;
            // After sizing to two, each element is set to true directly, so its starting value
            // does not depend on how Size fills new elements.
            _bwccChanPwrRefAutoArray.Size = 2; 
            foreach(IBooleanParameter booleanParameter in _bwccChanPwrRefAutoArray)
            {
                booleanParameter.Value = true;
            }
            
            // set and save all the reference carrier frequency
            _refCarrierFreqArray = new FrequencyParameterArray();  
            _refCarrierFreqArray.Key = "BWCCRefCarrierFreqArray";
            _refCarrierFreqArray.SaveRecallType = SaveRecallType.SaveState;
            _refCarrierFreqArray.DefaultValue = 1e9;
            // Gives two reference frequencies, each set to 1 GHz with a matching formatted value,
            // with NaN rejected and reentrant calls disabled. This array and the state array below
            // both have Size 2, so index i of one has a partner in the other.
            _refCarrierFreqArray.Size = 2; 
            foreach(IFrequencyParameter freqParam in _refCarrierFreqArray)
            {
                freqParam.Accuracy = AccuracyFactory.Complex(12);
                freqParam.EntryQuantizer = null;
                freqParam.FormatString = "{0:A11}Hz";
                freqParam.FormattedValue = "1.0000 GHz";
                freqParam.AllowReentrantCalls = false;
                freqParam.NanAllowed = false;
                freqParam.Value = 1.0e9;
            }

            // working state flag for the carrier frequency list
            _refCarrierFreqStateArray = new BooleanParameterArray();  
            _refCarrierFreqStateArray.Key = "BWCCRefCarrierFreqStateArray";
            _refCarrierFreqStateArray.SaveRecallType = SaveRecallType.SaveState;
            _refCarrierFreqStateArray.DefaultValue = true;
            // One flag per reference frequency; all start true, the same as the default.
            _refCarrierFreqStateArray.Size = 2; 
            foreach(IBooleanParameter freqState in _refCarrierFreqStateArray)
            {
                freqState.Value =true;
            }
        }  
    }
}
