/*
 * Registers six dependency-info objects with the supplied dependency resolver for every value of
 * the Offset enum: an offset RBW entry, a VBW-state entry and a VBW entry for each of the BS and
 * MS parameter sets. The caller sets the properties first. AddOffsetRbwAndVbwDepInfosToDR then
 * null-checks them, builds a name prefix for each offset and calls AddOffsetDepInfos once per
 * offset. Per-offset arrays are indexed by loop position, while the shared RbwUI, RbwHw and Vbw
 * parameters go to every offset's entries. Entries refer to one another through string keys, some
 * built from type names and some from the per-offset prefix.
 */
#region Using Directives

using System;
using System.Collections;
using System.Linq;
using MeasCoreCommon;

using BriroDor.Measurements;

using BriroDor.Types;


using BriroDor.GpsaTypes;
using Keysight.SA.Data;
using Common.DR;

#endregion

namespace BriroDor.Measurements.Acpr 
{
	public class AcprOffsetDepInfoAddHelper
	{
        /// <summary>
        /// Passed only to the two offset RBW dependency infos of each offset, not to the VBW-state
        /// or VBW ones.
        /// </summary>
        public Hashtable PlatformDatabase
        {
            get;
            set;
        }

        /// <summary>
        /// Receives every dependency info built here through its Add method.
        /// </summary>
        public IDependencyResolver DependencyResolver
        {
            get;
            set;
        }

        /// <summary>
        /// The BS and MS offset arrays are indexed by loop position, so each needs an entry for
        /// every Offset value. The UI and Hw RBW arrays are passed side by side into the same RBW
        /// dependency info.
        /// </summary>
        public IFrequencyParameterArray OffsetRbwArrayBsUi
        {
            get;
            set;
        }

        public IFrequencyParameterArray OffsetRbwArrayMsUi
        {
            get;
            set;
        }

        public IFrequencyParameterArray OffsetRbwArrayBsHw
        {
            get;
            set;
        }

        public IFrequencyParameterArray OffsetRbwArrayMsHw
        {
            get;
            set;
        }

        public IBooleanParameterArray OffsetRbwModeArrayBS
        {
            get;
            set;
        }

        public IBooleanParameterArray OffsetRbwModeArrayMs
        {
            get;
            set;
        }

        public IEnumParameterArray OffsetFilterTypeArrayBs
        {
            get;
            set;
        }

        public IEnumParameterArray OffsetFilterTypeArrayMs
        {
            get;
            set;
        }

        public IEnumParameterArray OffsetFilterBwArrayBs
        {
            get;
            set;
        }

        public IEnumParameterArray OffsetFilterBwArrayMs
        {
            get;
            set;
        }

        /// <summary>
        /// RbwUI and RbwHw are shared: the same two parameters go into every offset's BS and MS RBW
        /// dependency info.
        /// </summary>
        public IFrequencyParameter RbwUI
        {
            get;
            set;
        }

        public IFrequencyParameter RbwHw
        {
            get;
            set;
        }

        public IBooleanParameterArray OffsetVbwStateArrayBs
        {
            get;
            set;
        }

        public IBooleanParameterArray OffsetVbwStateArrayMs
        {
            get;
            set;
        }

        public IFrequencyParameterArray OffsetVbwArrayBs
        {
            get;
            set;
        }

        public IFrequencyParameterArray OffsetVbwArrayMs
        {
            get;
            set;
        }

        /// <summary>
        /// Shared by all VBW dependency infos, for both BS and MS and for every offset.
        /// </summary>
        public IFrequencyParameter Vbw
        {
            get;
            set;
        }

        /// <summary>
        /// Prepended to every generated key and the only property not null-checked. A null value
        /// concatenates as an empty string, giving keys such as ChannelA_RbwDepInfoBS.
        /// </summary>
        public string OptionalNameString
        {
            get;
            set;
        }


        public void AddOffsetRbwAndVbwDepInfosToDR()
        {
            // Runs first so that a missing property throws before any dependency info has been
            // added to the resolver.
            ConfirmValidityOfParameters(); 

            // Lists every Offset value and casts it to int so that each value can pick a letter.
            var offsetValArray = ((Offset[])Enum.GetValues(typeof(Offset))).Cast<int>(). ToArray();
            // Each value becomes a letter counted from 'A': the value 0 gives 'A' and the value 2
            // gives 'C'.
            var offsetCharsArray = offsetValArray.Select(val => (char)('A' + val)).ToArray();

            // The loop position i is what indexes the per-offset arrays; only the letter comes
            // from the enum value at that position.
            for (int i = 0; i < offsetValArray.Length; ++i)
            {
                // For example, with OptionalNameString "Ref" and letter 'B', the prefix is
                // RefChannelB.
                string operativePrefix = OptionalNameString + "Channel" + offsetCharsArray[i].ToString();

                AddOffsetDepInfos(i, operativePrefix);
            }

        }

        // checks all of the externally-passed-in parameters
        private void ConfirmValidityOfParameters()
        {
            // Every property except OptionalNameString is required. A null one throws a bare
            // NullReferenceException that does not name the property.
            if (this.PlatformDatabase == null)
            {
                throw new System.NullReferenceException();
            }
            if (this.DependencyResolver == null)
            {
                throw new System.NullReferenceException();
            }

            if (this.OffsetRbwArrayBsUi == null)
            {
                throw new System.NullReferenceException();
            }
            if (this.OffsetRbwArrayBsHw == null)
            {
                throw new System.NullReferenceException();
            }
            if (this.OffsetRbwModeArrayBS == null)
            {
                throw new System.NullReferenceException();
            }
            if (this.OffsetFilterTypeArrayBs == null)
            {
                throw new System.NullReferenceException();
            }
            if (this.OffsetFilterBwArrayBs == null)
            {
                throw new System.NullReferenceException();
            }
            if (this.RbwUI == null)
            {
                throw new System.NullReferenceException();
            }
            if (this.RbwHw == null)
            {
                throw new System.NullReferenceException();
            }
            if (this.OffsetVbwStateArrayBs == null)
            {
                throw new System.NullReferenceException();
            }
            if (this.OffsetVbwArrayBs == null)
            {
                throw new System.NullReferenceException();
            }
            if (this.Vbw == null)
            {
                throw new System.NullReferenceException();
            }

            if (this.OffsetRbwArrayMsUi == null)
            {
                throw new System.NullReferenceException();
            }
            if (this.OffsetRbwArrayMsHw == null)
            {
                throw new System.NullReferenceException();
            }
            if (this.OffsetRbwModeArrayMs == null)
            {
                throw new System.NullReferenceException();
            }
            if (this.OffsetFilterTypeArrayMs == null)
            {
                throw new System.NullReferenceException();
            }
            if (this.OffsetFilterBwArrayMs == null)
            {
                throw new System.NullReferenceException();
            }
            if (this.OffsetVbwStateArrayMs == null)
            {
                throw new System.NullReferenceException();
            }
            if (this.OffsetVbwArrayMs == null)
            {
                throw new System.NullReferenceException();
            }
        }

        /// <summary>
        /// Builds and registers the six entries for one offset. channelIndex selects the element of
        /// each per-offset array, and channelString prefixes every key this offset owns.
        /// </summary>
        private void AddOffsetDepInfos(int channelIndex, string channelString)
        {
            // The RBW entries' dependency keys are the type names of the matching array dependency
            // infos, so renaming one of those classes changes the key.
            var depInfoRbwModeArrayBS = typeof(OffsetRbwModeArrayDepInfo_BS).Name;
            var depInfoOffsetFilterTypeArrayBS = typeof(OffsetFilterTypeArrayDepInfo_BS).Name;
            var depInfoOffsetFilterBwArrayBS = typeof(OffsetFilterBwArrayDepInfo_BS).Name;
            var depInfoRbw = typeof(RbwDepInfo).Name;


            // The BS RBW entry depends on the BS mode, filter-type and filter-bandwidth array
            // infos plus the global RBW info.
            string [] dependsOnKeysBS = new string []{

                    depInfoRbwModeArrayBS, 
                    depInfoOffsetFilterTypeArrayBS, 
                    depInfoOffsetFilterBwArrayBS, 
                    depInfoRbw

            };

            var depInfoRbwModeArrayMS = typeof(OffsetRbwModeArrayDepInfo_MS).Name;
            var depInfoOffsetFilterTypeArrayMS = typeof(OffsetFilterTypeArrayDepInfo_MS).Name;
            var depInfoOffsetFilterBwArrayMS = typeof(OffsetFilterBwArrayDepInfo_MS).Name;

            // MS uses its own array infos but shares the same global RBW key. Each VBW entry below
            // depends on its own side's VbwState entry through the exact key string built for it,
            // plus the VbwDepInfo type-name key, so those suffixes must stay identical.
            string [] dependsOnKeysMS = new string[]{

                    depInfoRbwModeArrayMS, 
                    depInfoOffsetFilterTypeArrayMS, 
                    depInfoOffsetFilterBwArrayMS, 
                    depInfoRbw
            };

            #region BS

            // RBW
            DependencyResolver.Add(new AcpOffsetRbwDepInfo(channelString + "_RbwDepInfoBS",
                                                        OffsetRbwArrayBsUi[channelIndex], 
                                                        OffsetRbwArrayBsHw[channelIndex], 
                                                        OffsetRbwModeArrayBS[channelIndex], 
                                                        OffsetFilterTypeArrayBs[channelIndex], 
                                                        OffsetFilterBwArrayBs[channelIndex], 
                                                        RbwUI, 
                                                        RbwHw, 
                                                        this.PlatformDatabase,
                                                        dependsOnKeysBS));

            //VbwState
            DependencyResolver.Add(new AcpOffsetVbwStateDepInfo(channelString + "_VbwStateDepInfoBS",
                                                        OffsetVbwStateArrayBs[channelIndex]
));
            // VBW
            DependencyResolver.Add(new AcpOffsetVbwDepInfo(channelString + "_VbwDepInfoBS",
                                                        OffsetVbwArrayBs[channelIndex],
                                                        OffsetVbwStateArrayBs[channelIndex],
                                                        Vbw,
                                                        new string[] { channelString + "_VbwStateDepInfoBS", typeof(VbwDepInfo).Name}
));
            #endregion

            #region MS

            // RBW
            DependencyResolver.Add(new AcpOffsetRbwDepInfo(channelString + "_RbwDepInfoMS",
                OffsetRbwArrayMsUi[channelIndex], 
                OffsetRbwArrayMsHw[channelIndex], 
                OffsetRbwModeArrayMs[channelIndex], 
                OffsetFilterTypeArrayMs[channelIndex], 
                OffsetFilterBwArrayMs[channelIndex], 
                RbwUI, 
                RbwHw, 
                this.PlatformDatabase, 
                dependsOnKeysMS));

            // VbwState
            DependencyResolver.Add(new AcpOffsetVbwStateDepInfo(channelString + "_VbwStateDepInfoMS",
                                                        OffsetVbwStateArrayMs[channelIndex]
));
            // VBW
            DependencyResolver.Add(new AcpOffsetVbwDepInfo(channelString + "_VbwDepInfoMS",
                                                        OffsetVbwArrayMs[channelIndex],
                                                        OffsetVbwStateArrayMs[channelIndex],
                                                        Vbw,
                                                        new string[] { channelString + "_VbwStateDepInfoMS", typeof(VbwDepInfo).Name}
));
            #endregion
        }
    }
}
