/*
 * user32.c - a stand-in for the Windows user32 calls the program makes (the
 * global hotkey, the idle time and the foreground window's class), used under
 * Mono on Linux, where the exe's config maps user32.dll to libuser32.so by
 * dllmap. Windows ignores the dllmap and uses the real user32.
 *
 * It does the real work against the X display in $DISPLAY, on its own Display
 * connection (opened on first use, every Xlib call under one mutex):
 * - RegisterHotKey grabs the key on the root window; a background thread waits
 *   for the key presses and posts WM_HOTKEY to the window the way Mono's own
 *   PostMessage does (a ClientMessage of type _SWF_PostMessageAtom).
 * - GetLastInputInfo takes the idle time from the MIT-SCREEN-SAVER extension.
 * - GetForegroundWindow and GetClassName read the X input focus and WM_CLASS.
 * - DestroyIcon frees an icon handle from Mono's Bitmap.GetHicon, which is a
 *   libgdiplus image there.
 */
#include <pthread.h>
#include <stdint.h>
#include <string.h>
#include <sys/select.h>
#include <time.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/keysym.h>
#include <X11/extensions/scrnsaver.h>

extern int GdipDisposeImage(void *image);

#define WM_HOTKEY    0x0312
#define MOD_ALT      0x0001
#define MOD_CONTROL  0x0002
#define MOD_SHIFT    0x0004
#define MOD_WIN      0x0008
#define MAX_HOTKEYS  64
#define MOD_MASKS    (ShiftMask | ControlMask | Mod1Mask | Mod4Mask)

struct hotkey {
    int used;
    Window hwnd;
    int id;
    unsigned int modifiers;     /* MOD_* as given */
    unsigned int vk;
    KeyCode keycode;
    unsigned int mask;          /* the X modifier mask */
};

/* Caps Lock and Num Lock must not stop a hotkey, so each one is grabbed with these added. */
static const unsigned int lock_variants[] = { 0, LockMask, Mod2Mask, LockMask | Mod2Mask };

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *dpy;
static Atom post_atom;
static int thread_started;
static struct hotkey hotkeys[MAX_HOTKEYS];

static XErrorHandler previous_handler;
static int trapped_error;

/* Opens the display on first use. Call with the mutex held. */
static Display *display(void)
{
    if (dpy == NULL) {
        dpy = XOpenDisplay(NULL);
        if (dpy != NULL)
            post_atom = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
    }
    return dpy;
}

/* Records errors on our connection; errors on other connections (Mono's) go to their handler. */
static int trap_handler(Display *d, XErrorEvent *ev)
{
    if (d == dpy) {
        if (trapped_error == 0)
            trapped_error = ev->error_code;
        return 0;
    }
    return previous_handler != NULL ? previous_handler(d, ev) : 0;
}

/* Catches X errors between trap_begin and trap_end, which returns the first one (0 if none). */
static void trap_begin(void)
{
    trapped_error = 0;
    previous_handler = XSetErrorHandler(trap_handler);
}

static int trap_end(void)
{
    XSync(dpy, False);
    XSetErrorHandler(previous_handler);
    return trapped_error;
}

/* Maps a Windows virtual-key code (the Keys a hotkey may use) to an X keysym; NoSymbol if unknown. */
static KeySym vk_to_keysym(unsigned int vk)
{
    static const KeySym from_space[] = {
        XK_space, XK_Prior, XK_Next, XK_End, XK_Home, XK_Left, XK_Up, XK_Right, XK_Down,
        XK_Select, XK_Print, XK_Execute, XK_Print /* Snapshot */, XK_Insert, XK_Delete, XK_Help
    };
    static const KeySym from_multiply[] = {
        XK_KP_Multiply, XK_KP_Add, XK_KP_Separator, XK_KP_Subtract, XK_KP_Decimal, XK_KP_Divide
    };

    if (vk == 0x1B)
        return XK_Escape;
    if (vk == 0x0D)
        return XK_Return;
    if (vk >= 0x20 && vk <= 0x2F)
        return from_space[vk - 0x20];
    if (vk >= 0x41 && vk <= 0x5A)
        return XK_a + (vk - 0x41);
    if (vk >= 0x60 && vk <= 0x69)
        return XK_KP_0 + (vk - 0x60);
    if (vk >= 0x6A && vk <= 0x6F)
        return from_multiply[vk - 0x6A];
    if (vk >= 0x70 && vk <= 0x87)
        return XK_F1 + (vk - 0x70);
    return NoSymbol;
}

/* Grabs (or ungrabs) a key with all lock variants. Call with the mutex held. */
static void grab(KeyCode keycode, unsigned int mask, int on)
{
    Window root = DefaultRootWindow(dpy);
    size_t i;

    for (i = 0; i < sizeof lock_variants / sizeof lock_variants[0]; i++) {
        if (on)
            XGrabKey(dpy, keycode, mask | lock_variants[i], root, False, GrabModeAsync, GrabModeAsync);
        else
            XUngrabKey(dpy, keycode, mask | lock_variants[i], root);
    }
}

/* Waits for key presses of grabbed keys and posts WM_HOTKEY for them. */
static void *hotkey_thread(void *arg)
{
    XEvent ev, msg;
    fd_set fds;
    struct timeval tv;
    int fd, i;

    (void)arg;
    pthread_mutex_lock(&lock);
    fd = ConnectionNumber(dpy);
    pthread_mutex_unlock(&lock);
    for (;;) {
        pthread_mutex_lock(&lock);
        while (XPending(dpy) > 0) {
            XNextEvent(dpy, &ev);
            if (ev.type != KeyPress)
                continue;
            for (i = 0; i < MAX_HOTKEYS; i++) {
                struct hotkey *k = &hotkeys[i];
                if (!k->used || k->keycode != ev.xkey.keycode || k->mask != (ev.xkey.state & MOD_MASKS))
                    continue;
                memset(&msg, 0, sizeof msg);
                msg.xclient.type = ClientMessage;
                msg.xclient.display = dpy;
                msg.xclient.window = k->hwnd;
                msg.xclient.message_type = post_atom;
                msg.xclient.format = 32;
                msg.xclient.data.l[0] = (long)k->hwnd;
                msg.xclient.data.l[1] = WM_HOTKEY;
                msg.xclient.data.l[2] = k->id;
                msg.xclient.data.l[3] = (long)((k->vk << 16) | k->modifiers);
                /* The window may be gone: trap the BadWindow instead of letting Xlib exit. */
                trap_begin();
                XSendEvent(dpy, k->hwnd, False, 0, &msg);
                trap_end();
            }
        }
        pthread_mutex_unlock(&lock);
        /* Wake on new data, or after 50 ms in case another thread's XSync queued events already. */
        FD_ZERO(&fds);
        FD_SET(fd, &fds);
        tv.tv_sec = 0;
        tv.tv_usec = 50000;
        select(fd + 1, &fds, NULL, NULL, &tv);
    }
    return NULL;
}

int RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
    KeySym sym = vk_to_keysym(vk);
    KeyCode keycode;
    unsigned int mask = 0;
    int i, slot = -1, ok = 0;
    pthread_t thread;

    if (fsModifiers & MOD_ALT)
        mask |= Mod1Mask;
    if (fsModifiers & MOD_CONTROL)
        mask |= ControlMask;
    if (fsModifiers & MOD_SHIFT)
        mask |= ShiftMask;
    if (fsModifiers & MOD_WIN)
        mask |= Mod4Mask;

    pthread_mutex_lock(&lock);
    if (sym == NoSymbol || display() == NULL)
        goto out;
    keycode = XKeysymToKeycode(dpy, sym);
    if (keycode == 0)
        goto out;
    /* Like Windows: the same id on a window, or the same key combination, is taken only once. */
    for (i = 0; i < MAX_HOTKEYS; i++) {
        if (!hotkeys[i].used) {
            if (slot < 0)
                slot = i;
        } else if ((hotkeys[i].hwnd == (Window)(uintptr_t)hWnd && hotkeys[i].id == id) ||
                   (hotkeys[i].keycode == keycode && hotkeys[i].mask == mask)) {
            goto out;
        }
    }
    if (slot < 0)
        goto out;

    /* The server answers BadAccess when another client holds the same grab. */
    trap_begin();
    grab(keycode, mask, 1);
    if (trap_end() != 0) {
        grab(keycode, mask, 0);
        XFlush(dpy);
        goto out;
    }
    hotkeys[slot].used = 1;
    hotkeys[slot].hwnd = (Window)(uintptr_t)hWnd;
    hotkeys[slot].id = id;
    hotkeys[slot].modifiers = fsModifiers;
    hotkeys[slot].vk = vk;
    hotkeys[slot].keycode = keycode;
    hotkeys[slot].mask = mask;
    ok = 1;
    if (!thread_started && pthread_create(&thread, NULL, hotkey_thread, NULL) == 0) {
        pthread_detach(thread);
        thread_started = 1;
    }
out:
    pthread_mutex_unlock(&lock);
    return ok;
}

int UnregisterHotKey(void *hWnd, int id)
{
    int i, ok = 0;

    pthread_mutex_lock(&lock);
    for (i = 0; i < MAX_HOTKEYS && dpy != NULL; i++) {
        if (hotkeys[i].used && hotkeys[i].hwnd == (Window)(uintptr_t)hWnd && hotkeys[i].id == id) {
            grab(hotkeys[i].keycode, hotkeys[i].mask, 0);
            XFlush(dpy);
            hotkeys[i].used = 0;
            ok = 1;
            break;
        }
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

/* struct LASTINPUTINFO { UINT cbSize; DWORD dwTime; } */
struct last_input_info {
    uint32_t cbSize;
    uint32_t dwTime;
};

int GetLastInputInfo(struct last_input_info *plii)
{
    static XScreenSaverInfo *info;
    struct timespec now;
    int event_base, error_base, ok = 0;
    uint64_t now_ms;

    pthread_mutex_lock(&lock);
    if (plii != NULL && display() != NULL && XScreenSaverQueryExtension(dpy, &event_base, &error_base)) {
        if (info == NULL)
            info = XScreenSaverAllocInfo();
        if (info != NULL && XScreenSaverQueryInfo(dpy, DefaultRootWindow(dpy), info)) {
            /* Environment.TickCount under Mono is the coarse monotonic clock in ms, cut to 32 bits. */
            clock_gettime(CLOCK_MONOTONIC_COARSE, &now);
            now_ms = (uint64_t)now.tv_sec * 1000u + (uint64_t)now.tv_nsec / 1000000u;
            plii->dwTime = (uint32_t)(now_ms - info->idle);
            ok = 1;
        }
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

void *GetForegroundWindow(void)
{
    Window focus = None;
    int revert;

    pthread_mutex_lock(&lock);
    if (display() != NULL)
        XGetInputFocus(dpy, &focus, &revert);
    pthread_mutex_unlock(&lock);
    if (focus == None || focus == PointerRoot)
        return NULL;
    return (void *)(uintptr_t)focus;
}

int GetClassName(void *hWnd, char *lpClassName, int nMaxCount)
{
    Window w = (Window)(uintptr_t)hWnd, root, parent, *children;
    unsigned int count;
    XClassHint hint;
    int len = 0;

    if (lpClassName == NULL || nMaxCount <= 0 || w == None)
        return 0;
    lpClassName[0] = '\0';
    pthread_mutex_lock(&lock);
    if (display() == NULL) {
        pthread_mutex_unlock(&lock);
        return 0;
    }
    /* A bad window id must not end the process: trap the errors. */
    trap_begin();
    while (w != None) {
        if (XGetClassHint(dpy, w, &hint)) {
            if (hint.res_class != NULL) {
                len = (int)strlen(hint.res_class);
                if (len > nMaxCount - 1)
                    len = nMaxCount - 1;
                memcpy(lpClassName, hint.res_class, len);
                lpClassName[len] = '\0';
            }
            XFree(hint.res_name);
            XFree(hint.res_class);
            if (len > 0)
                break;
        }
        /* No WM_CLASS here: try the parent, up to the root. */
        if (!XQueryTree(dpy, w, &root, &parent, &children, &count))
            break;
        if (children != NULL)
            XFree(children);
        w = parent == root ? None : parent;
    }
    trap_end();
    pthread_mutex_unlock(&lock);
    return len;
}

int DestroyIcon(void *hIcon)
{
    return GdipDisposeImage(hIcon) == 0;
}
