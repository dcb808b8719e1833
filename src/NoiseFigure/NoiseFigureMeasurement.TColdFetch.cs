/*
 * Adds the SCPI query handlers that return noise figure results as arrays or single values, plus
 * TCold readers. CreateBWCCReadMeasFetchGrammars attaches CORRected and UNCorrected branches under
 * existing FETCh, MEASure and READ NFIGure ARRay and SCALar DATA nodes, and binds each leaf
 * keyword to a handler. Handlers come in three tiers: Meas* presets to QuickMeas, then restarts,
 * then fetches; Read* restarts without a preset, then fetches; Fetch* waits for the measurement to
 * finish and then reads m_Results. The TCold fetches also take m_TotalResultLock while they read
 * the shared results.
 */
using BriroDor.Application;
using Agilent.TMFramework.DataVisualization;
using Agilent.TMFramework.InstrumentIO;
using BriroDor.Instrument;
using BriroDor.Types;
using System.Windows.Forms;
using System.Drawing.Design;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Serialize;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;


namespace BriroDor.Measurements.NoiseFigure
{
  // Representation of a custom measurement
  public partial class NoiseFigureMeasurement : MeasurementBase, INoiseFigureActions, IOptimizePresel
  {
    /// <summary>
    /// Runs a fresh single measurement and returns TCold as one value. The preset has to come
    /// before the restart so that the new sweep runs with the preset settings. FetchTColdScalar
    /// then blocks until that sweep is complete.
    /// </summary>
    ListValue MeasTColdScalar()
    {
      Preset(SaveRecallType.QuickMeas);
      SynchAbortAndRestart(true);
      return FetchTColdScalar();
    }
    /// <summary>
    /// Returns TCold repeated once per display frequency point, so it lines up with the per-point
    /// arrays. For example, 11 display frequencies and a TCold of 296.5 give an 11-element list of
    /// 296.5. An empty frequency list gives an empty list.
    /// </summary>
    private ListValue FetchTColdArray()
    {
      // The length comes from the display frequency list at call time, before the wait for
      // completion.
      double[] results = new double[m_DisplayFrequencyList.Value.Length];
      WaitMeasComplete();
      ListValue resultList;
      // m_TotalResultLock is held only while m_Results is read, not while the ListValue is built.
      lock (m_TotalResultLock)
      {
        // TColdValue is read once into a local, so every element gets the same value even if
        // m_Results changes later.
        double TCold = m_Results.TColdValue;
        for (int i = 0; i < results.Length; i++)
          results[i] = TCold;
      }
      // results is a local array, so wrapping it in a ListValue needs no lock.
      resultList = new ListValue(results);

      return resultList;
    }
    /// <summary>
    /// Scalar form of FetchTColdArray: same wait and same lock, but it returns one value instead of
    /// one per frequency point.
    /// </summary>
    private ListValue FetchTColdScalar()
    {
      WaitMeasComplete();
      ListValue resultList;
      lock (m_TotalResultLock)
      {
        resultList = new ListValue(m_Results.TColdValue);
      }

      return resultList;
    }
    /// <summary>
    /// Extends an existing ScpiTree and does not build the roots. It requires that FETCh, MEASure
    /// and READ each already have NFIGure:ARRay:DATA and NFIGure:SCALar:DATA children, because the
    /// FindNode and FindChild results are used directly. It adds 48 leaves in total: two correction
    /// branches for each of three roots and two shapes, with six leaves in each branch.
    /// </summary>
    void CreateBWCCReadMeasFetchGrammars(ScpiTree tree)
    {
      // readArrayNode and readValueNode are found under FETCh. Below, they receive the Fetch*
      // handlers, which only wait and read.
      ScpiNode readArrayNode = tree.FindNode("FETCh").FindChild("NFIGure").FindChild("ARRay").FindChild("DATA");
      ScpiNode readValueNode = tree.FindNode("FETCh").FindChild("NFIGure").FindChild("SCALar").FindChild("DATA");
      // The MEASure DATA nodes receive the Meas* handlers, which preset and restart before
      // fetching.
      ScpiNode measArrayNode = tree.FindNode("MEASure").FindChild("NFIGure").FindChild("ARRay").FindChild("DATA");
      ScpiNode measValueNode = tree.FindNode("MEASure").FindChild("NFIGure").FindChild("SCALar").FindChild("DATA");
      // readFetchArrayNode and readFetchValueNode are found under READ. They receive the Read*
      // handlers, which restart without a preset.
      ScpiNode readFetchArrayNode = tree.FindNode("READ").FindChild("NFIGure").FindChild("ARRay").FindChild("DATA");
      ScpiNode readFetchValueNode = tree.FindNode("READ").FindChild("NFIGure").FindChild("SCALar").FindChild("DATA");

      // AddChild with a null second argument makes a branch node that only groups the leaves under
      // it. Each leaf made by ScpiListQuery.CreateScpiNode binds a keyword to a method that
      // returns a ListValue. For example, READ:NFIGure:ARRay:DATA:CORRected:NFIGure is bound to
      // ReadCorrectedNFIGArray.
      ScpiNode readArrayCorrCalNode = readFetchArrayNode.AddChild("CORRected", null);
      ScpiNode readValueCorrCalNode = readFetchValueNode.AddChild("CORRected", null);
      // Array and scalar leaves are added in pairs, so each keyword appears under both the ARRay
      // and the SCALar branch with matching handlers.
      readArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFIGure", ReadCorrectedNFIGArray));
      readValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFIGure", ReadCorrectedNFIGScalar));
      readArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFACtor", ReadCorrectedNFACArray));
      readValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFACtor", ReadCorrectedNFACScalar));
      // GAIN appears only under CORRected branches, and the uncorrected branches carry YFACtor in
      // that place.
      readArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("GAIN", ReadCorrectedGAINArray));
      readValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("GAIN", ReadCorrectedGAINScalar));
      readArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("TEFFective", ReadCorrectedTEFFArray));
      readValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("TEFFective", ReadCorrectedTEFFScalar));
      readArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PHOT", ReadCorrectedPHOTArray));
      readValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PHOT", ReadCorrectedPHOTScalar));
      readArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PCOLd", ReadCorrectedPCOLArray));
      readValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PCOLd", ReadCorrectedPCOLScalar));

      // The UNCorrected branch has the same six-leaf shape as the corrected one, with YFACtor in
      // place of GAIN.
      ScpiNode readArrayNoCorrCalNode = readFetchArrayNode.AddChild("UNCorrected", null);
      ScpiNode readValueNoCorrCalNode = readFetchValueNode.AddChild("UNCorrected", null);
      readArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFIGure", ReadUncorrectedNFIGArray));
      readValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFIGure", ReadUncorrectedNFIGScalar));
      readArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFACtor", ReadUncorrectedNFACArray));
      readValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFACtor", ReadUncorrectedNFACScalar));
      readArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("YFACtor", ReadUncorrectedYFACArray));
      readValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("YFACtor", ReadUncorrectedYFACScalar));
      readArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("TEFFective", ReadUncorrectedTEFFArray));
      readValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("TEFFective", ReadUncorrectedTEFFScalar));
      readArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PHOT", ReadUncorrectedPHOTArray));
      readValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PHOT", ReadUncorrectedPHOTScalar));
      readArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PCOLd", ReadUncorrectedPCOLArray));
      readValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PCOLd", ReadUncorrectedPCOLScalar));

      // The MEASure branches mirror the READ ones but bind Meas* handlers. A MEASure query
      // therefore also resets settings to the QuickMeas preset.
      ScpiNode measArrayCorrCalNode = measArrayNode.AddChild("CORRected", null);
      ScpiNode measValueCorrCalNode = measValueNode.AddChild("CORRected", null);
      measArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFIGure", MeasCorrectedNFIGArray));
      measValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFIGure", MeasCorrectedNFIGScalar));
      measArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFACtor", MeasCorrectedNFACArray));
      measValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFACtor", MeasCorrectedNFACScalar));
      measArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("GAIN", MeasCorrectedGAINArray));
      measValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("GAIN", MeasCorrectedGAINScalar));
      measArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("TEFFective", MeasCorrectedTEFFArray));
      measValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("TEFFective", MeasCorrectedTEFFScalar));
      measArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PHOT", MeasCorrectedPHOTArray));
      measValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PHOT", MeasCorrectedPHOTScalar));
      measArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PCOLd", MeasCorrectedPCOLArray));
      measValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PCOLd", MeasCorrectedPCOLScalar));

      // The uncorrected MEASure leaves follow the same keyword order as the uncorrected READ
      // leaves above.
      ScpiNode measArrayNoCorrCalNode = measArrayNode.AddChild("UNCorrected", null);
      ScpiNode measValueNoCorrCalNode = measValueNode.AddChild("UNCorrected", null);
      measArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFIGure", MeasUncorrectedNFIGArray));
      measValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFIGure", MeasUncorrectedNFIGScalar));
      measArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFACtor", MeasUncorrectedNFACArray));
      measValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFACtor", MeasUncorrectedNFACScalar));
      measArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("YFACtor", MeasUncorrectedYFACArray));
      measValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("YFACtor", MeasUncorrectedYFACScalar));
      measArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("TEFFective", MeasUncorrectedTEFFArray));
      measValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("TEFFective", MeasUncorrectedTEFFScalar));
      measArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PHOT", MeasUncorrectedPHOTArray));
      measValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PHOT", MeasUncorrectedPHOTScalar));
      measArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PCOLd", MeasUncorrectedPCOLArray));
      measValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PCOLd", MeasUncorrectedPCOLScalar));


      // The FETCh branches bind Fetch* handlers. These start no sweep, so a query returns the
      // results of the current or most recent measurement once WaitMeasComplete returns.
      ScpiNode fetchArrayCorrCalNode = readArrayNode.AddChild("CORRected", null);
      ScpiNode fetchValueCorrCalNode = readValueNode.AddChild("CORRected", null);
      fetchArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFIGure", FetchCorrectedNFIGArray));
      fetchValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFIGure", FetchCorrectedNFIGScalar));
      fetchArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFACtor", FetchCorrectedNFACArray));
      fetchValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFACtor", FetchCorrectedNFACScalar));
      fetchArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("GAIN", FetchCorrectedGAINArray));
      fetchValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("GAIN", FetchCorrectedGAINScalar));
      fetchArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("TEFFective", FetchCorrectedTEFFArray));
      fetchValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("TEFFective", FetchCorrectedTEFFScalar));
      fetchArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PHOT", FetchCorrectedPHOTArray));
      fetchValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PHOT", FetchCorrectedPHOTScalar));
      fetchArrayCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PCOLd", FetchCorrectedPCOLArray));
      fetchValueCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PCOLd", FetchCorrectedPCOLScalar));


      // The uncorrected FETCh leaves end the grammar. Their keyword set matches the other
      // uncorrected branches.
      ScpiNode fetchArrayNoCorrCalNode = readArrayNode.AddChild("UNCorrected", null);
      ScpiNode fetchValueNoCorrCalNode = readValueNode.AddChild("UNCorrected", null);
      fetchArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFIGure", FetchUncorrectedNFIGArray));
      fetchValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFIGure", FetchUncorrectedNFIGScalar));
      fetchArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFACtor", FetchUncorrectedNFACArray));
      fetchValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("NFACtor", FetchUncorrectedNFACScalar));
      fetchArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("YFACtor", FetchUncorrectedYFACArray));
      fetchValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("YFACtor", FetchUncorrectedYFACScalar));
      fetchArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("TEFFective", FetchUncorrectedTEFFArray));
      fetchValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("TEFFective", FetchUncorrectedTEFFScalar));
      fetchArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PHOT", FetchUncorrectedPHOTArray));
      fetchValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PHOT", FetchUncorrectedPHOTScalar));
      fetchArrayNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PCOLd", FetchUncorrectedPCOLArray));
      fetchValueNoCorrCalNode.AddChild(ScpiListQuery.CreateScpiNode("PCOLd", FetchUncorrectedPCOLScalar));

    }

    // This method is called by the first entry in the GetArray commands,
    // so that they work properly in One Sweep Mode.
    ListValue ReadCorrectedNFIGArray()
    {
      // The restart is synchronous and comes before the fetch. This way the fetch waits for the
      // new sweep and does not return results left from an earlier one.
      SynchAbortAndRestart(true);
      return FetchCorrectedNFIGArray();
    }
    ListValue ReadUncorrectedNFIGArray()
    {
      // Same restart-then-fetch order as the corrected form. Only the m_Results getter reached
      // through the fetch differs.
      SynchAbortAndRestart(true);
      return FetchUncorrectedNFIGArray();
    }
    ListValue ReadCorrectedNFACArray()
    {
      SynchAbortAndRestart(true);
      return FetchCorrectedNFACArray();
    }
    ListValue ReadUncorrectedNFACArray()
    {
      SynchAbortAndRestart(true);
      return FetchUncorrectedNFACArray();
    }
    ListValue ReadCorrectedGAINArray()
    {
      // Every Read*Array method here has this two-step shape. Adding a quantity means writing a
      // matching Fetch* method and binding the Read* method in the grammar.
      SynchAbortAndRestart(true);
      return FetchCorrectedGAINArray();
    }
    // No ReadUncorrectedGAINArray method since there is no uncorrected gain.
    ListValue ReadUncorrectedYFACArray()
    {
      // YFACtor exists only uncorrected, so it has no corrected Read counterpart.
      SynchAbortAndRestart(true);
      return FetchUncorrectedYFACArray();
    }
    ListValue ReadCorrectedTEFFArray()
    {
      SynchAbortAndRestart(true);
      return FetchCorrectedTEFFArray();
    }
    ListValue ReadUncorrectedTEFFArray()
    {
      SynchAbortAndRestart(true);
      return FetchUncorrectedTEFFArray();
    }
    ListValue ReadCorrectedPHOTArray()
    {
      SynchAbortAndRestart(true);
      return FetchCorrectedPHOTArray();
    }
    ListValue ReadUncorrectedPHOTArray()
    {
      SynchAbortAndRestart(true);
      return FetchUncorrectedPHOTArray();
    }
    ListValue ReadCorrectedPCOLArray()
    {
      // Current measurement settings are kept because no preset is done here, unlike the Meas*
      // form.
      SynchAbortAndRestart(true);
      return FetchCorrectedPCOLArray();
    }
    ListValue ReadUncorrectedPCOLArray()
    {
      SynchAbortAndRestart(true);
      return FetchUncorrectedPCOLArray();
    }

    // This method is called by the first entry in the MeasArray commands
    // to perform single measurement.
    ListValue MeasCorrectedNFIGArray()
    {
      // The preset comes first, so any restart uses QuickMeas settings instead of the user's
      // current setup.
      Preset(SaveRecallType.QuickMeas);
      SynchAbortAndRestart(true);
      return FetchCorrectedNFIGArray();
    }
    ListValue MeasUncorrectedNFIGArray()
    {
      Preset(SaveRecallType.QuickMeas);
      // Same preset, restart and fetch sequence as the corrected form, returning the uncorrected
      // noise figure array.
      SynchAbortAndRestart(true);
      return FetchUncorrectedNFIGArray();
    }
    ListValue MeasCorrectedNFACArray()
    {
      Preset(SaveRecallType.QuickMeas);
      SynchAbortAndRestart(true);
      return FetchCorrectedNFACArray();
    }
    ListValue MeasUncorrectedNFACArray()
    {
      Preset(SaveRecallType.QuickMeas);
      SynchAbortAndRestart(true);
      return FetchUncorrectedNFACArray();
    }
    ListValue MeasCorrectedGAINArray()
    {
      Preset(SaveRecallType.QuickMeas);
      SynchAbortAndRestart(true);
      return FetchCorrectedGAINArray();
    }
    // No MeasUncorrectedGAINArray method since there is no uncorrected gain.
    ListValue MeasUncorrectedYFACArray()
    {
      // The preset and restart order is the same as in the other Meas* methods. Only the final
      // fetch differs.
      Preset(SaveRecallType.QuickMeas);
      SynchAbortAndRestart(true);
      return FetchUncorrectedYFACArray();
    }
    ListValue MeasCorrectedTEFFArray()
    {
      Preset(SaveRecallType.QuickMeas);
      SynchAbortAndRestart(true);
      return FetchCorrectedTEFFArray();
    }
    ListValue MeasUncorrectedTEFFArray()
    {
      Preset(SaveRecallType.QuickMeas);
      SynchAbortAndRestart(true);
      return FetchUncorrectedTEFFArray();
    }
    ListValue MeasCorrectedPHOTArray()
    {
      Preset(SaveRecallType.QuickMeas);
      SynchAbortAndRestart(true);
      return FetchCorrectedPHOTArray();
    }
    ListValue MeasUncorrectedPHOTArray()
    {
      Preset(SaveRecallType.QuickMeas);
      SynchAbortAndRestart(true);
      return FetchUncorrectedPHOTArray();
    }
    ListValue MeasCorrectedPCOLArray()
    {
      Preset(SaveRecallType.QuickMeas);
      SynchAbortAndRestart(true);
      return FetchCorrectedPCOLArray();
    }
    ListValue MeasUncorrectedPCOLArray()
    {
      Preset(SaveRecallType.QuickMeas);
      // The last array Meas method; it ends with the uncorrected PCOLd fetch.
      SynchAbortAndRestart(true);
      return FetchUncorrectedPCOLArray();
    }


    // This method waits for the measurement to complete, and then
    // fetches the results.
    ListValue FetchCorrectedNFIGArray()
    {
      // WaitMeasComplete blocks until the measurement has finished. Reading m_Results before that
      // point could return data from a sweep that is still in progress.
      WaitMeasComplete();

      // The array comes straight from the m_Results getter. These array fetches do not take
      // m_TotalResultLock, unlike the TCold fetches above.
      return m_Results.GetCorrectedNFIGArray();
    }
    ListValue FetchUncorrectedNFIGArray()
    {
      WaitMeasComplete();
      
      return m_Results.GetUncorrectedNFIGArray();
    }
    ListValue FetchCorrectedNFACArray()
    {
      WaitMeasComplete();

      return m_Results.GetCorrectedNFACArray();
    }
    ListValue FetchUncorrectedNFACArray()
    {
      WaitMeasComplete();

      return m_Results.GetUncorrectedNFACArray();
    }
    ListValue FetchCorrectedGAINArray()
    {
      WaitMeasComplete();

      return m_Results.GetCorrectedGAINArray();
    }
    // No FetchUncorrectedGAINArray method since there is no uncorrected gain.
    ListValue FetchUncorrectedYFACArray()
    {
      WaitMeasComplete();

      // Y factor is only available uncorrected, which matches the YFACtor leaves being bound only
      // under UNCorrected branches.
      return m_Results.GetUncorrectedYFACArray();
    }
    ListValue FetchCorrectedTEFFArray()
    {
      WaitMeasComplete();

      return m_Results.GetCorrectedTEFFArray();
    }
    ListValue FetchUncorrectedTEFFArray()
    {
      WaitMeasComplete();

      return m_Results.GetUncorrectedTEFFArray();
    }
    ListValue FetchCorrectedPHOTArray()
    {
      WaitMeasComplete();

      return m_Results.GetCorrectedPHOTArray();
    }
    ListValue FetchUncorrectedPHOTArray()
    {
      WaitMeasComplete();

      return m_Results.GetUncorrectedPHOTArray();
    }
    ListValue FetchCorrectedPCOLArray()
    {
      WaitMeasComplete();

      return m_Results.GetCorrectedPCOLArray();
    }
    ListValue FetchUncorrectedPCOLArray()
    {
      WaitMeasComplete();

      // Each Fetch*Array method pairs one wait with one m_Results getter. The Read* and Meas*
      // tiers reach m_Results only through these methods.
      return m_Results.GetUncorrectedPCOLArray();
    }

    // This method is called by the first entry in the GetValue commands,
    // so that they work properly in One Sweep Mode.
    ListValue ReadCorrectedNFIGScalar()
    {
      // The scalar Read methods follow the same restart-then-fetch order as the array ones and
      // return a single value per query.
      SynchAbortAndRestart(true);
      return FetchCorrectedNFIGScalar();
    }
    ListValue ReadUncorrectedNFIGScalar()
    {
      SynchAbortAndRestart(true);
      return FetchUncorrectedNFIGScalar();
    }
    ListValue ReadCorrectedNFACScalar()
    {
      SynchAbortAndRestart(true);
      return FetchCorrectedNFACScalar();
    }
    ListValue ReadUncorrectedNFACScalar()
    {
      SynchAbortAndRestart(true);
      return FetchUncorrectedNFACScalar();
    }
    ListValue ReadCorrectedGAINScalar()
    {
      SynchAbortAndRestart(true);
      // GAIN again has a corrected form only. The uncorrected scalar branch uses YFACtor instead.
      return FetchCorrectedGAINScalar();
    }
    // No ReadUncorrectedGAINScalar method since there is no uncorrected gain.
    ListValue ReadUncorrectedYFACScalar()
    {
      SynchAbortAndRestart(true);
      return FetchUncorrectedYFACScalar();
    }
    ListValue ReadCorrectedTEFFScalar()
    {
      SynchAbortAndRestart(true);
      return FetchCorrectedTEFFScalar();
    }
    ListValue ReadUncorrectedTEFFScalar()
    {
      SynchAbortAndRestart(true);
      return FetchUncorrectedTEFFScalar();
    }
    ListValue ReadCorrectedPHOTScalar()
    {
      SynchAbortAndRestart(true);
      return FetchCorrectedPHOTScalar();
    }
    ListValue ReadUncorrectedPHOTScalar()
    {
      SynchAbortAndRestart(true);
      return FetchUncorrectedPHOTScalar();
    }
    ListValue ReadCorrectedPCOLScalar()
    {
      SynchAbortAndRestart(true);
      // The restart makes the fetched PCOLd scalar come from a sweep started by this query.
      return FetchCorrectedPCOLScalar();
    }
    ListValue ReadUncorrectedPCOLScalar()
    {
      SynchAbortAndRestart(true);
      return FetchUncorrectedPCOLScalar();
    }

    // This method is called by the first entry in the MeasScalar commands
    // to perform single measurement.
    ListValue MeasCorrectedNFIGScalar()
    {
      // Scalar Meas methods preset, restart and then fetch, in the same order as the array Meas
      // methods.
      Preset(SaveRecallType.QuickMeas);
      SynchAbortAndRestart(true);
      return FetchCorrectedNFIGScalar();
    }
    ListValue MeasUncorrectedNFIGScalar()
    {
      Preset(SaveRecallType.QuickMeas);
      SynchAbortAndRestart(true);
      return FetchUncorrectedNFIGScalar();
    }
    ListValue MeasCorrectedNFACScalar()
    {
      Preset(SaveRecallType.QuickMeas);
      SynchAbortAndRestart(true);
      return FetchCorrectedNFACScalar();
    }
    ListValue MeasUncorrectedNFACScalar()
    {
      // The last Meas scalar method in this part of the class. It uses the same preset, restart
      // and fetch sequence.
      Preset(SaveRecallType.QuickMeas);
      SynchAbortAndRestart(true);
      return FetchUncorrectedNFACScalar();
    }
  }  // End of Class Definition.
}  // End of Namespace
