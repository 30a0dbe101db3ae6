/*
 * Multiplies a pixel value by 2.54, divides by 100 and rounds to two places; 100 gives 2.54.
 */
using System;

namespace ReportProgram
{
    public class Einstellungen
    {

        public Einstellungen()
        {
        }

        public static float ConvPixelInCm(float pixelValue)
        {
            return (float)Math.Round((double)(pixelValue * 2.54f / 100), 2);
        }
    }
}
