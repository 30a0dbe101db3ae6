/* Stand-in for the native ERiC library (ericapi) and the ELSTER servers behind it, which can't be
 * had here. Written from the calls of LorleLor.Eric (LorleLor/Eric.cs); it exports only
 * those functions and does their work on this machine: return buffers, certificate handles on
 * the named file, key files, transfer header, record check, PDF print, and a server that keeps
 * its state in a folder ($ELSTER_SERVER_DIR, else ElsterServer next to this library; shared with
 * the OTTO stand-in in stubs/otto). Answer shapes: see the README. */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>

enum { OK = 0, PRUEF_FEHLER = 610001002, FEHLERTEXT_FEHLT = 610001007, PIN_FEHLT = 610001208,
       PARAMETER = 610301300, PARSE_FEHLER = 610301006, HANDLE_UNGUELTIG = 610201101,
       PSE_PFAD = 610201105, KEY_FEHLER = 610201016, PIN_BENOETIGT = 610201205,
       KEIN_VERZEICHNIS = 610201209, KEY_EXISTIERT = 610201210, PDF_PFAD = 610501004 };

typedef struct { char *s; uint32_t n, cap; } puffer_t;
typedef struct { uint32_t version, vorschau, duplexDruck; const char *pdfName, *fussText; void *cb, *cbDaten; } druck_t;
typedef struct { uint32_t version, zertifikatHandle; const char *pin; } verschl_t;
typedef struct { uint32_t version; const char *name, *land, *ort, *adresse, *email, *organisation, *abteilung, *beschreibung; } zert_t;
typedef void (*log_cb)(const char *zeile, void *benutzerdaten);

static char logDir[1024];
static log_cb logCallback;
static void *logDaten;
static char *zertifikate[1024]; /* handle n -> file zertifikate[n-1] */

/* ---- buffers ---- */
static void anh(puffer_t *p, const char *fmt, ...)
{
    va_list a, b;
    va_start(a, fmt); va_copy(b, a);
    int n = vsnprintf(NULL, 0, fmt, a);
    va_end(a);
    if (p->n + n + 1 > p->cap) { p->cap = (p->n + n + 1) * 2; p->s = realloc(p->s, p->cap); }
    vsnprintf(p->s + p->n, n + 1, fmt, b);
    va_end(b);
    p->n += n;
}
static void leere(puffer_t *p) { p->n = 0; if (p->s) p->s[0] = 0; }

void *EricRueckgabepufferErzeugen(void) { puffer_t *p = calloc(1, sizeof *p); anh(p, "%s", ""); return p; }
const char *EricRueckgabepufferInhalt(puffer_t *p) { return p ? p->s : NULL; }
uint32_t EricRueckgabepufferLaenge(puffer_t *p) { return p ? p->n : 0; }
int EricRueckgabepufferFreigeben(puffer_t *p) { if (!p) return PARAMETER; free(p->s); free(p); return OK; }

/* ---- helpers ---- */
static void pfad(char *ziel, const char *quelle)   /* Windows separators of the callers -> '/' */
{
    snprintf(ziel, 1024, "%s", quelle ? quelle : "");
    for (char *c = ziel; *c; c++) if (*c == '\\') *c = '/';
    size_t n = strlen(ziel);
    while (n > 1 && ziel[n - 1] == '/') ziel[--n] = 0;
}
static int istDatei(const char *p) { struct stat st; return stat(p, &st) == 0 && S_ISREG(st.st_mode); }
static void protokoll(const char *fmt, ...)
{
    char zeile[2048]; va_list a; va_start(a, fmt); vsnprintf(zeile, sizeof zeile, fmt, a); va_end(a);
    if (logCallback) logCallback(zeile, logDaten);
    if (!*logDir) return;
    char datei[1100]; snprintf(datei, sizeof datei, "%s/eric.log", logDir);
    FILE *f = fopen(datei, "a");
    if (f) { fprintf(f, "%s\n", zeile); fclose(f); }
}
static char *lies(const char *datei, long *laenge)
{
    FILE *f = fopen(datei, "rb"); if (!f) return NULL;
    fseek(f, 0, SEEK_END); long n = ftell(f); fseek(f, 0, SEEK_SET);
    char *s = malloc(n + 1); n = (long)fread(s, 1, n, f); s[n] = 0; fclose(f);
    if (laenge) *laenge = n;
    return s;
}
static void schreibe(const char *datei, const char *s)
{
    FILE *f = fopen(datei, "wb"); if (f) { fputs(s, f); fclose(f); }
}
static uint64_t fnv(const char *s, long n, uint64_t h)
{
    for (long i = 0; i < n; i++) { h ^= (unsigned char)s[i]; h *= 1099511628211ULL; }
    return h;
}
static const char *zertifikat(uint32_t h) { return h >= 1 && h <= 1024 ? zertifikate[h - 1] : NULL; }
static void heute(char *d, const char *format) { time_t t = time(NULL); strftime(d, 20, format, localtime(&t)); }

/* ---- ERiC functions: init, certificate, key ---- */
int EricInitialisiere(const char *pluginPfad, const char *logPfad)
{
    pfad(logDir, logPfad);
    protokoll("EricInitialisiere plugins=%s log=%s", pluginPfad ? pluginPfad : "", logDir);
    return OK;
}
int EricBeende(void) { protokoll("EricBeende"); return OK; }
int EricRegistriereLogCallback(log_cb callback, void *benutzerdaten) { logCallback = callback; logDaten = benutzerdaten; return OK; }

int EricGetHandleToCertificate(uint32_t *handle, uint32_t *pinSupport, const char *pfadZert)
{
    char p[1024]; pfad(p, pfadZert);
    if (!handle || !istDatei(p)) { protokoll("EricGetHandleToCertificate: %s nicht gefunden", p); return PSE_PFAD; }
    for (uint32_t i = 0; i < 1024; i++)
        if (!zertifikate[i]) { zertifikate[i] = strdup(p); *handle = i + 1; if (pinSupport) *pinSupport = 1; return OK; }
    return HANDLE_UNGUELTIG;
}
int EricCloseHandleToCertificate(uint32_t h)
{
    if (!zertifikat(h)) return HANDLE_UNGUELTIG;
    free(zertifikate[h - 1]); zertifikate[h - 1] = NULL;
    return OK;
}
int EricHoleZertifikatEigenschaften(uint32_t h, const char *pin, puffer_t *p)
{
    struct stat st; const char *z = zertifikat(h);
    if (!z || !p || stat(z, &st) != 0) return HANDLE_UNGUELTIG;
    leere(p); anh(p, "<Zertifikat><Datei>%s</Datei><Groesse>%ld</Groesse></Zertifikat>", z, (long)st.st_size);
    return OK;
}
int EricGetPublicKey(const verschl_t *v, puffer_t *p)
{
    const char *z = v ? zertifikat(v->zertifikatHandle) : NULL; long n;
    char *inhalt = z ? lies(z, &n) : NULL;
    if (!inhalt || !p) { free(inhalt); return HANDLE_UNGUELTIG; }
    leere(p);
    uint64_t h = 14695981039346656037ULL;
    for (int i = 0; i < 4; i++) { h = fnv(inhalt, n, h + i); anh(p, "%016llx", (unsigned long long)h); }
    free(inhalt);
    return OK;
}
int EricCreateKey(const char *pin, const char *pfadKey, const zert_t *z)
{
    char p[1024], d[1100]; struct stat st; pfad(p, pfadKey);
    if (!pin || !*pin) return PIN_BENOETIGT;
    if (!z || stat(p, &st) != 0 || !S_ISDIR(st.st_mode)) return KEIN_VERZEICHNIS;
    snprintf(d, sizeof d, "%s/schluessel_privat.txt", p);
    if (istDatei(d)) return KEY_EXISTIERT;
    char zeit[20]; heute(zeit, "%Y%m%d%H%M%S");
    uint64_t h = fnv(zeit, (long)strlen(zeit), fnv(pin, (long)strlen(pin), 14695981039346656037ULL));
    puffer_t t = {0};
    anh(&t, "name=%s\norganisation=%s\nabteilung=%s\nadresse=%s\nort=%s\nland=%s\nemail=%s\nbeschreibung=%s\nschluessel=%016llx\n",
        z->name ? z->name : "", z->organisation ? z->organisation : "", z->abteilung ? z->abteilung : "",
        z->adresse ? z->adresse : "", z->ort ? z->ort : "", z->land ? z->land : "", z->email ? z->email : "",
        z->beschreibung ? z->beschreibung : "", (unsigned long long)h);
    char oeffentlich[1100]; snprintf(oeffentlich, sizeof oeffentlich, "%s/schluessel_oeffentlich.txt", p);
    schreibe(oeffentlich, t.s);
    anh(&t, "pin=%016llx\n", (unsigned long long)fnv(pin, (long)strlen(pin), 14695981039346656037ULL));
    schreibe(d, t.s);
    free(t.s);
    return istDatei(d) ? OK : KEY_FEHLER;
}

/* ---- ERiC functions: header, check ---- */
int EricCreateTH(const char *xml, const char *verfahren, const char *datenart, const char *vorgang, const char *testmerker,
                 const char *herstellerId, const char *datenLieferant, const char *versionClient, const char *publicKey, puffer_t *p)
{
    if (!xml || !p) return PARAMETER;
    if (!strncmp(xml, "<?xml", 5) && strstr(xml, "?>")) xml = strstr(xml, "?>") + 2;
#define S(x) ((x) ? (x) : "")
    leere(p);
    anh(p, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<Elster><TransferHeader version=\"11\"><Verfahren>%s</Verfahren>"
           "<DatenArt>%s</DatenArt><Vorgang>%s</Vorgang>", S(verfahren), S(datenart), S(vorgang));
    if (testmerker && *testmerker) anh(p, "<Testmerker>%s</Testmerker>", testmerker);
    anh(p, "<HerstellerID>%s</HerstellerID><DatenLieferant>%s</DatenLieferant><TransportSchluessel>%s</TransportSchluessel>"
           "<VersionClient>%s</VersionClient></TransferHeader>%s</Elster>",
        S(herstellerId), S(datenLieferant), S(publicKey), S(versionClient), xml);
    return OK;
}

/* A small XML scanner: reports start/attribute/text/end to a visitor, checks well-formedness. */
enum { START, ATTR, TEXT, ENDE };
typedef void (*besuch_t)(void *ctx, int art, const char *element, const char *name, const char *wert);

static int scanne(const char *x, besuch_t b, void *ctx, puffer_t *fehler)
{
    char stapel[64][128]; int tiefe = 0, wurzel = 0; const char *p = x;
    char name[128], wert[4096];
#define FEHLER(w) do { if (fehler) anh(fehler, "XML nicht wohlgeformt: %s (Zeichen %ld)", w, (long)(p - x)); return PARSE_FEHLER; } while (0)
    while (*p) {
        if (*p != '<') {
            const char *e = strchr(p, '<'); size_t n = e ? (size_t)(e - p) : strlen(p);
            size_t k = 0; while (k < n && isspace((unsigned char)p[k])) k++;
            if (k < n) {
                if (!tiefe) FEHLER("Text ausserhalb des Wurzelelements");
                snprintf(wert, sizeof wert, "%.*s", (int)(n < sizeof wert ? n : sizeof wert - 1), p);
                b(ctx, TEXT, stapel[tiefe - 1], NULL, wert);
            }
            p += n; continue;
        }
        if (!strncmp(p, "<?", 2)) { p = strstr(p, "?>"); if (!p) FEHLER("?> fehlt"); p += 2; continue; }
        if (!strncmp(p, "<!--", 4)) { p = strstr(p, "-->"); if (!p) FEHLER("--> fehlt"); p += 3; continue; }
        int schliessend = p[1] == '/';
        p += schliessend ? 2 : 1;
        size_t n = 0;
        while (*p && !isspace((unsigned char)*p) && *p != '>' && *p != '/' && *p != '=' && n < sizeof name - 1) name[n++] = *p++;
        name[n] = 0;
        if (!n) FEHLER("Elementname fehlt");
        if (schliessend) {
            while (isspace((unsigned char)*p)) p++;
            if (*p != '>') FEHLER("> fehlt");
            if (!tiefe || strcmp(stapel[tiefe - 1], name)) FEHLER("Endtag passt nicht");
            b(ctx, ENDE, name, NULL, NULL); tiefe--; p++; continue;
        }
        if (tiefe == 64) FEHLER("zu tief verschachtelt");
        if (!tiefe && wurzel++) FEHLER("mehr als ein Wurzelelement");
        strcpy(stapel[tiefe++], name);
        b(ctx, START, name, NULL, NULL);
        for (;;) {
            while (isspace((unsigned char)*p)) p++;
            if (*p == '>') { p++; break; }
            if (p[0] == '/' && p[1] == '>') { b(ctx, ENDE, name, NULL, NULL); tiefe--; p += 2; break; }
            char attr[128]; n = 0;
            while (*p && !isspace((unsigned char)*p) && *p != '=' && *p != '>' && n < sizeof attr - 1) attr[n++] = *p++;
            attr[n] = 0;
            while (isspace((unsigned char)*p)) p++;
            if (!n || *p != '=') FEHLER("Attribut ohne Wert");
            p++;
            while (isspace((unsigned char)*p)) p++;
            char q = *p;
            if (q != '"' && q != '\'') FEHLER("Attributwert ohne Anfuehrungszeichen");
            const char *e = strchr(p + 1, q);
            if (!e) FEHLER("Anfuehrungszeichen nicht geschlossen");
            size_t m = (size_t)(e - p - 1);
            snprintf(wert, sizeof wert, "%.*s", (int)(m < sizeof wert ? m : sizeof wert - 1), p + 1);
            b(ctx, ATTR, name, attr, wert);
            p = e + 1;
        }
    }
    if (tiefe) { p = x + strlen(x); FEHLER("Element nicht geschlossen"); }
    if (!wurzel) FEHLER("kein Element");
    return OK;
}

static int nurZiffern(const char *s, size_t n) { if (strlen(s) != n) return 0; for (size_t i = 0; i < n; i++) if (!isdigit((unsigned char)s[i])) return 0; return 1; }
static int istDatum(const char *s)
{
    if (!nurZiffern(s, 8)) return 0;
    int j = atoi(s) / 10000, m = atoi(s) / 100 % 100, t = atoi(s) % 100;
    int tage[] = {31, (j % 4 == 0 && (j % 100 || j % 400 == 0)) ? 29 : 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31};
    return j >= 1900 && m >= 1 && m <= 12 && t >= 1 && t <= tage[m - 1];
}
static int istIdNr(const char *s)   /* 11 digits, check digit ISO 7064 MOD 11,10 */
{
    if (!nurZiffern(s, 11)) return 0;
    int p = 10;
    for (int i = 0; i < 10; i++) { int t = (s[i] - '0' + p) % 10; if (!t) t = 10; p = 2 * t % 11; }
    return (11 - p) % 10 == s[10] - '0';
}
static int istDatumsAttribut(const char *a)
{
    return !strcmp(a, "refDatumAG") || !strcmp(a, "beschaeftigungsbeginn") || !strcmp(a, "gebdat") || !strcmp(a, "abmeldeDatum");
}

static void pruefBesuch(void *ctx, int art, const char *el, const char *a, const char *w)
{
    puffer_t *f = ctx;
    if (art != ATTR) return;
    const char *grund = NULL;
    if (!strcmp(a, "stnrAG") && !nurZiffern(w, 13)) grund = "ist keine 13-stellige Steuernummer";
    else if (!strcmp(a, "idnr") && !nurZiffern(w, 11)) grund = "ist keine 11-stellige Identifikationsnummer";
    else if (istDatumsAttribut(a) && !istDatum(w)) grund = "ist kein Datum im Format JJJJMMTT";
    if (grund) anh(f, "%s%s: %s=\"%s\" %s", f->n ? "\n" : "", el, a, w, grund);
}
static int pruefe(const char *xml, puffer_t *fehler)
{
    leere(fehler);
    if (!xml) { anh(fehler, "Kein Datensatz"); return PARAMETER; }
    int rc = scanne(xml, pruefBesuch, fehler, fehler);
    if (rc == OK && fehler->n) rc = PRUEF_FEHLER;
    return rc;
}
int EricCheckXML(const char *xml, const char *datenartVersion, puffer_t *fehlertext)
{
    if (!fehlertext) return PARAMETER;
    int rc = pruefe(xml, fehlertext);
    protokoll("EricCheckXML %s: %d", datenartVersion ? datenartVersion : "", rc);
    return rc;
}

int EricHoleFehlerText(int code, puffer_t *p)
{
    static const struct { int code; const char *text; } texte[] = {
        {OK, "Verarbeitung fehlerfrei."},
        {PRUEF_FEHLER, "Fehler während der Plausibilitätsprüfung, Datensatz nicht plausibel."},
        {PIN_FEHLT, "Es wurde keine PIN angegeben."},
        {PARAMETER, "Falsche Übergabeparameter für die Funktion."},
        {PARSE_FEHLER, "Fehler beim Parsen der Eingabedaten."},
        {HANDLE_UNGUELTIG, "Ungültiges Zertifikat-Handle."},
        {PSE_PFAD, "Ungültiger Zertifikatspfad: die Datei wurde nicht gefunden."},
        {KEY_FEHLER, "Fehler bei der Schlüsselerzeugung."},
        {PIN_BENOETIGT, "Für die ausgewählte Operation muss eine PIN angegeben werden."},
        {KEIN_VERZEICHNIS, "Der angegebene Zertifikatspfad ist kein Verzeichnis."},
        {KEY_EXISTIERT, "Im angegebenen Verzeichnis existiert bereits ein Schlüssel."},
        {PDF_PFAD, "Es wurde ein falscher Dateipfad angegeben oder es fehlen Zugriffsrechte."}};
    if (!p) return PARAMETER;
    leere(p);
    for (size_t i = 0; i < sizeof texte / sizeof texte[0]; i++)
        if (texte[i].code == code) { anh(p, "%s", texte[i].text); return OK; }
    anh(p, "Fehlercode %d", code);
    return FEHLERTEXT_FEHLT;
}

int EricDekodiereDaten(uint32_t h, const char *pin, const char *base64, puffer_t *p)
{
    static const char *alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
    if (!zertifikat(h)) return HANDLE_UNGUELTIG;
    if (!base64 || !p) return PARAMETER;
    leere(p);
    uint32_t bits = 0; int anzahl = 0; puffer_t roh = {0};
    for (const char *c = base64; *c && *c != '='; c++) {
        if (isspace((unsigned char)*c)) continue;
        const char *k = strchr(alphabet, *c);
        if (!k) { anh(p, "%s", base64); free(roh.s); return OK; }   /* no base64: as stored */
        bits = bits << 6 | (uint32_t)(k - alphabet); anzahl += 6;
        if (anzahl >= 8) { anzahl -= 8; anh(&roh, "%c", (char)(bits >> anzahl & 0xff)); }
    }
    anh(p, "%s", roh.s ? roh.s : "");
    free(roh.s);
    return OK;
}

/* ---- PDF print ---- */
static int druckePdf(const char *pdfName, int vorschau, const char *xml)
{
    char d[1024]; pfad(d, pdfName);
    FILE *f = fopen(d, "wb"); if (!f) return PDF_PFAD;
    puffer_t text = {0};
    anh(&text, "BT /F1 11 Tf 50 800 Td 14 TL (ELSTER-Protokoll%s) Tj T*", vorschau ? " - Vorschau" : "");
    const char *felder[] = {"Verfahren", "DatenArt", "Testmerker", "HerstellerID"};
    for (int i = 0; i < 4; i++) {
        char auf[40], zu[40]; snprintf(auf, sizeof auf, "<%s>", felder[i]); snprintf(zu, sizeof zu, "</%s>", felder[i]);
        const char *a = strstr(xml, auf), *e = a ? strstr(a, zu) : NULL;
        if (a && e) {
            anh(&text, " (%s: ", felder[i]);
            for (const char *c = a + strlen(auf); c < e && c < a + 100; c++) if (*c != '(' && *c != ')' && *c != '\\') anh(&text, "%c", *c);
            anh(&text, ") Tj T*");
        }
    }
    anh(&text, " (Datensatz: %ld Zeichen) Tj ET", (long)strlen(xml));
    long ab[6];
    fprintf(f, "%%PDF-1.4\n");
    ab[1] = ftell(f); fprintf(f, "1 0 obj << /Type /Catalog /Pages 2 0 R >> endobj\n");
    ab[2] = ftell(f); fprintf(f, "2 0 obj << /Type /Pages /Kids [3 0 R] /Count 1 >> endobj\n");
    ab[3] = ftell(f); fprintf(f, "3 0 obj << /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >> endobj\n");
    ab[4] = ftell(f); fprintf(f, "4 0 obj << /Length %u >> stream\n%s\nendstream endobj\n", text.n + 1, text.s);
    ab[5] = ftell(f); fprintf(f, "5 0 obj << /Type /Font /Subtype /Type1 /BaseFont /Helvetica >> endobj\n");
    long xref = ftell(f);
    fprintf(f, "xref\n0 6\n0000000000 65535 f \n");
    for (int i = 1; i < 6; i++) fprintf(f, "%010ld 00000 n \n", ab[i]);
    fprintf(f, "trailer << /Size 6 /Root 1 0 R >>\nstartxref\n%ld\n%%%%EOF\n", xref);
    fclose(f); free(text.s);
    return OK;
}

#include "server.c"

int EricBearbeiteVorgang(const char *xml, const char *datenartVersion, uint32_t flags, const druck_t *druck,
                         const verschl_t *krypto, uint32_t *transferHandle, puffer_t *rueckgabe, puffer_t *antwort)
{
    puffer_t fehler = {0};
    if (rueckgabe) leere(rueckgabe);
    if (antwort) leere(antwort);
    int rc = pruefe(xml, &fehler);
    if (rc == OK && (flags & 32) && druck && druck->pdfName && *druck->pdfName) rc = druckePdf(druck->pdfName, druck->vorschau, xml);
    if (rc == OK && (flags & 4)) {
        if (!krypto || !zertifikat(krypto->zertifikatHandle)) rc = HANDLE_UNGUELTIG;
        else if (!krypto->pin) rc = PIN_FEHLT;
        else rc = empfange(xml, transferHandle, rueckgabe, antwort);
    }
    else if (rc == OK && rueckgabe) anh(rueckgabe, "<EricRueckgabe><Erfolg/></EricRueckgabe>");
    if (rc != OK && rueckgabe && !rueckgabe->n) {
        anh(rueckgabe, "<EricRueckgabe><Fehler code=\"%d\">", rc);
        for (char *z = fehler.s ? strtok(fehler.s, "\n") : NULL; z; z = strtok(NULL, "\n")) anh(rueckgabe, "<Text>%s</Text>", z);
        anh(rueckgabe, "</Fehler></EricRueckgabe>");
    }
    free(fehler.s);
    protokoll("EricBearbeiteVorgang %s flags=%u: %d", datenartVersion ? datenartVersion : "", flags, rc);
    return rc;
}
