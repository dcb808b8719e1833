/*
 * Maps a noise source type to a new spec object. Auto gets a SmartNoiseSourceData whose tables are
 * loaded from the attached smart noise source, and each named model gets its own spec class. Any
 * other value, Manual included, gets null.
 */
namespace BriroDor.Measurements.NoiseFigure
{
    public class NoiseSourceSpecFactory : INoiseSourceSpecFactory
    {
        public INoiseSourceSpec Create(NoiseFigureEnums.UncertaintyCalcNoiseSource noiseSourceModel)
        {
            switch (noiseSourceModel)
            {
                case NoiseFigureEnums.UncertaintyCalcNoiseSource.Auto:
                    {
                        return new SmartNoiseSourceData();
                    }

                case NoiseFigureEnums.UncertaintyCalcNoiseSource.A346A:
                    {
                        return new A346A();
                    }

                case NoiseFigureEnums.UncertaintyCalcNoiseSource.A346B:
                    {
                        return new A346B();
                    }

                case NoiseFigureEnums.UncertaintyCalcNoiseSource.A346C:
                    {
                        return new A346C();
                    }

                case NoiseFigureEnums.UncertaintyCalcNoiseSource.A346CK01:
                    {
                        return new A346CK01();
                    }

                case NoiseFigureEnums.UncertaintyCalcNoiseSource.A346CK40:
                    {
                        return new A346CK40();
                    }

                // NoiseSourceSpecContainer never requests Manual, so no null entry is stored for
                // it. Any other unlisted value would be stored in its dictionary as null.
                default:
                    {
                        return null;
                    }
            }
        }
    }
}
