/*
 * Collects drawing instructions into pages and replays them onto a print page or a screen surface.
 * Each Add call wraps its arguments in a new PrintElement and appends it to the open page list
 * col. PageCollectionAddAndNewArrayList files that list into pageCol and opens an empty one, and
 * PageCollectionAdd files the last page. PagePrint and PagePaint then draw one filed page by
 * index. Init must run first, and a page must be opened before anything is added, because col
 * starts out null.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ReportProgram
{
    public class DruckCollection
    {
        //Bereich für die PrintPageEventArgs
        private ArrayList col;

        //Bereich für den PrintDocumet
        private ArrayList pageCol;
        /// <summary>
        /// Holds only the most recently added element; each Add call replaces it.
        /// </summary>
        private PrintElement oElement;

        public void Init()
        {
            // Discards the open page and all filed pages, so a new page must be opened before the
            // next Add.
            col = null;
            pageCol = null;
            pageCol = new ArrayList();
        }

        public ArrayList Col()
        {
            return col;
        }

        public ArrayList PageCol()
        {
            return pageCol;
        }

        public void PageCollectionAddAndNewArrayList()
        {
            // Files the current page first; the fresh list afterwards keeps later elements off the
            // filed page, which pageCol holds by reference.
            PageCollectionAdd();
            col = null;
            col = new ArrayList();
        }

        public void PageCollectionAdd()
        {
            // Does nothing when no page was ever opened; calling this twice without opening a new
            // page stores the same list twice.
            if (col != null) pageCol.Add(col);
        }

        public int PageColCount()
        {
            if (pageCol != null)
                return pageCol.Count;
            return 0;
        }

        public void AddTextObjekt(Font F, Brush B, string text, float l, float t, string align = "L")
        {
            // A missing font falls back to Arial at 10 points.
            if (F == null) F = new Font("Arial", 10);
            oElement = new PrintElement();
            oElement.AddTextObjekt(F, B, text, l, t, align);
            col.Add(oElement);
        }

        public void AddImageObjekt(Image im, Rectangle rec, float x1, float y1, float width, float height)
        {
            oElement = new PrintElement();
            oElement.AddImageObjekt(im, rec, x1, y1, width, height);
            col.Add(oElement);
        }

        public void AddImageScaleObjekt(Image im, float x1, float y1, float width, float height)
        {
            oElement = new PrintElement();
            oElement.AddImageSacleObjekt(im, x1, y1, width, height);
            col.Add(oElement);
        }

        public void AddLineObjekt(Brush B, float dicke, float x1, float y1, float x2, float y2)
        {
            Pen pen = new Pen(B, dicke);
            oElement = new PrintElement();
            oElement.AddLineObjekt(pen, x1, y1, x2, y2);
            col.Add(oElement);
        }

        public void AddRectangleObjekt(Brush B, float dicke, float x1, float y1, float x2, float y2, string b = "")
        {
            // With "B" the second corner becomes width and height, e.g. corners (10,20) and
            // (50,80) give width 40 and height 60; otherwise x2 and y2 pass through unchanged.
            if (b == "B")
            {
                x2 = x2 - x1;
                y2 = y2 - y1;
            }

            Pen pen;
            // A null brush gives a black outline.
            if (B == null)
            {
                pen = new Pen(Brushes.Black, dicke);
            }
            else
            {
                pen = new Pen(B, dicke);
            }
            oElement = new PrintElement();
            oElement.AddRectangleObjekt(pen, x1, y1, x2, y2);
            col.Add(oElement);
        }

        public void AddRectangleObjektB(Brush B, float dicke, float x1, float y1, float x2, float y2)
        {
            // Always turns the second corner into width and height, as the "B" option above does.
            x2 = x2 - x1;
            y2 = y2 - y1;
            Pen pen = new Pen(B, dicke);
            oElement = new PrintElement();
            oElement.AddRectangleObjekt(pen, x1, y1, x2, y2);
            col.Add(oElement);
        }

        public void AddFillRectangleObjekt(Brush b, float x1, float y1, float x2, float y2)
        {
            oElement = new PrintElement();
            oElement.AddFillRectangleObjekt(b, x1, y1, x2, y2);
            col.Add(oElement);
        }

        public void AddFillPolygonObjekt(Brush b, PointF[] p)
        {
            oElement = new PrintElement();
            oElement.AddFillPolygonObjekt(b, p);
            col.Add(oElement);
        }

        public void AddDrawCircle(Pen p, float centerX, float centerY, float radius)
        {
            oElement = new PrintElement();
            oElement.AddDrawCircle(p, centerX, centerY, radius);
            col.Add(oElement);
        }

        public void AddFillCircle(Brush b, float centerX, float centerY, float radius)
        {
            oElement = new PrintElement();
            oElement.AddFillCircle(b, centerX, centerY, radius);
            col.Add(oElement);
        }

        public void PagePrint(int pageColIndex, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // An index past the last filed page draws nothing; elements are drawn in the order
            // they were added, so later ones cover earlier ones.
            if (pageColIndex >= pageCol.Count) return;
            ArrayList pg = (ArrayList)pageCol[pageColIndex];
            foreach (PrintElement el in pg)
            {
                if (pageColIndex <= PageColCount())
                { 
                el.Print(e); }
            }
        }

        public void PagePaint(int pageColIndex, PaintEventArgs e)
        {
            // Same page lookup as PagePrint, but draws onto a control's paint surface for a screen
            // preview.
            if (pageColIndex >= pageCol.Count) return;
            ArrayList pg = (ArrayList)pageCol[pageColIndex];
            foreach (PrintElement el in pg)
            {
                el.Paint(e);
            }
        }
    }
}
