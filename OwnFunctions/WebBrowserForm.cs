using System;
using System.Windows.Forms;

namespace OwnFunctions
{
    /// <summary>
    /// Fenster, das eine Datei (PDF des ELSTER-Protokolls) unter einem Titel in einem WebBrowser zeigt.
    /// </summary>
    public partial class WebBrowserForm : Form
    {
        private readonly WebBrowser webBrowser1;

        public WebBrowserForm(string strFileName, string strTitel)
        {
            webBrowser1 = new WebBrowser();
            webBrowser1.Dock = DockStyle.Fill;
            Controls.Add(webBrowser1);
            Name = "WebBrowserForm";
            Text = strTitel;
            Width = 900;
            Height = 700;
            ZeigeDatei(strFileName);
        }

        /// <summary>
        /// Lädt die Datei in den WebBrowser.
        /// </summary>
        public void ZeigeDatei(string strFileName)
        {
            webBrowser1.Navigate(new Uri(System.IO.Path.GetFullPath(strFileName)));
        }
    }
}
