/*
 * Stand-in for a USB stick or SD card that Linux has mounted as vfat: no such device can be had
 * here, and this kernel mounts no vfat image. Preloaded into mono (LD_PRELOAD), it makes each
 * folder named in VFAT_DRIVES (absolute paths without spaces, ':' between them; read at every
 * call) look to the program like a mounted vfat drive for as long as the folder exists. It covers
 * the two calls Mono makes for DriveInfo:
 *   open("/proc/self/mountinfo")  the real table, plus one vfat line for each present folder;
 *   statfs(a path in such folder) f_type MSDOS_SUPER_MAGIC, which Mono reports as "msdos".
 * Removing (or renaming) the folder pulls the stick out; creating it again plugs it back in.
 * Build: gcc -shared -fPIC -O2 -o vfatdrive.so vfatdrive.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <fcntl.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <sys/vfs.h>
#include <unistd.h>

#define MSDOS_SUPER_MAGIC 0x4d44

/* The present folder of VFAT_DRIVES number n (from 0), without a trailing '/'; 0 if none. */
static int drive(int n, char *folder, size_t size)
{
    const char *list = getenv("VFAT_DRIVES");
    struct stat st;
    int i = 0;
    while (list && *list) {
        size_t len = strcspn(list, ":");
        while (len > 1 && list[len - 1] == '/') len--;
        if (len > 0 && len < size) {
            memcpy(folder, list, len);
            folder[len] = 0;
            if (stat(folder, &st) == 0 && S_ISDIR(st.st_mode) && i++ == n) return 1;
        }
        list += strcspn(list, ":");
        if (*list) list++;
    }
    return 0;
}

int open(const char *path, int flags, ...)
{
    static int (*real_open)(const char *, int, ...);
    char folder[4096], buf[8192];
    mode_t mode = 0;
    int fd, mem, n = 0;
    ssize_t got;
    if (!real_open) real_open = dlsym(RTLD_NEXT, "open");
    if (flags & O_CREAT) {
        va_list ap;
        va_start(ap, flags);
        mode = va_arg(ap, mode_t);
        va_end(ap);
    }
    fd = real_open(path, flags, mode);
    if (fd < 0 || strcmp(path, "/proc/self/mountinfo") != 0 || !drive(0, folder, sizeof folder)) return fd;
    mem = memfd_create("mountinfo", 0);
    if (mem < 0) return fd;
    while ((got = read(fd, buf, sizeof buf)) > 0) write(mem, buf, got);
    close(fd);
    while (drive(n, folder, sizeof folder)) {
        dprintf(mem, "%d 1 0:%d / %s rw,relatime - vfat /dev/vfatdrive%d rw\n", 9000 + n, 900 + n, folder, n);
        n++;
    }
    lseek(mem, 0, SEEK_SET);
    return mem;
}

int statfs(const char *path, struct statfs *buf)
{
    static int (*real_statfs)(const char *, struct statfs *);
    char folder[4096];
    int n = 0, result;
    if (!real_statfs) real_statfs = dlsym(RTLD_NEXT, "statfs");
    result = real_statfs(path, buf);
    while (result == 0 && drive(n++, folder, sizeof folder)) {
        size_t len = strlen(folder);
        if (strncmp(path, folder, len) == 0 && (path[len] == 0 || path[len] == '/')) buf->f_type = MSDOS_SUPER_MAGIC;
    }
    return result;
}
