/*
 * Rounds the "Cdp Spread Code Len" value up to the nearest of 1, 2, 4, 8 or 16 when the user
 * changes it. CdpCodeChannelDepInfo, IqChipsDepInfo and the abort-and-restart dep infos list this
 * type as a superior, so they run after the rounded value is stored.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using System;

namespace BriroDor.Measurements.TdCdp
    {
    public class CdpSpreadCodeLengthDepInfo : DataObjDepInfo
        {
        private IIntParameter _spreadCodeLength;
        public CdpSpreadCodeLengthDepInfo(IDataDictionary info) : base(info["Cdp Spread Code Len"], info, new Type[] { }, null)
            {
            this._spreadCodeLength = (IIntParameter)info["Cdp Spread Code Len"];
            }
        public override void FirstChange()
            {
            int length = _spreadCodeLength.Value;
            // For instance, 6 becomes 8 and 9 becomes 16, while 0 or 20 fall through to the
            // default case and become 1, which keeps the 704 / length divisions elsewhere above
            // zero for values set here.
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
