/* Stand-in for the ELSTER servers behind ERiC (part of stubs/eric/ericapi.c, included there).
 * State folder: $ELSTER_SERVER_DIR, else ElsterServer next to this library. It holds
 * zaehler.txt, postfach.txt (Id;ReferenzId;LieferTicket;Anforderungsticket;AgSteuerNr;KmArt;
 * Bereitstellungsart;Status; a received Empfangsbestaetigung marks the entries of its ticket
 * "abgeholt"), objekte/<ReferenzId>.txt (what OTTO downloads), eingang/<ticket>.xml
 * and arbeitnehmer.txt (stnrAG;idnr;steuerklasse). */

typedef struct {
    char ordner[1024], heute[16], verfahren[64], datenart[64], vorgang[64], testmerker[32], hersteller[32];
    char stnrAG[64], refWurzel[64], einschraenkung[16], bereitstellung[64];
    int max, anfrage, bestaetigung;
    char idnr[64], refDatumAG[64], beginn[64], haupt[16], gebdat[64], abmeldung[64];
    puffer_t liste, ids, agHinweis;
    int bloecke, bloeckeFehler;
    char ordnung[64], ndt[64], blockIdnr[64];
    puffer_t prot;
    char empfang[64];
} anfrage_t;

static void ordner(char *o)
{
    const char *e = getenv("ELSTER_SERVER_DIR");
    Dl_info info;
    if (e && *e) pfad(o, e);
    else if (dladdr((void *)ordner, &info) && info.dli_fname && strrchr(info.dli_fname, '/')) {
        snprintf(o, 1024, "%.*s/ElsterServer", (int)(strrchr(info.dli_fname, '/') - info.dli_fname), info.dli_fname);
    }
    else strcpy(o, "ElsterServer");
    char u[1100];
    mkdir(o, 0777);
    snprintf(u, sizeof u, "%s/objekte", o); mkdir(u, 0777);
    snprintf(u, sizeof u, "%s/eingang", o); mkdir(u, 0777);
}
static unsigned long naechsteNummer(const char *o)
{
    char d[1100]; snprintf(d, sizeof d, "%s/zaehler.txt", o);
    char *s = lies(d, NULL); unsigned long n = s ? strtoul(s, NULL, 10) + 1 : 1; free(s);
    char z[32]; snprintf(z, sizeof z, "%lu\n", n); schreibe(d, z);
    return n;
}
static void kopiere(char *ziel, const char *w) { snprintf(ziel, 64, "%s", w); }

/* ---- DUe: one result per employee of the request ---- */
static int steuerklasse(anfrage_t *a, int neu)
{
    char d[1100], zeile[256]; int klasse = 1;
    snprintf(d, sizeof d, "%s/arbeitnehmer.txt", a->ordner);
    if (neu) {
        klasse = !strcmp(a->haupt, "true") ? 1 : 6;
        FILE *f = fopen(d, "a"); if (f) { fprintf(f, "%s;%s;%d\n", a->stnrAG, a->idnr, klasse); fclose(f); }
        return klasse;
    }
    FILE *f = fopen(d, "r"); if (!f) return klasse;
    size_t n = strlen(a->stnrAG) + strlen(a->idnr) + 2;
    while (fgets(zeile, sizeof zeile, f)) {
        char schluessel[140]; snprintf(schluessel, sizeof schluessel, "%s;%s;", a->stnrAG, a->idnr);
        if (!strncmp(zeile, schluessel, n)) klasse = atoi(zeile + n);
    }
    fclose(f);
    return klasse;
}
static void arbeitnehmer(anfrage_t *a)
{
    int typ = strstr(a->datenart, "Abmelden") ? 1 : strstr(a->datenart, "Ummelden") ? 2 : 0;
    const char *ref = typ == 2 ? a->refWurzel : a->refDatumAG;
    const char *namen[] = {"gebdat", "refDatumAG", "beschaeftigungsbeginn", "abmeldeDatum"};
    const char *werte[] = {a->gebdat, ref, a->beginn, a->abmeldung};
    char meldung[200] = "";
    anh(&a->liste, "<Arbeitnehmer idnr=\"%s\" refDatumAG=\"%s\"", a->idnr, ref);
    if (typ == 0) anh(&a->liste, " beschaeftigungsbeginn=\"%s\"", a->beginn);
    if (typ == 1) anh(&a->liste, " abmeldeDatum=\"%s\"", a->abmeldung);
    anh(&a->liste, ">\n");
    for (int i = 0; i < 4 && !*meldung; i++)
        if (*werte[i] && !istDatum(werte[i])) snprintf(meldung, sizeof meldung, "%s %s ist kein gueltiges Datum", namen[i], werte[i]);
    if (!*meldung && (strcmp(ref, "20130101") < 0 || strcmp(ref, a->heute) > 0))
        snprintf(meldung, sizeof meldung, "refDatumAG %s liegt nicht zwischen 20130101 und heute", ref);
    if (!istIdNr(a->idnr))   /* a discard code: the employer's hint, so the whole transfer is discarded */
        anh(&a->agHinweis, "<AG-Verfahrenshinweis code=\"551000005\" message=\"Identifikationsnummer %s ungueltig (Pruefziffer)\" type=\"ABLEHNUNG\"/>\n", a->idnr);
    else if (*meldung)
        anh(&a->liste, "<AN-Verfahrenshinweis code=\"552020301\" message=\"%s\" type=\"ABLEHNUNG\"/>\n", meldung);
    else {
        if (typ != 1)
            anh(&a->liste, "<ELStAM gueltigAb=\"%.4s-%.2s-%.2s\" steuerklasse=\"%d\" faktor=\"0\" kinderfreibetrag=\"0\" kirchensteuerAN=\"--\" "
                "kirchensteuerEhegatte=\"--\" freibetragJahr=\"0\" freibetragMonat=\"0\" hinzurechnungJahr=\"0\" hinzurechnungMonat=\"0\"/>\n",
                ref, ref + 4, ref + 6, steuerklasse(a, typ == 0));
        anh(&a->liste, "<AN-Verfahrenshinweis code=\"550000000\" message=\"%s verarbeitet\" type=\"INFORMATION\"/>\n",
            typ == 0 ? "Anmeldung" : typ == 1 ? "Abmeldung" : "Ummeldung");
    }
    anh(&a->liste, "</Arbeitnehmer>\n");
}

/* ---- LStB: one protocol block per Nutzdatenblock ---- */
static void lstbBlock(anfrage_t *a)
{
    a->bloecke++;
    anh(&a->prot, "<Nutzdatenblock nutzdatenTicket=\"%s\" status=\"%s\">", a->ndt, *a->blockIdnr && !istIdNr(a->blockIdnr) ? "abgewiesen" : "verarbeitet");
    if (*a->blockIdnr && !istIdNr(a->blockIdnr)) {
        a->bloeckeFehler++;
        anh(&a->prot, "<NdSFehler ordnungsMerkmal=\"%s\" fehlercode=\"551000005\">Identifikationsnummer %s ungueltig</NdSFehler>",
            *a->ordnung ? a->ordnung : a->ndt, a->blockIdnr);
    }
    anh(&a->prot, "</Nutzdatenblock>\n");
}

static void serverBesuch(void *ctx, int art, const char *el, const char *n, const char *w)
{
    anfrage_t *a = ctx;
    int lstb = !strcmp(a->datenart, "LStB") || !strcmp(a->datenart, "LSTMitteilung");
    int an = !strncmp(el, "Arbeitnehmer", 12) && strlen(el) == 14;   /* ArbeitnehmerAn/Ab/Um */
    if (art == TEXT) {
        char *ziel = !strcmp(el, "Verfahren") ? a->verfahren : !strcmp(el, "DatenArt") ? a->datenart : !strcmp(el, "Vorgang") ? a->vorgang
                   : !strcmp(el, "Testmerker") ? a->testmerker : !strcmp(el, "HerstellerID") ? a->hersteller : NULL;
        if (ziel && !*ziel) kopiere(ziel, w);
        if (lstb && !strcmp(el, "NutzdatenTicket")) kopiere(a->ndt, w);
        if (lstb && !strcasecmp(el, "IdNr")) kopiere(a->blockIdnr, w);
        if (lstb && !strcasecmp(el, "OrdnungsMerkmal")) kopiere(a->ordnung, w);
    }
    else if (art == START) {
        if (an) { a->idnr[0] = a->refDatumAG[0] = a->beginn[0] = a->haupt[0] = a->gebdat[0] = a->abmeldung[0] = 0; }
        if (!strcmp(el, "PostfachAnfrage")) a->anfrage = 1;
        if (!strcmp(el, "PostfachBestaetigung")) a->bestaetigung = 1;
        if (lstb && !strcmp(el, "Nutzdatenblock")) a->ndt[0] = a->blockIdnr[0] = a->ordnung[0] = 0;
    }
    else if (art == ENDE) {
        if (an && !strncmp(a->datenart, "DUe", 3)) arbeitnehmer(a);
        if (lstb && !strcmp(el, "Nutzdatenblock")) lstbBlock(a);
    }
    else {
        if (!strcmp(n, "stnrAG") && !*a->stnrAG) kopiere(a->stnrAG, w);
        if (!strcmp(el, "DatenuebermittlerWechselRequest") && !strcmp(n, "refDatumAG")) kopiere(a->refWurzel, w);
        if (an) {
            char *ziel = !strcmp(n, "idnr") ? a->idnr : !strcmp(n, "refDatumAG") ? a->refDatumAG : !strcmp(n, "beschaeftigungsbeginn") ? a->beginn
                       : !strcmp(n, "istHauptarbeitgeber") ? a->haupt : !strcmp(n, "gebdat") ? a->gebdat : !strcmp(n, "abmeldeDatum") ? a->abmeldung : NULL;
            if (ziel) kopiere(ziel, w);
        }
        if (!strcmp(el, "PostfachAnfrage") && !strcmp(n, "einschraenkung")) kopiere(a->einschraenkung, w);
        if (!strcmp(el, "PostfachAnfrage") && !strcmp(n, "max")) a->max = atoi(w);
        if (!strcmp(el, "DatenartBereitstellung") && !strcmp(n, "name")) kopiere(a->bereitstellung, w);
        if (a->bestaetigung && !strcmp(el, "Bereitstellung") && !strcmp(n, "id")) anh(&a->ids, "%s;", w);
        if (!strcmp(el, "Empfangsbestaetigung") && !strcmp(n, "id")) kopiere(a->empfang, w);
        if (lstb && !strcasecmp(n, "idnr")) kopiere(a->blockIdnr, w);
        if (lstb && !strcasecmp(n, "ordnungsMerkmal")) kopiere(a->ordnung, w);
    }
}

/* ---- mailbox ---- */
static void neuerEintrag(anfrage_t *a, const char *lieferTicket, const char *anfTicket, const char *kmArt, const char *bereitArt, const char *inhalt)
{
    char ref[64], d[1100];
    unsigned long nr = naechsteNummer(a->ordner);
    snprintf(ref, sizeof ref, "%08lx-0000-4000-8000-%012lu", (unsigned long)time(NULL), nr);
    snprintf(d, sizeof d, "%s/objekte/%s.txt", a->ordner, ref);
    schreibe(d, inhalt);
    snprintf(d, sizeof d, "%s/postfach.txt", a->ordner);
    FILE *f = fopen(d, "a");
    if (f) { fprintf(f, "%lu;%s;%s;%s;%s;%s;%s;neu\n", nr, ref, lieferTicket, anfTicket, a->stnrAG, kmArt, bereitArt); fclose(f); }
}
static int inListe(const char *liste, const char *id)   /* liste: "a;b;" or "a;...\n" lines */
{
    size_t n = strlen(id);
    for (const char *p = liste ? liste : ""; *p; p++)
        if ((p == liste || p[-1] == ';' || p[-1] == '\n') && !strncmp(p, id, n) && p[n] == ';') return 1;
    return 0;
}
static int felder(char *zeile, char *f[8])   /* splits "a;b;;c" in place */
{
    int n = 0; zeile[strcspn(zeile, "\r\n")] = 0;
    for (char *p = zeile; n < 8; n++) { f[n] = p; p = strchr(p, ';'); if (!p) { n++; break; } *p++ = 0; }
    return n;
}
static void postfach(anfrage_t *a, puffer_t *teil)
{
    char d[1100], zeile[1024], *f[8]; puffer_t neu = {0}, eintraege = {0}; int anzahl = 0;
    const char *art = !strcmp(a->bereitstellung, "ELOProtokoll") || !strcmp(a->bereitstellung, "KMVProtokoll") ? "Protokoll" : a->bereitstellung;
    snprintf(d, sizeof d, "%s/postfach.txt", a->ordner);
    FILE *fp = fopen(d, "r");
    while (fp && fgets(zeile, sizeof zeile, fp)) {
        char kopie[1024]; strcpy(kopie, zeile);
        if (felder(kopie, f) < 8) continue;
        if (a->bestaetigung) {
            anh(&neu, "%s;%s;%s;%s;%s;%s;%s;%s\n", f[0], f[1], f[2], f[3], f[4], f[5], f[6], inListe(a->ids.s, f[0]) ? "abgeholt" : f[7]);
        }
        else if (!strcmp(f[6], art) && (strcmp(a->einschraenkung, "neue") || !strcmp(f[7], "neu")) && (a->max <= 0 || anzahl < a->max)) {
            anzahl++;
            anh(&eintraege, "<Bereitstellung><Id>%s</Id><ReferenzId>%s</ReferenzId><LieferTicket>%s</LieferTicket><Anforderungsticket>%s</Anforderungsticket>"
                "<AgSteuerNr>%s</AgSteuerNr><KmArt>%s</KmArt></Bereitstellung>\n", f[0], f[1], f[2], f[3], f[4], f[5]);
        }
    }
    if (fp) fclose(fp);
    anh(teil, "<Nutzdatenblock><NutzdatenHeader version=\"11\"><NutzdatenTicket>NDT1</NutzdatenTicket></NutzdatenHeader><Nutzdaten><Datenabholung version=\"31\">");
    if (a->bestaetigung) {
        schreibe(d, neu.s ? neu.s : "");
        anh(teil, "<PostfachBestaetigung>\n");
        for (char *id = a->ids.s ? strtok(a->ids.s, ";") : NULL; id; id = strtok(NULL, ";")) {
            anh(teil, inListe(neu.s, id) ? "<Bereitstellung id=\"%s\" code=\"0\" text=\"Bestaetigt\"/>\n"
                                         : "<Bereitstellung id=\"%s\" code=\"1\" text=\"Bereitstellung unbekannt\"/>\n", id);
        }
        anh(teil, "</PostfachBestaetigung>");
    }
    else anh(teil, "<PostfachAnfrage anzahl=\"%d\">\n%s</PostfachAnfrage>", anzahl, eintraege.s ? eintraege.s : "");
    anh(teil, "</Datenabholung></Nutzdaten></Nutzdatenblock>");
    free(neu.s); free(eintraege.s);
}

/* ---- receipt of a retrieval by its ticket (Empfangsbestaetigung) ---- */
static void empfangsbestaetigung(anfrage_t *a, puffer_t *teil)
{
    char d[1100], zeile[1024], *f[8]; puffer_t neu = {0}; int gefunden = 0;
    snprintf(d, sizeof d, "%s/postfach.txt", a->ordner);
    FILE *fp = fopen(d, "r");
    while (fp && fgets(zeile, sizeof zeile, fp)) {
        char kopie[1024]; strcpy(kopie, zeile);
        if (felder(kopie, f) < 8) continue;
        int treffer = !strcmp(f[2], a->empfang) || !strcmp(f[3], a->empfang);
        gefunden |= treffer;
        anh(&neu, "%s;%s;%s;%s;%s;%s;%s;%s\n", f[0], f[1], f[2], f[3], f[4], f[5], f[6], treffer ? "abgeholt" : f[7]);
    }
    if (fp) { fclose(fp); schreibe(d, neu.s ? neu.s : ""); }
    anh(teil, "<Nutzdatenblock><NutzdatenHeader version=\"11\"><NutzdatenTicket>1</NutzdatenTicket></NutzdatenHeader><Nutzdaten><Datenabholung version=\"17\">"
        "<Empfangsbestaetigung id=\"%s\" code=\"%d\" text=\"%s\"/></Datenabholung></Nutzdaten></Nutzdatenblock>",
        a->empfang, gefunden ? 0 : 1, gefunden ? "Bestaetigt" : "Ticket unbekannt");
    free(neu.s);
}

/* ---- receiving a sent record ---- */
static int empfange(const char *xml, uint32_t *transferHandle, puffer_t *rueckgabe, puffer_t *antwort)
{
    anfrage_t a; memset(&a, 0, sizeof a);
    ordner(a.ordner); heute(a.heute, "%Y%m%d");
    scanne(xml, serverBesuch, &a, NULL);
    char ticket[40], zeit[20], d[1100];
    unsigned long nr = naechsteNummer(a.ordner);
    heute(zeit, "%Y%m%d%H%M%S");
    snprintf(ticket, sizeof ticket, "et%s%04lu", zeit, nr % 10000);
    if (transferHandle) *transferHandle = (uint32_t)nr;
    snprintf(d, sizeof d, "%s/eingang/%s.xml", a.ordner, ticket);
    schreibe(d, xml);

    puffer_t teil = {0}, inhalt = {0};
    if (!strncmp(a.datenart, "DUe", 3)) {
        const char *art = strstr(a.datenart, "Abmelden") ? "ABMELDEBESTAETIGUNGSLISTE" : strstr(a.datenart, "Ummelden") ? "UMMELDEBESTAETIGUNGSLISTE" : "ANMELDEBESTAETIGUNGSLISTE";
        anh(&inhalt, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<Aenderungsliste art=\"%s\" anforderungsticket=\"%s\" erstellt=\"%s\">\n"
            "<Arbeitgeber stnrAG=\"%s\">\n%s%s</Arbeitgeber>\n</Aenderungsliste>\n", art, ticket, a.heute, a.stnrAG,
            a.agHinweis.s ? a.agHinweis.s : "", a.liste.s ? a.liste.s : "");
        neuerEintrag(&a, "", ticket, "AenderungslisteDUe", "AenderungslisteDUe", inhalt.s);
    }
    else if (!strcmp(a.datenart, "LStB") || !strcmp(a.datenart, "LSTMitteilung")) {
        int code = !a.bloeckeFehler ? 0 : a.bloeckeFehler < a.bloecke ? 1 : 2;
        anh(&inhalt, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<Protokoll art=\"%s\" transferTicket=\"%s\">\n<Status code=\"%d\" text=\"%s\"/>\n%s</Protokoll>\n",
            a.datenart, ticket, code, code == 0 ? "Verarbeitet" : code == 1 ? "Teilweise verarbeitet" : "Nicht verarbeitet", a.prot.s ? a.prot.s : "");
        neuerEintrag(&a, ticket, "", a.datenart, "Protokoll", inhalt.s);
    }
    else if (a.anfrage || a.bestaetigung) postfach(&a, &teil);
    else if (*a.empfang) empfangsbestaetigung(&a, &teil);

    anh(rueckgabe, "<EricRueckgabe><Erfolg><TransferTicket>%s</TransferTicket></Erfolg></EricRueckgabe>", ticket);
    anh(antwort, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<Elster><TransferHeader version=\"11\"><Verfahren>%s</Verfahren><DatenArt>%s</DatenArt>"
        "<Vorgang>%s</Vorgang><TransferTicket>%s</TransferTicket>", a.verfahren, a.datenart, a.vorgang, ticket);
    if (*a.testmerker) anh(antwort, "<Testmerker>%s</Testmerker>", a.testmerker);
    anh(antwort, "<HerstellerID>%s</HerstellerID><RC><Rueckgabe><Code>0</Code><Text>Daten wurden erfolgreich angenommen.</Text></Rueckgabe></RC>"
        "</TransferHeader><DatenTeil>%s</DatenTeil></Elster>", a.hersteller, teil.s ? teil.s : "");
    protokoll("Server: %s %s -> %s", a.verfahren, a.datenart, ticket);
    free(teil.s); free(inhalt.s); free(a.liste.s); free(a.agHinweis.s); free(a.ids.s); free(a.prot.s);
    return OK;
}
