/*
 * Prints one snapshot of a Windows Forms control. PrintControl keeps the control in a static
 * field, sets up a PrintDocument with 50-unit margins and landscape for wide controls, and prints.
 * The PrintPage handler then draws the control into a bitmap with DrawToBitmap and scales it into
 * the margin box, keeping its aspect ratio.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace OwnFunctions
{

    public static class ControlDrucken
    {
        static Control m_ControlToPrint;


        public static void PrintControl(Control control, PrinterSettings printerSettings)
        {
            m_ControlToPrint = control;

            using (PrintDocument printDoc = new PrintDocument())
            {
                printDoc.PrinterSettings = printerSettings;
                printDoc.PrintPage += new PrintPageEventHandler(PrintDoc_PrintPage);
                printDoc.DocumentName = "Screenshot";
                printDoc.DefaultPageSettings.Margins = new Margins(50, 50, 50, 50);
                printDoc.DefaultPageSettings.Landscape = m_ControlToPrint.Width > m_ControlToPrint.Height;
                printDoc.DefaultPageSettings.Color = printDoc.PrinterSettings.DefaultPageSettings.Color;
                // StandardPrintController prints without the default progress dialog.
                printDoc.PrintController = new StandardPrintController();
                printDoc .Print ();
                printDoc.PrintPage -= new PrintPageEventHandler(PrintDoc_PrintPage);
            }
        }

        private static void PrintDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Image img = CaptureControl(m_ControlToPrint);
            // Fits the image to the margin width first and falls back to the margin height when it
            // is too tall, using integer division: an 800×400 image in a 700×1000 box gives
            // 700×350, and a 400×800 image in a 700×500 box gives 250×500.
            int imgHeight = img.Height * e.MarginBounds.Width / img.Width;
            Rectangle rect;

            if (imgHeight > e.MarginBounds.Height)
            {
                rect = new Rectangle(e.MarginBounds.X, e.MarginBounds.Y, img.Width * e.MarginBounds.Height / img.Height, e.MarginBounds.Height);
            }
            else
                rect = new Rectangle(e.MarginBounds.X, e.MarginBounds.Y, e.MarginBounds.Width, imgHeight);

            e.Graphics.DrawImage(img, rect);
        }

        private static Bitmap CaptureControl(Control ctl)
        {
            Bitmap bmp = new Bitmap(ctl.Width, ctl.Height);
            ctl.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
            return bmp;
        }
    }
}
