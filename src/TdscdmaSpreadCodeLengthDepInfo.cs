/*
 * Snaps the spread code length to one of 1, 2, 4, 8 or 16, the lengths GetArrayIndex gives their
 * own rows. It is built with an empty superior list.
 */
using System;

using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    public class TdscdmaSpreadCodeLengthDepInfo : DataObjDepInfo
    {
        private Keysight.SA.Data.IIntParameter m_spreadCodeLength;

        public TdscdmaSpreadCodeLengthDepInfo(IDataDictionary info) :
                base(info["Spread Code Length"], info, new Type[0], null)
        {
            m_spreadCodeLength = info["Spread Code Length"] as Keysight.SA.Data.IIntParameter;
        }

        /// <summary>
        /// Rounds up to the next power of two within 1 to 16. Example: 3 becomes 4, 9 becomes 16.
        /// Zero, negative values and anything above 16 become 1.
        /// </summary>
        public override void FirstChange()
        {
            int scupLen = m_spreadCodeLength.Value;

            switch (scupLen)
            {
                case 1:
                    {
                        scupLen = 1;
                        break;
                    }
                case 2:
                    {
                        scupLen = 2;
                        break;
                    }
                case 3:
                case 4:
                    {
                        scupLen = 4;
                        break;
                    }
                case 5:
                case 6:
                case 7:
                case 8:
                    {
                        scupLen = 8;
                        break;
                    }
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                    {
                        scupLen = 16;
                        break;
                    }
                default:
                    {
                        scupLen = 1;
                        break;
                    }
             }

            m_spreadCodeLength.Value = scupLen;
        }
    }
}
