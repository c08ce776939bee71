/* Stand-in for the Windows spooler (winspool.Drv) that RawPrinterHelper calls, built as
 * libwinspool.Drv.so. A printer is a folder $WINSPOOL_DIR/<printer name>; each document becomes
 * one file there, named after pDocName (a number is added when the name is taken), holding exactly
 * the bytes written. An unknown printer fails with errno set, as the spooler would. */
#include <errno.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

typedef struct { char dir[PATH_MAX]; FILE *file; } printer;
typedef struct { const char *pDocName, *pOutputFile, *pDataType; } DOCINFOA;

int OpenPrinterA(const char *name, printer **handle, void *defaults)
{
    const char *root = getenv("WINSPOOL_DIR");
    struct stat st;
    printer *p;
    *handle = NULL;
    if (!root || !name || !*name || strchr(name, '/')) { errno = ENOENT; return 0; }
    p = calloc(1, sizeof *p);
    snprintf(p->dir, sizeof p->dir, "%s/%s", root, name);
    if (stat(p->dir, &st) != 0 || !S_ISDIR(st.st_mode)) { free(p); errno = ENOENT; return 0; }
    *handle = p;
    return 1;
}

int ClosePrinter(printer *p)
{
    if (!p) { errno = EBADF; return 0; }
    if (p->file) fclose(p->file);
    free(p);
    return 1;
}

int StartDocPrinterA(printer *p, int level, DOCINFOA *di)
{
    char name[NAME_MAX - 8], path[PATH_MAX + NAME_MAX];
    const char *doc = di && di->pDocName && *di->pDocName ? di->pDocName : "document";
    size_t i;
    int n;
    if (!p || level != 1) { errno = EINVAL; return 0; }
    snprintf(name, sizeof name, "%s", doc);
    for (i = 0; name[i]; i++)
        if (strchr("/\\:*?\"<>|", name[i]) || (unsigned char)name[i] < 32) name[i] = '_';
    snprintf(path, sizeof path, "%s/%s", p->dir, name);
    for (n = 2; access(path, F_OK) == 0; n++)
        snprintf(path, sizeof path, "%s/%s-%d", p->dir, name, n);
    p->file = fopen(path, "wb");
    return p->file != NULL;
}

int EndDocPrinter(printer *p)
{
    int ok = p && p->file && fclose(p->file) == 0;
    if (p) p->file = NULL;
    return ok;
}

int StartPagePrinter(printer *p) { return p && p->file; }

int EndPagePrinter(printer *p) { return p && p->file; }

int WritePrinter(printer *p, const void *bytes, int count, int *written)
{
    *written = 0;
    if (!p || !p->file) { errno = EBADF; return 0; }
    *written = (int)fwrite(bytes, 1, count, p->file);
    return *written == count;
}
