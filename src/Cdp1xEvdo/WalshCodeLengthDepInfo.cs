/*
 * Snaps the Walsh code length to a power of two whenever it is first changed. The allowed maximum
 * depends on the physical layer subtype: 32 from DRC1 upward, otherwise 16. The parameter has no
 * superiors, so only direct edits reach it.
 */
using System;
using BriroDor.InstInterfaces;
using Common;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// Handle the dependency relationships between WalshCodeLength
    /// </summary>
    public class WalshCodeLengthDepInfo :
        global::Common.DR.DataObjDepInfo
    {
        IIntParameter _walshCodeLength;
        IEnumParameter _subType;

        private static Type[] _superiors = new Type[0];

        public WalshCodeLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("WalshCodeLength"), data, _superiors)
        {
            _walshCodeLength = data.SafeGet<IIntParameter>("WalshCodeLength");
            _subType = data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");
        }

        /// <summary>
        /// Reads the raw length before changing the maximum, then rounds it down to a power of two
        /// by ranges. For example, 10 becomes 8 and 20 becomes 16.
        /// </summary>
        public override void FirstChange()
        {         
            int length = _walshCodeLength.Value;

            // Relies on the enum ordering: any subtype at or after DRC1 allows length 32.
            if ((ReverseLinkPhysicalSubType)_subType.Value >= ReverseLinkPhysicalSubType.DRC1)
            {
                _walshCodeLength.MaxValue = 32;
            }
            else
            {
                _walshCodeLength.MaxValue = 16;
            }

            // Anything below 4, including zero or negative input, maps to 2.
            if (length < 4)
            {
                _walshCodeLength.Value = 2;
            }
            else if (length < 6) 
            {
                _walshCodeLength.Value = 4;
            }
            else if (length < 12) 
            {
                _walshCodeLength.Value = 8;
            }
            else if (length < 24) 
            {
                _walshCodeLength.Value = 16;
            }
            else if (length < 48) 
            {
                _walshCodeLength.Value = 32;
            }
            else
            {
                _walshCodeLength.Value = 32;
            }
         
            // Base first-change handling runs after the value has been snapped, so it sees the
            // final length.
            base.FirstChange();
        }
    }
}
