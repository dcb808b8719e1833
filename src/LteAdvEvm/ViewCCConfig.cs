/*
 * Holds one view's carrier selection and base trace name, and builds the carrier-qualified trace
 * name shown for it. ViewCCIndex is a set of one-bit flags: CCNumber turns a flag into a
 * zero-based carrier number, and CCTraceName uses that number in the name. While the index is
 * None, the trace name is kept empty.
 */
using System;
using System.Diagnostics;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class ViewCCConfig
    {
        public ViewCCConfig()
        {
            InvalidDataDisplayed = false;
            IsDataRegister = false;
        }

        public ViewCCIndex CCIndex
        {
            get
            {
                return _ccIndex;
            }
            set
            {
                _ccIndex = value;

                // Setting the index to None clears any stored trace name.
                if (_ccIndex == ViewCCIndex.None)
                {
                    _traceName = "";
                }
            }
        }

        public string TraceName
        {
            get
            {
                return _traceName;
            }
            set
            {
                _traceName = value;

                // While the index is None, a new name is dropped. _ccIndex starts at None, so
                // CCIndex must be set before TraceName or the name is lost.
                if (_ccIndex == ViewCCIndex.None)
                {
                    _traceName = "";
                }
            }
        }

        /// <summary>
        /// Get the CCNumber from CCIndex
        /// </summary>
        public int CCNumber
        {
            get
            {
                if (CCIndex == ViewCCIndex.None)
                {
                    return -1;
                }

                // Base-2 logarithm of the flag value: CC0 (1) gives 0, CC2 (4) gives 2, and
                // CrossCC (32) gives 5.
                return (int)Math.Log((int)CCIndex, 2);
            }
        }

        /// <summary>
        /// Trace name with CC index
        /// </summary>
        public string CCTraceName
        {
            get
            {
                if (CCIndex == ViewCCIndex.None)
                {
                    return "";
                }

                if (CCIndex == ViewCCIndex.CrossCC)
                {
                    return TraceName;
                }

                // The carrier tag goes after the leading word. Replace changes every occurrence of
                // that word, so with CC1 "Demod EVM" becomes "Demod CC1 EVM".
                if (TraceName.StartsWith("Demod"))
                {
                    return TraceName.Replace("Demod", String.Format("Demod CC{0}", CCNumber));
                }
                else if (TraceName.StartsWith("MIMO"))
                {
                    return TraceName.Replace("MIMO", String.Format("MIMO CC{0}", CCNumber));
                }
                else if (TraceName.StartsWith("Layer"))
                {
                    return TraceName.Replace("Layer", String.Format("Layer CC{0}", CCNumber));
                }
                else if (TraceName.StartsWith("Acp Summary Trc") || TraceName.StartsWith("Obw Summary Trc"))
                {
                    return TraceName;
                }
                else
                {
                    // Other names get a prefix; with CC2, "Spectrum" becomes "CC2 Spectrum".
                    return String.Format("CC{0} ", CCNumber) + TraceName;
                }
            }
        }

        public bool InvalidDataDisplayed
        {
            get;
            set;
        }

        public bool IsDataRegister
        {
            get;
            set;
        }

        public enum ViewCCIndex
        {
            None = 0,
            CC0 = 1,
            CC1 = 2,
            CC2 = 4,
            CC3 = 8,
            CC4 = 16,
            CrossCC = 32
        }

        /// <summary>
        /// 1+2+4+8+16+32 = 63, which is every flag except None.
        /// </summary>
        public const int ALL_VIEW_CC_INDEXES = 0x3F; // CC0|CC1|CC2|CC3|CC4|CrossCC

        private ViewCCIndex _ccIndex;

        private string _traceName = "";
    }
}
