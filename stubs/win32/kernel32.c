/*
 * kernel32.c - a stand-in for the Windows kernel32 calls the program makes
 * (the named events of Classes/Event.cs), used under Mono on Linux, where the
 * exe's config maps kernel32.dll to libkernel32.so by dllmap. Windows ignores
 * the dllmap and uses the real kernel32.
 *
 * The events work for real across processes: a named event is a file in one
 * folder ($WIN32_EVENT_DIR, else /tmp/win32-events-<uid>, made 0700). Byte 0
 * of the file is the state ('1' signalled, '0' not); byte 1 is the reset mode
 * ('M' manual, 'A' auto). The creator holds flock(LOCK_EX) on the file for the
 * life of its handle, so a file nobody holds a lock on is left over from a dead
 * process and counts as absent.
 *
 * Handles are small non-zero numbers (slot + 1) into a table guarded by a
 * mutex, so CloseHandle from another thread while WaitForSingleObject polls
 * the same handle is safe: the waiter sees the handle gone and fails.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <limits.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define WAIT_OBJECT_0 0x00000000u
#define WAIT_TIMEOUT  0x00000102u
#define WAIT_FAILED   0xFFFFFFFFu
#define INFINITE      0xFFFFFFFFu
#define POLL_MS       20
#define MAX_HANDLES   256

struct handle {
    int used;
    int fd;
    int creator;        /* holds the flock; unlinks the file on close */
    int manual_reset;
    char path[PATH_MAX];
};

static struct handle table[MAX_HANDLES];
static int next_slot;   /* slots are handed out round-robin so a closed handle's number is not reused at once */
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* Builds the event file's path from its name; '\' and '/' become '_'. */
static int event_path(const char *name, char *path, size_t size)
{
    char dir[PATH_MAX];
    const char *env = getenv("WIN32_EVENT_DIR");
    size_t n;

    if (name == NULL || name[0] == '\0')
        return -1;
    if (env != NULL && env[0] != '\0')
        snprintf(dir, sizeof dir, "%s", env);
    else
        snprintf(dir, sizeof dir, "/tmp/win32-events-%u", (unsigned)getuid());
    if (mkdir(dir, 0700) != 0 && errno != EEXIST)
        return -1;
    if ((size_t)snprintf(path, size, "%s/%s", dir, name) >= size)
        return -1;
    for (n = strlen(dir) + 1; path[n] != '\0'; n++)
        if (path[n] == '\\' || path[n] == '/')
            path[n] = '_';
    return 0;
}

/* Puts an open event file into a free slot; returns the handle or NULL. */
static void *add_handle(int fd, int creator, int manual_reset, const char *path)
{
    int i, slot;

    pthread_mutex_lock(&lock);
    for (i = 0; i < MAX_HANDLES; i++) {
        slot = (next_slot + i) % MAX_HANDLES;
        if (!table[slot].used) {
            table[slot].used = 1;
            table[slot].fd = fd;
            table[slot].creator = creator;
            table[slot].manual_reset = manual_reset;
            snprintf(table[slot].path, sizeof table[slot].path, "%s", path);
            next_slot = (slot + 1) % MAX_HANDLES;
            pthread_mutex_unlock(&lock);
            return (void *)(intptr_t)(slot + 1);
        }
    }
    pthread_mutex_unlock(&lock);
    return NULL;
}

/* Returns the slot of a live handle, or NULL. Call with the mutex held. */
static struct handle *find_handle(void *h)
{
    intptr_t i = (intptr_t)h - 1;

    if (i < 0 || i >= MAX_HANDLES || !table[i].used)
        return NULL;
    return &table[i];
}

/* Writes the state byte of a handle's event; returns 1 on success. */
static int set_state(void *h, char state)
{
    struct handle *e;
    int ok = 0;

    pthread_mutex_lock(&lock);
    e = find_handle(h);
    if (e != NULL)
        ok = pwrite(e->fd, &state, 1, 0) == 1;
    pthread_mutex_unlock(&lock);
    return ok;
}

void *CreateEvent(void *attrs, int manualReset, int initialState, const char *name)
{
    char path[PATH_MAX];
    char bytes[2];
    struct stat a, b;
    int fd;

    (void)attrs;
    if (event_path(name, path, sizeof path) != 0)
        return NULL;
    for (;;) {
        fd = open(path, O_RDWR | O_CREAT | O_CLOEXEC, 0600);
        if (fd < 0)
            return NULL;
        if (flock(fd, LOCK_EX | LOCK_NB) != 0) {
            /* A live creator holds it: the event already exists, hand back a handle to it. */
            if (errno == EWOULDBLOCK)
                return add_handle(fd, 0, pread(fd, bytes, 2, 0) == 2 ? bytes[1] != 'A' : manualReset, path);
            close(fd);
            return NULL;
        }
        /* Make sure the locked file is still the one at the path (its creator may just have unlinked it). */
        if (fstat(fd, &a) == 0 && stat(path, &b) == 0 && a.st_ino == b.st_ino && a.st_dev == b.st_dev)
            break;
        close(fd);
    }
    bytes[0] = initialState ? '1' : '0';
    bytes[1] = manualReset ? 'M' : 'A';
    if (ftruncate(fd, 0) != 0 || pwrite(fd, bytes, 2, 0) != 2) {
        unlink(path);
        close(fd);
        return NULL;
    }
    return add_handle(fd, 1, manualReset, path);
}

void *OpenEvent(unsigned int access, int inherit, const char *name)
{
    char path[PATH_MAX];
    char bytes[2];
    int fd;

    (void)access;
    (void)inherit;
    if (event_path(name, path, sizeof path) != 0)
        return NULL;
    fd = open(path, O_RDWR | O_CLOEXEC);
    if (fd < 0)
        return NULL;
    if (flock(fd, LOCK_EX | LOCK_NB) == 0 || errno != EWOULDBLOCK) {
        /* Nobody holds the lock: the creator is gone, so the event does not exist. */
        flock(fd, LOCK_UN);
        close(fd);
        return NULL;
    }
    return add_handle(fd, 0, pread(fd, bytes, 2, 0) == 2 ? bytes[1] != 'A' : 1, path);
}

int SetEvent(void *h)
{
    return set_state(h, '1');
}

int ResetEvent(void *h)
{
    return set_state(h, '0');
}

unsigned int WaitForSingleObject(void *h, unsigned int ms)
{
    struct timespec start, now, pause;
    struct handle *e;
    char state;
    long elapsed, left;

    clock_gettime(CLOCK_MONOTONIC, &start);
    for (;;) {
        /* Re-check the handle on every poll: another thread may have closed it. */
        pthread_mutex_lock(&lock);
        e = find_handle(h);
        if (e == NULL) {
            pthread_mutex_unlock(&lock);
            return WAIT_FAILED;
        }
        if (pread(e->fd, &state, 1, 0) == 1 && state == '1') {
            if (!e->manual_reset)
                pwrite(e->fd, "0", 1, 0);
            pthread_mutex_unlock(&lock);
            return WAIT_OBJECT_0;
        }
        pthread_mutex_unlock(&lock);

        clock_gettime(CLOCK_MONOTONIC, &now);
        elapsed = (now.tv_sec - start.tv_sec) * 1000L + (now.tv_nsec - start.tv_nsec) / 1000000L;
        left = ms == INFINITE ? POLL_MS : (long)ms - elapsed;
        if (left <= 0)
            return WAIT_TIMEOUT;
        if (left > POLL_MS)
            left = POLL_MS;
        pause.tv_sec = 0;
        pause.tv_nsec = left * 1000000L;
        nanosleep(&pause, NULL);
    }
}

int CloseHandle(void *h)
{
    struct handle *e;

    pthread_mutex_lock(&lock);
    e = find_handle(h);
    if (e == NULL) {
        pthread_mutex_unlock(&lock);
        return 0;
    }
    if (e->creator)
        unlink(e->path);
    close(e->fd);   /* closing the last fd of the file description drops the flock */
    e->used = 0;
    pthread_mutex_unlock(&lock);
    return 1;
}
