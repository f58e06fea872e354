// Stand-in for an optical drive: an LD_PRELOAD library that makes each mount point named in
// CDROM_MOUNT (colon-separated) look like a CD-ROM drive to Mono. statfs reports ISO 9660 for it,
// and the mount tables list it with a trailing '/', as a Windows drive root ("D:\") ends in its
// separator.
#define _GNU_SOURCE
#include <dlfcn.h>
#include <fcntl.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/statfs.h>
#include <unistd.h>

#define ISO9660_MAGIC 0x9660

// Is path (ignoring trailing slashes) one of the mount points in CDROM_MOUNT?
static int is_cdrom(const char *path)
{
    const char *list = getenv("CDROM_MOUNT");
    size_t len = strlen(path);
    while (len > 1 && path[len - 1] == '/')
        len--;
    while (list && *list)
    {
        const char *end = strchrnul(list, ':');
        size_t n = end - list;
        while (n > 1 && list[n - 1] == '/')
            n--;
        if (n == len && strncmp(list, path, n) == 0)
            return 1;
        list = *end ? end + 1 : end;
    }
    return 0;
}

int statfs(const char *path, struct statfs *buf)
{
    static int (*real)(const char *, struct statfs *);
    if (!real)
        real = dlsym(RTLD_NEXT, "statfs");
    int rc = real(path, buf);
    if (rc == 0 && is_cdrom(path))
        buf->f_type = ISO9660_MAGIC;
    return rc;
}

int statfs64(const char *path, struct statfs64 *buf)
{
    static int (*real)(const char *, struct statfs64 *);
    if (!real)
        real = dlsym(RTLD_NEXT, "statfs64");
    int rc = real(path, buf);
    if (rc == 0 && is_cdrom(path))
        buf->f_type = ISO9660_MAGIC;
    return rc;
}

// Which field of a mount table line holds the mount point, or -1 for other files.
static int mount_field(const char *path)
{
    if (strcmp(path, "/proc/self/mountinfo") == 0)
        return 4;
    if (strcmp(path, "/proc/mounts") == 0 || strcmp(path, "/proc/self/mounts") == 0 || strcmp(path, "/etc/mtab") == 0)
        return 1;
    return -1;
}

// Serves a copy of the mount table in which the drives' mount points end in '/'.
static int rewritten_table(const char *path, int field)
{
    FILE *(*real_fopen)(const char *, const char *) = dlsym(RTLD_NEXT, "fopen");
    FILE *in = real_fopen(path, "r");
    if (!in)
        return -1;
    int fd = memfd_create("mounts", 0);
    FILE *out = fdopen(dup(fd), "w");
    char *line = NULL;
    size_t cap = 0;
    while (getline(&line, &cap, in) > 0)
    {
        // Find the start and end of the mount point field.
        char *start = line;
        for (int i = 0; i < field && start; i++)
        {
            start = strchr(start, ' ');
            if (start)
                start++;
        }
        char *end = start ? strchr(start, ' ') : NULL;
        if (end && end > start + 1 && end[-1] != '/')
        {
            *end = '\0';
            int cd = is_cdrom(start);
            *end = ' ';
            if (cd)
            {
                fwrite(line, 1, end - line, out);
                fputc('/', out);
                fputs(end, out);
                continue;
            }
        }
        fputs(line, out);
    }
    free(line);
    fclose(in);
    fclose(out);
    lseek(fd, 0, SEEK_SET);
    return fd;
}

// The mode that open and openat take only with O_CREAT or O_TMPFILE.
#define MODE_ARG(flags) \
    mode_t mode = 0; \
    if (flags & (O_CREAT | O_TMPFILE)) \
    { \
        va_list ap; \
        va_start(ap, flags); \
        mode = va_arg(ap, mode_t); \
        va_end(ap); \
    }

int openat(int dirfd, const char *path, int flags, ...)
{
    static int (*real)(int, const char *, int, ...);
    if (!real)
        real = dlsym(RTLD_NEXT, "openat");
    MODE_ARG(flags)
    int field = mount_field(path);
    if (field >= 0)
        return rewritten_table(path, field);
    return real(dirfd, path, flags, mode);
}

int openat64(int dirfd, const char *path, int flags, ...)
{
    MODE_ARG(flags)
    return openat(dirfd, path, flags, mode);
}

int open(const char *path, int flags, ...)
{
    MODE_ARG(flags)
    return openat(AT_FDCWD, path, flags, mode);
}

int open64(const char *path, int flags, ...)
{
    MODE_ARG(flags)
    return openat(AT_FDCWD, path, flags, mode);
}

FILE *fopen(const char *path, const char *mode)
{
    static FILE *(*real)(const char *, const char *);
    if (!real)
        real = dlsym(RTLD_NEXT, "fopen");
    int field = mount_field(path);
    if (field >= 0)
    {
        int fd = rewritten_table(path, field);
        return fd < 0 ? NULL : fdopen(fd, "r");
    }
    return real(path, mode);
}

FILE *fopen64(const char *path, const char *mode)
{
    return fopen(path, mode);
}
