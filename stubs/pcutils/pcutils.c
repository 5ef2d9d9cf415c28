/* Stand-in for the native address engine pcutils.dll: not the real engine.
 * It exports the PC_* functions that src/PostCoderAPI.cs declares, with their C signatures, and
 * does plain work over the small made-up data set beside it (pcutils.ctl, addresses.txt,
 * recodes.txt). Mono loads it for "pcutils.dll" as libpcutils.so from the caller's folder.
 * ../shared/engine-stand-in.md is its contract. */
#define _GNU_SOURCE
#include <ctype.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>

#define MAXCOL 96
#define MAXROW 512
#define MAXLINE 72
#define MAXLIST 16
#define MAXRECODE 64

typedef struct { char *v[MAXCOL]; } Row;
typedef struct { int first, count; } Rec;
typedef struct { int rec, dp; } Hit; /* dp -1: a record-level hit */
typedef struct { int rec; double dist; } Near;

static char ctlfile[1024];
static int isopen;
static char *text;                   /* the data file, split in place */
static char *cols[MAXCOL];
static int ncol;
static Row rows[MAXROW];
static int nrow;
static Rec recs[MAXROW];
static int nrec;
static char recodes[MAXRECODE][3][128];
static int nrecode;

static Hit hits[MAXROW];
static int nhit;
static struct { char tag[16]; char value[128]; } crit[32];
static int ncrit;
static Hit saved[MAXLIST][MAXROW];
static int nsaved[MAXLIST];
static Near nears[MAXROW];
static int nnear;
static double nearRadius;
static int score[MAXROW];
static char status[MAXROW][16];
static char parsed[512];

static char language = 'E', lettercase = 'U', layout = 'C', format = 'F', tidy = 'N';
static char separator[32] = ", ";
static char linedets[MAXLINE][128];

static int lasterr;
static char lastmsg[200];

static int seterr(int code, const char *msg)
{
    lasterr = code;
    snprintf(lastmsg, sizeof lastmsg, "%s", code ? msg : "");
    return code;
}

static void put(char *buf, int len, const char *s)
{
    if (buf && len > 0) snprintf(buf, len, "%s", s);
}

static void putn(char *buf, int len, long n)
{
    char t[32];
    sprintf(t, "%ld", n);
    put(buf, len, t);
}

/* ---------------------------------------------------------------- control files (INI) */

static void trim(char *s)
{
    char *e = s + strlen(s), *b = s;
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    while (isspace((unsigned char)*b)) b++;
    memmove(s, b, strlen(b) + 1);
}

/* Trimmed, and without trailing commas. */
static void tidyend(char *s)
{
    trim(s);
    while (*s && s[strlen(s) - 1] == ',') {
        s[strlen(s) - 1] = 0;
        trim(s);
    }
}

/* 0, or 1102 with no file, 1110 with no group, 1111 with no key */
static int ini_get(const char *file, const char *group, const char *key, char *out, int len)
{
    char line[1024], cur[128] = "";
    int ingroup = 0, found = 1110;
    FILE *f = fopen(file, "r");
    put(out, len, "");
    if (!f) return 1102;
    while (fgets(line, sizeof line, f)) {
        char *eq;
        trim(line);
        if (line[0] == '[') {
            snprintf(cur, sizeof cur, "%.*s", (int)strcspn(line + 1, "]"), line + 1);
            ingroup = !strcasecmp(cur, group);
            if (ingroup) found = 1111;
        } else if (ingroup && (eq = strchr(line, '='))) {
            *eq = 0;
            trim(line);
            if (!strcasecmp(line, key)) {
                trim(eq + 1);
                put(out, len, eq + 1);
                found = 0;
                break;
            }
        }
    }
    fclose(f);
    return found;
}

/* A value of the open control file, "" when missing; four buffers in turn. */
static const char *cv(const char *group, const char *key)
{
    static char buf[4][256];
    static int n;
    char *b = buf[n++ & 3];
    if (!isopen) return "";
    ini_get(ctlfile, group, key, b, 256);
    return b;
}

static int flag(const char *key)
{
    return atoi(cv("Options", key)) == 1;
}

/* ---------------------------------------------------------------- data */

static int col(const char *tag)
{
    int n = (int)strcspn(tag, ":"), i;
    for (i = 0; i < ncol; i++)
        if ((int)strlen(cols[i]) == n && !strncasecmp(cols[i], tag, n)) return i;
    return -1;
}

static const char *cell(int row, const char *tag)
{
    int c = col(tag);
    return c < 0 || !rows[row].v[c] ? "" : rows[row].v[c];
}

static int split(char *s, char **out, int max)
{
    int n = 0;
    while (n < max) {
        out[n++] = s;
        s = strchr(s, '|');
        if (!s) break;
        *s++ = 0;
    }
    return n;
}

static char *readall(const char *file)
{
    FILE *f = fopen(file, "rb");
    long n;
    char *s;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    rewind(f);
    s = calloc(n + 1, 1);
    n = (long)fread(s, 1, n, f);
    fclose(f);
    return s;
}

static void datapath(char *out, int len, const char *name)
{
    const char *slash = strrchr(ctlfile, '/');
    if (name[0] == '/' || !slash) snprintf(out, len, "%s", name);
    else snprintf(out, len, "%.*s%s", (int)(slash - ctlfile + 1), ctlfile, name);
}

static int sameRecord(int a, int b)
{
    static const char *keys[] = { "PCD", "DST", "STM", "DDL", "DLO", "PTN", "CCN" };
    int i;
    for (i = 0; i < 7; i++)
        if (strcmp(cell(a, keys[i]), cell(b, keys[i]))) return 0;
    return 1;
}

static int load(void)
{
    char path[1100], *line, *next;
    FILE *f;
    datapath(path, sizeof path, cv("Data", "File"));
    if (!(text = readall(path))) return 0;
    ncol = nrow = nrec = nrecode = 0;
    for (line = text; line && *line; line = next) {
        next = strchr(line, '\n');
        if (next) *next++ = 0;
        line[strcspn(line, "\r")] = 0;
        if (line[0] == '#' || !line[0]) continue;
        if (!ncol) ncol = split(line, cols, MAXCOL);
        else if (nrow < MAXROW) {
            memset(&rows[nrow], 0, sizeof rows[0]);
            split(line, rows[nrow++].v, ncol);
        }
    }
    for (int r = 0; r < nrow; r++) {
        if (nrec && sameRecord(recs[nrec - 1].first, r)) recs[nrec - 1].count++;
        else recs[nrec++] = (Rec){ r, 1 };
    }
    datapath(path, sizeof path, cv("Data", "Recodes"));
    if ((f = fopen(path, "r"))) {
        char l[512], *p[3];
        while (fgets(l, sizeof l, f) && nrecode < MAXRECODE) {
            l[strcspn(l, "\r\n")] = 0;
            if (l[0] == '#' || split(l, p, 3) < 3) continue;
            for (int i = 0; i < 3; i++) snprintf(recodes[nrecode][i], 128, "%s", p[i]);
            nrecode++;
        }
        fclose(f);
    }
    return 1;
}

/* ---------------------------------------------------------------- text */

static void mixedcase(char *s)
{
    int start = 1;
    for (; *s; s++) {
        if (isalpha((unsigned char)*s)) {
            *s = start ? toupper((unsigned char)*s) : tolower((unsigned char)*s);
            start = 0;
        } else start = !isdigit((unsigned char)*s) && *s != '\'';
    }
}

/* The postcode, DPX and codes keep the case they are stored in. */
static const char *keepcase = " PCD DPX CAT SCD WCD NHS PCG PNH LNC SRN PRN LCC LPC ECC EAC EWC EPC EUC NPC NSC NRC DOI ";

static void applycase(char *s, const char *tag)
{
    char t[6];
    snprintf(t, sizeof t, " %.3s ", tag ? tag : "");
    if (strcasestr(keepcase, t)) return;
    if (lettercase == 'M') mixedcase(s);
    else for (; *s; s++) *s = toupper((unsigned char)*s);
}

/* The stored value of a tag for point p of record r, in Welsh where asked and held. */
static const char *raw(int r, int p, const char *tag)
{
    static char num[16];
    char welsh[16];
    int row = recs[r].first + p;
    if (!strncasecmp(tag, "DPS", 3)) {
        sprintf(num, "%d", recs[r].count);
        return num;
    }
    snprintf(welsh, sizeof welsh, "%.3s_W", tag);
    if (language == 'W' && *cell(row, welsh)) return cell(row, welsh);
    return cell(row, tag);
}

static void value(int r, int p, const char *tag, char *out, int len)
{
    snprintf(out, len, "%s", raw(r, p, tag));
    applycase(out, tag);
}

/* Upper case, and without spaces when nospace is set. */
static void norm(char *out, const char *s, int nospace)
{
    for (; *s; s++)
        if (!(nospace && *s == ' ')) *out++ = toupper((unsigned char)*s);
    *out = 0;
}

/* "*" matches all, a trailing "*" a prefix; no case, and postcodes without spaces. */
static int like(const char *val, const char *pat, int pcd)
{
    char v[256], p[256];
    size_t n;
    if (!strcmp(pat, "*")) return 1;
    norm(v, val, pcd);
    norm(p, pat, pcd);
    n = strlen(p);
    if (n && p[n - 1] == '*') return !strncmp(v, p, n - 1);
    return !strcmp(v, p);
}

/* Whether phrase stands in text as whole words, without regard to case. */
static int words(const char *text, const char *phrase)
{
    size_t n = strlen(phrase);
    const char *s = text;
    if (!n) return 0;
    while ((s = strcasestr(s, phrase))) {
        if ((s == text || !isalnum((unsigned char)s[-1])) && !isalnum((unsigned char)s[n])) return 1;
        s++;
    }
    return 0;
}

static int outward(const char *s, int n)
{
    static const char *shapes[] = { "A9", "A99", "AA9", "AA99", "A9A", "AA9A" };
    char shape[5];
    int i;
    for (i = 0; i < n; i++) shape[i] = isalpha((unsigned char)s[i]) ? 'A' : isdigit((unsigned char)s[i]) ? '9' : '?';
    shape[n] = 0;
    for (i = 0; i < 6; i++)
        if (!strcmp(shape, shapes[i])) return 1;
    return 0;
}

/* The first UK-shaped postcode in s: "OUT IN" into pc, its 0-based start and end. */
static int findpc(const char *s, char *pc, int *start, int *end)
{
    int i, o;
    for (i = 0; s[i]; i++) {
        if (i && isalnum((unsigned char)s[i - 1])) continue;
        for (o = 2; o <= 4; o++) {
            const char *in = s + i + o;
            if ((int)strnlen(s + i, o) < o) break;
            if (*in == ' ') in++;
            if (outward(s + i, o) && isdigit((unsigned char)in[0]) && isalpha((unsigned char)in[1])
                && isalpha((unsigned char)in[2]) && !isalnum((unsigned char)in[3])) {
                char p[16];
                snprintf(p, sizeof p, "%.*s %.3s", o, s + i, in);
                norm(pc, p, 0);
                *start = i;
                *end = (int)(in + 3 - s);
                return 1;
            }
        }
    }
    return 0;
}

/* ---------------------------------------------------------------- hits */

/* The record and point that a hit and dpno name; 0 when they do not exist. */
static int point(int recno, int dpno, int *r, int *p)
{
    if (recno < 0 || recno >= nhit) return 0;
    *r = hits[recno].rec;
    if (dpno >= 0) *p = dpno;
    else if (hits[recno].dp >= 0) {
        if (dpno != -1) return 0;
        *p = hits[recno].dp;
    } else *p = -dpno - 1;
    return *p < recs[*r].count;
}

static int ready(void)
{
    if (!isopen) return seterr(1318, "The address database is not open");
    if (flag("PerClick")) return seterr(2002, "No credits are left for this transaction");
    return 0;
}

static int critmatch(int r)
{
    int i, k, any;
    if (!ncrit) return 0;
    for (i = 0; i < ncrit; i++) {
        for (any = 0, k = 0; k < recs[r].count && !any; k++)
            any = like(cell(recs[r].first + k, crit[i].tag), crit[i].value, !strcasecmp(crit[i].tag, "PCD"));
        if (!any) return 0;
    }
    return 1;
}

/* The records of a postcode become the hit list; returns their count. */
static int pchits(const char *pc)
{
    int r;
    nhit = 0;
    for (r = 0; r < nrec; r++)
        if (like(cell(recs[r].first, "PCD"), pc, 1)) hits[nhit++] = (Hit){ r, -1 };
    return nhit;
}

/* Whether a number in text meets the premise number num by its value: "0016" is 16, "116" is not. */
static int number(const char *text, const char *num)
{
    size_t n = strspn(num, "0123456789"), rest = strlen(num + n);
    const char *s;
    char *end;
    if (!n) return words(text, num);
    for (s = text; *s; s++)
        if (isdigit((unsigned char)*s) && (s == text || !isalnum((unsigned char)s[-1]))
            && strtol(s, &end, 10) == atol(num) && !strncasecmp(end, num + n, rest) && !isalnum((unsigned char)end[rest]))
            return 1;
    return 0;
}

/* How many of a point's premise parts stand in text. */
static int pinscore(int r, int p, const char *text)
{
    static const char *parts[] = { "SBN", "BNA", "NUM", "POB", "ORC" };
    int i, n = 0;
    for (i = 0; i < 5; i++)
        n += i == 2 ? number(text, cell(recs[r].first + p, "NUM")) : words(text, cell(recs[r].first + p, parts[i]));
    return n;
}

static void putnums(char *hs, char *rs, char *ds, int len, int h, int r, int d)
{
    putn(hs, len, h);
    putn(rs, len, r);
    putn(ds, len, d);
}

/* The address match behind MatchAddress, MatchAny and MatchNLPGAddress. */
static int match(const char *addr, int any, char *hs, char *rs, char *ds, int len)
{
    char t[1024], pc[16] = "", premise[256] = "";
    const char *street = "", *town = "";
    int cand[MAXROW], ncand = 0, best = 0, haspc, s = 0, e = 0, r, p, i, e2;
    int top = 0, rscore[MAXROW];
    putnums(hs, rs, ds, len, 0, -1, -1);
    if ((e2 = ready())) return e2;
    snprintf(t, sizeof t, "%s", addr);
    if ((haspc = findpc(t, pc, &s, &e))) memset(t + s, ' ', e - s);
    nhit = 0;
    for (r = 0; r < nrec; r++) {
        int f = recs[r].first;
        rscore[r] = 0;
        if (haspc) rscore[r] = like(cell(f, "PCD"), pc, 1);
        else if (!any) rscore[r] = words(t, cell(f, "STM")) && words(t, cell(f, "PTN"));
        else {
            static const char *tags[] = { "DST", "STM", "DDL", "DLO", "PTN" };
            for (i = 0; i < 5; i++) rscore[r] += words(t, cell(f, tags[i]));
            for (p = 0; p < recs[r].count; p++)
                if (pinscore(r, p, t) > 0) { rscore[r]++; break; }
        }
        if (rscore[r] > top) top = rscore[r];
    }
    for (r = 0; r < nrec; r++)
        if (top && rscore[r] == top) cand[ncand++] = r;
    if (!ncand) return seterr(100, "No address matches the input");
    for (i = 0; i < ncand; i++)
        for (p = 0; p < recs[cand[i]].count; p++)
            if (pinscore(cand[i], p, t) > best) best = pinscore(cand[i], p, t);
    for (i = 0; i < ncand; i++) {
        if (!best) hits[nhit++] = (Hit){ cand[i], -1 };
        else
            for (p = 0; p < recs[cand[i]].count; p++)
                if (pinscore(cand[i], p, t) == best) hits[nhit++] = (Hit){ cand[i], p };
    }
    for (i = 0; i < nhit; i++) {
        int f = recs[hits[i].rec].first, st = words(t, cell(f, "STM")), pr = hits[i].dp >= 0;
        score[i] = (haspc ? 40 : 0) + (st ? 30 : 0) + (pr ? 30 : 0);
        snprintf(status[i], sizeof status[i], "P%d T%d R%d", haspc, st, pr);
        if (st) street = cell(f, "STM");
        if (words(t, cell(f, "PTN"))) town = cell(f, "PTN");
    }
    s = *street ? (int)(strcasestr(t, street) - t) : haspc ? s : (int)strlen(t);
    snprintf(premise, sizeof premise, "%.*s", s, t);
    tidyend(premise);
    snprintf(parsed, sizeof parsed, "PREMISE=%s;STREET=%s;TOWN=%s;POSTCODE=%s", premise, street, town, pc);
    putnums(hs, rs, ds, len, nhit, 0, hits[0].dp);
    seterr(0, "");
    return best == 0 ? 2 : nhit == 1 ? 1 : 3;
}

/* The hit list becomes the one point whose tag holds value (and, with a postcode, of it). */
static int finddp(const char *pcd, const char *tag, const char *value, char *hs, char *rs, char *ds, int len)
{
    int r, p, e;
    putnums(hs, rs, ds, len, 0, -1, -1);
    if ((e = ready())) return e == 2002 ? e : 0;
    for (r = 0; r < nrec; r++)
        for (p = 0; p < recs[r].count; p++) {
            int row = recs[r].first + p;
            if ((!pcd || like(cell(row, "PCD"), pcd, 1)) && like(cell(row, tag), value, 0) && *value) {
                nhit = 1;
                hits[0] = (Hit){ r, p };
                putnums(hs, rs, ds, len, 1, 0, p);
                seterr(0, "");
                return 1;
            }
        }
    nhit = 0;
    seterr(100, "No delivery point has that key");
    return 0;
}

/* ---------------------------------------------------------------- open, close, registration */

short PC_Init(const char *file)
{
    char expiry[32];
    time_t now = time(NULL);
    struct tm tm = *localtime(&now), ex = { 0 };
    int code;
    if (isopen) return seterr(1301, "The address database is already open");
    code = ini_get(file, "Registration", "Expiry", expiry, sizeof expiry);
    if (code == 1102) return seterr(1102, "The control file does not exist");
    snprintf(ctlfile, sizeof ctlfile, "%s", file);
    ex.tm_year = atoi(expiry) / 10000 - 1900;
    ex.tm_mon = atoi(expiry) / 100 % 100 - 1;
    ex.tm_mday = atoi(expiry) % 100;
    ex.tm_hour = 12;
    tm.tm_hour = 0;
    if (difftime(mktime(&ex), mktime(&tm)) < 0) return seterr(1236, "The address data has expired");
    isopen = 1;
    if (!load()) {
        isopen = 0;
        return seterr(1311, "Failed to open the address data file");
    }
    nhit = ncrit = nnear = 0;
    memset(nsaved, 0, sizeof nsaved);
    if (difftime(mktime(&ex), mktime(&tm)) <= 30 * 86400.0) return seterr(1235, "The address data expires within 30 days");
    return seterr(0, "");
}

short PC_Close(void)
{
    if (!isopen) return seterr(1318, "The address database is not open");
    free(text);
    text = NULL;
    isopen = nhit = ncrit = nnear = 0;
    memset(nsaved, 0, sizeof nsaved);
    return seterr(0, "");
}

short PC_IsPAFOpen(void) { return isopen; }

short PC_GetLastErrMsg(char *buf, short len, char *num, short numlen)
{
    put(buf, len, lastmsg);
    putn(num, numlen, lasterr);
    return 0;
}

short PC_GetPAFDate(char *buf, short len) { put(buf, len, cv("Data", "Date")); return 0; }
short PC_GetVersion(char *buf, short len) { put(buf, len, "pcutils stand-in 1.0"); return 0; }
short PC_GetCustomerName(char *buf, short len) { put(buf, len, cv("Registration", "Customer")); return 0; }
short PC_GetContactName(char *buf, short len) { put(buf, len, cv("Registration", "Contact")); return 0; }
short PC_GetSerialNumber(char *buf, short len) { put(buf, len, cv("Registration", "Serial")); return 0; }
short PC_GetPCRestricted(char *buf, short len) { put(buf, len, cv("Registration", "Restricted")); return 0; }
short PC_GetMaxUsers(void) { return (short)atoi(cv("Registration", "MaxUsers")); }
int PC_GetExpiryDate(void) { return atoi(cv("Registration", "Expiry")); }
short PC_GetCurrentUsers(const char *file) { (void)file; return isopen; }
short PC_GetPremiseLevel(void) { return flag("PremiseLevel"); }
short PC_GetPostzonStatus(void) { return flag("Postzon"); }
short PC_GetGeoDataStatus(void) { return flag("GeoData"); }
short PC_GetExportStatus(void) { return flag("Export"); }
short PC_GetBatchStatus(void) { return flag("Batch"); }
short PC_IsNLPG(void) { return flag("NLPG"); }
short PC_IsPCGrids(void) { return flag("PCGrids"); }
short PC_GetMaxTime(void) { return (short)atoi(cv("Options", "MaxTime")); }
short PC_MatchAbort(void) { return 0; }

short PC_GetUserInits(char *buf, short len, const char *file)
{
    return (short)ini_get(file, "Registration", "UserInits", buf, len);
}

static short fileflag(const char *file, const char *key)
{
    char v[16];
    return ini_get(file, "Options", key, v, sizeof v) == 0 && atoi(v) == 1;
}

short PC_IsNLPGFile(const char *file) { return fileflag(file, "NLPG"); }
short PC_IsPCGridsFile(const char *file) { return fileflag(file, "PCGrids"); }
short PC_IsPCUpdateFile(const char *file) { return fileflag(file, "PCUpdate"); }

/* ---------------------------------------------------------------- searching */

/* The tag of a search field "TAG_L"; TWN, the town, searches the post town. */
static int fieldtag(const char *field, char *tag)
{
    size_t n = strlen(field);
    if (n < 3 || strcasecmp(field + n - 2, "_L")) return 0;
    snprintf(tag, 16, "%.*s", (int)(n - 2), field);
    if (!strcasecmp(tag, "TWN")) strcpy(tag, "PTN");
    return col(tag) >= 0;
}

int PC_BasicSearch(const char *field, const char *value)
{
    char tag[16];
    int e, r, n = 0;
    if ((e = ready())) return e;
    if (!fieldtag(field, tag) || ncrit >= 32) return seterr(1104, "Unknown search field"), 0;
    snprintf(crit[ncrit].tag, sizeof crit[ncrit].tag, "%s", tag);
    snprintf(crit[ncrit++].value, sizeof crit[0].value, "%s", value);
    for (r = 0; r < nrec; r++) n += critmatch(r);
    return n;
}

int PC_BasicConnect(void)
{
    int e, r;
    if ((e = ready())) return e;
    nhit = 0;
    for (r = 0; r < nrec; r++)
        if (critmatch(r)) hits[nhit++] = (Hit){ r, -1 };
    return nhit;
}

short PC_BasicClear(const char *field)
{
    char tag[16];
    int i, k = 0;
    if (!fieldtag(field, tag)) return seterr(1104, "Unknown search field");
    for (i = 0; i < ncrit; i++)
        if (strcasecmp(tag, crit[i].tag)) crit[k++] = crit[i];
    ncrit = k;
    return 0;
}

short PC_ClearAll(void)
{
    ncrit = nhit = 0;
    return 0;
}

short PC_SaveConnectList(short n)
{
    if (n < 0 || n >= MAXLIST) return seterr(1109, "No such list");
    memcpy(saved[n], hits, sizeof hits);
    nsaved[n] = nhit;
    return 0;
}

short PC_RestoreConnectList(short n)
{
    if (n < 0 || n >= MAXLIST) return seterr(1109, "No such list");
    memcpy(hits, saved[n], sizeof hits);
    nhit = nsaved[n];
    return 0;
}

short PC_GetPostcode(const char *in, char *pos, short poslen, char *pc, short pclen, char *err, short errlen)
{
    char found[16];
    int s, e;
    if (!findpc(in, found, &s, &e)) {
        putn(pos, poslen, 0);
        put(pc, pclen, "");
        put(err, errlen, "No postcode found");
        return 110;
    }
    putn(pos, poslen, s + 1);
    put(pc, pclen, found);
    put(err, errlen, "");
    return 0;
}

short PC_RapidAddress(const char *addr, char *hs, char *rs, char *ds, short numlen, char *pcd, short pcdlen, char *prem, short premlen)
{
    char pc[16], before[256];
    int s, e, i, p, best = 0;
    putnums(hs, rs, ds, numlen, 0, 0, -1);
    put(pcd, pcdlen, "");
    put(prem, premlen, "");
    if ((e = ready())) return e;
    if (!findpc(addr, pc, &s, &e)) return seterr(110, "No postcode found");
    put(pcd, pcdlen, pc);
    snprintf(before, sizeof before, "%.*s", s, addr);
    tidyend(before);
    put(prem, premlen, before);
    if (!pchits(pc)) {
        char msg[64];
        snprintf(msg, sizeof msg, "Postcode %s not found", pc);
        return seterr(100, msg);
    }
    putn(hs, numlen, nhit);
    for (i = 0; i < nhit && *before; i++)
        for (p = 0; p < recs[hits[i].rec].count; p++)
            if (pinscore(hits[i].rec, p, before) > best) {
                best = pinscore(hits[i].rec, p, before);
                putn(rs, numlen, i);
                putn(ds, numlen, p);
            }
    return seterr(0, "");
}

short PC_MatchAddress(const char *addr, char *hs, char *rs, char *ds, short numlen)
{
    return match(addr, 0, hs, rs, ds, numlen);
}

short PC_MatchAny(const char *addr, char *hs, char *rs, char *ds, short numlen)
{
    return match(addr, 1, hs, rs, ds, numlen);
}

short PC_GetMatchScore(int recno) { return recno >= 0 && recno < nhit ? score[recno] : 0; }

short PC_GetMatchStatusNumber(int recno, char *buf, short len)
{
    if (recno < 0 || recno >= nhit) return seterr(1105, "No such hit");
    put(buf, len, status[recno]);
    return 0;
}

short PC_GetParsedAddr(char *buf, short len)
{
    put(buf, len, parsed);
    return 0;
}

short PC_FindAddressKey(const char *pcd, const char *dps, char *hs, char *rs, char *ds, short numlen)
{
    return finddp(pcd, "DPX", dps, hs, rs, ds, numlen);
}

short PC_FindDeliveryPointP(const char *pcd, const char *dps, char *hs, char *rs, char *ds, short numlen)
{
    return finddp(pcd, "DPX", dps, hs, rs, ds, numlen);
}

short PC_FindDeliveryPointC(const char *udprn, char *hs, char *rs, char *ds, short numlen)
{
    return finddp(NULL, "URN", udprn, hs, rs, ds, numlen);
}

short PC_FindDeliveryPointL(int udprn, char *hs, char *rs, char *ds, short numlen)
{
    char t[16];
    sprintf(t, "%d", udprn);
    return finddp(NULL, "URN", t, hs, rs, ds, numlen);
}

int PC_CountDP(int recno, int count)
{
    int n = 0, i;
    for (i = recno; i < recno + count && i < nhit; i++)
        if (i >= 0) n += recs[hits[i].rec].count;
    return n;
}

int PC_CountAnyDP(int recno, int count, short which)
{
    int n = 0, i;
    for (i = recno; i < recno + count && i < nhit; i++)
        if (i >= 0) n += which && hits[i].dp >= 0 ? 1 : recs[hits[i].rec].count;
    return n;
}

/* ---------------------------------------------------------------- output settings and text */

short PC_SetLanguage(char c)
{
    if (c != 'E' && c != 'W') return seterr(1105, "Language must be E or W");
    language = c;
    return 0;
}

char PC_GetLanguage(void) { return language; }

short PC_SetLetterCase(char c)
{
    if (c != 'U' && c != 'M') return seterr(1105, "Letter case must be U or M");
    lettercase = c;
    return 0;
}

char PC_GetLetterCase(void) { return lettercase; }
short PC_SetAddressLayout(char c) { layout = c; return 0; }
short PC_SetAddressFormat(char c) { format = c; return 0; }

short PC_SetAddrLineDets(short n, const char *tags)
{
    if (n < 0 || n >= MAXLINE) return seterr(1105, "No such address line");
    snprintf(linedets[n], sizeof linedets[n], "%s", tags ? tags : "");
    return 0;
}

/* Appends s at n within len; returns the new length, past len when cut. */
static int append(char *out, int len, int n, const char *s)
{
    if (n < len) snprintf(out + n, len - n, "%s", s);
    return n + (int)strlen(s);
}

/* Spaces trimmed and collapsed. */
static void tidytext(char *s)
{
    char *o = s, *i;
    for (i = s; *i; i++)
        if (*i != ' ' || (o > s && o[-1] != ' ')) *o++ = *i;
    *o = 0;
    trim(s);
}

/* A tag's value, with the caller's number, premise and organisation (user) in NUM, BNA and ORC,
 * and premise text tidied when premise tidy is on. */
static void field(int r, int p, const char *tag, const char **user, char *out, int len)
{
    static const char *usertags[] = { "NUM", "BNA", "ORC" };
    char t[4];
    int i;
    value(r, p, tag, out, len);
    for (i = 0; user && i < 3; i++)
        if (!strncasecmp(tag, usertags[i], 3)) {
            snprintf(out, len, "%s", user[i] ? user[i] : "");
            applycase(out, tag);
        }
    snprintf(t, sizeof t, "%.3s", tag);
    if (tidy == 'Y' && strcasestr("ORC ORD SBN BNA POB NUM", t)) tidytext(out);
}

/* The fixed format: one line per set line, the values of its tags joined by a space. */
static int formatted(int r, int p, const char **user, char *out, int len)
{
    int last = -1, i, n = 0;
    for (i = 0; i < MAXLINE; i++)
        if (linedets[i][0]) last = i;
    out[0] = 0;
    for (i = 0; i <= last; i++) {
        char dets[128], *tag, *save, v[256];
        int first = 1;
        snprintf(dets, sizeof dets, "%s", linedets[i]);
        if (i) n = append(out, len, n, "\r\n");
        for (tag = strtok_r(dets, " ", &save); tag; tag = strtok_r(NULL, " ", &save)) {
            field(r, p, tag, user, v, sizeof v);
            if (!*v) continue;
            if (!first) n = append(out, len, n, " ");
            n = append(out, len, n, v);
            first = 0;
        }
    }
    return n < len ? n : len - 1;
}

short PC_GetDataFormatted(int recno, short dpno, char *buf, short len)
{
    int r, p;
    put(buf, len, "");
    if (!point(recno, dpno, &r, &p)) return seterr(1105, "No such hit or delivery point"), 0;
    return (short)formatted(r, p, NULL, buf, len);
}

short PC_GetTag(int recno, short dpno, const char *tag, char *buf, short len)
{
    int r, p;
    put(buf, len, "");
    if (!strcmp(tag, "dpx:")) {
        if (recno < 0 || recno >= nhit) return 0;
        if (hits[recno].dp < 0) return 0;
        put(buf, len, cell(recs[hits[recno].rec].first + hits[recno].dp, "DPX"));
        return (short)strlen(buf);
    }
    if (!point(recno, dpno, &r, &p)) return seterr(1105, "No such hit or delivery point"), 0;
    value(r, p, tag, buf, len);
    return (short)strlen(buf);
}

/* ---------------------------------------------------------------- postcode update */

short PC_PCUpdate(const char *pc, const char *dps, char *newpc, short newpclen, char *newdps, short newdpslen, char *dates, short dateslen)
{
    int i, e;
    put(newpc, newpclen, "");
    put(newdps, newdpslen, dps);
    put(dates, dateslen, "");
    if ((e = ready())) return e;
    for (i = 0; i < nrecode; i++)
        if (like(recodes[i][0], pc, 1)) {
            put(newpc, newpclen, recodes[i][1]);
            put(dates, dateslen, recodes[i][2]);
            return 3;
        }
    for (i = 0; i < nrec; i++)
        if (like(cell(recs[i].first, "PCD"), pc, 1)) {
            put(newpc, newpclen, cell(recs[i].first, "PCD"));
            return 1;
        }
    return seterr(100, "Postcode not found");
}

/* ---------------------------------------------------------------- radius search */

static double coord(int r, const char *metres, const char *tens)
{
    const char *m = cell(recs[r].first, metres);
    return *m ? atof(m) : atof(cell(recs[r].first, tens)) * 10;
}

static int inlist(short n, int r)
{
    int i;
    if (n < 0) return 1;
    if (n >= MAXLIST) return 0;
    for (i = 0; i < nsaved[n]; i++)
        if (saved[n][i].rec == r) return 1;
    return 0;
}

static int nearer(const void *a, const void *b)
{
    const Near *x = a, *y = b;
    return x->dist < y->dist ? -1 : x->dist > y->dist ? 1 : x->rec - y->rec;
}

static int radius(double radius, short order, unsigned *numprems, int mainland, int grids, double x, double y, short connect)
{
    int r, i, e;
    *numprems = 0;
    if ((e = ready())) return e;
    nnear = 0;
    nearRadius = radius;
    for (r = 0; r < nrec; r++) {
        double d;
        if (!inlist(connect, r)) continue;
        if (grids) {
            if (mainland == !strncasecmp(cell(recs[r].first, "PCD"), "BT", 2)) continue;
            d = hypot(coord(r, "GME", "GRE") - x, coord(r, "GMN", "GRN") - y);
        } else {
            double la1 = x * M_PI / 180, la2 = atof(cell(recs[r].first, "LTE")) * M_PI / 180;
            double dla = la2 - la1, dlo = (atof(cell(recs[r].first, "LGE")) - y) * M_PI / 180;
            double h = sin(dla / 2) * sin(dla / 2) + cos(la1) * cos(la2) * sin(dlo / 2) * sin(dlo / 2);
            d = 2 * 6371000.0 * asin(sqrt(h));
        }
        if (d <= radius) nears[nnear++] = (Near){ r, d };
    }
    qsort(nears, nnear, sizeof *nears, nearer);
    for (i = 0; order && i < nnear / 2; i++) {
        Near t = nears[i];
        nears[i] = nears[nnear - 1 - i];
        nears[nnear - 1 - i] = t;
    }
    for (i = 0; i < nnear; i++) *numprems += recs[nears[i].rec].count;
    seterr(0, "");
    return nnear;
}

int PC_SearchRadiusFromGrids(double e, double n, double r, short order, unsigned *numprems, int mainland, short connect)
{
    return radius(r, order, numprems, mainland != 0, 1, e, n, connect);
}

int PC_SearchRadiusFromLatLong(double lat, double lon, double r, short order, unsigned *numprems, short connect)
{
    return radius(r, order, numprems, 0, 0, lat, lon, connect);
}

/* The place in the last radius result: premno >= 0 a premise from 0, premno < 0 a record from 1. */
static int nearplace(int premno, int *k, int *p)
{
    if (premno < 0) {
        *k = -premno - 1;
        *p = 0;
        return *k < nnear;
    }
    for (*k = 0; *k < nnear; (*k)++) {
        if (premno < recs[nears[*k].rec].count) {
            *p = premno;
            return 1;
        }
        premno -= recs[nears[*k].rec].count;
    }
    return 0;
}

short PC_GetPremRadiusInfo(int premno, int *udprn, short *dpno, double *distance)
{
    int k, p;
    *udprn = 0;
    *dpno = 0;
    *distance = 0;
    if (!nearplace(premno, &k, &p)) return seterr(1105, "No such place in the radius result");
    *udprn = atoi(cell(recs[nears[k].rec].first, "URN"));
    *dpno = (short)p;
    *distance = nears[k].dist;
    return 0;
}

/* ---------------------------------------------------------------- control values and settings */

/* Writes key=value into group; with create, a missing group or key is added, else it is
 * 1110 or 1111. */
static int ini_set(const char *file, const char *group, const char *key, const char *value, int create)
{
    char *in = readall(file), *line, *next, *out;
    int ingroup = 0, hasgroup = 0, done = 0, n = 0;
    FILE *f;
    if (!in) return 1102;
    out = malloc(strlen(in) + strlen(group) + strlen(key) + strlen(value) + 16);
    for (line = in; *line; line = next) {
        char name[512];
        size_t len = strcspn(line, "\n");
        next = line + len + (line[len] == '\n');
        snprintf(name, sizeof name, "%.*s", (int)len, line);
        trim(name);
        if (name[0] == '[') {
            if (ingroup && !done && create) n += sprintf(out + n, "%s=%s\n", key, value), done = 1;
            name[strcspn(name, "]")] = 0;
            ingroup = !strcasecmp(name + 1, group);
            hasgroup |= ingroup;
        } else if (ingroup && !done && strchr(name, '=')) {
            *strchr(name, '=') = 0;
            trim(name);
            if (!strcasecmp(name, key)) {
                n += sprintf(out + n, "%s=%s\n", key, value);
                done = 1;
                continue;
            }
        }
        memcpy(out + n, line, next - line);
        n += (int)(next - line);
    }
    if (!done && create) {
        if (n && out[n - 1] != '\n') out[n++] = '\n';
        if (!hasgroup) n += sprintf(out + n, "[%s]\n", group);
        n += sprintf(out + n, "%s=%s\n", key, value);
        done = 1;
    }
    if (done && (f = fopen(file, "wb"))) {
        fwrite(out, 1, n, f);
        fclose(f);
    }
    free(in);
    free(out);
    return done ? 0 : hasgroup ? 1111 : 1110;
}

short PC_GetCtlValue(const char *file, const char *group, const char *key, char *buf, short len)
{
    return (short)ini_get(file, group, key, buf, len);
}

short PC_SetCtlValue(const char *file, const char *group, const char *key, const char *value)
{
    return (short)ini_set(file, group, key, value, 0);
}

short PC_SaveAddressSpec(void)
{
    static const char *names[] = { "Language", "LetterCase", "Layout", "Format", "PremiseTidy" };
    const char chars[] = { language, lettercase, layout, format, tidy };
    char key[16], v[2] = "", saved[4];
    int i;
    if (!isopen) return seterr(1318, "The address database is not open");
    for (i = 0; i < 5; i++) {
        v[0] = chars[i];
        ini_set(ctlfile, "Address", names[i], v, 1);
    }
    ini_set(ctlfile, "Address", "Separator", separator, 1);
    /* every set line, and every saved line that is now clear */
    for (i = 0; i < MAXLINE; i++) {
        sprintf(key, "Line%d", i);
        if (linedets[i][0] || ini_get(ctlfile, "Address", key, saved, sizeof saved) == 0) ini_set(ctlfile, "Address", key, linedets[i], 1);
    }
    return 0;
}

short PC_SetAddressSep(const char *sep)
{
    snprintf(separator, sizeof separator, "%s", sep);
    return 0;
}

short PC_GetAddressSep(char *buf, short len) { put(buf, len, separator); return 0; }
char PC_GetAddressFormat(void) { return format; }

short PC_GetAddressLayout(char *buf, short len)
{
    char out[MAXLINE * 130];
    int i, last = -1, n = sprintf(out, "%c", layout);
    for (i = 0; i < MAXLINE; i++)
        if (linedets[i][0]) last = i;
    for (i = 0; i <= last; i++) n += sprintf(out + n, "\r\n%s", linedets[i]);
    put(buf, len, out);
    return 0;
}

short PC_GetAddrLineDets(short n, char *buf, short len)
{
    if (n < 0 || n >= MAXLINE) return seterr(1105, "No such address line");
    put(buf, len, linedets[n]);
    return 0;
}

short PC_SetPremiseTidy(char c)
{
    if (c != 'Y' && c != 'N') return seterr(1105, "Premise tidy must be Y or N");
    tidy = c;
    return 0;
}

char PC_GetPremiseTidy(void) { return tidy; }

/* ---------------------------------------------------------------- address and premise text */

static int join(char *out, int len, int n, const char *v)
{
    if (!*v) return n;
    if (n) n = append(out, len, n, separator);
    return append(out, len, n, v);
}

/* The premise of a point: organisation, department, sub-building, building, PO box, number. */
static int premtext(int r, int p, const char **user, char *out, int len)
{
    static const char *tags[] = { "ORC", "ORD", "SBN", "BNA", "POB", "NUM" };
    char v[256];
    int i, n = 0;
    out[0] = 0;
    for (i = 0; i < 6; i++) {
        field(r, p, tags[i], user, v, sizeof v);
        n = join(out, len, n, v);
    }
    return n;
}

/* The postal address of a point; the number stands before the first thoroughfare. */
static void addresstext(int r, int p, int withpremise, const char **user, char *out, int len)
{
    static const char *tags[] = { "ORC", "ORD", "SBN", "BNA", "POB", "DST", "STM", "DDL", "DLO", "PTN", "PCD" };
    char v[256], num[64] = "", t[320];
    int i, n = 0;
    out[0] = 0;
    if (withpremise) field(r, p, "NUM", user, num, sizeof num);
    for (i = withpremise ? 0 : 5; i < 11; i++) {
        field(r, p, tags[i], user, v, sizeof v);
        if (*num && i >= 5 && (*v || i == 7)) {
            snprintf(t, sizeof t, "%s%s%s", num, *v && i < 7 ? " " : "", i < 7 ? v : "");
            n = join(out, len, n, t);
            num[0] = 0;
            if (i < 7) continue;
        }
        n = join(out, len, n, v);
    }
}

static short addressof(int recno, short dpno, int withpremise, const char **user, char *buf, short len)
{
    int r, p;
    put(buf, len, "");
    if (!point(recno, dpno, &r, &p)) return seterr(1105, "No such hit or delivery point");
    addresstext(r, p, withpremise, user, buf, len);
    return 0;
}

short PC_GetAddress(int recno, short dpno, char *buf, short len)
{
    return addressof(recno, dpno, 1, NULL, buf, len);
}

short PC_GetUserAddress(int recno, short dpno, char *buf, short len, const char *num, const char *prem, const char *org)
{
    const char *user[] = { num, prem, org };
    return addressof(recno, dpno, 1, user, buf, len);
}

short PC_GetThorough(int recno, short dpno, char *buf, short len)
{
    return addressof(recno, dpno, 0, NULL, buf, len);
}

short PC_GetUserDataFormatted(int recno, short dpno, char *buf, short len, const char *num, const char *prem, const char *org)
{
    const char *user[] = { num, prem, org };
    int r, p;
    put(buf, len, "");
    if (!point(recno, dpno, &r, &p)) return seterr(1105, "No such hit or delivery point"), 0;
    return (short)formatted(r, p, user, buf, len);
}

short PC_GetPremise(int recno, short dpno, char *buf, short len, char *sort, short sortlen, char *dps, short dpslen)
{
    char names[512], v[256];
    int r, p, row;
    put(buf, len, "");
    put(sort, sortlen, "");
    put(dps, dpslen, "");
    if (!point(recno, dpno, &r, &p)) return seterr(1105, "No such hit or delivery point");
    row = recs[r].first + p;
    premtext(r, p, NULL, buf, len);
    snprintf(names, sizeof names, "%06d %s %s %s", atoi(cell(row, "NUM")), cell(row, "BNA"), cell(row, "SBN"), cell(row, "ORC"));
    tidytext(names);
    put(sort, sortlen, names);
    value(r, p, "DPX", v, sizeof v);
    put(dps, dpslen, v);
    return 0;
}

/* The premises of record r, one a line, appended at n. */
static int premlines(int r, char *out, int len, int n)
{
    char v[512];
    int p;
    for (p = 0; p < recs[r].count; p++) {
        premtext(r, p, NULL, v, sizeof v);
        if (n) n = append(out, len, n, "\r\n");
        n = append(out, len, n, v);
    }
    return n;
}

short PC_GetPremsFormatted(int recno, char *buf, short len)
{
    if (recno < 0 || recno >= nhit) return put(buf, len, ""), seterr(1105, "No such hit");
    put(buf, len, "");
    premlines(hits[recno].rec, buf, len, 0);
    return 0;
}

/* which 0: the hit's record; 1: every record of its postcode; 2: of its street and post town. */
static short premsfor(int recno, int which, char *title, short titlelen, char *prems, int premslen)
{
    static const char *keys[][2] = { { "PCD", "PCD" }, { "PCD", "PCD" }, { "STM", "PTN" } };
    char t[512], v[256];
    int r, f, k, n = 0;
    put(title, titlelen, "");
    put(prems, premslen, "");
    if (recno < 0 || recno >= nhit) return seterr(1105, "No such hit");
    r = hits[recno].rec;
    f = recs[r].first;
    t[0] = 0;
    value(r, 0, "DST", v, sizeof v);
    n = join(t, sizeof t, 0, v);
    value(r, 0, "STM", v, sizeof v);
    n = join(t, sizeof t, n, v);
    value(r, 0, "PCD", v, sizeof v);
    join(t, sizeof t, n, v);
    put(title, titlelen, t);
    for (n = 0, k = 0; k < nrec; k++)
        if (which ? !strcmp(cell(recs[k].first, keys[which][0]), cell(f, keys[which][0]))
                        && !strcmp(cell(recs[k].first, keys[which][1]), cell(f, keys[which][1]))
                  : k == r)
            n = premlines(k, prems, premslen, n);
    return 0;
}

short PC_GetPremsForPCR(int recno, char *title, short titlelen, char *prems, int premslen)
{
    return premsfor(recno, 0, title, titlelen, prems, premslen);
}

short PC_GetPremsForPC(int recno, char *title, short titlelen, char *prems, int premslen)
{
    return premsfor(recno, 1, title, titlelen, prems, premslen);
}

short PC_GetPremsForStr(int recno, char *title, short titlelen, char *prems, int premslen)
{
    return premsfor(recno, 2, title, titlelen, prems, premslen);
}

/* "TAG=value" for each of the tags, joined by ";". */
static short tagtext(int recno, short dpno, const char *tags, char *buf, short len)
{
    char tag[4], v[256], item[300];
    int r, p, n = 0;
    put(buf, len, "");
    if (!point(recno, dpno, &r, &p)) return seterr(1105, "No such hit or delivery point");
    for (; *tags; tags += 3) {
        snprintf(tag, sizeof tag, "%.3s", tags);
        value(r, p, tag, v, sizeof v);
        snprintf(item, sizeof item, "%s%s=%s", n ? ";" : "", tag, v);
        n = append(buf, len, n, item);
    }
    return 0;
}

short PC_GetPostzon(int recno, short dpno, char *buf, short len) { return tagtext(recno, dpno, "GREGRNSGESGNWCDNHSPCG", buf, len); }
short PC_GetGeoData(int recno, short dpno, char *buf, short len) { return tagtext(recno, dpno, "LTOLGOLTELGEGMEGMN", buf, len); }
short PC_GetOther(int recno, short dpno, char *buf, short len) { return tagtext(recno, dpno, "CATSCD", buf, len); }

/* ---------------------------------------------------------------- NLPG */

short PC_GetNLPGFields(int recno, short dpno, char *saon, short saonlen, char *paon, short paonlen, char *street, short streetlen,
                       char *locality, short localitylen, char *town, short townlen, char *county, short countylen,
                       char *posttown, short posttownlen, char *postcode, short postcodelen)
{
    char a[520], b[256];
    int r, p;
    char *bufs[] = { saon, paon, street, locality, town, county, posttown, postcode };
    short lens[] = { saonlen, paonlen, streetlen, localitylen, townlen, countylen, posttownlen, postcodelen };
    const char *tags[] = { "SBN", "", "STM", "DLO", "PTN", "CCN", "PTN", "PCD" };
    int i;
    for (i = 0; i < 8; i++) put(bufs[i], lens[i], "");
    if (!point(recno, dpno, &r, &p)) return seterr(1105, "No such hit or delivery point");
    for (i = 0; i < 8; i++) {
        value(r, p, tags[i], a, sizeof a);
        put(bufs[i], lens[i], a);
    }
    value(r, p, "BNA", a, sizeof a);
    value(r, p, "NUM", b, sizeof b);
    snprintf(a + strlen(a), sizeof a - strlen(a), "%s%s", *a && *b ? " " : "", b);
    put(paon, paonlen, a);
    return 0;
}

short PC_MatchNLPGAddress(const char *saon, const char *paon, const char *street, const char *locality, const char *town,
                          const char *county, const char *posttown, const char *postcode, char *hs, char *rs, char *ds, short numlen)
{
    const char *parts[] = { saon, paon, street, locality, town, county, posttown, postcode };
    char text[1024] = "";
    int i;
    for (i = 0; i < 8; i++)
        if (parts[i] && *parts[i]) snprintf(text + strlen(text), sizeof text - strlen(text), "%s%s", *text ? ", " : "", parts[i]);
    return match(text, 0, hs, rs, ds, numlen);
}

/* ---------------------------------------------------------------- credits: the stand-in holds none */

short PC_IsPerClick(void) { return flag("PerClick"); }
unsigned PC_GetCredits(void) { return 0; }

short PC_SetCredits(const char *credits, const char *issued, const char *expires, const char *hash)
{
    (void)credits, (void)issued, (void)expires, (void)hash;
    return seterr(1229, "The credit pack can't be verified");
}

const char *PC_GetCreditPackStatus(void) { return "No credit pack is loaded"; }

/* ---------------------------------------------------------------- text helpers */

short PC_DoCase(char *data, const char *tag)
{
    applycase(data, tag);
    return 0;
}

short PC_IsNumericPremise(const char *data, short len)
{
    char s[64];
    const char *c = s;
    int part;
    snprintf(s, sizeof s, "%.*s", len < 0 ? 0 : len, data);
    for (part = 0; part < 2; part++) {
        if (!isdigit((unsigned char)*c)) return 0;
        while (isdigit((unsigned char)*c)) c++;
        if (isalpha((unsigned char)*c)) c++;
        if (*c != '-') break;
        c++;
    }
    return *c == 0;
}

/* ---------------------------------------------------------------- radius listing */

short PC_GetPremsForRadiusCount(char *title, short titlelen, char *buf, unsigned buflen, int start, int count)
{
    char t[200], a[1024];
    unsigned prems = 0;
    int i, k, p, n = 0;
    for (i = 0; i < nnear; i++) prems += recs[nears[i].rec].count;
    snprintf(t, sizeof t, "%d records, %u premises within %.0f metres", nnear, prems, nearRadius);
    put(title, titlelen, t);
    put(buf, (int)buflen, "");
    if (start < 0 || start >= (int)prems) return seterr(1105, "No such place in the radius result");
    for (i = start; i < start + count && nearplace(i, &k, &p); i++) {
        addresstext(nears[k].rec, p, 1, NULL, a, sizeof a);
        snprintf(t, sizeof t, "%s%.2f ", n ? "\r\n" : "", nears[k].dist);
        n = append(buf, (int)buflen, n, t);
        n = append(buf, (int)buflen, n, a);
    }
    return 0;
}
