/*
 * Derives Iden measurement settings from a shared data dictionary. Each IDataDictionary overload
 * reads the slot format, carrier configuration, color code or modulation type entry by key, casts
 * it, and in most cases forwards to an overload that takes the enum directly. The enum overloads
 * map a slot format, plus the carrier configuration for the two wide formats, to center frequency,
 * span, gate length, gate delay and trigger style. One slot format split is shared by gating and
 * triggering: outbound formats get no gate and a free trigger, and every other format gets a gate
 * and a magnitude trigger.
 */
using System.Windows.Forms;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.VSA
{
    [System.ComponentModel.DesignerCategory("")]
    public class IdenHelper
        {
            /// <summary>
            /// Casts the entry straight to IEnumParameter and then to the enum, so a missing or
            /// differently typed entry makes the cast or the Value access throw; every data
            /// overload that needs the slot format goes through here.
            /// </summary>
            public static IdenSlotFormat SlotFormat( IDataDictionary data )
            {
                return (IdenSlotFormat)((IEnumParameter)(data[NameStringSharedIden.SlotFormat]) ).Value;
            }

            public static WidenCarrierConfig CarrierConfig( IDataDictionary data )
            {
                return (WidenCarrierConfig)((IEnumParameter)(data[NameStringSharedIden.CarrierConfig]) ).Value;
            }

            /// <summary>
            /// The color code is returned as the raw int with no range check.
            /// </summary>
            public static int ColorCode(IDataDictionary data)
            {
                return ((IIntParameter)(data[NameStringSharedIden.ColorCode])).Value;
            }

            public static IdenFormat ModFormat(IDataDictionary data)
            {
                return (IdenFormat)((IEnumParameter)(data[NameStringSharedIden.ModType])).Value;
            }
            public static bool IsInboundRandom( IDataDictionary data )
            {
                return IsInboundRandom( SlotFormat(data) );
            }

            /// <summary>
            /// True only for InRand.
            /// </summary>
            public static bool IsInboundRandom( IdenSlotFormat slotFmt )
            {
                return ( slotFmt == IdenSlotFormat.InRand );
            }
        
            public static bool IsInboundReserved( IDataDictionary data )
            {
                return IsInboundReserved( SlotFormat(data) );
            }
        
            /// <summary>
            /// Defined by exclusion: any format that is neither InRand nor one of the three
            /// outbound formats counts as reserved, including InWiden, InResNew61_T and any other
            /// value.
            /// </summary>
            public static bool IsInboundReserved( IdenSlotFormat slotFmt )
            {
                return ( ! IsInboundRandom( slotFmt ) && ( ! IsOutbound( slotFmt )) );
            }
        
            public static bool IsOutbound( IDataDictionary data )
            {
                return IsOutbound( SlotFormat(data) );
            }
        
            /// <summary>
            /// Out, OutNew61 and OutWiden make up the outbound set, and UseGate and GetTriggerType
            /// are both built on it.
            /// </summary>
            public static bool IsOutbound( IdenSlotFormat slotFmt )
            {
                return ( ( slotFmt == IdenSlotFormat.Out )       || 
                         ( slotFmt == IdenSlotFormat.OutNew61 )  || 
                         ( slotFmt == IdenSlotFormat.OutWiden ));
            }

            /// <summary>
            /// Reads the user's gate enable flag, whereas UseGate derives gating from the slot
            /// format alone.
            /// </summary>
            public static bool GateEnabled(IDataDictionary data )
            { 
                IBooleanParameter gate_p  = data[NameStringMeas.GateEnable] as IBooleanParameter;
                return (gate_p.Value);
            }

            public static double GetCenterFrequency( IDataDictionary data)
            {
              return GetCenterFrequency( SlotFormat(data), CarrierConfig(data) );
            }

            /// <summary>
            /// Frequencies are in Hz. Formats other than OutWiden and InWiden always get 806e6,
            /// whatever the carrier config. For the wide formats the center moves up: W50kHz gives
            /// 806.0125e6, W75kHz gives 806.025e6, and W50kHzOuter and W100kHz both give
            /// 806.0375e6. The default branch restores the base value, so an unknown config behaves
            /// like W25kHz.
            /// </summary>
            public static double GetCenterFrequency( IdenSlotFormat slotFmt, WidenCarrierConfig carrierConfig )
            {
              double f = 806e6;
              if ( (slotFmt == IdenSlotFormat.OutWiden) || ( slotFmt == IdenSlotFormat.InWiden))
              {
                switch( carrierConfig )
                {
                  case  WidenCarrierConfig.W25kHz:
                  break;
                  case WidenCarrierConfig.W50kHz:
                    f+= 12500.0;
                  break;
                  case WidenCarrierConfig.W50kHzOuter:
                    f+= 37500.0;
                  break;
                  case WidenCarrierConfig.W75kHz:
                    f+= 25000.0;
                  break;
                  case WidenCarrierConfig.W100kHz:
                    f+= 37500.0;
                  break;
                  default:
                    f = 806e6;
                  break;
                }
              }
              return f;
            }

            public static double GetSpan(IDataDictionary data)
            {
                return GetSpan(SlotFormat(data), CarrierConfig(data));
            }

            /// <summary>
            /// Only the wide formats widen the span. W50kHz gives 85 kHz, W75kHz gives 110 kHz, and
            /// W50kHzOuter and W100kHz give 135 kHz. In each case the extra span is twice the
            /// center shift from GetCenterFrequency. Unknown configs keep 60 kHz.
            /// </summary>
            public static double GetSpan(IdenSlotFormat slotFmt, WidenCarrierConfig carrierConfig)
            {
                // Default span is 60 kHz
                double sp  = 60 * 1000.0; 
                if( (slotFmt == IdenSlotFormat.OutWiden) || ( slotFmt == IdenSlotFormat.InWiden ) )
                {
                    switch( carrierConfig )
                    {
                        case WidenCarrierConfig.W25kHz:
                            break;
                        case  WidenCarrierConfig.W50kHz:
                            sp += 25000.0;
                            break;
                        case WidenCarrierConfig.W50kHzOuter:
                            sp += 75000.0;
                            break;
                        case WidenCarrierConfig.W75kHz:
                            sp += 50000.0;
                            break;
                        case WidenCarrierConfig.W100kHz:
                            sp += 75000.0;
                            break;
                        default:
                            break;
                    }
                }
                return sp;
            }

            public static bool UseGate( IDataDictionary data )
            {
                return UseGate(SlotFormat(data));
            }
        
            /// <summary>
            /// Gating is on for every non-outbound format, which is the same set that gets a
            /// magnitude trigger in GetTriggerType.
            /// </summary>
            public static bool UseGate( IdenSlotFormat slotFmt )
            {
                return ( ! IsOutbound( slotFmt ) );
            }
            
            public static double GetGateLen( IDataDictionary data )
            {
                return GetGateLen(SlotFormat(data));
            }

           /// <summary>
           /// Outbound formats still get a length of 0.015 even though UseGate is false for them.
           /// Any format not listed gets 0.
           /// </summary>
           public static double GetGateLen( IdenSlotFormat slotFmt )
            {
                double gl =  0.0;
            
                switch( slotFmt )
                {
                case IdenSlotFormat.Out:
                case IdenSlotFormat.OutNew61:
                case IdenSlotFormat.OutWiden:
                    gl = 0.015;
                    break;

                case IdenSlotFormat.InRes:
                case IdenSlotFormat.InResE61:
                case IdenSlotFormat.InWiden:
                    gl = 0.012;
                    break;

                case IdenSlotFormat.InResNew61:
                    gl = 0.006;
                    break;

                case IdenSlotFormat.InRand:
                case IdenSlotFormat.InResNew61_T:
                    gl = 0.005;
                    break;

                default:
                    gl = 0.0;
                    break;
                }

                return gl;
            }

            public static double GetGateDelay( IDataDictionary data )
            {
                return GetGateDelay( SlotFormat(data) );
            }
        
            /// <summary>
            /// The delay groups differ from the length groups: InRand and InResNew61 share the
            /// outbound delay of 0.001 but have their own lengths. Unlisted formats get 0.
            /// </summary>
            public static double GetGateDelay( IdenSlotFormat slotFmt )
            {
                double gd = 0.0;
            
                switch( slotFmt )
                {
                case IdenSlotFormat.InRes:
                case IdenSlotFormat.InResE61:
                case IdenSlotFormat.InWiden:
                    gd = 0.00216;
                    break;

                case IdenSlotFormat.Out:
                case IdenSlotFormat.InRand:
                case IdenSlotFormat.OutNew61:
                case IdenSlotFormat.OutWiden:
                case IdenSlotFormat.InResNew61:
                    gd = 0.001;
                    break;

                case IdenSlotFormat.InResNew61_T:
                    gd = 0.002;
                    break;
            
                default:
                    gd = 0.0;
                    break;
                }

                return gd;
            }

         /// <summary>
         /// Fixed defaults are exposed as read-only properties. The power variant is a smaller
         /// negative delay than DefaultTrigDelay.
         /// </summary>
         public static double DefaultTrigDelayForPower
            {
                get {return -0.0007;}
            }

            public static double DefaultTrigDelay 
            { 
                get { return -.003; }
            }


            public static double DefaultTrigHoldOff
            {
                get { return 0.01; }
            }


            /// <summary>
            /// Z50Ohm selects 50 ohms and any other setting falls to 75 ohms. The conversion itself
            /// is left to MeasUtil.
            /// </summary>
            public static double VpkToDbm( double vpk, IDataDictionary data )
            {
                IEnumParameter zSetting = data[NameStringMeas.InputZCorrection] as IEnumParameter;
                double imp = ( ((InputImpedance)(zSetting.Value)) == InputImpedance.Z50Ohm ) ? 50.0 : 75.0;

                return MeasUtil.VpkToDbm( vpk, imp );
            }

            /// <summary>
            /// Uses the same impedance choice as VpkToDbm, so the two conversions stay consistent
            /// for a given setting.
            /// </summary>
            public static double DbmToVpk( double dbm, IDataDictionary data )
            {
                IEnumParameter zSetting = data[NameStringMeas.InputZCorrection] as IEnumParameter;
                double imp = ( ((InputImpedance)(zSetting.Value)) == InputImpedance.Z50Ohm ) ? 50.0 : 75.0;

                return MeasUtil.DbmToVpk( dbm, imp );
            }

            /// <summary>
            /// For example, an input range of 0 dBm becomes -40 dBm, which is converted to peak
            /// volts at the selected impedance.
            /// </summary>
            public static double DefaultTriggerLevel( IDataDictionary data )
            {
				IDoubleParameter RangeDbm_p = data[NameStringNewMeas.RangeInDbm] as IDoubleParameter;
                // start the trigger fairly sensitive at a default range - backing off 40 dB from input range
                double rDbm = (double)RangeDbm_p.Value;
                return DbmToVpk( rDbm-40.0, data );
            }

            /// <summary>
            /// Gives the same result as GetSpan(data).
            /// </summary>
            public static double DefaultSpan(IDataDictionary data)
            {
                
                return GetSpan(SlotFormat(data), CarrierConfig(data)); 
            }

            public static double CenterFreqStep
            { 
                get { return 25000.0; }
            }

            public static int DefaultAverageNum
            {
                get { return 20; }
            }

            /// <summary>
            /// Random or reserved together cover every non-outbound format, so this returns
            /// Magnitude exactly when UseGate is true, and Free for Out, OutNew61 and OutWiden.
            /// </summary>
            public static TriggerStyle GetTriggerType(IDataDictionary data)
            {
                if ( IsInboundRandom(data) || IsInboundReserved(data) )
                {
                    return TriggerStyle.Magnitude;
                }
                
                return TriggerStyle.Free;
            }
    }
}
