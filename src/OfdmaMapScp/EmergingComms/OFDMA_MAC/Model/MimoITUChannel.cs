/*
 * Holds the settings of a MIMO channel model: model and correlation choice, Ricean factor, speed,
 * antenna dimensions, azimuth spreads, polarization ratio and random seed. It also holds a
 * six-entry PathProfile and four StaticPathProfile rows of twenty paths each. The constructor
 * fills every path slot, so Copy can write field by field into existing FadingPath objects instead
 * of allocating.
 */
using System;
using System.Xml.Serialization;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.Model
{

    #region Class

    public class MimoITUChannel
    {
        #region Public members
        public ChannelModelType ChannelModel;

        public ChannelCorrelationType CorrelationType;

        public Decimal RiceanFactor = 0.0m;

        public Decimal Speed = 3.0m;

        public Decimal MsAntennaDimension = 0.5m;

        public Decimal BsAntennaDimension = 4.0m;

        public Decimal MsPowerAzimuthSpread = 35.0m;

        public Decimal BsPowerAzimuthSpread = 2.0m;

        public Decimal PolarizationPowerRatio = -8.0m;

        public int RandomSeed;

        public FadingPath[] PathProfile;

        public FadingPath[][] StaticPathProfile;
        #endregion

        #region Constructor

        public MimoITUChannel()
        {
            PathProfile = new FadingPath[6];
            // These bounds must match the fixed bounds used in Copy.
            for (int i = 0; i < 6; i++)
                PathProfile[i] = new FadingPath();
            StaticPathProfile = new FadingPath[4][];
            for (int j = 0; j < 4; j++)
            {
                StaticPathProfile[j] = new FadingPath[20];
                for (int i = 0; i < 20; i++)
                    StaticPathProfile[j][i] = new FadingPath();
            }
        }
        #endregion
        #region Method
        public void Copy(MimoITUChannel src)
        {
            // All nine scalar settings are copied before the paths.
            this.ChannelModel = src.ChannelModel;
            this.CorrelationType = src.CorrelationType;
            this.RandomSeed = src.RandomSeed;
            this.RiceanFactor = src.RiceanFactor;
            this.Speed = src.Speed;
            this.BsAntennaDimension = src.BsAntennaDimension;
            this.MsAntennaDimension = src.MsAntennaDimension;
            this.BsPowerAzimuthSpread = src.BsPowerAzimuthSpread;
            this.MsPowerAzimuthSpread = src.MsPowerAzimuthSpread;
            this.PolarizationPowerRatio = src.PolarizationPowerRatio;

            // The loops use fixed counts of 6, 4 and 20 rather than array lengths, so both objects
            // must keep the shapes the constructor builds. A shorter array loaded from XML makes
            // indexing throw, and entries beyond these counts are left uncopied.
            for (int i = 0; i < 6; i++)
            {
                // Each path is copied member by member into this object's own FadingPath. The two
                // channels share no path objects, and all six fields, including Enable, are
                // carried over.
                this.PathProfile[i].Delay = src.PathProfile[i].Delay;
                this.PathProfile[i].Enable = src.PathProfile[i].Enable;
                this.PathProfile[i].Phase = src.PathProfile[i].Phase;
                this.PathProfile[i].Power = src.PathProfile[i].Power;
                this.PathProfile[i].MeanAoA = src.PathProfile[i].MeanAoA;
                this.PathProfile[i].MeanAoD = src.PathProfile[i].MeanAoD;
            }
            for (int j = 0; j < 4; j++)
                for (int i = 0; i < 20; i++)
                {
                    this.StaticPathProfile[j][i].Delay = src.StaticPathProfile[j][i].Delay;
                    this.StaticPathProfile[j][i].Enable = src.StaticPathProfile[j][i].Enable;
                    this.StaticPathProfile[j][i].Phase = src.StaticPathProfile[j][i].Phase;
                    this.StaticPathProfile[j][i].Power = src.StaticPathProfile[j][i].Power;
                    this.StaticPathProfile[j][i].MeanAoA = src.StaticPathProfile[j][i].MeanAoA;
                    this.StaticPathProfile[j][i].MeanAoD = src.StaticPathProfile[j][i].MeanAoD;
                }
        }
        #endregion
    }
    #endregion
}
