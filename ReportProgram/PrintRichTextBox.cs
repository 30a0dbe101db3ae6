/*
 * Drives a Windows rich edit control through the EM_FORMATRANGE message to measure or render a
 * character range onto a print page's device context. After the RichTextBox is assigned through
 * SetRtb, FormatRange converts page and margin bounds from hundredths of an inch to twips. It
 * packs them with the range into a marshalled FORMATRANGE block and sends it; the returned index
 * marks where the next page would start. FormatRangeDone sends the message with a null block so
 * the control drops its cached formatting data once printing ends.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;



namespace ReportProgram
{
    public class PrintRichTextBox
    {
        #region Private Felder

        /// <summary>
        /// A C# constant may refer to one declared after it; this evaluates to 0x0400 + 57.
        /// </summary>
        private const int EM_FORMATRANGE = WM_USER + 57;
        private const int WM_USER = 0x0400;
        /// <summary>
        /// Must be assigned through SetRtb before FormatRange or FormatRangeDone, since both read
        /// its Handle.
        /// </summary>
        private RichTextBox Rtb = null;
        private readonly int m_nFirstCharOnPage = 0;

        /// <summary>
        /// Sequential layout keeps the field order matching the native structures the control reads
        /// through lParam.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct STRUCT_CHARRANGE
        {
            public int cpMin;
            public int cpMax;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct STRUCT_RECT
        {
            public int left;

            public int top;

            public int right;

            public int bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct STRUCT_FORMATRANGE
        {
            public IntPtr hdc;

            public IntPtr hdcTarget;

            public STRUCT_RECT rc;

            public STRUCT_RECT rcPage;

            public STRUCT_CHARRANGE chrg;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct STRUCT_CHARFORMAT
        {
            public int cbSize;
            public uint dwMask;
            public uint dwEffects;
            public int yHeight;
            public int yOffset;
            public int crTextColor;
            public byte bCharSet;
            public byte bPitchAndFamily;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] szFaceName;
        }

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        #endregion Private Felder

        #region Öffentliche Eigenschaften

        public RichTextBox SetRtb
        {
            set
            {
                this.Rtb = value;
            }
        }

        #endregion Öffentliche Eigenschaften

        #region Öffentliche Methoden

        /// <summary>
        /// Returns the control's result, the index of the first character that did not fit into rc,
        /// which can serve as charFrom for the next page. A measureOnly call gives the same index
        /// without drawing.
        /// </summary>
        public int FormatRange(bool measureOnly, PrintPageEventArgs e, int charFrom, int charTo)
        {

            // Specify which characters to print

            STRUCT_CHARRANGE cr;

            cr.cpMin = charFrom;

            cr.cpMax = charTo;

            // Specify the area inside page margins

            STRUCT_RECT rc;

            // MarginBounds and PageBounds are in hundredths of an inch, while the control expects
            // twips.
            rc.top = HundredthInchToTwips(e.MarginBounds.Top);

            rc.bottom = HundredthInchToTwips(e.MarginBounds.Bottom);

            rc.left = HundredthInchToTwips(e.MarginBounds.Left);

            rc.right = HundredthInchToTwips(e.MarginBounds.Right);

            // Specify the entire surface

            STRUCT_RECT rcPage;

            rcPage.top = HundredthInchToTwips(e.PageBounds.Top);

            rcPage.bottom = HundredthInchToTwips(e.PageBounds.Bottom);

            rcPage.left = HundredthInchToTwips(e.PageBounds.Left);

            rcPage.right = HundredthInchToTwips(e.PageBounds.Right);

            // Get device context of output device

            IntPtr hdc;

            // While the HDC is held, e.Graphics must not draw; ReleaseHdc below ends that.
            hdc = e.Graphics.GetHdc();

            // Fill in the FORMATRANGE structure

            STRUCT_FORMATRANGE fr;

            fr.chrg = cr;

            fr.hdc = hdc;

            // Using the same context for layout and output makes line breaks match the printer
            // itself.
            fr.hdcTarget = hdc;

            fr.rc = rc;

            fr.rcPage = rcPage;

            // Non-Zero wParam means render, Zero means measure

            int wParam = measureOnly ? 0 : 1;

            // Allocate memory for the FORMATRANGE struct and

            // copy the contents of our struct to this memory

            IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(fr));

            // The block lives in unmanaged memory only across the synchronous SendMessage and is
            // freed right after.
            Marshal.StructureToPtr(fr, lParam, false);

            // Send the actual Win32 message

            int res = SendMessage(Rtb.Handle, EM_FORMATRANGE, wParam, lParam);

            // Free allocated memory

            Marshal.FreeCoTaskMem(lParam);

            // Hands the device context back so e.Graphics can draw again on this page.
            e.Graphics.ReleaseHdc(hdc);

            return res;
        }

        public void FormatRangeDone()
        {
            // Free cached data inside richedit control

            IntPtr lParam = new IntPtr(0);

            // A null lParam makes the control discard formatting information cached by earlier
            // FormatRange calls; call this once after the last page.
            SendMessage(Rtb.Handle, EM_FORMATRANGE, 0, lParam);
        }

        #endregion Öffentliche Methoden

        #region Private Methoden

        /// <summary>
        /// At 1440 twips per inch, one hundredth of an inch is 14.4 twips, so 100 becomes 1440. The
        /// cast drops any fraction.
        /// </summary>
        private int HundredthInchToTwips(int n)
        {
            return (int)(n * 14.4);
        }
        #endregion Private Methoden
    }
}
