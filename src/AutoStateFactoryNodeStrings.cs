/*
 * Holds the XML element, attribute and attribute-value names that the parameter parsers compare
 * nodes against. TypeValueParaItem subclasses match child element names to pick out a type and a
 * value. They then test the type text to choose numeric, translated or raw handling.
 * ParaTypeParaItem checks the attributes of an enum TYPE node against the NAME and AUTO names.
 */
using System;

/// <summary>
/// Defines the BriroDor.Measurements namespace.
/// </summary>
namespace BriroDor.Measurements
{
    /// <summary>
    /// The Xml node name strings used in the root.
    /// </summary>
    internal class AutoStateFactoryNodeStrings
    {
        #region Public Attributes

        // Root node string
        public static string RootName = "DATA";
        public static string ParameterRootName = "PARAMETERS";
        public static string ParaNodeName = "VALDEF";
        public static string OtherRootName = "OTHERS";

        // Para node string
        public static string ParaTypeNodeName = "TYPE";
        /// <summary>
        /// KeyTypeValueParaItem passes this as its field name to the translator-aware base
        /// constructor.
        /// </summary>
        public static string ParaKeyNodeName = "KEY";
        public static string ParaDefaultNodeName = "PREDEF";
        public static string ParaMinValueNodeName = "MIN";
        public static string ParaMaxValueNodeName = "MAX";
        public static string ParaRpgProviderNodeName = "RPG";
        public static string ParaStepProviderNodeName = "STEP";
        public static string ParaUnitNodeName = "UNIT";
        public static string ParaFormatNodeName = "FORMAT";
        public static string ParaPresetNodeName = "PRESET";
        public static string ParaNanNodeName = "NAN";
        public static string ParaAccuracyNodeName = "ACC";
        public static string ParaMemberNodeName = "MEMBER";
        public static string ParaScpiNodeName = "SCPI";
        public static string ParaRpgTicksNodeName = "RPGTICKS";
        public static string ParaDisplayNameNodeName = "DISP";

        // Attribute
        public static string ParaTypeAttributeName = "TYPE";
        /// <summary>
        /// TypeValueParaItem.ParseNode matches this and ParaTypeAttributeName as child element
        /// names, not attributes. Any other child element marks the item invalid.
        /// </summary>
        public static string ParaValueAttibuteName = "VALUE";
        /// <summary>
        /// NAME and AUTO are the only attributes CreateEnumParameter accepts. NAME is matched
        /// against each enum type's Name or FullName, ignoring case.
        /// </summary>
        public static string ParaNameAttibuteName = "NAME";
        public static string ParaAutoAttibuteName = "AUTO";
        public static string ParaEnableAttibuteName = "ENABLE";
        public static string ParaScpiAttibuteName = "SCPI";
        public static string ParaHeadAttibuteName = "HEAD";
        public static string ParaTranslateAttibuteName = "TRANSLATE";
        public static string ParaCommandAttibuteName = "COMMAND";
        public static string ParaQueryAttibuteName = "QUERY";

        // Attribute value
        public static string ParaTypeAttributeNumericValue = "Numeral";
        /// <summary>
        /// With Translate, key, unit, format and display-name items get their value from the
        /// translator. With Raw, they use the VALUE text unchanged.
        /// </summary>
        public static string ParaTypeAttributeTranslateValue = "Translate";
        public static string ParaTypeAttributeRawValue = "Raw";

        /// <summary>
        /// CreateEnumParameter compares the AUTO value with these case-sensitively and rejects any
        /// other value. YesNoParaItem ignores case.
        /// </summary>
        public static string ParaValueAttributeYesValue = "YES";
        public static string ParaValueAttributeNoValue = "NO";

        public static string ParaValueAttributeTrueValue = "TRUE";
        public static string ParaValueAttributeFalseValue = "FALSE";

        #endregion
    }
}
