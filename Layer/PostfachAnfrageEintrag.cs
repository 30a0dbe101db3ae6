namespace Layer
{
    /// <summary>
    /// Ein Eintrag aus der Antwort auf eine Postfachanfrage (Bereitstellung), wie ihn
    /// ClsElstam.ListPostfachAnfrage und ListPostfachAnfrageAndererMandant sammeln.
    /// </summary>
    public class PostfachAnfrageEintrag
    {
        public string Id = "";
        public string ReferenzId = "";
        public string LieferTicket = "";
        public string Anforderungsticket = "";
        public string AgSteuerNr = "";
        public string KmArt = "";
    }
}
