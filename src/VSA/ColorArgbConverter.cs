/*
 * Converts colours between packed 32-bit ARGB integers and both WPF and System.Drawing colour
 * structs, either singly or as lists. Packing puts alpha in the top byte, then red, green and
 * blue. Unpacking masks and shifts each byte back out. The list helpers return null for null
 * input.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Drawing;

using Wpf = System.Windows.Media;
using Forms = System.Drawing;

namespace BriroDor.Measurements.VSA
{
    public static class ColorArgbConverter
    {
        public static int ToArgb(
            int alpha,
            int red,
            int green,
            int blue)
        {
            // Each cast to byte keeps only the low 8 bits, so 256 becomes 0 and -1 becomes 255.
            // For example, (255, 16, 32, 48) packs to 0xFF102030, which is a negative int.
            return ((byte)alpha) << 24 | ((byte)red) << 16 | ((byte)green) << 8 | ((byte)blue);
        }

        public static int ToArgb(this Wpf.Color color)
        {
            return ToArgb(color.A, color.R, color.G, color.B);
        }

        public static int[] ToArgbArray(IReadOnlyList<Forms.Color> colorList)
        {
            if (colorList == null)
            {
                return null;
            }

            return colorList.Select(c => c.ToArgb()).ToArray();
        }

        public static int[] ToArgbArray(IReadOnlyList<Wpf.Color> colorList)
        {
            if (colorList == null)
            {
                return null;
            }

            // Resolves to the WPF extension above, not to a Forms method.
            return colorList.Select(c => c.ToArgb()).ToArray();
        }

        public static Forms.Color ToFormsColor(int argb)
        {
            return Forms.Color.FromArgb(argb);
        }

        public static Forms.Color[] ToFormsColorArray(IReadOnlyList<int> argbList)
        {
            if (argbList == null)
            {
                return null;
            }

            return argbList.Select(c => ToFormsColor(c)).ToArray();
        }

        public static Wpf.Color ToWpfColor(this int argb)
        {
            // Mixing an int with a uint mask makes the expression long. A negative argb then still
            // yields its alpha byte, e.g. 0xFF102030 gives A=255.
            return Wpf.Color.FromArgb(
                    (byte)((argb & 0xff000000) >> 24),
                    (byte)((argb & 0x00ff0000) >> 16),
                    (byte)((argb & 0x0000ff00) >> 8),
                     (byte)(argb & 0x000000ff));
        }

        public static Wpf.Color[] ToWpfColorArray(IReadOnlyList<int> argbList)
        {
            if (argbList == null)
            {
                return null;
            }

            return argbList.Select(c => ToWpfColor(c)).ToArray();
        }
    }
}
