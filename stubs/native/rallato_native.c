/* Stand-in for the product's native DLLs (Rallato32.dll, RallatoDb32.dll, RallatoBmDb.dll,
 * RallatoUtils.dll, insemp.dll, bridato.dll, a few user32.dll and winspool.drv calls). Profile and INF settings are real files (PELNERO.INI and PELNERO.INF
 * in $PELNERO_HOME, else this library's folder) read and written by the Windows profile-string rules.
 * Sign-in, the pickers and the biometric reader belong to the host and a device: they answer as
 * described at each function. */
#define _GNU_SOURCE
#include <ctype.h>
#include <dirent.h>
#include <stdarg.h>
#include <dlfcn.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>

#define MAX_LINES 4096
#define LINE_LEN 2048

static void settings_path(const char *file, char *out, size_t size)
{
    const char *home = getenv("PELNERO_HOME");
    char dir[PATH_MAX] = ".";
    Dl_info info;
    if (home && *home)
        snprintf(dir, sizeof dir, "%s", home);
    else if (dladdr((void *)settings_path, &info) && info.dli_fname) {
        snprintf(dir, sizeof dir, "%s", info.dli_fname);
        char *slash = strrchr(dir, '/');
        if (slash) *slash = 0; else strcpy(dir, ".");
    }
    snprintf(out, size, "%s/%s", dir, file);
}

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = 0;
    return s;
}

static int read_lines(const char *path, char lines[][LINE_LEN])
{
    int n = 0;
    FILE *f = fopen(path, "r");
    if (!f) return 0;
    while (n < MAX_LINES && fgets(lines[n], LINE_LEN, f)) {
        lines[n][strcspn(lines[n], "\r\n")] = 0;
        n++;
    }
    fclose(f);
    return n;
}

/* Is line a "[section]" header; if so, is it the named one. */
static int is_section(const char *line, const char *section, int *match)
{
    char buf[LINE_LEN], *s;
    snprintf(buf, sizeof buf, "%s", line);
    s = trim(buf);
    if (*s != '[') return 0;
    s++;
    char *close = strchr(s, ']');
    if (close) *close = 0;
    *match = section && strcasecmp(trim(s), section) == 0;
    return 1;
}

/* If line is "key=value" for the named key, copies the value and returns 1. */
static int key_value(const char *line, const char *key, char *value, size_t size)
{
    char buf[LINE_LEN];
    snprintf(buf, sizeof buf, "%s", line);
    char *eq = strchr(buf, '=');
    if (!eq) return 0;
    *eq = 0;
    if (strcasecmp(trim(buf), key) != 0) return 0;
    char *v = trim(eq + 1);
    size_t len = strlen(v);
    if (len >= 2 && (v[0] == '"' || v[0] == '\'') && v[len - 1] == v[0]) {
        v[len - 1] = 0;
        v++;
    }
    snprintf(value, size, "%s", v);
    return 1;
}

static int profile_lookup(const char *file, const char *section, const char *key, char *value, size_t size)
{
    static char lines[MAX_LINES][LINE_LEN];
    char path[PATH_MAX];
    int in_section = 0, match, n, i;
    settings_path(file, path, sizeof path);
    n = read_lines(path, lines);
    for (i = 0; i < n; i++) {
        if (is_section(lines[i], section, &match))
            in_section = match;
        else if (in_section && key_value(lines[i], key, value, size))
            return 1;
    }
    return 0;
}

/* GetPrivateProfileString: the value, else the default less its trailing blanks, cut to size-1;
 * returns the number of characters copied. */
static int profile_get_string(const char *file, const char *section, const char *key,
                              const char *def, char *out, int size)
{
    char value[LINE_LEN];
    if (!out || size <= 0) return 0;
    if (!section || !key || !profile_lookup(file, section, key, value, sizeof value)) {
        snprintf(value, sizeof value, "%s", def ? def : "");
        size_t len = strlen(value);
        while (len > 0 && isspace((unsigned char)value[len - 1])) value[--len] = 0;
    }
    snprintf(out, size, "%s", value);
    return (int)strlen(out);
}

/* GetPrivateProfileInt: the leading number of the value (0 if none), else the default. */
static int profile_get_int(const char *file, const char *section, const char *key, int def)
{
    char value[LINE_LEN];
    if (!section || !key || !profile_lookup(file, section, key, value, sizeof value))
        return def;
    return (int)strtol(value, NULL, 10);
}

/* WritePrivateProfileString: sets the key, adding the section and the file as needed; a NULL key
 * removes the section, a NULL value removes the key. Returns 1, or 0 if the file cannot be written. */
static int profile_write(const char *file, const char *section, const char *key, const char *value)
{
    static char lines[MAX_LINES][LINE_LEN];
    char path[PATH_MAX], temp[PATH_MAX + 32], dummy[LINE_LEN];
    int n, i, in_section = 0, match, found_section = 0, written = 0;
    FILE *f;
    if (!section) return 0;
    settings_path(file, path, sizeof path);
    n = read_lines(path, lines);
    /* Written beside the file and renamed over it, so a reader never sees half a file. */
    snprintf(temp, sizeof temp, "%s.%d.tmp", path, (int)getpid());
    f = fopen(temp, "w");
    if (!f) return 0;
    for (i = 0; i < n; i++) {
        if (is_section(lines[i], section, &match)) {
            if (in_section && !written && key && value) {
                fprintf(f, "%s=%s\n", key, value);
                written = 1;
            }
            in_section = match;
            if (match) found_section = 1;
            if (match && !key) continue;
        } else if (in_section) {
            if (!key) continue;
            if (key_value(lines[i], key, dummy, sizeof dummy)) {
                if (value && !written) fprintf(f, "%s=%s\n", key, value);
                written = 1;
                continue;
            }
        }
        fprintf(f, "%s\n", lines[i]);
    }
    if (key && value && !written) {
        if (!found_section) fprintf(f, "[%s]\n", section);
        fprintf(f, "%s=%s\n", key, value);
    }
    fclose(f);
    return rename(temp, path) == 0;
}

static int profile_write_int(const char *file, const char *section, const char *key, int value)
{
    char buf[32];
    snprintf(buf, sizeof buf, "%d", value);
    return profile_write(file, section, key, buf);
}

#define INI "PELNERO.INI"
#define INF "PELNERO.INF"

/* ---- Rallato32.dll: PELNERO.INI ---- */
int RALLATO_GetPrivateProfileString(const char *section, const char *key, const char *def,
                                    char *out, int size, const char *profile)
{ return profile_get_string(INI, section, key, def, out, size); }

int RALLATO_GetPrivateProfileInt(const char *section, const char *key, int def, const char *profile)
{ return profile_get_int(INI, section, key, def); }

int RALLATO_WritePrivateProfileString(const char *section, const char *key, const char *value, const char *profile)
{ return profile_write(INI, section, key, value); }

int RALLATO_WritePrivateProfileInt(const char *section, const char *key, int value, const char *profile)
{ return profile_write_int(INI, section, key, value); }

int RALLATO_GetPelneroDbPath(char *out, int size)
{ return profile_get_string(INI, "General", "DBPath", "", out, size); }

int RALLATO_GetExportPath(char *out, int size)
{ return profile_get_string(INI, "General", "ExportPath", "", out, size); }

/* ---- Rallato32.dll: the INF file ---- */
int RALLATO_GetPrivateInfString(const char *section, const char *key, const char *def, char *out, int size)
{ return profile_get_string(INF, section, key, def, out, size); }

int RALLATO_GetPrivateInfInt(const char *section, const char *key, int def)
{ return profile_get_int(INF, section, key, def); }

int RALLATO_WritePrivateInfString(const char *section, const char *key, const char *value)
{ return profile_write(INF, section, key, value); }

int RALLATO_WritePrivateInfInt(const char *section, const char *key, int value)
{ return profile_write_int(INF, section, key, value); }

/* ---- Rallato32.dll / RallatoDb32.dll: start-up ---- */
int RALLATO_Startup(void *hwnd, void *hwnd2) { return 1; }

int DDB_InitDataBase(const char *dbPath) { return 1; }

/* The legacy date number: days since 1 January 1900. */
int RALLATO_DateIn(short year, short month, short day)
{
    struct tm base = {0}, date = {0};
    base.tm_year = 0; base.tm_mon = 0; base.tm_mday = 1; base.tm_hour = 12;
    date.tm_year = year - 1900; date.tm_mon = month - 1; date.tm_mday = day; date.tm_hour = 12;
    return (int)((timegm(&date) - timegm(&base)) / 86400);
}

/* ---- Rallato32.dll: audit, appended to AUDIT.LOG beside PELNERO.INI; the text is handed back ---- */
int RALLATO_AuditWrite(int type, const char *before, char *after)
{
    char path[PATH_MAX], stamp[32];
    time_t now = time(NULL);
    FILE *f;
    settings_path("AUDIT.LOG", path, sizeof path);
    f = fopen(path, "a");
    if (!f) return 0;
    strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
    fprintf(f, "%s\t%d\t%s\n", stamp, type, before ? before : "");
    fclose(f);
    snprintf(after, 500, "%s", before ? before : "");
    return 1;
}

/* ---- Rallato32.dll: the host's sign-in. Security is on, every check is granted, and the signed-in
 * user is [Password] User of PELNERO.INI. ---- */
int RALLATO_GetPswdUsageMode(void *hwnd) { return 0; }

int RALLATO_PasswordCheck(void *hwnd, short right, short startup) { return 1; }

int RALLATO_CheckUserRights(const char *user, short right) { return 1; }

char *RALLATO_GetLoggedInUserID(void *hwnd)
{
    char user[LINE_LEN];
    profile_get_string(INI, "Password", "User", "", user, sizeof user);
    return strdup(user); /* the caller frees the returned string */
}

int GetClinicInternalID(void) { return 0; }
int GetClinicInternalDBID(void) { return 0; }
int GetUserInternalDBID(void) { return 0; }
int GetUserInternalID(void) { return 0; }
int GetUserDefaultDBID(void) { return 0; }

/* ---- RallatoUtils.dll, insemp.dll, RallatoBmDb.dll: the host's pickers and the biometric reader.
 * They answer "nothing chosen" (0), unless the environment variable named at each holds the answer. */
static int env_int(const char *name)
{
    const char *v = getenv(name);
    return v ? (int)strtol(v, NULL, 10) : 0;
}

/* PELNERO_STUB_PATIENT: the patient id chosen. */
int DTXUTIL_SelectPatient(void *hwnd) { return env_int("PELNERO_STUB_PATIENT"); }

/* PELNERO_STUB_GUARANTOR: the guarantor id chosen. */
int DTXUTIL_SelectGuarantor(void *hwnd) { return env_int("PELNERO_STUB_GUARANTOR"); }

int DTXUTIL_RscFind(void *hwnd, short type, const char *current, short ftype, short minlen) { return 0; }

/* PELNERO_STUB_PROVIDER: the provider code chosen, packed one character a byte, first lowest. */
int DTXUTIL_ResourceFindEx(void *hwnd, int title, const char *current, int flags)
{
    const char *v = getenv("PELNERO_STUB_PROVIDER");
    unsigned int packed = 0;
    int i;
    if (!v) return 0;
    for (i = (int)strlen(v) < 4 ? (int)strlen(v) - 1 : 3; i >= 0; i--)
        packed = (packed << 8) | (unsigned char)v[i];
    return (int)packed;
}

/* PELNERO_STUB_EMPLOYER: the employer id chosen. */
int INSEMP_SelectEmployer(void *hwnd, int session) { return env_int("PELNERO_STUB_EMPLOYER"); }

/* PELNERO_STUB_BIOMETRIC_USER: the provider id the reader recognises. */
int RallatoGetUser(void *hwnd, const char *title, char *provid)
{
    const char *v = getenv("PELNERO_STUB_BIOMETRIC_USER");
    if (!v || !*v) return 0;
    snprintf(provid, 10, "%s", v);
    return 1;
}

/* user32.dll, for the Document Center: no window is a popup of another, and no clipboard viewer
   chain exists, so a viewer has no next window and no messages are passed along. */
void *GetLastActivePopup(void *hwnd) { return hwnd; }
void *GetActiveWindow(void) { return 0; }
void *SetClipboardViewer(void *hwnd) { return 0; }
int ChangeClipboardChain(void *remove, void *next) { return 1; }
int SendMessage(void *hwnd, int msg, void *wparam, void *lparam) { return 0; }

/* user32.dll, for Perio: the X window manager brings the window forward, no other program's window
   is in front, and there is no WinHelp viewer (the help file is not shown). */
int SetForegroundWindow(void *hwnd) { return hwnd != 0; }
void *GetForegroundWindow(void) { return 0; }
int GetWindowText(void *hwnd, char *text, int max) { if (text && max > 0) text[0] = 0; return 0; }
int WinHelp(void *hwnd, const char *file, unsigned int cmd, unsigned long data) { return 0; }

/* winspool.drv, for the report part's wait on a print job: there is one printer, whose queue lists
   each file of the print-output folder (PrintOutput beside PELNERO.INI) as a printed job named by the
   file, all of them whatever the count asked for. */
typedef struct {
    unsigned int JobId;
    char *pPrinterName, *pMachineName, *pUserName, *pDocument, *pDatatype, *pStatus;
    unsigned int Status, Priority, Position, TotalPages, PagesPrinted;
    unsigned short Submitted[8];
} JOB_INFO_1;

int OpenPrinter(const char *name, void **printer, void *defaults) { *printer = (void *)1; return 1; }
int ClosePrinter(void *printer) { return 1; }

int EnumJobs(void *printer, unsigned int first, unsigned int count, unsigned int level, unsigned char *jobs,
             unsigned int size, unsigned int *needed, unsigned int *returned)
{
    char folder[PATH_MAX];
    unsigned int end = size;
    struct dirent *entry;
    DIR *dir;
    *needed = *returned = 0;
    settings_path("PrintOutput", folder, sizeof folder);
    if (!(dir = opendir(folder))) return 1;
    while ((entry = readdir(dir))) {
        size_t length = strlen(entry->d_name) + 1;
        if (entry->d_name[0] == '.') continue;
        *needed += sizeof(JOB_INFO_1) + length;
        if (jobs && *needed <= size) {
            JOB_INFO_1 *job = (JOB_INFO_1 *)jobs + *returned;
            end -= length;
            memcpy(jobs + end, entry->d_name, length);
            memset(job, 0, sizeof *job);
            job->JobId = ++*returned;
            job->pDocument = (char *)jobs + end;
            job->Status = 0x80; /* JOB_STATUS_PRINTED */
        }
    }
    closedir(dir);
    return jobs && *needed <= size;
}

/* The legacy programs' patient dialogs (alerts, medical alerts, quick label, continuing care, the
   referral dialog, office messages) belong to the host: none is shown, and nothing is changed. */
void RALLATO_PopupPatientAlert(void *hwnd, int patientId, int area) { }
int RALLATO_DisplayMedAlerts(void *hwnd, int patientId) { return 0; }
int RALLATO_SetupPatientAlert(void *hwnd, int patientId) { return 0; }
void RALLATO_PrintQuickLabel(void *hwnd, int patientId, int module) { }
void RALLATO_CreateRecallDisplay(void *hwnd, int guarantorId) { }
void RALLATO_PatientNameReferralDlg(int patientId) { }
void RALLATO_SendPatientEMail(void *hwnd, int patientId, const char *providerId, int module, int area) { }

/* ---- bridato.dll: the WebSync library. Its uploads go to the product's servers and its payment
 * posting to the host's ledger: each call is recorded as a line of BRIDATO.LOG beside PELNERO.INI
 * and succeeds. Versions are [BridaTo] InternalVersion and AvailUpdateVersion of PELNERO.INI (0);
 * no claims or eligibility checks wait to be sent. The zip-code dialog is the host's: it answers
 * "nothing chosen" and leaves the city, state and zip as they were. ---- */
static int bridato_log(const char *format, ...)
{
    char path[PATH_MAX], stamp[32];
    time_t now = time(NULL);
    va_list args;
    FILE *f;
    settings_path("BRIDATO.LOG", path, sizeof path);
    f = fopen(path, "a");
    if (!f) return 0;
    strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
    fprintf(f, "%s\t", stamp);
    va_start(args, format);
    vfprintf(f, format, args);
    va_end(args);
    fputc('\n', f);
    fclose(f);
    return 1;
}

int BRIDATO_GetInternalVersionNumber(void) { return profile_get_int(INI, "BridaTo", "InternalVersion", 0); }
int BRIDATO_GetAvailUpdateVersion(void) { return profile_get_int(INI, "BridaTo", "AvailUpdateVersion", 0); }
int BRIDATO_GetValidClaimCount(void) { return 0; }
int BRIDATO_GetEligCount(void) { return 0; }
int BRIDATO_UploadClaimTrack(int hwnd, int hinstance, int websync) { return bridato_log("UploadClaimTrack"); }
int BRIDATO_UploadEligibility(int hwnd, int hinstance, int runMissed) { return bridato_log("UploadEligibility\t%d", runMissed); }
int CommUpload(int isWebSync, int runMissed) { return bridato_log("CommUpload\t%d\t%d", isWebSync, runMissed); }
int BRIDATO_UploadPatient(int patId) { return bridato_log("UploadPatient\t%d", patId); }
int BRIDATO_PracticeSetup(void) { return bridato_log("PracticeSetup"); }

/* The patients chosen for the sync: none, unless PELNERO_STUB_PATIENT names one. */
int BRIDATO_SelectPatientsForSync(int *patients)
{
    patients[0] = env_int("PELNERO_STUB_PATIENT");
    return 1;
}

void BRIDATO_ZipCodeDialog(char *city, char *state, char *zip, char *country) { }

#pragma pack(push, 1)
typedef struct {
    char szPayerId[6];
    int lPatId;
    char szPaymentNote[260];
    char szPayerName[260];
    int TotalGuarantorPaymentAmount; /* cents */
    char szCheckNumber[10];
    int FundsNotificationDate;       /* days since 1 January 1900 */
    int paymentType;                 /* 0 e-check, 1 card */
} PAYMENT_INFO_SHORT;
#pragma pack(pop)

int BRIDATO_PaymentHelper(PAYMENT_INFO_SHORT info)
{
    return bridato_log("PaymentHelper\t%d\t%d\t%d\t%.260s\t%.10s\t%d", info.lPatId, info.TotalGuarantorPaymentAmount,
        info.paymentType, info.szPayerName, info.szCheckNumber, info.FundsNotificationDate);
}
