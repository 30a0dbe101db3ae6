/*
 * Records one drawable report element and replays it onto a Graphics surface, either while
 * printing a page or while painting a control. The element can be text, a line, a rectangle, a
 * filled rectangle, a filled polygon, an image, a scaled image, a circle, a filled circle or a
 * chart. An Add method picks the kind by setting printArt and stores its parameters, multiplying
 * coordinates by ten so that centimetre values land in millimetres. Print and Paint switch the
 * Graphics to millimetres and draw according to printArt. Each instance holds one element, so a
 * later Add call replaces the kind and overwrites the fields the kinds share. GetDruckText splits
 * text into a part that fits a width and a remainder, measuring with GetStringLength in the same
 * centimetre units.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Drawing.Printing;

namespace ReportProgram
{
    public class PrintElement
    {
        #region Private Felder

        /// <summary>
        /// Kind codes that each Add method stores in printArt and that Print and Paint compare
        /// against.
        /// </summary>
        private const int TEXTOBJEKT = 0;
        private const int LINEOBJEKT = 1;
        private const int RECTANGEOBJEKT = 2;
        private const int IMAGEOBJEKT = 3;
        private const int FILLRECTANGEOBJEKT = 4;
        private const int FILLPOYGON = 5;
        private const int CIRCLEOBJEKT = 6;
        private const int FILLCIRCLEOBJEKT = 7;
        private const int CHARTOBJEKCT = 8;
        private const int IMAGESCALEOBJEKT = 9;

        /// <summary>
        /// Selects the branch Print and Paint take. A fresh instance holds 0, the text code, so
        /// drawing before any Add call takes the text branch with no font or brush set.
        /// </summary>
        private float printArt;

        /// <summary>
        /// Position and size of the scaled image, already multiplied by ten.
        /// </summary>
        private float singleX1;
        private float singleY1;
        private float singleImgWidth;
        private float singleImgHeight;

        /// <summary>
        /// Scaled coordinates shared by text, line, rectangles and image. For both rectangle kinds,
        /// x2 and y2 reach the draw call as width and height.
        /// </summary>
        private float x1;
        private float y1;
        private float x2;
        private float y2;

        private float imgWidth;
        private float imgHeight;

        /// <summary>
        /// Scaled centre and radius, shared by the outline circle and the filled circle.
        /// </summary>
        private float centerX;
        private float centerY;
        private float radius;

        private Brush br;
        private Font f;
        private Pen myPen;
        private Image img;
        private PointF[] pArr;
        /// <summary>
        /// Created once per instance. AddTextObjekt only changes its Alignment.
        /// </summary>
        private System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat();
        private Rectangle rect;
        private RectangleF rectF;
        private RectangleF srect;
        private string drText = "";
        private System.Windows.Forms.DataVisualization.Charting.Chart pChart;

        #endregion Private Felder

        #region Öffentliche Methoden

        public void AddTextObjekt(Font f, Brush b, string text, float x, float y, string alignMent)
        {
            printArt = TEXTOBJEKT;
            // "R" gives Far and "C" gives Center; anything else, including null, gives Near. With
            // a point origin, GDI+ ends Far text at x and centres Center text on x.
            if (alignMent == "R")
            {
                stringFormat.Alignment = StringAlignment.Far;
            }
            else if (alignMent == "C")
            {
                stringFormat.Alignment = StringAlignment.Center;
            }
            else
            {
                stringFormat.Alignment = StringAlignment.Near;
            }

            br = b;
            drText = text;

            // Caller units become millimetres, e.g. x = 2.5 is stored as 25.
            this.x1 = this.FloatScale(x);

            this.y1 = this.FloatScale(y);

            this.f = f;
        }

        public void AddLineObjekt(Pen p, float x1, float y1, float x2, float y2)
        {
            printArt = LINEOBJEKT;
            myPen = p;

            this.x1 = this.FloatScale(x1);

            this.y1 = this.FloatScale(y1);

            this.x2 = this.FloatScale(x2);

            this.y2 = this.FloatScale(y2);
        }

        /// <summary>
        /// Print passes x2 and y2 to DrawRectangle, which reads them as width and height, so
        /// callers supply a size rather than an opposite corner.
        /// </summary>
        public void AddRectangleObjekt(Pen p, float x1, float y1, float x2, float y2)
        {
            printArt = RECTANGEOBJEKT;
            myPen = p;

            this.x1 = this.FloatScale(x1);

            this.y1 = this.FloatScale(y1);

            this.x2 = this.FloatScale(x2);

            this.y2 = this.FloatScale(y2);
        }

        public void AddFillRectangleObjekt(Brush b, float x1, float y1, float x2, float y2)
        {
            printArt = FILLRECTANGEOBJEKT;
            br = b;

            this.x1 = this.FloatScale(x1);

            this.y1 = this.FloatScale(y1);

            this.x2 = this.FloatScale(x2);

            this.y2 = this.FloatScale(y2);
        }

        /// <summary>
        /// The points are stored without the tenfold scaling, so they must already be in
        /// millimetres when drawn.
        /// </summary>
        public void AddFillPolygonObjekt(Brush b, PointF[] p)
        {
            printArt = FILLPOYGON;
            br = b;
            pArr = p;
        }

        public void AddImageObjekt(Image im, Rectangle rec, float x1, float y1, float width, float height)
        {
            printArt = IMAGEOBJEKT;
            img = im;

            this.x1 = this.FloatScale(x1);

            this.y1 = this.FloatScale(y1);

            imgWidth = width;
            imgHeight = height;

            rect = rec;
        }
        /// <summary>
        /// Multiplies by ten inline, giving the same result as FloatScale. Print stretches the
        /// image to this width and height.
        /// </summary>
        public void AddImageSacleObjekt(Image im, float x1, float y1, float width, float height)
        {
            printArt = IMAGESCALEOBJEKT;
            img = im;
            singleX1 = x1 * 10;
            singleY1 = y1 * 10;



            singleImgWidth = width * 10;
            singleImgHeight = height * 10;


        }

        /// <summary>
        /// The radius is scaled like the centre, so centre (5, 5) with radius 1 becomes 50, 50 and
        /// 10 millimetres.
        /// </summary>
        public void AddDrawCircle(Pen p, float centerX, float centerY, float radius)
        {
            printArt = CIRCLEOBJEKT;
            myPen = p;

            this.centerX = this.FloatScale(centerX);

            this.centerY = this.FloatScale(centerY);

            this.radius = this.FloatScale(radius);

            Color.FromArgb(150, 150, 15);
        }

        public void AddFillCircle(Brush b, float centerX, float centerY, float radius)
        {
            printArt = FILLCIRCLEOBJEKT;
            br = b;

            this.centerX = this.FloatScale(centerX);


            this.centerY = this.FloatScale(centerY);

            this.radius = this.FloatScale(radius);
        }

        /// <summary>
        /// printArt ends as CHARTOBJEKCT. myRec is stored unscaled and handed to the chart's
        /// PrintPaint as the target area.
        /// </summary>
        public void AddChart(System.Windows.Forms.DataVisualization.Charting.Chart PChart, Rectangle myRec)
        {
            printArt = FILLCIRCLEOBJEKT;
            rect = myRec;
            pChart = PChart;
            printArt = CHARTOBJEKCT;
        }

        /// <summary>
        /// Setting PageUnit to millimetres is what makes the tenfold-scaled fields land where
        /// intended. The unit stays changed on e.Graphics for any later drawing on that page.
        /// </summary>
        public void Print(PrintPageEventArgs e)
        {


            e.Graphics.PageUnit = GraphicsUnit.Millimeter;


            if (printArt == TEXTOBJEKT)
            {

                e.Graphics.DrawString(drText, f, br, x1, y1, stringFormat);

            }
            else if (printArt == LINEOBJEKT)
            {

                e.Graphics.DrawLine(myPen, x1, y1, x2, y2);
            }
            else if (printArt == RECTANGEOBJEKT)
            {

                e.Graphics.DrawRectangle(myPen, x1, y1, x2, y2);
            }
            else if (printArt == IMAGEOBJEKT)
            {

                e.Graphics.DrawImage(img, x1, y1);
            }
            else if (printArt == IMAGESCALEOBJEKT)
            {
                e.Graphics.DrawImage(img, singleX1, singleY1, singleImgWidth, singleImgHeight);
            }
            else if (printArt == FILLRECTANGEOBJEKT)
            {

                e.Graphics.FillRectangle(br, x1, y1, x2, y2);
            }
            else if (printArt == FILLPOYGON)
            {

                e.Graphics.FillPolygon(br, pArr);

            }
            else if (printArt == CIRCLEOBJEKT)
            {

                // Builds the bounding box from centre and radius: centre 50 with radius 10 gives a
                // box from 40 to 60, 20 wide.
                e.Graphics.DrawEllipse(myPen, centerX - radius, centerY - radius, radius + radius, radius + radius);

            }
            else if (printArt == FILLCIRCLEOBJEKT)
            {

                e.Graphics.FillEllipse(br, centerX - radius, centerY - radius, radius + radius, radius + radius);


            }
            else if (printArt == CHARTOBJEKCT)
            {
                pChart.Printing.PrintPaint(e.Graphics, rect);
            }

        }

        /// <summary>
        /// Same dispatch as Print, but on a control's paint surface, so a screen preview matches
        /// the printout.
        /// </summary>
        public void Paint(System.Windows.Forms.PaintEventArgs e)
        {


            e.Graphics.PageUnit = GraphicsUnit.Millimeter;


            if (printArt == TEXTOBJEKT)
            {

                e.Graphics.DrawString(drText, f, br, x1, y1, stringFormat);

            }
            else if (printArt == LINEOBJEKT)
            {

                e.Graphics.DrawLine(myPen, x1, y1, x2, y2);
            }
            else if (printArt == RECTANGEOBJEKT)
            {

                e.Graphics.DrawRectangle(myPen, x1, y1, x2, y2);
            }
            else if (printArt == IMAGEOBJEKT)
            {

                e.Graphics.DrawImage(img, x1, y1);
            }
            else if (printArt == IMAGESCALEOBJEKT)
            {
                e.Graphics.DrawImage(img, singleX1, singleY1, singleImgWidth, singleImgHeight);
            }
            else if (printArt == FILLRECTANGEOBJEKT)
            {

                e.Graphics.FillRectangle(br, x1, y1, x2, y2);
            }
            else if (printArt == FILLPOYGON)
            {

                e.Graphics.FillPolygon(br, pArr);

            }
            else if (printArt == CIRCLEOBJEKT)
            {

                e.Graphics.DrawEllipse(myPen, centerX - radius, centerY - radius, radius + radius, radius + radius);

            }
            else if (printArt == FILLCIRCLEOBJEKT)
            {

                e.Graphics.FillEllipse(br, centerX - radius, centerY - radius, radius + radius, radius + radius);


            }
            else if (printArt == CHARTOBJEKCT)
            {
                pChart.Printing.PrintPaint(e.Graphics, rect);
            }
        }

        /// <summary>
        /// Returns the leading part of druckText that fits within width (in GetStringLength units)
        /// and puts the rest in druckRest, which is cleared first. With kuerzungNachSpace set it
        /// breaks between words, otherwise between characters.
        /// </summary>
        public string GetDruckText(Graphics g, string druckText, ref string druckRest, Font F, bool kuerzungNachSpace, double width)
        {
            string druck = "";
            string druckTextN = "";
            druckRest = "";
            if (kuerzungNachSpace)
            {
                // Split yields at least one element, so this branch always returns and the
                // character path below runs only when kuerzungNachSpace is false.
                string[] zwi = druckText.Split(' ');
                if (zwi.Count() > 0)
                {
                    for (int i = 0; i < zwi.Count(); i++)
                    {
                        // druck is the measured candidate (each word prefixed by a space);
                        // druckTextN keeps only accepted words, each followed by a space. For "aa
                        // bb cc" where " aa bb cc" is too wide, druckTextN is "aa bb ", druckRest
                        // is "cc" and the result is "aa bb". If the first word alone is too wide,
                        // the result is empty and druckRest holds the whole text.
                        druck = druck + " " + zwi[i];
                        if (this.GetStringLength(g, druck, F) < width)
                        {
                            druckTextN = druckTextN + zwi[i] + " ";
                        }
                        else
                        {

                            druckRest = druckText.Substring(druckTextN.Length).TrimStart();
                            break;
                        }
                    }

                    return druckTextN.TrimStart();
                }
            }








            // The whole text fits, so it is returned unchanged and druckRest stays empty.
            if (this.GetStringLength(g, druckText, F) <= width)
            {
                return druckText;
            }



            else
            {
                // Starts from the first half and keeps halving the prefix until it fits, e.g. a
                // 40-character text tries 20, then 10, then 5 characters.
                int range = druckText.Length / 2;
                druckTextN = druckText.Substring(0, range);
                while (this.GetStringLength(g, druckTextN, F) > width)
                {


                    range = druckTextN.Length / 2;
                    druckTextN = druckText.Substring(0, range);

                }


                // Grows the prefix one character at a time from where halving stopped, checking
                // the width before each append. The first character not appended starts druckRest,
                // with leading spaces trimmed.
                for (int i = druckTextN.Length; i < druckText.Length; i++)
                {

                    if (this.GetStringLength(g, druckTextN, F) < width)
                    {
                        druckTextN = druckTextN + druckText.Substring(i, 1);
                    }
                    else
                    {
                        druckRest = druckText.Substring(i).TrimStart();
                        break;
                    }
                }
            }
            // druck is still empty on this path, so this returns only the grown prefix.
            return druckTextN + druck;
        }

        /// <summary>
        /// Switches g to millimetres as a side effect, then divides the measured width by ten and
        /// rounds to two decimals, matching the units callers use before FloatScale; e.g. 47.316 mm
        /// gives 4.73.
        /// </summary>
        public double GetStringLength(Graphics g, string value, Font f)
        {
            g.PageUnit = GraphicsUnit.Millimeter;
            return Math.Round(g.MeasureString(value, f).Width / 10, 2);
        }
        /// <summary>
        /// Converts caller units to the millimetre page unit; 1.5 becomes 15.
        /// </summary>
        private float FloatScale(double f)
        {
            return Convert.ToSingle(f) * 10;
        }

        #endregion Öffentliche Methoden
    }
}
