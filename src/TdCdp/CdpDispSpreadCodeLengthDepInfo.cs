/*
 * Snaps the "Display Spread Code Length" value, when the user changes it, up to the nearest of 1,
 * 2, 4, 8 or 16. It lists no superiors and overrides only FirstChange, so no other setting drives
 * this value through this class.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using System;

namespace BriroDor.Measurements.TdCdp
{
    public class CdpDispSpreadCodeLengthDepInfo : DataObjDepInfo
    {

        private IIntParameter _spreadCodeLength;
        public CdpDispSpreadCodeLengthDepInfo(IDataDictionary info) : base(info["Display Spread Code Length"],info, new Type[] { }, null)
        {
            this._spreadCodeLength = (IIntParameter)info["Display Spread Code Length"];
        }
        public override void FirstChange()
        {
            int length = _spreadCodeLength.Value;
            // For example, 3 becomes 4, 5 becomes 8 and 12 becomes 16, while 0, negative values
            // and anything above 16 reach the default case and become 1.
            switch (length)
            {
                case 1:
                    length = 1;
                    break;
                case 2:
                    length = 2;
                    break;
                case 3:
                case 4:
                    length = 4;
                    break;
                case 5:
                case 6:
                case 7:
                case 8:
                    length = 8;
                    break;
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                    length = 16;
                    break;
                default:
                    length = 1;
                    break;
            }
            _spreadCodeLength.Value = length;
        }
    }
}
