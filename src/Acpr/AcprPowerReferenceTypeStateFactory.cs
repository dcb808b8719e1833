/*
 * Builds the power reference type setting for an ACP measurement and binds it to SCPI: a
 * two-element enum array that allows total multicarrier, manual and reference carrier choices,
 * saved with device state and defaulting to reference carrier.
 */
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    public class AcprPowerReferenceTypeStateFactory : StateFactoryBase
    {
        readonly IEnumParameterArray<Measurements.PowerRefTypeStateFactory.PowerRefType> _powerReferenceTypeArray;
        public AcprPowerReferenceTypeStateFactory(string measNode)
            : base("AcprPowerReferenceTypeStateFactory")
        {

			// MC-ACP: Index base 1: 
			//  1: Total MultiCarrier 
			//  2: Manual
			//  3: Reference Carrier  (Replace "Player" for PXA conversions.)

			var hash = new EnumMemberInfoHashtable();
			hash.AddMember(Measurements.PowerRefTypeStateFactory.PowerRefType.TotalMulticarriers, true);
            hash.AddMember(Measurements.PowerRefTypeStateFactory.PowerRefType.Manual, true);
            hash.AddMember(Measurements.PowerRefTypeStateFactory.PowerRefType.ReferenceCarrier, true);
			// Size 2 makes two elements, and they are addressed through the CARRier<2> suffix of
			// the SCPI command built below.
			_powerReferenceTypeArray = new EnumParameterArray<Measurements.PowerRefTypeStateFactory.PowerRefType>(hash, true)
			{
                Size = 2,
				Key = "PowerReferenceType",
                SaveRecallType = (int)SaveRecallType.DeviceState,
                DefaultValue = Measurements.PowerRefTypeStateFactory.PowerRefType.ReferenceCarrier,
			};

            // Preset runs after DefaultValue is set, so the elements start from the reference
            // carrier default before the command is bound.
            _powerReferenceTypeArray.Preset();
			SetScpiCommand(_powerReferenceTypeArray, "[:SENSe]:" + measNode + ":CARRier<2>:PREFerence:TYPE", false);
        }
    }
}
