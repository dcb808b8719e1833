/*
 * Builds the DTMB radio-standard settings that a measurement uses: PN header length, channel
 * bandwidth, modulation, carrier mode, pilot insertion, device type and a peak-to-average ratio.
 * The nested enums define the allowed values. The constructor creates one parameter object per
 * setting and stores it in a private field. Most of them get a key, a default, a starting value
 * equal to that default and save/recall type Both. Each is then bound to a SCPI command under
 * "[:SENSe]:RADio:STANdard".
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.ComponentModel;

namespace BriroDor.Measurements
{
    [DesignerCategory("")]
    public class DTMBModeParamStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Each member's value is the PN header length in its display text; for example, Header_595
        /// = 595 is shown as "PN595".
        /// </summary>
        public enum enumHeaderType
        {
            Header_420 = 420,
            Header_595 = 595,
            Header_945 = 945,
        }

        /// <summary>
        /// The values are bandwidths in hertz, so BW_8 = 8000000 is the 8 MHz choice.
        /// </summary>
        public enum enumRadioBW
        {
            BW_8 = 8000000,
            BW_6 = 6000000,
        }

        public enum enumRadioStd
        {
            DTMB,
        }

        public enum enumDeviceType
        {
           [ScpiName("TRANsmitter")]
            [GuiName("Transmitter")] 
            [EnumGuiName("DeviceTypeTransmitter")]
           Transmitter,

           [ScpiName("EXCiter")]
            [GuiName("Exciter")]  
            [EnumGuiName("DeviceTypeExciter")]
           Exciter,
           /// <summary>
           /// Measurement takes Transmitter's value, so both names are one enum value with the same
           /// SCPI and GUI names. Turning that value back into a name may give either one.
           /// </summary>
           [ScpiName("TRANsmitter")]
            [GuiName("Transmitter")] 
            [EnumGuiName("DeviceTypeTransmitter")]
           Measurement = Transmitter,
        }

        public enum enumModType
        {
            [ScpiName("NRQ4")]
            [GuiName("4QAM NR")] 
            [EnumGuiName("Modulation4QAMNR")]
            QAM4NR,

            [ScpiName("QAM4")]
            [GuiName("4QAM")] 
            [EnumGuiName("Modulation4QAM")]
            QAM4, 

            [ScpiName("QAM16")]
            [GuiName("16QAM")] 
            [EnumGuiName("Modulation16QAM")]  
            QAM16, 

             [ScpiName("QAM32")]
            [GuiName("32QAM")]  
             [EnumGuiName("Modulation32QAM")]
            QAM32, 

             [ScpiName("QAM64")]
            [GuiName("64QAM")] 
             [EnumGuiName("Modulation64QAM")]
            QAM64, 
           
        }

        /// <summary>
        /// Each value is the carrier count: 1 for single carrier and 3780 for OFDM.
        /// </summary>
        public enum enumMode
        {
            [ScpiName("SINGle")] 
            [GuiName("Single Carrier")] 
            [EnumGuiName("CarrierModeSingle") ]
            car_1 = 1,

            [ScpiName("OFDM")]
            [GuiName("OFDM")] 
            [EnumGuiName("CarrierModeOFDM")]
            car_3780 = 3780,

        }

        //--- private members
        // HeaderType
        IEnumParameter m_HeaderType;

        // Radio BW 
        IEnumParameter m_RadioBW;

        // ModType
        IEnumParameter m_ModType;

        // Mode(carrier)
        IEnumParameter m_Mode;

        //Pilot Insertion flag
        IBooleanParameter m_PilotInsertionFlag;

        //DeviceType
        IEnumParameter m_DeviceType;

        //Peak To Mean
        IRelativeAmplitudeParameter m_peakToMeanRatio;

        //--- constructors
        public DTMBModeParamStateFactory(BriroDor.InstInterfaces.IDataDictionary data)
            : base( "DTMBModeParamStateFactory" )
            {
                // Header Type
                m_HeaderType = new EnumParameter<enumHeaderType>(false);
                m_HeaderType.Key = "Header Type";
                m_HeaderType.Members.Add(new EnumMemberInfo(enumHeaderType.Header_420, "PN420", (EnumDisplayNameDelegate)null, "PN420", 0, true, true));
                m_HeaderType.Members.Add(new EnumMemberInfo(enumHeaderType.Header_595, "PN595", (EnumDisplayNameDelegate)null, "PN595", 1, true, true));
                m_HeaderType.Members.Add(new EnumMemberInfo(enumHeaderType.Header_945, "PN945", (EnumDisplayNameDelegate)null, "PN945", 2, true, true));
                m_HeaderType.DefaultValue = enumHeaderType.Header_420;
                // The value starts at the default, so a new factory reports PN420 until it is
                // changed. The modulation, carrier mode, pilot flag and device type below follow
                // the same pattern.
                m_HeaderType.Value = m_HeaderType.DefaultValue;
                m_HeaderType.SaveRecallType=TypeOfSaveRecall.Both;
                SetScpiCommand( m_HeaderType, "[:SENSe]:RADio:STANdard:HEADer",true,true);

                // Radio BW
                m_RadioBW = new EnumParameter<enumRadioBW>(false);
                m_RadioBW.Key = "Radio BW";
                // The 6 MHz member is added before the 8 MHz one, although the enum declares BW_8
                // first. The default is still 8 MHz.
                m_RadioBW.Members.Add(new EnumMemberInfo(enumRadioBW.BW_6, "6 MHz", (EnumDisplayNameDelegate)null, "B6M", 0, true, true));
                m_RadioBW.Members.Add(new EnumMemberInfo(enumRadioBW.BW_8, "8 MHz", (EnumDisplayNameDelegate)null, "B8M", 1, true, true));
                m_RadioBW.DefaultValue = enumRadioBW.BW_8;
                m_RadioBW.Value = m_RadioBW.DefaultValue;
                m_RadioBW.SaveRecallType=TypeOfSaveRecall.Both;
                SetScpiCommand(m_RadioBW, "[:SENSe]:RADio:STANdard:BANDwidth", true,true);
            
                // ModType
                m_ModType = new EnumParameter<enumModType>(true);
                m_ModType.Key = "ModType";
                // The default is QAM4, not QAM4NR, which is the first member declared.
                m_ModType.DefaultValue = enumModType.QAM4;
                m_ModType.Value = m_ModType.DefaultValue;
                m_ModType.SaveRecallType=TypeOfSaveRecall.Both;
                SetScpiCommand( m_ModType, "[:SENSe]:RADio:STANdard:MODulation", true,true);	
        
                //Mode(carrier)
                m_Mode = new EnumParameter<enumMode>(true);
                m_Mode.Key = "Mode";
                // The default is OFDM with 3780 carriers, not single carrier.
                m_Mode.DefaultValue = enumMode.car_3780;
                m_Mode.Value = m_Mode.DefaultValue;
                m_Mode.SaveRecallType=TypeOfSaveRecall.Both;
                SetScpiCommand( m_Mode, "[:SENSe]:RADio:STANdard:CARRier", true,true);
 
                //Pilot Insertion flag
                m_PilotInsertionFlag = new BooleanParameter();
                m_PilotInsertionFlag.Key = "PilotInsertionFlag";
                m_PilotInsertionFlag.DefaultValue = false;
                m_PilotInsertionFlag.Value = m_PilotInsertionFlag.DefaultValue;
                m_PilotInsertionFlag.SaveRecallType=TypeOfSaveRecall.Both;
                SetScpiCommand( m_PilotInsertionFlag, "[:SENSe]:RADio:STANdard:PINSertion[:STATe]",true,true);

                // This parameter comes from a shared factory that is passed the base class's SCPI
                // extender. Its key, default and command are not set in this constructor.
                m_peakToMeanRatio = AttenParamFactory.CreatePeakToAverageRatio(this._scpiExtender);

                // DeviceType
                m_DeviceType = new EnumParameter<enumDeviceType>(true);
                m_DeviceType.Key = "Device Type";
                // Transmitter has the same value as Measurement, so this default also matches
                // Measurement.
                m_DeviceType.DefaultValue = enumDeviceType.Transmitter;
                m_DeviceType.Value = m_DeviceType.DefaultValue;
                m_DeviceType.SaveRecallType=TypeOfSaveRecall.Both;
                SetScpiCommand( m_DeviceType, "[:SENSe]:RADio:STANdard:DEVice", true,true);
        }
    }
}
