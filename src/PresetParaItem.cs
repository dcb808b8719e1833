/*
 * Parses a parameter's string value as a SaveRecallType member and stores it as the item's value
 * when the parse succeeds.
 */
using System;
using System.Xml;
using BriroDor.Serialize;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    internal class PresetParaItem : ParaItem
    {
        protected SaveRecallType _preset;
        public PresetParaItem(XmlNode paraNode)
            : base(paraNode)
        {
        }
        protected override void ParseNode(XmlNode paraNode)
        {
            base.ParseNode(paraNode);

            try
            {
                // This Enum.Parse is case-sensitive; an unknown, empty or null name throws, and
                // the catch marks the item invalid.
                _preset = (SaveRecallType)(Enum.Parse(typeof(SaveRecallType), _stringValue));
            }
            catch (Exception)
            {
                _valid = false;
            }
            if (_valid)
                _objValue = _preset;
        }
    }
}
