/* Stand-in for the native OTTO download library (otto) and the ELSTER object store behind it,
 * which can't be had here. Written from the calls of LorleLor.csOtto (LorleLor/csOtto.cs):
 * it hands out the content of a mailbox object by its id from the state folder of the ERiC
 * stand-in ($ELSTER_SERVER_DIR, else ElsterServer next to this library; objekte/<id>.txt). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>

enum { OTTO_OK = 0, OTTO_ZERTIFIKAT_FEHLT = 1, OTTO_OBJEKT_UNBEKANNT = 2, OTTO_PARAMETER = 3 };

static void pfad(char *ziel, const char *quelle)   /* Windows separators of the callers -> '/' */
{
    snprintf(ziel, 1024, "%s", quelle ? quelle : "");
    for (char *c = ziel; *c; c++) if (*c == '\\') *c = '/';
}
static void protokoll(const char *logPfad, const char *objektId, int rc)
{
    char d[1100], zeit[20]; time_t t = time(NULL);
    pfad(d, logPfad);
    if (!*d) return;
    strcat(d, "/otto.log");
    strftime(zeit, sizeof zeit, "%Y-%m-%d %H:%M:%S", localtime(&t));
    FILE *f = fopen(d, "a");
    if (f) { fprintf(f, "%s Objekt %s: %s\n", zeit, objektId ? objektId : "", rc == OTTO_OK ? "empfangen" : rc == OTTO_ZERTIFIKAT_FEHLT ? "Zertifikat nicht gefunden" : rc == OTTO_OBJEKT_UNBEKANNT ? "Objekt unbekannt" : "Parameter fehlt"); fclose(f); }
}

int OttoObjektHolen(const char *logPfad, const char *zertPfad, const char *pin, const char *objektId, char **daten, uint32_t *laenge)
{
    char z[1024], d[1100]; struct stat st; Dl_info info; FILE *f = NULL; int rc = OTTO_OK;
    const char *e = getenv("ELSTER_SERVER_DIR");
    pfad(z, zertPfad);
    if (!objektId || !daten || !laenge || strchr(objektId, '/') || strchr(objektId, '\\')) rc = OTTO_PARAMETER;
    else if (stat(z, &st) != 0 || !S_ISREG(st.st_mode) || !pin) rc = OTTO_ZERTIFIKAT_FEHLT;
    else {
        if (e && *e) { pfad(z, e); snprintf(d, sizeof d, "%s/objekte/%s.txt", z, objektId); }
        else if (dladdr((void *)OttoObjektHolen, &info) && strrchr(info.dli_fname, '/'))
            snprintf(d, sizeof d, "%.*s/ElsterServer/objekte/%s.txt", (int)(strrchr(info.dli_fname, '/') - info.dli_fname), info.dli_fname, objektId);
        else snprintf(d, sizeof d, "ElsterServer/objekte/%s.txt", objektId);
        f = fopen(d, "rb");
        if (!f) rc = OTTO_OBJEKT_UNBEKANNT;
    }
    if (f) {
        fseek(f, 0, SEEK_END); long n = ftell(f); fseek(f, 0, SEEK_SET);
        *daten = malloc(n + 1);
        *laenge = (uint32_t)fread(*daten, 1, n, f);
        fclose(f);
    }
    protokoll(logPfad, objektId, rc);
    return rc;
}

void OttoObjektFreigeben(char *daten) { free(daten); }
