/*
 * Draws a 400 by 400 pie chart bitmap with one slice per list entry, sized by its share of the
 * total. Slice colours come from DetermineColor, whose PosCounter keeps rotating across calls, so
 * drawing the same data twice can give different colours.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace ReportProgram
{
    public class PieChart
    {

        int PosCounter = 0;

        Color DetermineColor(float angle)
        {
            // Shifts the angle by 0, 120 or 240 degrees in turn; e.g. a slice at 0 with the
            // counter at 0 gives (255,0,0), and a slice at 90 with the counter at 1 becomes 210
            // and gives (0,94,244).
            angle += PosCounter * 120;
            while (angle > 360)
            {
                angle -= 360;
            }
            PosCounter += 1;
            if (PosCounter > 2)
            {
                PosCounter = 0;
            }
            int r;
            if (angle >= 270)
            {
                r = (int)((-6.9E-05 * Math.Pow(angle - 360, 2) + 1) * 255);
            }
            else
            {
                r = (int)((-6.9E-05 * Math.Pow(angle, 2) + 1) * 255);
            }
            // Each channel is clamped to 0–255 because the curves leave that range.
            r = ((r > 0) ? r : 0);
            r = ((r > 255) ? 255 : r);

            int g = (int)((-0.000114 * Math.Pow(angle, 2) + 0.030682 * angle - 1.04545) * 255);
            g = ((g > 0) ? g : 0);
            g = ((g > 255) ? 255 : g);

            int b = (int)((-6.9E-05 * Math.Pow(angle, 2) + 0.033333 * angle - 3) * 255);
            b = ((b > 0) ? b : 0);
            b = ((b > 255) ? 255 : b);
            return Color.FromArgb(r, g, b);
        }

        public Bitmap Draw(List<Tuple<string, float>> data)
        {
            int size = 400;
            float degree = 0f;
            Bitmap bmp = new Bitmap(size, size);
            Graphics g = Graphics.FromImage(bmp);

            float fSumme = 0;
            for (int i = 0; i < data.Count; i++)
                fSumme += data[i].Item2;

            for (int i = 0; i < data.Count; i++)
            {
                // Slices start at 0 degrees and follow each other; values 1 and 3 give sweeps of
                // 90 and 270.
                g.FillPie(new SolidBrush(DetermineColor(degree)), new Rectangle(0, 0, size, size), degree, ((data[i].Item2 / fSumme) * 360));
                degree += ((data[i].Item2 / fSumme) * 360);
            }

            return bmp;
        }
    }
}
