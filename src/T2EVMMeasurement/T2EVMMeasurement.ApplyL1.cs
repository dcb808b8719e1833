/*
 * Copies decoded L1 signalling values from m_macMeas into the measurement's named DataDictionary
 * parameters, mostly by mapping numeric codes onto enum or integer settings. The "Version"
 * parameter is written first and then read back to choose where the subslice interval and FEC
 * block count come from, with StaticFlag2SetBebop choosing between the plain fields and the
 * _FromBebop fields. Several vector parameters are copied from their "_B" counterparts, and
 * ExportEnumDemodParas runs after that. Per-PLP codes are then turned into readable strings and
 * stored as string lists.
 */
using System;
using System.Windows.Forms;

using BriroDor.Application;
using BriroDor.FrameworkPresentation;
using BriroDor.Vsa;
using System.Diagnostics.Contracts;

using DataWindow = BriroDor.FrameworkPresentation.DataWindow;

using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.MAC;
using BriroDor.Vsa.Measurement;
using System.Numerics;

using IDataObject = Keysight.SA.Data.IDataObject;


namespace BriroDor.Measurements.T2EVMMeasurement
{
    public partial class T2EVMMeasurement : MeasurementBase , IIQCaptureMeasurement
    {
        #region Import/Export Methods

        /// <summary>
        /// Fills the T2 demodulation parameters from m_macMeas in a fixed order, because later
        /// steps read back values written by earlier ones, above all "Version".
        /// </summary>
        private void ApplyL1ToMeas()
        {
            // Maps the L1 version code onto the version enum: 0 gives 1.11, 1 gives 1.21 and 2
            // gives 1.31; any other code, such as 7, also gives 1.21.
            switch (m_macMeas.T2Version_L1)
            {
                case 0:
                    (this.DataDictionary.SafeGet<IEnumParameter>("Version") as IDataObject).Value = StateFactoryDigitalVideoModeSetup.enumT2Version.Version111;
                    break;
                case 1:
                    (this.DataDictionary.SafeGet<IEnumParameter>("Version") as IDataObject).Value = StateFactoryDigitalVideoModeSetup.enumT2Version.Version121;
                    break;
                case 2:
                    (this.DataDictionary.SafeGet<IEnumParameter>("Version") as IDataObject).Value = StateFactoryDigitalVideoModeSetup.enumT2Version.Version131;
                    break;
                default:
                    (this.DataDictionary.SafeGet<IEnumParameter>("Version") as IDataObject).Value = StateFactoryDigitalVideoModeSetup.enumT2Version.Version121;
                    break;
            }


            // Only a code of exactly 0 gives SISO, so any nonzero code, for example 1 or 3,
            // selects MISO.
            if (m_macMeas.S1_FromMeas == 0)
            {
                (this.DataDictionary.SafeGet<IEnumParameter>("Transmission Mode") as IDataObject).Value = StateFactoryDigitalVideoModeSetup.enumT2TransMode.SISO;
            }
            else
            {
                (this.DataDictionary.SafeGet<IEnumParameter>("Transmission Mode") as IDataObject).Value = StateFactoryDigitalVideoModeSetup.enumT2TransMode.MISO;
            }

           //getGI
            switch (m_macMeas.GuardInterval)
            {
                // Each guard interval code is stored as a number, not as its enum member; the
                // trailing comments give the fraction that each of the first five cases stands
                // for.
                case 0:
                    (this.DataDictionary.SafeGet<IEnumParameter>("GI") as IDataObject).Value = 32; //"1 / 32";
                    break;
                case 1:
                    (this.DataDictionary.SafeGet<IEnumParameter>("GI") as IDataObject).Value = 16; //"1 / 16";
                    break;
                case 2:
                    (this.DataDictionary.SafeGet<IEnumParameter>("GI") as IDataObject).Value = 8; //"1 / 8";
                    break;
                case 3:
                    (this.DataDictionary.SafeGet<IEnumParameter>("GI") as IDataObject).Value = 4; //"1 / 4";
                    break;
                case 4:
                    (this.DataDictionary.SafeGet<IEnumParameter>("GI") as IDataObject).Value = 128; //"1 / 128";
                    break;
                // Codes 5 and 6 store 7 and 14 directly, and no fraction comment is given for
                // them.
                case 5:
                    (this.DataDictionary.SafeGet<IEnumParameter>("GI") as IDataObject).Value = 7;
                    break;
                case 6:
                    (this.DataDictionary.SafeGet<IEnumParameter>("GI") as IDataObject).Value = 14;
                    break;
                // For codes outside 0 to 6, GI is not written, so the parameter keeps whatever
                // value it had before this call.
                default:

                    break;
            }


            (this.DataDictionary.SafeGet<IEnumParameter>("FFTSize") as IDataObject).Value = m_macMeas.FFTSize;

            (this.DataDictionary.SafeGet<IEnumParameter>("Pilot Pattern") as IDataObject).Value = m_macMeas.PilotPattern + 1;

            // The flag picks the carrier mode directly: true gives Extended and false gives
            // Normal.
            if (m_macMeas.ExtCarrier)
            {
                (this.DataDictionary.SafeGet<IEnumParameter>("Carrier Mode") as IDataObject).Value = enumCarrierMode.Extended;
            }
            else
            {
                (this.DataDictionary.SafeGet<IEnumParameter>("Carrier Mode") as IDataObject).Value = enumCarrierMode.Normal;
            }

            (this.DataDictionary.SafeGet<IEnumParameter>("PAPR") as IDataObject).Value = m_macMeas.PAPR_L1;
            (this.DataDictionary.SafeGet<IEnumParameter>("L1Post Mod") as IDataObject).Value = m_macMeas.L1PostMod;           

            (this.DataDictionary.SafeGet<IIntParameter>("Data Symbols")).Value = m_macMeas.NumDataSymbols; 
            (this.DataDictionary.SafeGet<IIntParameter>("SubSlices Num")).Value = m_macMeas.NumSlices;


            // for T2 1.11
            if ((this.DataDictionary.SafeGet<IEnumParameter>("Version") as IDataObject).Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2Version.Version111))
            {
                // Under version 1.11 the PLP count picks the source: one PLP uses SubSliceIntvl
                // and several use SubSliceIntvl_FromBebop. A count below 1 leaves "SubSlice
                // Interval" unchanged. Under other versions StaticFlag2SetBebop makes the choice
                // instead.
                if (m_macMeas.PLPNum == 1)
                {
                    (this.DataDictionary.SafeGet<IIntParameter>("SubSlice Interval")).Value = m_macMeas.SubSliceIntvl;
                }
                else if (m_macMeas.PLPNum > 1)
                {
                    (this.DataDictionary.SafeGet<IIntParameter>("SubSlice Interval")).Value = m_macMeas.SubSliceIntvl_FromBebop;
                }
            }
            else if (m_macMeas.StaticFlag2SetBebop == true)
            {
                (this.DataDictionary.SafeGet<IIntParameter>("SubSlice Interval")).Value = m_macMeas.SubSliceIntvl;
            }
            else
            {
                (this.DataDictionary.SafeGet<IIntParameter>("SubSlice Interval")).Value = m_macMeas.SubSliceIntvl_FromBebop;
            } 

            (this.DataDictionary.SafeGet<IIntParameter>("PLP Num")).Value = m_macMeas.PLPNum;

            // A single PLP fills the scalar PLP parameters from element 0 of each per-PLP array.
            // Several PLPs set only "FEC Block Num", and a count of 0 or less writes none of them.
            if (m_macMeas.PLPNum == 1)
            {
                (this.DataDictionary.SafeGet<IEnumParameter>("PLP Mod") as IDataObject).Value = (int)m_macMeas.PLPMod[0];
                (this.DataDictionary.SafeGet<IBooleanParameter>("PLP Rotation") as IParameter<bool>).Value = (Math.Round(m_macMeas.PLPRotation[0]) == 0) ? false : true;

                // Only a rounded value of exactly 1 gives Short FEC, so 0.6 gives Short while 0 or
                // 2 give Normal. Rotation above is judged the same way: it is false only when the
                // value rounds to 0.
                if (Math.Round(m_macMeas.PLPShortFEC[0]) == 1)
                {
                    (this.DataDictionary.SafeGet<IEnumParameter>("FEC Type") as IDataObject).Value = enumFECType.Short;
                }
                else
                {
                    (this.DataDictionary.SafeGet<IEnumParameter>("FEC Type") as IDataObject).Value = enumFECType.Normal;
                }

                // The block count comes from the _FromBebop array only under version 1.21 with
                // StaticFlag2SetBebop false. Versions 1.11 and 1.31 always take PLPNumBlocks[0].
                if ((this.DataDictionary.SafeGet<IEnumParameter>("Version") as IDataObject).Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2Version.Version121))
                {
                    if (m_macMeas.StaticFlag2SetBebop == true)
                    {
                        (this.DataDictionary.SafeGet<IIntParameter>("FEC Block Num") as IParameter<int>).Value = (int)m_macMeas.PLPNumBlocks[0];
                    }
                    else
                    {
                        (this.DataDictionary.SafeGet<IIntParameter>("FEC Block Num") as IParameter<int>).Value = (int)m_macMeas.PLPNumBlocksV_FromBebop[0];
                    }
                }
                else
                {
                    (this.DataDictionary.SafeGet<IIntParameter>("FEC Block Num") as IParameter<int>).Value = (int)m_macMeas.PLPNumBlocks[0];
                }
                (this.DataDictionary.SafeGet<IIntParameter>("Time IL Len")).Value = (int)m_macMeas.TimeILLength[0];             
            }
            else if (m_macMeas.PLPNum > 1)
            {
                // With several PLPs only the first PLP's block count is exported. If the flag is
                // false and PLPNumBlocksV_FromBebop is empty, "FEC Block Num" keeps its earlier
                // value.
                if ((this.DataDictionary.SafeGet<IEnumParameter>("Version") as IDataObject).Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2Version.Version121))
                {
                    if (m_macMeas.StaticFlag2SetBebop == true)
                    {
                        (this.DataDictionary.SafeGet<IIntParameter>("FEC Block Num") as IParameter<int>).Value = (int)m_macMeas.PLPNumBlocks[0];
                    }
                    else if (m_macMeas.PLPNumBlocksV_FromBebop.Length > 0)
                    {
                        (this.DataDictionary.SafeGet<IIntParameter>("FEC Block Num") as IParameter<int>).Value = (int)m_macMeas.PLPNumBlocksV_FromBebop[0];
                    }                         
                }
                else
                {
                    (this.DataDictionary.SafeGet<IIntParameter>("FEC Block Num") as IParameter<int>).Value = (int)m_macMeas.PLPNumBlocks[0];
                }
            }

            (this.DataDictionary.SafeGet<IEnumParameter>("PLP Cod") as IDataObject).Value = (int)m_macMeas.PLPCodeRate[this.DataDictionary.SafeGet<IIntParameter>("PLPIndexForBER").Value];

            (this.DataDictionary.SafeGet<SAListParameter<int>>("Vector-PLP ID")).Value = (this.DataDictionary.SafeGet<SAListParameter<int>>("PLPIDV_B")).Value;
            (this.DataDictionary.SafeGet<SAListParameter<int>>("PLP Type Vec")).Value = (this.DataDictionary.SafeGet<SAListParameter<int>>("PLPTypeV_B")).Value;
            (this.DataDictionary.SafeGet<SAListParameter<int>>("Vector-PLP Start")).Value = (this.DataDictionary.SafeGet<SAListParameter<int>>("PLPStartV_B")).Value;
            (this.DataDictionary.SafeGet<SAListParameter<int>>("PLP Modulation Vec")).Value = (this.DataDictionary.SafeGet<SAListParameter<int>>("PLPModV_B")).Value;
            (this.DataDictionary.SafeGet<SAListParameter<bool>>("Vector-PLP Rotation")).Value = (this.DataDictionary.SafeGet<SAListParameter<bool>>("PLPRotationV_B")).Value;
            (this.DataDictionary.SafeGet<SAListParameter<int>>("PLP Code Rate Vec")).Value = (this.DataDictionary.SafeGet<SAListParameter<int>>("PLPCodeRateV_B")).Value;
            (this.DataDictionary.SafeGet<SAListParameter<bool>>("FEC Type Vec")).Value = (this.DataDictionary.SafeGet<SAListParameter<bool>>("PLPShortFECV_B")).Value;
            (this.DataDictionary.SafeGet<SAListParameter<int>>("Vector-Time IL Length")).Value = (this.DataDictionary.SafeGet<SAListParameter<int>>("TimeILLengthV_B")).Value;
            (this.DataDictionary.SafeGet<SAListParameter<int>>("Vector-FEC Block Num")).Value = (this.DataDictionary.SafeGet<SAListParameter<int>>("PLPNumBlocksV_B")).Value;

            // Runs after the scalar and vector parameters above are written and before the string
            // vectors below are built.
            ExportEnumDemodParas();

            // All four string arrays are sized by PLPNum, so each exported list has one entry per
            // PLP. A PLPNum of 0 yields empty lists.
            string[] PLPType = new string[m_macMeas.PLPNum];
            string[] PLPModulation = new string[m_macMeas.PLPNum];
            string[] FEC_Type = new string[m_macMeas.PLPNum];
            string[] PLPCodeRate = new string[m_macMeas.PLPNum];

            // The strings are filled only when PLPModV has exactly PLPNum entries. Otherwise the
            // arrays keep their null entries, and lists of nulls are exported below.
            if (m_macMeas.PLPModV != null && m_macMeas.PLPModV.Length == m_macMeas.PLPNum)
            {
                // The loop indexes PLPTypeV, PLPCodeRateV and PLPShortFECV by the same index, so
                // each of them must also hold at least PLPNum entries.
                for(int index = 0; index < m_macMeas.PLPNum; index++)
                {
                    // PLP type codes 0 to 2 get names; any other code becomes "invalid value".
                    switch (m_macMeas.PLPTypeV[index])
                    {
                        case 0:
                            PLPType[index] = "Common";
                            break;
                        case 1:
                            PLPType[index] = "Data Type 1";
                            break;
                        case 2:
                            PLPType[index] = "Data Type 2";
                            break;
                        default:
                            PLPType[index] = "invalid value";
                            break;
                    }

                    // Modulation codes 0 to 3 run from QPSK to 256QAM in order, so a code of 2
                    // gives "64QAM"; anything else becomes "invalid value".
                    switch (m_macMeas.PLPModV[index])
                    {
                        case 0:
                            PLPModulation[index] = "QPSK";
                            break;
                        case 1:
                            PLPModulation[index] = "16QAM";
                            break;
                        case 2:
                            PLPModulation[index] = "64QAM";
                            break;
                        case 3:
                            PLPModulation[index] = "256QAM";
                            break;
                        default:
                            PLPModulation[index] = "invalid value";
                            break;
                    }

                    // Code rate codes 0 to 5 map to 1/2, 3/5, 2/3, 3/4, 4/5 and 5/6 in that order,
                    // so a code of 3 gives "CR3/4"; other codes become "invalid value".
                    switch (m_macMeas.PLPCodeRateV[index])
                    {
                        case 0:
                            PLPCodeRate[index] = "CR1/2";
                            break;
                        case 1:
                            PLPCodeRate[index] = "CR3/5";
                            break;
                        case 2:
                            PLPCodeRate[index] = "CR2/3";
                            break;
                        case 3:
                            PLPCodeRate[index] = "CR3/4";
                            break;
                        case 4:
                            PLPCodeRate[index] = "CR4/5";
                            break;
                        case 5:
                            PLPCodeRate[index] = "CR5/6";
                            break;
                        default:
                            PLPCodeRate[index] = "invalid value";
                            break;
                    }

                    // Here the FEC type comes from a bool array, unlike the rounded numeric test
                    // used for the single-PLP "FEC Type" above.
                    if (m_macMeas.PLPShortFECV[index])
                    {
                        FEC_Type[index] = "Short";
                    }
                    else
                    {
                        FEC_Type[index] = "Normal";
                    }
                }
            }

            (this.DataDictionary.SafeGet<SAListParameter<string>>("Vector-PLP Type")).Value = new SAListValue<string>(PLPType);
            (this.DataDictionary.SafeGet<SAListParameter<string>>("Vector-PLP Modulation")).Value = new SAListValue<string>(PLPModulation);
            (this.DataDictionary.SafeGet<SAListParameter<string>>("Vector-FEC Type")).Value = new SAListValue<string>(FEC_Type);
            (this.DataDictionary.SafeGet<SAListParameter<string>>("Vector-PLP Code Rate")).Value = new SAListValue<string>(PLPCodeRate);

        }


        #endregion


    }
}
