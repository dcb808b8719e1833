/*
 * Registers the internal preamp on/off and preamp band parameters after the base initialization.
 * It binds each to its SCPI command only when IoUtils reports an internal preamp. Both parameters
 * are always added, so they exist even when no command is bound. The on/off setting is saved and
 * recalled with the menu state, while the band is not.
 */
using System.Collections;
using BriroDor.Application;
using BriroDor.Data;
using Keysight.SA.Data;

using BriroDor.Types;
using BriroDor.Utils;

#pragma warning disable 1591

namespace BriroDor.Measurements.DDemod
{
	public class MeasLocalStateFactory : StateFactoryBase
	{
		/// <summary>
		/// Hashtable handed in at construction and held for the factory's lifetime.
		/// </summary>
		readonly Hashtable _platformDatatbase;

		public MeasLocalStateFactory(Hashtable pdb)
			: base("LocalStateFactory")
		{
            _platformDatatbase = pdb;
        }




        protected override void InitializeFactory()
        {
            // The base initialization runs first, before these parameters are added.
            base.InitializeFactory();

            {
                //Preamp
                BooleanParameter preampParam = new BooleanParameter {
                    Key = "Internal Preamp",
                    DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.InternalPreampDisabledMessage),
                    FormattedValue = "Off",
                    SaveRecallType = HistoryControl.Menu,
                    DefaultValue = false,
                    Value = false,
                };
                // Added whether or not the preamp exists; only the SCPI binding depends on
                // availability.
                Add(preampParam);

                if (IoUtils.InternalPreampAvailable)
                {
                    SetScpiCommand(preampParam, ScpiStrings.SensPowRfGainStat);
                }
            }

            {
                EnumParameter<PreampBand> preampBandParam = new EnumParameter<PreampBand>(convert: true)
                {
                    Key = "Internal Preamp Band",
                    DefaultValue = PreampBand.BandFull,
                    Value = PreampBand.BandFull,
                    SaveRecallType = HistoryControl.None,
                };
                Add(preampBandParam);
                if (IoUtils.InternalPreampAvailable)
                {
                    SetScpiCommand(preampBandParam, ScpiStrings.SensPowRfGainBand);
                
                }
            }
        }
    }
}
