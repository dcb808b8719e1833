/*
 * Declares the resource-mapping state in two groups, built in the constructor. One group holds a
 * resource allocation count with per-allocation arrays of up to 50 entries. The other holds a user
 * allocation count with per-user arrays of up to 7 entries. Each live parameter has a "Saved" twin
 * with the same type, size, limits and defaults, whose key is the live key plus "Saved". Every
 * parameter uses SaveRecallType.State. Nothing here copies values between the live and saved sets.
 */
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// Implementation of <see cref="StateFactoryBase"/> for State variables
    /// </summary>
    internal class ResourceMappingStateFactory : Application.StateFactoryBase
    {
        #region Parameters
        /// <summary>
        /// The live count ranges from 0 to 50, matching the 50-slot size of the per-allocation
        /// arrays declared after it.
        /// </summary>
        private Keysight.SA.Data.IIntParameter _resourceAllocCount;
        private IEnumParameterArray<OfdmResourceType> _resourceTypeArray;
        private IStringParameterArray _symbolIndexArray;
        private IStringParameterArray _subcarrIndexArray;
        private IEnumParameterArray<OfdmModulationType> _modulationArray;
        /// <summary>
        /// Unlike the other per-allocation arrays, this one is sized by modulation type rather than
        /// by allocation slot.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameterArray _modBoostLvlArray;

        /// <summary>
        /// This twin is declared as the concrete IntParameter, while the matching live count uses
        /// the IIntParameter interface.
        /// </summary>
        private IntParameter _resourceAllocCountSaved;
        private IEnumParameterArray<OfdmResourceType> _resourceTypeArraySaved;
        private IStringParameterArray _symbolIndexArraySaved;
        private IStringParameterArray _subcarrIndexArraySaved;
        private IEnumParameterArray<OfdmModulationType> _modulationArraySaved;
        private Keysight.SA.Data.IDoubleParameterArray _modBoostLvlArraySaved;

        /// <summary>
        /// The per-user group mirrors the per-allocation group, with smaller limits of 0 to 7.
        /// </summary>
        private Keysight.SA.Data.IIntParameter _userAllocCount;
        private Keysight.SA.Data.IStringParameterArray _usersArray;
        private Keysight.SA.Data.IStringParameterArray _userSymbolIndexArray;
        private Keysight.SA.Data.IStringParameterArray _userSubcarrIndexArray;
        private Keysight.SA.Data.IDoubleParameterArray _userBoostLvlArray;

        private Keysight.SA.Data.IIntParameter _userAllocCountSaved;
        private Keysight.SA.Data.IStringParameterArray _usersArraySaved;
        private Keysight.SA.Data.IStringParameterArray _userSymbolIndexArraySaved;
        private Keysight.SA.Data.IStringParameterArray _userSubcarrIndexArraySaved;
        private Keysight.SA.Data.IDoubleParameterArray _userBoostLvlArraySaved;

        #endregion Parameters

        /// <summary>
        /// Constructor.
        /// </summary>
        public ResourceMappingStateFactory()
            : base("ResourceMappingStateFactory")                
        {
            // Resource mapping
            _resourceAllocCount = new Keysight.SA.Data.IntParameter();
            _resourceAllocCount.Key = "DemodFlexOfdmResourceAllocCount";
            _resourceAllocCount.DefaultValue = 0;
            // Value is copied from DefaultValue, so the count starts at 0. Min and max are set
            // afterwards on this live count, while the saved twin sets them before assigning
            // Value.
            _resourceAllocCount.Value = _resourceAllocCount.DefaultValue;
            _resourceAllocCount.MinValue = 0;
            _resourceAllocCount.MaxValue = 50;
            _resourceAllocCount.SaveRecallType = SaveRecallType.State;

            // The array is created with Preamble as its initial element value, and Preamble is
            // then also set as the array default.
            _resourceTypeArray = EnumParameterArray<OfdmResourceType>.EasyCreateEnumParameterArray(OfdmResourceType.Preamble, true);
            _resourceTypeArray.Key = "DemodFlexOfdmResourceTypeArray";
            // The size of 50 equals MaxValue of the allocation count, so any allowed count, from 0
            // to 50, has a slot in this array.
            _resourceTypeArray.Size = 50;
            _resourceTypeArray.DefaultValue = OfdmResourceType.Preamble;
            _resourceTypeArray.SaveRecallType = SaveRecallType.State;

            _symbolIndexArray = new Keysight.SA.Data.StringParameterArray();
            _symbolIndexArray.Key = "DemodFlexOfdmSymbolIndexArray";
            _symbolIndexArray.Size = 50;
            // Symbol indices are stored as strings rather than numbers, and each slot defaults to
            // "0".
            _symbolIndexArray.DefaultValue = "0";
            _symbolIndexArray.SaveRecallType = SaveRecallType.State;

            _subcarrIndexArray = new Keysight.SA.Data.StringParameterArray();
            _subcarrIndexArray.Key = "DemodFlexOfdmSubcarrIndexArray";
            _subcarrIndexArray.Size = 50;
            // Subcarrier indices use the same string form and "0" default as the symbol indices.
            _subcarrIndexArray.DefaultValue = "0";
            _subcarrIndexArray.SaveRecallType = SaveRecallType.State;

            // Modulation per allocation starts as AutoDetect.
            _modulationArray = EnumParameterArray<OfdmModulationType>.EasyCreateEnumParameterArray(OfdmModulationType.AutoDetect, true);
            _modulationArray.Key = "DemodFlexOfdmModulationArray";
            _modulationArray.Size = 50;
            _modulationArray.DefaultValue = OfdmModulationType.AutoDetect;
            _modulationArray.SaveRecallType = SaveRecallType.State;

            _modBoostLvlArray = new Keysight.SA.Data.DoubleParameterArray();
            _modBoostLvlArray.Key = "DemodFlexOfdmModBoostLvlArray";
            // The size is the number of names in OfdmModulationType. An enum with 10 names would
            // give 10 slots, one per modulation, regardless of the allocation count.
            _modBoostLvlArray.Size = System.Enum.GetNames(typeof(OfdmModulationType)).Length; // Can not exceed the maximum number of modulation types, since that is where we will index all modulations possible across users and SL
            _modBoostLvlArray.DefaultValue = 1;
            _modBoostLvlArray.MinimumValue = 0;
            // With a minimum of 0 and a maximum of double.MaxValue, any non-negative boost level
            // is accepted.
            _modBoostLvlArray.MaximumValue = double.MaxValue; // BPSK can have a Boost Level set up to 100000 all the way down to 0.
            _modBoostLvlArray.SaveRecallType = SaveRecallType.State;

            // Each element's Value and DefaultValue are set to 1 one by one, so every slot starts
            // at 1 alongside the array-level default.
            for (int i = 0; i < _modBoostLvlArray.Size; i++)
            {
                _modBoostLvlArray[i].Value = 1;
                _modBoostLvlArray[i].DefaultValue = 1;
            }


            _resourceAllocCountSaved = new IntParameter();
            _resourceAllocCountSaved.Key = "DemodFlexOfdmResourceAllocCountSaved";
            _resourceAllocCountSaved.DefaultValue = 0;
            _resourceAllocCountSaved.MinValue = 0;
            _resourceAllocCountSaved.MaxValue = 50;
            // Here Value is assigned after MinValue and MaxValue, unlike the live count, so it
            // starts at 0 within the range 0 to 50.
            _resourceAllocCountSaved.Value = _resourceAllocCountSaved.DefaultValue;
            _resourceAllocCountSaved.SaveRecallType = SaveRecallType.State;

            // Each saved twin repeats its live counterpart's settings. A change to a size, default
            // or limit on a live parameter needs the same change on its twin.
            _resourceTypeArraySaved = EnumParameterArray<OfdmResourceType>.EasyCreateEnumParameterArray(OfdmResourceType.Preamble, true);
            _resourceTypeArraySaved.Key = "DemodFlexOfdmResourceTypeArraySaved";
            _resourceTypeArraySaved.Size = 50;
            _resourceTypeArraySaved.DefaultValue = OfdmResourceType.Preamble;
            _resourceTypeArraySaved.SaveRecallType = SaveRecallType.State;

            _symbolIndexArraySaved = new StringParameterArray();
            _symbolIndexArraySaved.Key = "DemodFlexOfdmSymbolIndexArraySaved";
            _symbolIndexArraySaved.Size = 50;
            _symbolIndexArraySaved.DefaultValue = "0";
            _symbolIndexArraySaved.SaveRecallType = SaveRecallType.State;

            _subcarrIndexArraySaved = new StringParameterArray();
            _subcarrIndexArraySaved.Key = "DemodFlexOfdmSubcarrIndexArraySaved";
            _subcarrIndexArraySaved.Size = 50;
            _subcarrIndexArraySaved.DefaultValue = "0";
            _subcarrIndexArraySaved.SaveRecallType = SaveRecallType.State;

            _modulationArraySaved = EnumParameterArray<OfdmModulationType>.EasyCreateEnumParameterArray(OfdmModulationType.AutoDetect, true);
            _modulationArraySaved.Key = "DemodFlexOfdmModulationArraySaved";
            _modulationArraySaved.Size = 50;
            _modulationArraySaved.DefaultValue = OfdmModulationType.AutoDetect;
            _modulationArraySaved.SaveRecallType = SaveRecallType.State;

            _modBoostLvlArraySaved = new DoubleParameterArray();
            _modBoostLvlArraySaved.Key = "DemodFlexOfdmModBoostLvlArraySaved";
            // This size is computed the same way as the live boost array's, so the two arrays
            // always have equal length.
            _modBoostLvlArraySaved.Size = System.Enum.GetNames(typeof(OfdmModulationType)).Length; // Can not exceed the maximum number of modulation types, since that is where we will index all modulations possible across users and SL
            _modBoostLvlArraySaved.DefaultValue = 1;
            _modBoostLvlArraySaved.MinimumValue = 0;
            _modBoostLvlArraySaved.MaximumValue = double.MaxValue; // BPSK can have a Boost Level set up to 100000 all the way down to 0.
            _modBoostLvlArraySaved.SaveRecallType = SaveRecallType.State;

            // The loop bound reads the live array's Size but writes into the saved array. It
            // covers every saved slot only as long as both sizes stay equal.
            for (int i = 0; i < _modBoostLvlArray.Size; i++)
            {
                _modBoostLvlArraySaved[i].Value = 1;
                _modBoostLvlArraySaved[i].DefaultValue = 1;
            }

            // Per User Resource mapping
            _userAllocCount = new Keysight.SA.Data.IntParameter();
            _userAllocCount.Key = "DemodFlexOfdmUserAllocCount";
            _userAllocCount.DefaultValue = 0;
            _userAllocCount.Value = _userAllocCount.DefaultValue;
            _userAllocCount.MinValue = 0;
            // The count ranges from 0 to 7, matching the 7-slot size of each per-user array.
            _userAllocCount.MaxValue = 7; // OFDM Supports up to 8 users.  However, Psu0 is always defined as Preamble, so there are at most 7 possible users that could be mapped to.
            _userAllocCount.SaveRecallType = SaveRecallType.State;

            _usersArray = new Keysight.SA.Data.StringParameterArray();
            _usersArray.Key = "DemodFlexOfdmUsersArray";    // There can be a DataZone per user, and for each user, there are multiple symbols.
            // One slot is kept per user, so a user count of 7 fills every slot.
            _usersArray.Size =  7;
            _usersArray.DefaultValue = string.Empty;
            _usersArray.SaveRecallType = SaveRecallType.State;

            _userSymbolIndexArray = new Keysight.SA.Data.StringParameterArray();
            _userSymbolIndexArray.Key = "DemodFlexOfdmUserSymbolIndexArray";
            _userSymbolIndexArray.Size =  7;
            // User symbol indices are stored as strings and default to "0", like the
            // per-allocation ones.
            _userSymbolIndexArray.DefaultValue = "0";
            _userSymbolIndexArray.SaveRecallType = SaveRecallType.State;

            _userSubcarrIndexArray = new Keysight.SA.Data.StringParameterArray();
            _userSubcarrIndexArray.Key = "DemodFlexOfdmUserSubcarrIndexArray";
            _userSubcarrIndexArray.Size =  7;
            // User subcarrier indices use the same string form and "0" default.
            _userSubcarrIndexArray.DefaultValue = "0";
            _userSubcarrIndexArray.SaveRecallType = SaveRecallType.State;

            _userBoostLvlArray = new Keysight.SA.Data.DoubleParameterArray();
            _userBoostLvlArray.Key = "DemodFlexOfdmUserBoostLvlArray";
            _userBoostLvlArray.Size =  7;
            // User boost levels default to 1 and accept any non-negative value, the same as the
            // modulation boost levels.
            _userBoostLvlArray.DefaultValue = 1;
            _userBoostLvlArray.MinimumValue = 0;
            _userBoostLvlArray.MaximumValue = double.MaxValue; // BPSK can have a Boost Level set up to 100000 all the way down to 0.
            _userBoostLvlArray.SaveRecallType = SaveRecallType.State;

            // Each of the 7 elements is explicitly set to a Value and DefaultValue of 1.
            for (int i = 0; i < _userBoostLvlArray.Size; i++)
            {
                _userBoostLvlArray[i].Value = 1;
                _userBoostLvlArray[i].DefaultValue = 1;
            }


            _userAllocCountSaved = new Keysight.SA.Data.IntParameter();
            _userAllocCountSaved.Key = "DemodFlexOfdmUserAllocCountSaved";
            _userAllocCountSaved.DefaultValue = 0;
            _userAllocCountSaved.MinValue = 0;
            _userAllocCountSaved.MaxValue = 7; // OFDM Supports up to 8 users.  However, Psu0 is always defined as Preamble, so there are at most 7 possible users that could be mapped to. 
            // As with the other saved count, Value is assigned after the 0 to 7 range is set, so
            // it starts at 0.
            _userAllocCountSaved.Value = _userAllocCountSaved.DefaultValue;
            _userAllocCountSaved.SaveRecallType = SaveRecallType.State;

            _usersArraySaved = new Keysight.SA.Data.StringParameterArray();
            _usersArraySaved.Key = "DemodFlexOfdmUsersArraySaved";    // There can be a DataZone per user, and for each user, there are multiple symbols.
            // The saved user arrays keep the same 7-slot size as the live ones, so indices valid
            // in one are valid in the other.
            _usersArraySaved.Size = 7;
            _usersArraySaved.DefaultValue = string.Empty;
            _usersArraySaved.SaveRecallType = SaveRecallType.State;

            _userSymbolIndexArraySaved = new Keysight.SA.Data.StringParameterArray();
            _userSymbolIndexArraySaved.Key = "DemodFlexOfdmUserSymbolIndexArraySaved";
            _userSymbolIndexArraySaved.Size = 7;
            _userSymbolIndexArraySaved.DefaultValue = "0";
            _userSymbolIndexArraySaved.SaveRecallType = SaveRecallType.State;

            _userSubcarrIndexArraySaved = new Keysight.SA.Data.StringParameterArray();
            _userSubcarrIndexArraySaved.Key = "DemodFlexOfdmUserSubcarrIndexArraySaved";
            _userSubcarrIndexArraySaved.Size = 7;
            _userSubcarrIndexArraySaved.DefaultValue = "0";
            _userSubcarrIndexArraySaved.SaveRecallType = SaveRecallType.State;

            _userBoostLvlArraySaved = new Keysight.SA.Data.DoubleParameterArray();
            _userBoostLvlArraySaved.Key = "DemodFlexOfdmUserBoostLvlArraySaved";
            // The saved user boost array repeats the live one's size of 7, its default of 1 and
            // its range of 0 to double.MaxValue.
            _userBoostLvlArraySaved.Size = 7;
            _userBoostLvlArraySaved.DefaultValue = 1;
            _userBoostLvlArraySaved.MinimumValue = 0;
            _userBoostLvlArraySaved.MaximumValue = double.MaxValue; // BPSK can have a Boost Level set up to 100000 all the way down to 0.
            _userBoostLvlArraySaved.SaveRecallType = SaveRecallType.State;

            // Unlike the saved modulation loop, this loop is bounded by the saved array's own
            // Size, so it covers every slot even if the two user boost arrays differ in size.
            for (int i = 0; i < _userBoostLvlArraySaved.Size; i++)
            {
                _userBoostLvlArraySaved[i].Value = 1;
                _userBoostLvlArraySaved[i].DefaultValue = 1;
            }
        }
    }
}
