/* Stand-in for the Windows shell's SHFileOperation (shell32.dll), which Linux lacks. Built as
 * libshell32.so beside EntryTool.exe, where Mono finds it for [DllImport("shell32.dll")].
 * Only what S_RecycleBin.AddToRecycleBin asks for is done: FO_DELETE with FOF_ALLOWUNDO moves
 * the path in pFrom ('\' read as '/') into the freedesktop trash ($XDG_DATA_HOME/Trash, else
 * ~/.local/share/Trash), with its .trashinfo. It returns 0 on success, non-zero else. */
#include <errno.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>

#define FO_DELETE 3
#define FOF_ALLOWUNDO 0x40

/* The field order of S_RecycleBin.SHFILEOPSTRUCT; Mono passes its strings as UTF-8. */
typedef struct {
    void *hwnd;
    int wFunc;
    const char *pFrom;
    const char *pTo;
    short fFlags;
    int fAnyOperationsAborted;
    void *hNameMappings;
    const char *lpszProgressTitle;
} SHFILEOPSTRUCT;

static int make_dirs(char *path)
{
    for (char *p = path + 1; *p; p++)
        if (*p == '/') {
            *p = '\0';
            if (mkdir(path, 0700) != 0 && errno != EEXIST)
                return -1;
            *p = '/';
        }
    return (mkdir(path, 0700) != 0 && errno != EEXIST) ? -1 : 0;
}

static void write_url_encoded(FILE *f, const char *s)
{
    for (; *s; s++) {
        unsigned char c = (unsigned char)*s;
        if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || strchr("/-_.~", c))
            fputc(c, f);
        else
            fprintf(f, "%%%02X", c);
    }
}

int SHFileOperation(SHFILEOPSTRUCT *op)
{
    char source[PATH_MAX], absolute[PATH_MAX], trash[PATH_MAX], files[PATH_MAX], info[PATH_MAX];
    char name[PATH_MAX], target[PATH_MAX], info_file[PATH_MAX + 16], stamp[32];
    struct stat st;

    if (op == NULL || op->pFrom == NULL || op->wFunc != FO_DELETE || !(op->fFlags & FOF_ALLOWUNDO))
        return 1;
    snprintf(source, sizeof source, "%s", op->pFrom);
    for (char *p = source; *p; p++)
        if (*p == '\\')
            *p = '/';
    if (realpath(source, absolute) == NULL)
        return 2;

    const char *data_home = getenv("XDG_DATA_HOME");
    if (data_home != NULL && *data_home != '\0')
        snprintf(trash, sizeof trash, "%s/Trash", data_home);
    else if (getenv("HOME") != NULL)
        snprintf(trash, sizeof trash, "%s/.local/share/Trash", getenv("HOME"));
    else
        return 3;
    snprintf(files, sizeof files, "%s/files", trash);
    snprintf(info, sizeof info, "%s/info", trash);
    if (make_dirs(files) != 0 || make_dirs(info) != 0)
        return 4;

    const char *base = strrchr(absolute, '/') + 1;
    snprintf(name, sizeof name, "%s", base);
    snprintf(target, sizeof target, "%s/%s", files, name);
    for (int n = 1; lstat(target, &st) == 0; n++) {
        snprintf(name, sizeof name, "%s.%d", base, n);
        snprintf(target, sizeof target, "%s/%s", files, name);
    }

    snprintf(info_file, sizeof info_file, "%s/%s.trashinfo", info, name);
    FILE *f = fopen(info_file, "w");
    if (f == NULL)
        return 5;
    time_t now = time(NULL);
    strftime(stamp, sizeof stamp, "%Y-%m-%dT%H:%M:%S", localtime(&now));
    fputs("[Trash Info]\nPath=", f);
    write_url_encoded(f, absolute);
    fprintf(f, "\nDeletionDate=%s\n", stamp);
    fclose(f);

    if (rename(absolute, target) != 0) {
        remove(info_file);
        return 6;
    }
    return 0;
}
