/*
 * Builds a fixed set of named, saveable measurement parameters: signal-field values, a second
 * group of values prefixed "L", and per-burst summary values. The constructor passes a fixed name
 * to the base class and then calls DefineDataObjects, which fills every field. Each parameter gets
 * a key from NameStrings, a default value, a matching start value and the Save option for
 * save/recall. Integer and double parameters also get a display format. This class only assigns
 * the fields and never reads them back.
 */
namespace BriroDor.Measurements.WlanEvm
{
	using System.ComponentModel;
	using BriroDor.Application;

    using Keysight.SA.Data;
    
	/// <summary>
	/// StateFactory for HTSigStateFactory
	/// </summary>
	[DesignerCategory("")]
	public class HTSigStateFactory : StateFactoryBase
    {
#pragma warning disable 169
        //Measured values
        private IIntParameter m_McsIndex;
        /// <summary>
        /// Channel-bandwidth enum parameter; both its default and its start value are
        /// CbwType.Cbw20MHz.
        /// </summary>
        private IEnumParameter m_Cbw;
        private IIntParameter m_HTDataLen;
        private IEnumParameter m_Smooth;
        private IEnumParameter m_NotSounding;
        private IIntParameter m_HTSigReserved;
        private IEnumParameter m_Aggregation;
        private IIntParameter m_STBC;
        private IEnumParameter m_FECCoding;
        private IEnumParameter m_ShortGI;
        private IIntParameter m_ExtStreamsNumber;
        private IIntParameter m_CRCResult;
        private IIntParameter m_HTSigTail;
        
        /// <summary>
        /// The second group of values, all prefixed "L". The data rate is the only double parameter
        /// in this group, so it is shown with two decimals while its neighbours are integers.
        /// </summary>
        private IDoubleParameter m_LDataRate;
        private IIntParameter m_LReserved;
        private IIntParameter m_LDataLen;
        private IIntParameter m_LParity;
        private IIntParameter m_LSigTail;

        /// <summary>
        /// Burst summary values. Power and EVM are the only parameters in this class that allow
        /// NaN.
        /// </summary>
        private IEnumParameter m_BurstInfoType;
        private IDoubleParameter m_BurstInfoPower;
        private IDoubleParameter m_BurstInfoEvm;
        /// <summary>
        /// Kept separate from m_BurstInfoType because it uses its own enum, BurstInfoType11ah, with
        /// its own unknown value.
        /// </summary>
        private IEnumParameter m_BurstInfoType11ah;
        /// <summary>
        /// These two counts start at -999 rather than 0, unlike the other integer parameters.
        /// </summary>
        private IIntParameter m_numPsduBytes;
        private IIntParameter m_numSymbols;
        #pragma warning restore 169
        
        /// <summary>
        /// Constructor
        /// </summary>
        public HTSigStateFactory()
          : base("HTSigStateFactory")
        {
            // Every field is null until this call runs. Any code that reached a field before it
            // would hit a null parameter, so it must stay in the constructor.
            DefineDataObjects();
        }

        /// <summary>
        /// Each block follows the same steps: create the parameter, set its Key, set its display
        /// format (integers and doubles only), give DefaultValue and Value the same number, then
        /// mark it for save/recall. Setting both values means a new factory starts out at its
        /// defaults.
        /// </summary>
        private void DefineDataObjects()
        {
            m_McsIndex = new IntParameter();
            m_McsIndex.Key = NameStrings.McsIndex;
            // "{0:D}" prints the integer in plain decimal, so the default 0 is shown as "0".
            m_McsIndex.FormatString = "{0:D}";
            m_McsIndex.DefaultValue = 0;
            m_McsIndex.Value = 0;
            m_McsIndex.SaveRecallType = SaveRecallType.Save;

            // Enum parameters are built with (true, null) and get no FormatString, unlike the
            // integer and double parameters.
            m_Cbw = new EnumParameter<CbwType>(true, null);
            m_Cbw.Key = NameStrings.Cbw;
            m_Cbw.DefaultValue = CbwType.Cbw20MHz;
            m_Cbw.Value = CbwType.Cbw20MHz;
            m_Cbw.SaveRecallType = SaveRecallType.Save;

            m_HTDataLen = new IntParameter();
            m_HTDataLen.Key = NameStrings.HTDataLen;
            m_HTDataLen.FormatString = "{0:D}";
            // The HT data length starts at 1024 rather than 0, so its first display shows "1024".
            m_HTDataLen.DefaultValue = 1024;
            m_HTDataLen.Value = 1024;
            m_HTDataLen.SaveRecallType = SaveRecallType.Save;

            // Smooth, NotSounding, Aggregation and ShortGI all share the YesNoDisplay enum and
            // start at No.
            m_Smooth = new EnumParameter<YesNoDisplay>(true, null);
            m_Smooth.Key = NameStrings.Smooth;
            m_Smooth.DefaultValue = YesNoDisplay.No;
            m_Smooth.Value = YesNoDisplay.No;
            m_Smooth.SaveRecallType = SaveRecallType.Save;

            m_NotSounding = new EnumParameter<YesNoDisplay>(true, null);
            m_NotSounding.Key = NameStrings.NotSounding;
            m_NotSounding.DefaultValue = YesNoDisplay.No;
            m_NotSounding.Value = YesNoDisplay.No;
            m_NotSounding.SaveRecallType = SaveRecallType.Save;

            m_HTSigReserved = new IntParameter();
            m_HTSigReserved.Key = NameStrings.HTSigReserved;
            m_HTSigReserved.FormatString = "{0:D}";
            m_HTSigReserved.DefaultValue = 0;
            m_HTSigReserved.Value = 0;
            m_HTSigReserved.SaveRecallType = SaveRecallType.Save;

            m_Aggregation = new EnumParameter<YesNoDisplay>(true, null);
            m_Aggregation.Key = NameStrings.Aggregation;
            m_Aggregation.DefaultValue = YesNoDisplay.No;
            m_Aggregation.Value = YesNoDisplay.No;
            m_Aggregation.SaveRecallType = SaveRecallType.Save;

            m_STBC = new IntParameter();
            m_STBC.Key = NameStrings.STBC;
            m_STBC.FormatString = "{0:D}";
            m_STBC.DefaultValue = 0;
            m_STBC.Value = 0;
            m_STBC.SaveRecallType = SaveRecallType.Save;

            // The FEC coding enum starts at FECCode.BCC.
            m_FECCoding = new EnumParameter<FECCode>(true, null);
            m_FECCoding.Key = NameStrings.FECCoding;
            m_FECCoding.DefaultValue = FECCode.BCC;
            m_FECCoding.Value = FECCode.BCC;
            m_FECCoding.SaveRecallType = SaveRecallType.Save;

            m_ShortGI = new EnumParameter<YesNoDisplay>(true, null);
            m_ShortGI.Key = NameStrings.ShortGI;
            m_ShortGI.DefaultValue = YesNoDisplay.No;
            m_ShortGI.Value = YesNoDisplay.No;
            m_ShortGI.SaveRecallType = SaveRecallType.Save;

            m_ExtStreamsNumber = new IntParameter();
            m_ExtStreamsNumber.Key = NameStrings.ExtStreamsNumber;
            m_ExtStreamsNumber.FormatString = "{0:D}";
            m_ExtStreamsNumber.DefaultValue = 0;
            m_ExtStreamsNumber.Value = 0;
            m_ExtStreamsNumber.SaveRecallType = SaveRecallType.Save;

            m_CRCResult = new IntParameter();
            m_CRCResult.Key = NameStrings.CRCResult;
            m_CRCResult.FormatString = "{0:D}";
            m_CRCResult.DefaultValue = 0;
            m_CRCResult.Value = 0;
            m_CRCResult.SaveRecallType = SaveRecallType.Save;

            m_HTSigTail = new IntParameter();
            m_HTSigTail.Key = NameStrings.HTSigTail;
            m_HTSigTail.FormatString = "{0:D}";
            m_HTSigTail.DefaultValue = 0;
            m_HTSigTail.Value = 0;
            m_HTSigTail.SaveRecallType = SaveRecallType.Save;

            m_LDataRate = new DoubleParameter();
            m_LDataRate.Key = NameStrings.LDataRate;
            // "{0:F2}" fixes two decimals, so the default of 3 is shown as "3.00".
            m_LDataRate.FormatString = "{0:F2}";
            m_LDataRate.DefaultValue = 3;
            m_LDataRate.Value = 3;
            m_LDataRate.SaveRecallType = SaveRecallType.Save;

            m_LReserved = new IntParameter();
            m_LReserved.Key = NameStrings.LReserved;
            m_LReserved.FormatString = "{0:D}";
            m_LReserved.DefaultValue = 0;
            m_LReserved.Value = 0;
            m_LReserved.SaveRecallType = SaveRecallType.Save;

            m_LDataLen = new IntParameter();
            m_LDataLen.Key = NameStrings.LDataLen;
            m_LDataLen.FormatString = "{0:D}";
            // The L data length starts at 255, unlike the zero start of most other integer fields.
            m_LDataLen.DefaultValue = 255;
            m_LDataLen.Value = 255;
            m_LDataLen.SaveRecallType = SaveRecallType.Save;

            m_LParity = new IntParameter();
            m_LParity.Key = NameStrings.LParity;
            m_LParity.FormatString = "{0:D}";
            m_LParity.DefaultValue = 0;
            m_LParity.Value = 0;
            m_LParity.SaveRecallType = SaveRecallType.Save;

            m_LSigTail = new IntParameter();
            m_LSigTail.Key = NameStrings.LSigTail;
            m_LSigTail.FormatString = "{0:D}";
            m_LSigTail.DefaultValue = 0;
            m_LSigTail.Value = 0;
            m_LSigTail.SaveRecallType = SaveRecallType.Save;

            // Both burst type parameters start at an unknown value, BurstInfoTypeUnk, in their own
            // enum types.
            m_BurstInfoType = new EnumParameter<BurstInfoType>(true, null);
            m_BurstInfoType.Key = NameStrings.BurstInfoType;
            m_BurstInfoType.DefaultValue = BurstInfoType.BurstInfoTypeUnk;
            m_BurstInfoType.Value = BurstInfoType.BurstInfoTypeUnk;
            m_BurstInfoType.SaveRecallType = SaveRecallType.Save;

            m_BurstInfoPower = new DoubleParameter();
            m_BurstInfoPower.Key = NameStrings.BurstInfoPower;
            m_BurstInfoPower.DefaultValue = 0.0;
            m_BurstInfoPower.Value = 0.0;
            // Same two-decimal format as the data rate, so a power of 0.0 is shown as "0.00".
            m_BurstInfoPower.FormatString = "{0:F2}";
            // Lets this parameter hold NaN. m_BurstInfoEvm sets the same flag, while m_LDataRate
            // does not.
            m_BurstInfoPower.NanAllowed = true;
            m_BurstInfoPower.SaveRecallType = SaveRecallType.Save;

            m_BurstInfoEvm = new DoubleParameter();
            m_BurstInfoEvm.Key = NameStrings.BurstInfoEvm;
            m_BurstInfoEvm.DefaultValue = 0.0;
            m_BurstInfoEvm.Value = 0.0;
            m_BurstInfoEvm.FormatString = "{0:F2}";
            m_BurstInfoEvm.NanAllowed = true;
            m_BurstInfoEvm.SaveRecallType = SaveRecallType.Save;

            m_BurstInfoType11ah = new EnumParameter<BurstInfoType11ah>(true, null);
            m_BurstInfoType11ah.Key = NameStrings.BurstInfoType11ah;
            m_BurstInfoType11ah.DefaultValue = BurstInfoType11ah.BurstInfoTypeUnk;
            m_BurstInfoType11ah.Value = BurstInfoType11ah.BurstInfoTypeUnk;
            m_BurstInfoType11ah.SaveRecallType = SaveRecallType.Save;

            m_numPsduBytes = new IntParameter();
            m_numPsduBytes.Key = NameStrings.numPsduBytes;
            // DefaultValue and Value are both -999, so the start value and the default match. With
            // "{0:D}" it is shown as "-999".
            m_numPsduBytes.DefaultValue = -999;
            m_numPsduBytes.Value = -999;
            m_numPsduBytes.FormatString = "{0:D}";
            m_numPsduBytes.SaveRecallType = SaveRecallType.Save;

            m_numSymbols = new IntParameter();
            m_numSymbols.Key = NameStrings.numSymbols;
            // Same -999 start value as m_numPsduBytes, kept equal for both DefaultValue and Value.
            m_numSymbols.DefaultValue = -999;
            m_numSymbols.Value = -999;
            m_numSymbols.FormatString = "{0:D}";
            m_numSymbols.SaveRecallType = SaveRecallType.Save;
        }
    }
}
