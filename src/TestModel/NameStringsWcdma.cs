/*
 * Defines string keys for WCDMA test-model settings, with separate sets for the BTS and MS sides.
 * Also defines a value type that describes one downlink OVSF code channel.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.GpsaEngine;
using BriroDor.Application;

namespace BriroDor.Measurements.TestModel
{
    public class NameStringsWcdma
    {
        public const string SymbolBoundaryBs = "Symbol Boundary BTS";
        public const string CustomActiveChListBsSymbolRate = "Custom Active Ch List SymbolRate BTS";
        public const string CustomActiveChListBsCodeNumber = "Custom Active Ch List CodeNumber BTS";
        public const string CustomActiveChListBsModScheme = "Custom Active Ch List ModScheme BTS";
        public const string NumberOfCustomActiveChannelsBs = "Number Of Custom Active Channels BTS";
        public const string SymbolBoundaryMs = "Symbol Boundary MS";
        public const string CustomActiveChListMsSymbolRate = "Custom Active Ch List Symbol Rate MS";
        public const string CustomActiveChListMsCodeNumber = "Custom Active Ch List Code Number MS";
        public const string CustomActiveChListMsIqPhase = "Custom Active Ch List IQ Phase MS";
        public const string NumberOfCustomActiveChannelsMs = "Number Of Custom Active Channels Ms";
        /// <summary>
        /// Unlike the others, its value refers to an instance of the test model rather than to a
        /// setting.
        /// </summary>
        public const string ThisWcdmaTestModel = "this.TestModelWcdma instance"; 
    }
    /// <summary>
    /// A mutable struct with public fields, so copies made by assignment or by passing are
    /// independent. Its default value has a zero symbol rate and code number, the default
    /// modulation scheme, and isIQ2 false.
    /// </summary>
    public struct OvsfCodeStruct3gppDownlink
    {
        public int symbolRate;
        public int codeNumber;
        public TestModelEntryModSchemeType modScheme;
        public bool isIQ2;
        public OvsfCodeStruct3gppDownlink(int symbolRateIn, int codeNumberIn, TestModelEntryModSchemeType modSchemeIn)
        {
            symbolRate = symbolRateIn;
            codeNumber = codeNumberIn;
            modScheme = modSchemeIn;
            isIQ2 = false;
        }
    }
}
