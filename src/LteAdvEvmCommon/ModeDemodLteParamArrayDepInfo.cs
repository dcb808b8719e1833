/*
 * Keeps LTE-Advanced demodulation parameters consistent by deriving some parameters from others
 * whenever the ones they depend on change. Several classes mirror a five-element mode-level array
 * against the matching parameter in each carrier dictionary listed in
 * LteAdvCevmNameStrings.LteAdvParamSet. Those classes push array values down on FirstChange and
 * pull carrier values back up on Adjust. The other classes clear uplink PRACH flags when other
 * uplink channels are active, limit the copy and import carrier menus by the carrier count,
 * compute NB-IoT carrier frequency offsets from resource-block offsets, mask per-carrier enables
 * by the carrier count, and set centre-frequency limits and defaults. The superiors passed to each
 * base constructor name the dependency infos that each one depends on.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.LteAdvCevm;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.LteAdvEvm;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;


namespace BriroDor.Measurements.LteAdvEvmCommon
{
	/// <summary>
	/// Clears the whole PRACH active array whenever any PUSCH, PUCCH or SRS active flag is set;
	/// otherwise it leaves the PRACH flags as they are and never sets them true.
	/// </summary>
	public class UlUserPrachActiveArrayDepInfo : ParameterArrayDepInfo
	{
		/// <summary>
		/// The suffix is appended both to the superiors and to this instance's own name, so suffix
		/// "0" ties this instance to "UlUserPuschActiveArrayDepInfo0" and names it
		/// "UlUserPrachActiveArrayDepInfo0".
		/// </summary>
		public UlUserPrachActiveArrayDepInfo( IDataDictionary dic, string suffixStr ):
            base( dic, "DemodLTE_UL_U_PRACH_Active_Array",
            new string[]{
                        "UlUserPuschActiveArrayDepInfo"+suffixStr,
                        "UlUserPucchActiveArrayDepInfo"+suffixStr,
                        "UlUserSRSActiveArrayDepInfo"+suffixStr,
            },
            "UlUserPrachActiveArrayDepInfo"+suffixStr)
        {
		}
        /// <summary>
        /// The three checks return early once one succeeds, so the PRACH array is cleared at most
        /// once per call. The outcome is the same as clearing it when any of the three arrays holds
        /// a true element.
        /// </summary>
        public override void Adjust()
        {
            if( checkAnyTrue( "DemodLTE_UL_U_PUSCH_Active_Array" ))
            {
                doPrachDisable();
                return;
            }

            if( checkAnyTrue( "DemodLTE_UL_U_PUCCH_Active_Array" ))
            {
                doPrachDisable();
                return;
            }

            if( checkAnyTrue( "DemodLTE_UL_U_SRS_Active_Array" ))
            {
                doPrachDisable();
            }
        }
        /// <summary>
        /// Stops at the first true element; an array of size zero yields false.
        /// </summary>
        private bool checkAnyTrue( string name )
        {
            bool ret = false;
            IBooleanParameterArray src = _data.SafeGet<IBooleanParameterArray>( name );
            for( int i = 0; i < src.Size; i++ )
            {
                if( src[i].Value )
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }
        /// <summary>
        /// The external object is the PRACH active array that this instance was built for, so every
        /// one of its elements ends up false.
        /// </summary>
        private void doPrachDisable()
        {
            IBooleanParameterArray dest = _externalObj as IBooleanParameterArray;
            for( int i = 0; i < dest.Size; i++)
            {
                dest[i].Value = false;
            }
        }    
	}
	/// <summary>
	/// Clears the array named by doName whenever any PRACH flag is still active. It depends on the
	/// PRACH dependency info with the same suffix, so it reads the PRACH array after that class may
	/// have cleared it.
	/// </summary>
	public class UlUserExtraPrachActiveArrayDepInfo : ParameterArrayDepInfo
	{
		public UlUserExtraPrachActiveArrayDepInfo( IDataDictionary dic, string doName, string depInfoName, string suffixStr ):
            base( dic, doName,
            new string[]{
                        "UlUserPrachActiveArrayDepInfo"+suffixStr
            },
            depInfoName+suffixStr)
        {
		}
        public override void Adjust()
        {
            
            
            // This is the same first-true scan as checkAnyTrue, applied to the PRACH array.
            bool isPrachActive = false;
            IBooleanParameterArray prachArray = _data.SafeGet<IBooleanParameterArray>( "DemodLTE_UL_U_PRACH_Active_Array" );
            for( int i = 0; i < prachArray.Size; i++ )
            {
                if( prachArray[i].Value )
                {
                    isPrachActive = true;
                    break;
                }
            }
           
            
            // When no PRACH flag is set, the destination array is left untouched rather than
            // re-enabled.
            if( isPrachActive )
            {
                IBooleanParameterArray dest = _externalObj as IBooleanParameterArray;
                for( int i = 0; i < dest.Size; i++)
                {
                    dest[i].Value = false;
                }
            }            
        }    
	}
    /// <summary>
    /// Reports how many symbols a slot holds: 6 when the cyclic prefix mode is Extended and 7 for
    /// any other mode.
    /// </summary>
    internal class CevmUtils
    {
        internal static int GetSymsInSlot( IDataDictionary dic )
        {
            int symsPerSlot = 7;

            LteCpLengthMode cpMode = (LteCpLengthMode) dic.SafeGet<IEnumParameter>( "DemodLTECpLengthMode" ).Value;
            if (cpMode == LteCpLengthMode.Extended )
            {
                symsPerSlot = 6;
            }

            return symsPerSlot;
        }
    }

    /// <summary>
    /// Binds a dependency info to the averaging count parameter, with no adjustment logic of its
    /// own; AverageStateDepInfo does the same for the averaging state.
    /// </summary>
    public class AverageNumberDepInfo : DataObjDepInfo
    {
		public AverageNumberDepInfo(IDataDictionary data): 
			base( data.SafeGet<IParameter>( "Lte Adv Avg/Hold Number" ), data )
		{
		}
	}

    public class AverageStateDepInfo : DataObjDepInfo
    {
		public AverageStateDepInfo(IDataDictionary data): 
			base( data.SafeGet<IParameter>( "Lte Adv Avg/Hold State" ), data )
		{
		}		
    }
	
	/// <summary>
	/// Wraps the mirror-spectrum array using only the base behaviour, with no superiors and no
	/// Adjust override.
	/// </summary>
	public class MirrorSpectrumArrayDepInfo : ParameterArrayDepInfo
	{
		public MirrorSpectrumArrayDepInfo(IDataDictionary data):
			base( data.SafeGet<IEnumParameterArray>("ModeDemodLTEMirrorSpectrumArray") )
		{
		}		
	}

	/// <summary>
	/// Maintains the copy-to carrier menu. It depends on the carrier count and on the selected
	/// carrier, and on its first change it asks the measurement to perform the copy.
	/// </summary>
	public class CopyToCCDepInfo : ComponentCarrierCommonDepInfo
	{
		private ILteAdvEvmCommon _meas;
		public CopyToCCDepInfo( ILteAdvEvmCommon meas, IDataDictionary dict, string key
			):
			base(dict.SafeGet<IEnumParameter>(key), dict,
			new Type[]{
				typeof(NumberOfComponentCarriersDepInfo)
				, typeof(SelectedComponentCarrierDepInfo)
				}
				 )
		{	
            _meas = meas;
			ConnectDataTouchedEvent();
		}
		/// <summary>
		/// LimitCheck runs before OnCopyToCc, so the menu's enabled states already reflect the
		/// current carrier count and selection when the copy is triggered.
		/// </summary>
		public override void FirstChange()
		{
			LimitCheck();
			_meas.OnCopyToCc();
		}
		public override void Adjust()
		{
			LimitCheck();
		}
		/// <summary>
		/// The base SetCarrierState applies the carrier count to the menu entries. The entry for
		/// the currently selected carrier is then disabled, because a carrier cannot be copied onto
		/// itself. Finally the whole parameter is enabled only when there is more than one carrier;
		/// for example, numCC = 1 disables it.
		/// </summary>
		private void LimitCheck()
		{
			IIntParameter numCC = _data.SafeGet<IIntParameter>("NumComponentCarriers");
			SetCarrierState((IEnumParameter)ExternalObject, numCC.Value);

            //Disable the currently selected CC in the copy-to drop-down menu
			IEnumParameter selectedCCNum = _data.SafeGet<IEnumParameter>(_meas.SelectedCCKey);
			// The selected carrier's enum value is cast to LteAdvExtendedCarrier so that it can be
			// used to look up the matching menu member.
			var carrier = ((IEnumParameter)ExternalObject).GetEnumMemberInfo((LteAdvExtendedCarrier)selectedCCNum.Value);
			carrier.Enabled = false;

			ExternalObject.Enabled = (numCC.Value > 1); // copy disabled for single CC
		}
	}

	/// <summary>
	/// Applies only the carrier-count limit to the import menu. It has no selected-carrier or
	/// single-carrier rule, and it passes null superiors.
	/// </summary>
	public class ImportCcSetupParamsDepInfo : ComponentCarrierCommonDepInfo
	{
		public ImportCcSetupParamsDepInfo( IDataDictionary dict
			):
			base(dict.SafeGet<IEnumParameter>("ImportComponentCarrier"), dict, null	 )
		{	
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
			IIntParameter numCC = _data.SafeGet<IIntParameter>("NumComponentCarriers");
			SetCarrierState((IEnumParameter)ExternalObject, numCC.Value);
		}
	}
	
	/// <summary>
	/// Mirrors the five-element mode bandwidth array against each carrier's DemodLTEBW and tells
	/// the result helper when a carrier switches into or out of the 200 kHz NB-IoT bandwidth.
	/// </summary>
	public class ModeDemodLteBwArrayDepInfo : ParameterArrayDepInfo
	{
        private ResultHelper _resultHelper;
        private IMeasurement _meas;

        /// <summary>
        /// With the default of true, the NB-IoT advisory in FirstChange is never posted.
        /// </summary>
        private bool _ignoreNBIoTMsg = true;
        public ModeDemodLteBwArrayDepInfo(IDataDictionary data, ResultHelper resultHelper, IMeasurement meas, bool ignoreNBIoTMsg = true)
            : base(data, "ModeDemodLTEBW", superiors, "ModeDemodLteBwArrayDepInfo")
		{
            _resultHelper = resultHelper;
            _meas = meas;
            _ignoreNBIoTMsg = ignoreNBIoTMsg;
        }
		
		/// <summary>
		/// For an LteAdvEvmMeasurement, no values are pushed down; the only action is the advisory,
		/// posted for the changed index when it is set to 200 kHz and messages are not ignored.
		/// Every other measurement type pushes the array into the carriers through DoAdjust.
		/// </summary>
		public override void FirstChange()
		{
            if (_meas is LteAdvEvmMeasurement)
            {
                for (int i = 0; i < 5; i++)
                {
                    if( !_ignoreNBIoTMsg)
                    {
                        if (i == this.ChangedIndex && ((LteBWType)_externalObj[i].Value) == LteBWType.lk200kHz)
                        {
                            IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                            msgService.PostAdvisoryMsg("NB-IoT Modulation Analysis is not supported.");
                        }

                    }
                }
            }
            else
            {
			    DoAdjust(isFirstChange: true);
            }
		}
		/// <summary>
		/// Values are pulled back from the carriers only for an LteAdvCevmMeasurement; for other
		/// measurement types Adjust does nothing.
		/// </summary>
		public override void Adjust()
		{ 
            if( _meas is LteAdvCevmMeasurement )
            {
                DoAdjust(isFirstChange: false);
            }
		}
		/// <summary>
		/// Always walks exactly five carriers, so LteAdvParamSet must contain at least five names.
		/// On a first change array values flow down to the carriers; otherwise carrier values flow
		/// up into the array.
		/// </summary>
		private void DoAdjust(bool isFirstChange)
		{
			IEnumParameterArray externalObj = _data.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
			if( isFirstChange )
			{
				for( int i = 0; i < 5; i++ )
				{
					string cc = LteAdvCevmNameStrings.LteAdvParamSet[i];
					IDataDictionary dd = _data.SafeGet<IDataDictionary>(cc);
					dd.SafeGet<IEnumParameter>("DemodLTEBW").Value = externalObj[i].Value;
				}
			}
			else
			{
				for( int i = 0; i < 5; i++ )
				{
					string cc = LteAdvCevmNameStrings.LteAdvParamSet[i];
					IDataDictionary dd = _data.SafeGet<IDataDictionary>(cc);
					externalObj[i].Value = dd.SafeGet<IEnumParameter>("DemodLTEBW").Value;
				}
			}
            // Only carriers whose previous or current bandwidth is 200 kHz are reported. For
            // example, a carrier that goes from 200 kHz to 10 MHz produces
            // UpdateMeasureInfoItem(false, i).
            for(int i=0;i<5; i++)
            {
                if(((LteBWType)externalObj[i].PreviousValue) == LteBWType.lk200kHz || ((LteBWType)externalObj[i].Value)== LteBWType.lk200kHz )
                {
                    bool isNB = (((LteBWType)externalObj[i].Value) == LteBWType.lk200kHz); 
                    _resultHelper.UpdateMeasureInfoItem(isNB ,i);
                }
            }

		}
        /// <summary>
        /// One per-carrier bandwidth dependency info for each of the five carriers, indexed 0 to 4.
        /// </summary>
        private static string[] superiors = new string[]{
                        "CevmModeBWDepInfo0",
                        "CevmModeBWDepInfo1",
                        "CevmModeBWDepInfo2",
                        "CevmModeBWDepInfo3",
                        "CevmModeBWDepInfo4",
        };
	}

    /// <summary>
    /// Computes each NB-IoT carrier's frequency offset relative to its reference carrier and
    /// records which resource blocks of each reference carrier are occupied by NB-IoT carriers.
    /// </summary>
    public class ComponentCarrierFreqOffsetArrayDepInfo : ParameterArrayDepInfo
    {
        public ComponentCarrierFreqOffsetArrayDepInfo(IDataDictionary data)
            : base(data, "ComponentCarrierFreqOffsetArray", superiors, "ComponentCarrierFreqOffsetArrayDepInfo")
        {
        }

        /// <summary>
        /// First resets the RB index arrays to -1. Then, for each active carrier that uses the 200
        /// kHz bandwidth in in-band different-PCI mode or guard-band mode, it records the carrier's
        /// RB offset in the reference carrier's array and, when auto-calculation is on, sets the
        /// carrier's offset.
        /// </summary>
        public override void Adjust()
        {
            IIntParameter p_NumComponentCarriers = _data.SafeGet<IIntParameter>("NumComponentCarriers");
            IEnumParameterArray p_ModeDemodLTEBW = _data.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
            IEnumParameterArray p_ModeOfOperationsArray = _data.SafeGet<IEnumParameterArray>("ModeOfOperationsArray");

            //Initialize to -1
            for (int i = 0; i < 5; i++)
            {
                // The reset covers all five carriers, not only the active ones, so an entry left
                // by a carrier that is no longer counted does not survive.
                IDataDictionary p_dd = _data.SafeGet<IDataDictionary>(LteAdvCevmNameStrings.LteAdvParamSet[i]);
                IIntParameterArray p_NBIoTRBIndexArray = p_dd.SafeGet<IIntParameterArray>("DemodNBIoTRBIndexArray");

                for (int idx = 0; idx <  p_NBIoTRBIndexArray.Size; idx++)
                {
                    p_NBIoTRBIndexArray[idx].Value = -1;
                }
            }

            for (int Index = 0; Index < p_NumComponentCarriers.Value; Index++)
            {
                string cc = LteAdvCevmNameStrings.LteAdvParamSet[Index];
                IDataDictionary p_dd = _data.SafeGet<IDataDictionary>(cc);
                IEnumParameter p_ReferenceCC = p_dd.SafeGet<IEnumParameter>("DemodNBIoT_ReferenceCC");
                IIntParameter p_NRBOffsetInCC = p_dd.SafeGet<IIntParameter>("DemodNBIoT_RBOffsetInCC");

                // The reference-carrier enum value is used directly as an index. It selects the
                // reference carrier's dictionary, its bandwidth, and its own entry in
                // _externalObj.
                int referenceCC = (int)p_ReferenceCC.Value;
                string refCC = LteAdvCevmNameStrings.LteAdvParamSet[referenceCC];
                var ReferenceCC = _data.SafeGet<DataDictionary>(refCC);
                IIntParameterArray p_ReferenceRBIndexArray = ReferenceCC.SafeGet<IIntParameterArray>("DemodNBIoTRBIndexArray");

                if ((LteBWType)p_ModeDemodLTEBW[Index].Value == LteBWType.lk200kHz)
                {
                    if ((ModeOfOperationsType)p_ModeOfOperationsArray[Index].Value == ModeOfOperationsType.InBandDifPci || (ModeOfOperationsType)p_ModeOfOperationsArray[Index].Value == ModeOfOperationsType.Guardband) //Inband-DifferentPCI or GuardBand
                    {
                        // Stops if the offset is already recorded; otherwise it writes the offset
                        // into the first free (-1) slot. If the array is full, nothing is
                        // recorded. For example, [5, -1, -1] stays unchanged for offset 5 and
                        // becomes [5, 8, -1] for offset 8.
                        for (int p_idx = 0; p_idx < p_ReferenceRBIndexArray.Size; p_idx++)
                        {
                            if (p_ReferenceRBIndexArray[p_idx].Value == p_NRBOffsetInCC.Value)
                                break;

                            if (p_ReferenceRBIndexArray[p_idx].Value == -1)
                            {
                                p_ReferenceRBIndexArray[p_idx].Value = p_NRBOffsetInCC.Value;
                                break;
                            }
                        }

                        //If CarrierFreqOffset_AutoCalc is ON, Calculate CarrierFreqOffset
                        IBooleanParameter p_CarrierFreqOffset_AutoCalc = p_dd.SafeGet<IBooleanParameter>("DemodNBIoT_CarrierFreqOffset_AutoCalc");
                        if (p_CarrierFreqOffset_AutoCalc.Value == true)
                        {
                            int numEUTRARBs = GetNumberOfEUTRARBs((LteBWType)p_ModeDemodLTEBW[referenceCC].Value);
                            // The reference carrier's own offset is read here and added into the
                            // result below, so the result includes the reference carrier's offset.
                            double refCarrierFreqOffset = (double)_externalObj[referenceCC].Value;
                            // temp is the RB offset minus half the reference carrier's RB count,
                            // using integer division. An even RB count adds another half RB
                            // (90000) to the 180000 step, and both branches add or subtract 7500
                            // by the sign of temp. For example, with 50 RBs and offset 30, temp =
                            // 5 gives 997500; with 25 RBs and offset 10, temp = -2 gives -367500.
                            int temp = p_NRBOffsetInCC.Value - numEUTRARBs / 2;
                            double carrierFreqOffset = 0.0;
                            if (numEUTRARBs % 2 == 0)
                            {
                                carrierFreqOffset = temp >= 0 ? temp * 180000.0 + 90000.0 + 7500.0 : temp * 180000.0 + 90000.0 - 7500.0;
                            }
                            else
                            {
                                carrierFreqOffset = temp >= 0 ? temp * 180000.0 + 7500.0 : temp * 180000.0 - 7500.0;
                            }
                            _externalObj[Index].Value = refCarrierFreqOffset + carrierFreqOffset;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a bandwidth to its resource-block count. The 200 kHz bandwidth and any unlisted
        /// value give 1, which makes the offset calculation take its odd-count branch.
        /// </summary>
        private int GetNumberOfEUTRARBs(LteBWType bandwidth)
        {
            int numEUTRARBs = 1;
            switch (bandwidth)
            {

                case LteBWType.lk20MHz:
                    numEUTRARBs = 100;
                    break;
                case LteBWType.lk15MHz:
                    numEUTRARBs = 75;
                    break;
                case LteBWType.lk10MHz:
                    numEUTRARBs = 50;
                    break;
                case LteBWType.lk5MHz:
                    numEUTRARBs = 25;
                    break;
                case LteBWType.lk3MHz:
                    numEUTRARBs = 15;
                    break;
                case LteBWType.lk1_4MHz:
                    numEUTRARBs = 6;
                    break;
                case LteBWType.lk200kHz:
                default:
                    numEUTRARBs = 1;
                    break;
            }
            return numEUTRARBs;
        }

        /// <summary>
        /// Lists the per-carrier RB offset, reference-carrier and auto-calculation dependency infos
        /// for carriers 0 to 4, followed by the carrier count, bandwidth array and
        /// mode-of-operation dependency infos.
        /// </summary>
        private static string[] superiors = new string[]{
                        "NRBOffsetInCCDepInfo0",
                        "NRBOffsetInCCDepInfo1",
                        "NRBOffsetInCCDepInfo2",
                        "NRBOffsetInCCDepInfo3",
                        "NRBOffsetInCCDepInfo4",
                        "NReferenceCCDepInfo0",
                        "NReferenceCCDepInfo1",
                        "NReferenceCCDepInfo2",
                        "NReferenceCCDepInfo3",
                        "NReferenceCCDepInfo4",
                        "NCarrierFreqOffsetAutoCalcDepInfo0",
                        "NCarrierFreqOffsetAutoCalcDepInfo1",
                        "NCarrierFreqOffsetAutoCalcDepInfo2",
                        "NCarrierFreqOffsetAutoCalcDepInfo3",
                        "NCarrierFreqOffsetAutoCalcDepInfo4",
                        typeof(NumberOfComponentCarriersDepInfo).Name, 
						typeof(ModeDemodLteBwArrayDepInfo).Name,
                        typeof(ModeOfOperationsDepInfo).Name
        };
    }

	/// <summary>
	/// This class and the UL and BER variants below only bind a boolean selection array by key;
	/// they rely on the base behaviour.
	/// </summary>
	public class DlResultSelectionArrayDepInfo : ParameterArrayDepInfo
	{
		public DlResultSelectionArrayDepInfo( IDataDictionary data, string key ):
			base(data.SafeGet<IBooleanParameterArray>(key))
		{
		}		
	}

	public class UlResultSelectionArrayDepInfo : ParameterArrayDepInfo
	{
		public UlResultSelectionArrayDepInfo( IDataDictionary data, string key ):
			base(data.SafeGet<IBooleanParameterArray>(key))
		{
		}		
	}

	public class BerResultSelectionArrayDepInfo : ParameterArrayDepInfo
	{
		public BerResultSelectionArrayDepInfo( IDataDictionary data, string key ):
			base(data.SafeGet<IBooleanParameterArray>(key))
		{
		}		
	}

    /// <summary>
    /// Copies the MeasureCarrier flags for the active carriers and clears the remaining slots. For
    /// example, numCC = 2 and size 5 give [m0, m1, false, false, false]. Nothing changes if the
    /// target is not a boolean array or if numCC exceeds its size.
    /// </summary>
    public class SammGeneralCategoryEnableDepInfo : ParameterArrayDepInfo
    {
        public SammGeneralCategoryEnableDepInfo(IDataDictionary dic, string key)
            : base((IParameterArray)dic[key], dic, superiors)
        {
        }

        public override void Adjust()
        {
            IBooleanParameterArray dest = _externalObj as IBooleanParameterArray;
            IIntParameter numCC = _data.SafeGet<IIntParameter>("NumComponentCarriers");
            IBooleanParameterArray srcCC = _data.SafeGet<IBooleanParameterArray>("MeasureCarrier");
            if (dest != null && numCC.Value <= dest.Size)
            {
                for (int cc = 0; cc < numCC.Value; cc++)
                {
                    dest[cc].Value = srcCC[cc].Value;
                }
                for (int cc = numCC.Value; cc < dest.Size; cc++)
                {
                    dest[cc].Value = false;
                }
            }
        }

        private static Type[] superiors = new Type[]{
                                typeof(NumberOfComponentCarriersDepInfo)
                                , typeof(MultiCarrierArrayDepInfo)
        };

    }

    /// <summary>
    /// Rebuilds the result-selection list from the DL and UL selection arrays each time one of its
    /// superiors changes.
    /// </summary>
    public class SammGeneralMeasEnableDepInfo : ParameterArrayDepInfo
    {
        private ResultHelper m_ResultHelper;
        private bool m_IsForCevm;

        public SammGeneralMeasEnableDepInfo(IDataDictionary dic, ResultHelper resultHelper, string key)
            : base((IParameterArray)dic[key], dic, superiors)
        {
            m_ResultHelper = resultHelper;
            // Only the exact key "SammGeneralMeasEnable" selects the CEVM selection arrays; every
            // other key uses the LteAdvEvm arrays.
            m_IsForCevm = (key == "SammGeneralMeasEnable");
        }

        public override void Adjust()
        {
            if (m_IsForCevm)
            {
                m_ResultHelper.UpdateResultSelList("DlResultSelectionArray"
                    , "UlResultSelectionArray", _externalObj as IBooleanParameterArray);
            }
            else
            {
                m_ResultHelper.UpdateResultSelList("LteAdvEvmDlResultSelectionArray"
                    , "LteAdvEvmUlResultSelectionArray", _externalObj as IBooleanParameterArray);
            }
        }

        private static Type[] superiors = new Type[]{
                                typeof(LinkTypeDepInfo)
                                , typeof(DlResultSelectionArrayDepInfo)
                                , typeof(UlResultSelectionArrayDepInfo)
                                , typeof(BerResultSelectionArrayDepInfo)
                                , typeof(BerEnableDepInfo)
                                , typeof(NumberOfComponentCarriersDepInfo)
        };
    }

    /// <summary>
    /// Mirrors the five-element UL/DL allocation array against each carrier's
    /// DemodLTEUlDlAllocation. Unlike the bandwidth mirror, it pushes down on every first change
    /// and pulls up on every Adjust, whatever the measurement type.
    /// </summary>
    public class ModeUlDlAllocArrayDepInfo : ParameterArrayDepInfo
    {
        public ModeUlDlAllocArrayDepInfo(IDataDictionary data)
            : base(data, "ModeUlDlAlloc", superiors, "ModeUlDlAllocArrayDepInfo")
        { }

        public override void FirstChange()
        {
            doAdjust(isFirstChange: true);
        }

        public override void Adjust()
        {
            doAdjust(isFirstChange: false);
        }

        private void doAdjust(bool isFirstChange)
        {
            IEnumParameterArray externalObj = _data.SafeGet<IEnumParameterArray>("ModeUlDlAlloc");
            if (isFirstChange)
            {
                for (int i = 0; i < 5; i++)
                {
                    string cc = LteAdvCevmNameStrings.LteAdvParamSet[i];
                    IDataDictionary dd = _data.SafeGet<IDataDictionary>(cc);
                    dd.SafeGet<IEnumParameter>("DemodLTEUlDlAllocation").Value = externalObj[i].Value;
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    string cc = LteAdvCevmNameStrings.LteAdvParamSet[i];
                    IDataDictionary dd = _data.SafeGet<IDataDictionary>(cc);
                    externalObj[i].Value = dd.SafeGet<IEnumParameter>("DemodLTEUlDlAllocation").Value;
                }
            }
        }

        private static string[] superiors = new string[]{
                        "CevmUlDlAllocDepInfo0",
                        "CevmUlDlAllocDepInfo1",
                        "CevmUlDlAllocDepInfo2",
                        "CevmUlDlAllocDepInfo3",
                        "CevmUlDlAllocDepInfo4",
        };
    }

    /// <summary>
    /// Uses the same push-down and pull-up mirroring as the UL/DL allocation class, here between
    /// the mode array and each carrier's DemodLTEDwGPUpLengthConfig.
    /// </summary>
    public class ModeDwGPUpLenConfigArrayDepInfo : ParameterArrayDepInfo
    {
        public ModeDwGPUpLenConfigArrayDepInfo(IDataDictionary data)
            : base(data, "ModeDwGPUpLenConfig", superiors, "ModeDwGPUpLenConfigArrayDepInfo")
        { }

        public override void FirstChange()
        {
            doAdjust(isFirstChange: true);
        }

        public override void Adjust()
        {
            doAdjust(isFirstChange: false);
        }

        private void doAdjust(bool isFirstChange)
        {
            IEnumParameterArray externalObj = _data.SafeGet<IEnumParameterArray>("ModeDwGPUpLenConfig");
            if (isFirstChange)
            {
                for (int i = 0; i < 5; i++)
                {
                    string cc = LteAdvCevmNameStrings.LteAdvParamSet[i];
                    IDataDictionary dd = _data.SafeGet<IDataDictionary>(cc);
                    dd.SafeGet<IEnumParameter>("DemodLTEDwGPUpLengthConfig").Value = externalObj[i].Value;
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    string cc = LteAdvCevmNameStrings.LteAdvParamSet[i];
                    IDataDictionary dd = _data.SafeGet<IDataDictionary>(cc);
                    externalObj[i].Value = dd.SafeGet<IEnumParameter>("DemodLTEDwGPUpLengthConfig").Value;
                }
            }
        }

        private static string[] superiors = new string[]{
                        "CevmDwGPUpLenConfigDepInfo0",
                        "CevmDwGPUpLenConfigDepInfo1",
                        "CevmDwGPUpLenConfigDepInfo2",
                        "CevmDwGPUpLenConfigDepInfo3",
                        "CevmDwGPUpLenConfigDepInfo4",
        };
    }

    /// <summary>
    /// When the active centre-frequency range changes, applies the narrowed range to both the
    /// centre frequency and the carrier reference frequency and sets their shared default value.
    /// </summary>
    public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        public CurrentCFMinMaxDepInfo(IDataDictionary dic) : base(dic) { }

        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            InputFreqSetParameter cfParam = _dic.SafeGet<InputFreqSetParameter>( "Center Frequency");
            InputFreqSetParameter carrierRefFreqParam = _dic.SafeGet<InputFreqSetParameter>( "CarrierRefFreq");
            IEnumParameter inputPortParam = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter RfInputPortParam = _dic.SafeGet<IEnumParameter>("RF Input Port");
            Hashtable ht = _dic.SafeGet<Hashtable>( "PlatformDatabase" );
            ActiveDatabase ad = _dic.SafeGet<ActiveDatabase>("ActiveDB");

            // The default is 1e9 unless the RF preselector port 2 is in use, which takes its
            // default from the platform database. The EXM input check runs afterwards and sets the
            // default to the midpoint of the hardware range.
            double defaultFreq = 1e9;
            if( inputPortParam.Value.Equals( SignalInput.rf ) && RfInputPortParam.Value.Equals( RfInputPort.Preselector2 ) )
            {
                defaultFreq = (double)ht["RFPreselPort2CFDef"];

                // This comparison uses the un-narrowed clipMax, so a centre frequency above the
                // limit is halved against the range before the 5 is removed.
                if (cfParam.Value > clipMax)
                {
                    cfParam.Value = clipMax / 2.0;
                }
            }

            if (inputPortParam.Value.Equals(SignalInput.exm))
            {
                double hwMin = (double)ad["ExmCfHwMin"];
                double hwMax = (double)ad["ExmCfHwMax"];
                defaultFreq = (hwMin + hwMax) / 2.0;
            }

            //We must deviate from the CF range reported by the downconverter because the downconverter min freq is not enough to allow the entire measurement span to be computed
            //and some host LO feed through frequencies are just below the min CF.   Make the CF range a little smaller to address this problem
            clipMax -= 5;
            clipMin += 5;

            cfParam.Refresh();
            carrierRefFreqParam.Refresh();
            FreqAdjUtilities.SafeSetMinMaxValue(cfParam, clipMin, clipMax);
            FreqAdjUtilities.SafeSetMinMaxValue(carrierRefFreqParam, clipMin, clipMax);
            cfParam.DefaultValue = defaultFreq;
            carrierRefFreqParam.DefaultValue = defaultFreq;
        }

    }

	/// <summary>
	/// Forces the target boolean to false when neither uplink uncoded BER nor uplink coded BER is
	/// enabled; it never sets the target true.
	/// </summary>
	public class BerEnableDepInfo : DataObjDepInfo
    {
		public BerEnableDepInfo(IDataDictionary data, string key) : 
			base(data.SafeGet<IParameter>(key), data)
		{
		}
        public override void FirstChange()
        {
            DoAdjustment();
        }

        public override void Adjust()
        {
            DoAdjustment();
        }

        private void DoAdjustment()
        {
            bool isUlUncodedBer = _data.SafeGet<IBooleanParameter>(VSA.NameStringApp.CevmUlUncodedBerEnable).Value;
            bool isUlCodedBer = _data.SafeGet<IBooleanParameter>(VSA.NameStringApp.CevmUlCodedBerEnable).Value;
            bool isBerEnable = isUlUncodedBer || isUlCodedBer;

            IBooleanParameter targetParam = _externalObj as IBooleanParameter;
            if (targetParam.Value && !isBerEnable)
            {
                // A disabled target is enabled around the write and then disabled again, so it
                // ends in the same enabled state it started with.
                bool activeState = targetParam.Enabled;
                if (activeState == false)
                    targetParam.Enabled = true;
                targetParam.Value = false;
                if (activeState == false)
                    targetParam.Enabled = false;
            }
        }
	}
}
