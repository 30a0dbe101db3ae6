/*
 * Handlers with the ConvertEventHandler signature, as Binding.Format and Binding.Parse use. Each
 * one rewrites cevent.Value only when a string is wanted, passing the value's text through
 * ClsFunktionen.CTOD or DTOS.
 */
using System.Windows.Forms;

namespace OwnFunctions
{
    public class CsBindingFunktionen
    {
        public void StringToDateString(object sender, ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(string)) return;
            string strValue = cevent.Value.ToString();
            strValue = ClsFunktionen.CTOD(strValue);
            cevent.Value = strValue;
        }

        public void DateToString(object sender, ConvertEventArgs cevent)
        {
            if (cevent.DesiredType != typeof(string)) return;
            cevent.Value = ClsFunktionen.DTOS(cevent.Value.ToString());
        }

    }



}
