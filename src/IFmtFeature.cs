using System;


namespace BriroDor.Measurements
{
    /// <summary>
    /// The <see cref="IFmtFeature"/> interface provides commands to support mask based testing performance measurements.
    /// </summary>
    public interface IFmtFeature
    {
        /// <summary>
        /// Exports all saved masks data.
        /// </summary>
        /// <returns>A string representing the data for all masks.</returns>
        string Export();

        /// <summary>
        /// Imports data to all masks. Overwrites existing mask.
        /// </summary>
        /// <param name="text">String representing the data for all masks.</param>
        void Import(string text);

        /// <summary>
        /// Connects the SCPI interface used by the <see cref="IFmtFeature"/> commands.
        /// </summary>
        /// <param name="tree">Current tree for the block.</param>
        void ConnectScpi(Keysight.Ccl.Api.UI.Scpi.ScpiTree tree);

        /// <summary>
        /// Create a mask based on the current trace.
        /// </summary>
        /// <remarks>When a mask is blank (not defined), all commands that operate on a specific mask have no effect.</remarks>
        void BuildMaskFromTrace();

        /// <summary>
        /// Create a mask based on the current trace.
        /// </summary>
        /// <param name="mask">The index of the mask to store data.</param>
        void BuildMaskFromTrace(int mask);

        /// <summary>
        /// Select the specific Standard masks to be updated
        /// </summary>
        void PresetMask();

        /// <summary>
        /// Selct the specific standard mask to be updated, does not affect an open mask (i.e. user created masks)
        /// </summary>
        /// <param name="mask">The standard mask to be updated</param>
        void PresetMask(int mask);

        /// <summary>
        /// Directly updates all supported standard masks
        /// </summary>
        void PresetAllMasks();
      
        /// <summary>
        /// Deletes/clears the mask data for a specific mask.
        /// </summary>
        /// <remarks>The mask needs to save the operation by a call to <see cref="FrameworkApplication.Save"/> in the assemblies framework application.</remarks>
        /// <param name="mask">The index of the mask to delete or clear data</param>
        void DeleteMask(int mask);

        /// <summary>
        /// This command simply returns whether or not the mask is blank (not defined). When a mask is blank, all commands that operate on a specific mask have no effect.
        /// </summary>
        /// <param name="mask">Indicates the index of the mask to query for the empty criterion.</param>
        /// <returns>True or False, depending on whether the supplied mask argument 
        /// has been defined or is blank.</returns>
        bool IsEmpty(int mask);

        /// <summary>
        /// Depends on the current Mask Edit mode.
        /// Ip+Amp Mode: adds a not-defined segment.
        /// Line Mode: adds a line to the end through the last point with a defined slope.
        /// symmetric tolerance
        /// Point Mode: adds a not-defined segment.
        /// </summary>
        /// <remarks>When a mask is blank (not defined), all commands that operate on a specific mask have no effect.</remarks>
        void CreateNewMask();

        /// <summary>
        /// Depends on the current Mask Edit mode and Select mask supplied.
        /// Ip+Amp Mode: adds a not-defined segment.
        /// Line Mode: adds a line to the end through the last point with a defined slope.
        /// symmetric tolerance
        /// Point Mode: adds a not-defined segment.
        /// </summary>
        /// <remarks>When a mask is blank (not defined), all commands that operate on a specific mask have no effect.</remarks>
        /// <param name="mask">Indicates the index of the mask used to add the new segment</param>
        void CreateNewMask(int mask);

        /// <summary>
        /// Depends on the current Mask Edit mode, Select mask supplied, and the current Default Span.
        /// Ip+Amp Mode: adds a not-defined segment.
        /// Line Mode: adds a line to the end through the last point with a defined slope.
        /// symmetric tolerance
        /// Point Mode: adds a not-defined segment.
        /// </summary>
        /// <remarks>When a mask is blank (not defined), all commands that operate on a specific mask have no effect.</remarks>
        /// <param name="mask">Indicates the index of the mask used to add the new segment</param>
        /// <param name="defaultSpan">The default value to use for the X value (Frequency) when adding a new segment to the mask.</param>
        void CreateNewMask(int mask, double defaultSpan);
    }

}
