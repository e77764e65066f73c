/* Stand-in for the user32.dll functions ScenarioBuilder calls, built as libuser32.so (Mono looks for it beside
   ScenarioBuilder.exe before its own fallback). Windows is the host here; the X server takes its place:
   - global hot keys (Utils/KeyboardHook.cs, Utils/User32.cs): RegisterHotKey grabs the key on the X root window
     and a key press comes to the registering window as WM_HOTKEY, posted the way Mono's WinForms posts
     messages to itself (a _SWF_PostMessageAtom client message);
   - GetDesktopWindow/SetForegroundWindow (mainForm): the root window, and raising and focusing a window;
   - the window menu (SystemMenu): kept per window here, as the window manager shows no such menu;
   - window enumeration (WindowBrowser): EnumWindows goes through the root window's children, GetWindowText and
     GetClassName read WM_NAME and WM_CLASS, IsWindowVisible asks whether the window is mapped.
   Strings: the CharSet.Auto entry points (plain names) take UTF-8, the CharSet.Unicode ones (...W) UTF-16. */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <sys/select.h>
#include "standin.h"

typedef unsigned long Window;

/* Xlib's event layouts (Xlib.h), for the two kinds used here. */
typedef struct {
    int type;
    unsigned long serial;
    int send_event;
    void *display;
    Window window, root, subwindow;
    unsigned long time;
    int x, y, x_root, y_root;
    unsigned int state, keycode;
    int same_screen;
} XKeyEvent;

typedef struct {
    int type;
    unsigned long serial;
    int send_event;
    void *display;
    Window window;
    unsigned long message_type;
    int format;
    long data[5];
} XClientMessageEvent;

typedef union {
    int type;
    XKeyEvent key;
    XClientMessageEvent client;
    long pad[24];
} XEvent;

typedef struct {
    int x, y, width, height, border_width, depth;
    void *visual;
    Window root;
    int class_, bit_gravity, win_gravity, backing_store;
    unsigned long backing_planes, backing_pixel;
    int save_under;
    unsigned long colormap;
    int map_installed, map_state;
    long all_event_masks, your_event_mask, do_not_propagate_mask;
    int override_redirect;
    void *screen;
} XWindowAttributes;

enum { KeyPress = 2, ClientMessage = 33, IsViewable = 2, ShiftMask = 1, LockMask = 2, ControlMask = 4, Mod1Mask = 8,
       Mod2Mask = 16, Mod4Mask = 64, GrabModeAsync = 1, RevertToParent = 2, WM_HOTKEY = 0x0312 };

static Window root_window(void *display)
{
    return ((Window (*)(void *))xlib("XDefaultRootWindow"))(display);
}

/* ---- hot keys ---- */

typedef struct {
    void *hwnd;
    int id;
    unsigned modifiers, vk, xmodifiers;
    int keycode;
} HotKey;

static HotKey hotkeys[64];
static int hotkey_count;
static void *hotkey_display; /* used by the listener thread and, under hotkey_lock, by Register/Unregister */
static pthread_mutex_t hotkey_lock = PTHREAD_MUTEX_INITIALIZER;

/* Windows virtual-key codes that differ from their X keysyms; letters, digits and space are the same. */
static unsigned long keysym_of(unsigned vk)
{
    static const unsigned short pairs[][2] = {
        { 0x08, 0xFF08 }, { 0x09, 0xFF09 }, { 0x0D, 0xFF0D }, { 0x13, 0xFF13 }, { 0x1B, 0xFF1B }, { 0x21, 0xFF55 },
        { 0x22, 0xFF56 }, { 0x23, 0xFF57 }, { 0x24, 0xFF50 }, { 0x25, 0xFF51 }, { 0x26, 0xFF52 }, { 0x27, 0xFF53 },
        { 0x28, 0xFF54 }, { 0x2C, 0xFF61 }, { 0x2D, 0xFF63 }, { 0x2E, 0xFFFF } };
    if (vk >= 0x70 && vk <= 0x87)
        return 0xFFBE + (vk - 0x70); /* F1..F24 */
    if (vk >= 0x60 && vk <= 0x69)
        return 0xFFB0 + (vk - 0x60); /* numeric keypad 0..9 */
    for (unsigned i = 0; i < sizeof pairs / sizeof pairs[0]; i++)
        if (pairs[i][0] == vk)
            return pairs[i][1];
    return vk;
}

/* Grabs or ungrabs the key with any state of Caps Lock and Num Lock; returns 0 if the X server refused. */
static int grab(HotKey *key, int on)
{
    int (*grab_key)(void *, int, unsigned, Window, int, int, int) = xlib("XGrabKey");
    int (*ungrab_key)(void *, int, unsigned, Window) = xlib("XUngrabKey");
    static const unsigned locks[] = { 0, LockMask, Mod2Mask, LockMask | Mod2Mask };
    Window root = root_window(hotkey_display);
    x_begin();
    for (int i = 0; i < 4; i++) {
        if (on)
            grab_key(hotkey_display, key->keycode, key->xmodifiers | locks[i], root, 1, GrabModeAsync, GrabModeAsync);
        else
            ungrab_key(hotkey_display, key->keycode, key->xmodifiers | locks[i], root);
    }
    return x_end(hotkey_display);
}

/* Waits for key presses of grabbed keys and posts WM_HOTKEY (wParam id, lParam modifiers | vk << 16). */
static void *listen_hotkeys(void *unused)
{
    int (*pending)(void *) = xlib("XPending");
    int (*next_event)(void *, XEvent *) = xlib("XNextEvent");
    int (*send_event)(void *, Window, int, long, XEvent *) = xlib("XSendEvent");
    int (*flush)(void *) = xlib("XFlush");
    unsigned long (*intern_atom)(void *, const char *, int) = xlib("XInternAtom");
    int fd = ((int (*)(void *))xlib("XConnectionNumber"))(hotkey_display);
    unsigned long post_atom = intern_atom(hotkey_display, "_SWF_PostMessageAtom", 0);
    (void)unused;
    for (;;) {
        fd_set fds;
        struct timeval wait = { 0, 100000 };
        pthread_mutex_lock(&hotkey_lock);
        while (pending(hotkey_display)) {
            XEvent event;
            next_event(hotkey_display, &event);
            if (event.type != KeyPress)
                continue;
            for (int i = 0; i < hotkey_count; i++) {
                HotKey *key = &hotkeys[i];
                if (key->keycode != (int)event.key.keycode || key->xmodifiers != (event.key.state & (ShiftMask | ControlMask | Mod1Mask | Mod4Mask)))
                    continue;
                XEvent message;
                memset(&message, 0, sizeof message);
                message.client.type = ClientMessage;
                message.client.window = (Window)key->hwnd;
                message.client.message_type = post_atom;
                message.client.format = 32;
                message.client.data[0] = (long)key->hwnd;
                message.client.data[1] = WM_HOTKEY;
                message.client.data[2] = key->id;
                message.client.data[3] = (long)(key->modifiers | key->vk << 16);
                x_begin();
                send_event(hotkey_display, (Window)key->hwnd, 0, 0, &message);
                x_end(hotkey_display);
            }
        }
        flush(hotkey_display);
        pthread_mutex_unlock(&hotkey_lock);
        FD_ZERO(&fds);
        FD_SET(fd, &fds);
        select(fd + 1, &fds, NULL, NULL, &wait);
    }
    return NULL;
}

/* Fails, like Windows, for a key combination or an id of the window that is registered already, and for a
   key the keyboard does not have. */
EXPORT int RegisterHotKey(void *hwnd, int id, unsigned modifiers, unsigned vk)
{
    int ok = 0;
    pthread_mutex_lock(&hotkey_lock);
    if (!hotkey_display) {
        void *(*open)(const char *) = xlib("XOpenDisplay");
        pthread_t thread;
        hotkey_display = open ? open(NULL) : NULL;
        if (hotkey_display && pthread_create(&thread, NULL, listen_hotkeys, NULL) == 0)
            pthread_detach(thread);
    }
    if (hotkey_display && hotkey_count < (int)(sizeof hotkeys / sizeof hotkeys[0])) {
        HotKey *key = &hotkeys[hotkey_count];
        key->hwnd = hwnd;
        key->id = id;
        key->modifiers = modifiers & 15;
        key->vk = vk;
        key->xmodifiers = (modifiers & 1 ? Mod1Mask : 0) | (modifiers & 2 ? ControlMask : 0) | (modifiers & 4 ? ShiftMask : 0) | (modifiers & 8 ? Mod4Mask : 0);
        key->keycode = ((int (*)(void *, unsigned long))xlib("XKeysymToKeycode"))(hotkey_display, keysym_of(vk));
        ok = key->keycode != 0;
        for (int i = 0; i < hotkey_count && ok; i++)
            ok = !(hotkeys[i].hwnd == hwnd && hotkeys[i].id == id) && !(hotkeys[i].vk == vk && hotkeys[i].modifiers == key->modifiers);
        if (ok && grab(key, 1))
            hotkey_count++;
        else
            ok = 0;
    }
    pthread_mutex_unlock(&hotkey_lock);
    return ok;
}

EXPORT int UnregisterHotKey(void *hwnd, int id)
{
    int found = 0;
    pthread_mutex_lock(&hotkey_lock);
    for (int i = 0; i < hotkey_count && !found; i++) {
        if (hotkeys[i].hwnd == hwnd && hotkeys[i].id == id) {
            grab(&hotkeys[i], 0);
            hotkeys[i] = hotkeys[--hotkey_count];
            found = 1;
        }
    }
    pthread_mutex_unlock(&hotkey_lock);
    return found;
}

/* ---- the desktop and the foreground window ---- */

EXPORT void *GetDesktopWindow(void)
{
    void *display = x_display();
    return display ? (void *)root_window(display) : NULL;
}

/* The top-level window that holds w (the child of the root window it is in), or 0. */
static Window top_level(void *display, Window w)
{
    int (*query_tree)(void *, Window, Window *, Window *, Window **, unsigned *) = xlib("XQueryTree");
    int (*xfree)(void *) = xlib("XFree");
    Window root = root_window(display), parent = w;
    while (w && parent != root) {
        Window *children = NULL, r;
        unsigned n;
        w = parent;
        if (!query_tree(display, w, &r, &parent, &children, &n))
            return 0;
        if (children)
            xfree(children);
    }
    return w;
}

EXPORT int SetForegroundWindow(void *hwnd)
{
    void *display = x_display();
    if (!display || !hwnd)
        return 0;
    x_begin();
    Window top = top_level(display, (Window)hwnd);
    if (top) {
        ((int (*)(void *, Window))xlib("XRaiseWindow"))(display, top);
        ((int (*)(void *, Window, int, unsigned long))xlib("XSetInputFocus"))(display, (Window)hwnd, RevertToParent, 0);
    }
    return x_end(display) && top;
}

/* ---- the window menu ---- */

typedef struct Menu {
    void *hwnd;
    int items;
    struct Menu *next;
} Menu;

static Menu *menus;

/* The window's menu, made on first use; bRevert drops the items added and returns NULL, as Windows does. */
EXPORT void *GetSystemMenu(void *hwnd, int revert)
{
    Menu *menu = menus;
    while (menu && menu->hwnd != hwnd)
        menu = menu->next;
    if (!menu) {
        menu = calloc(1, sizeof *menu);
        menu->hwnd = hwnd;
        menu->next = menus;
        menus = menu;
    }
    if (revert) {
        menu->items = 0;
        return NULL;
    }
    return menu;
}

static int add_item(void *handle)
{
    Menu *menu = menus;
    while (menu && menu != handle)
        menu = menu->next;
    if (menu)
        menu->items++;
    return menu != NULL;
}

EXPORT int InsertMenu(void *menu, int position, int flags, int id, const char *text)
{
    (void)position; (void)flags; (void)id; (void)text;
    return add_item(menu);
}

EXPORT int AppendMenu(void *menu, int flags, int id, const char *text)
{
    (void)flags; (void)id; (void)text;
    return add_item(menu);
}

/* ---- window enumeration ---- */

/* Calls back for every child of the root window until the callback returns 0. */
EXPORT int EnumWindows(int (*callback)(void *, void *), void *param)
{
    int (*query_tree)(void *, Window, Window *, Window *, Window **, unsigned *) = xlib("XQueryTree");
    int (*xfree)(void *) = xlib("XFree");
    void *display = x_display();
    Window *children = NULL, *copy, r, p;
    unsigned n = 0;
    if (!display)
        return 0;
    x_begin();
    query_tree(display, root_window(display), &r, &p, &children, &n);
    x_end(display);
    copy = malloc((n + 1) * sizeof(Window));
    if (children) {
        memcpy(copy, children, n * sizeof(Window));
        xfree(children);
    }
    for (unsigned i = 0; i < n && callback((void *)copy[i], param); i++)
        ;
    free(copy);
    return 1;
}

/* WM_NAME (which = 0) or the class of WM_CLASS (which = 1) of a window, malloc'ed UTF-8, or NULL. */
static char *window_text(void *hwnd, int which)
{
    void *display = x_display();
    int (*xfree)(void *) = xlib("XFree");
    char *name = NULL, *result = NULL;
    struct { char *res_name, *res_class; } hint = { NULL, NULL };
    if (!display || !hwnd)
        return NULL;
    x_begin();
    if (which == 0)
        ((int (*)(void *, Window, char **))xlib("XFetchName"))(display, (Window)hwnd, &name);
    else
        ((int (*)(void *, Window, void *))xlib("XGetClassHint"))(display, (Window)hwnd, &hint);
    x_end(display);
    if (which == 1)
        name = hint.res_class;
    if (name)
        result = strdup(name);
    if (name)
        xfree(name);
    if (hint.res_name)
        xfree(hint.res_name);
    return result;
}

static int copy_text(char *text, uint16_t *buffer, int size)
{
    int n = text ? utf16_copy(buffer, size, text) : utf16_copy(buffer, size, "");
    free(text);
    return n;
}

EXPORT int GetWindowTextW(void *hwnd, uint16_t *buffer, int size)
{
    return copy_text(window_text(hwnd, 0), buffer, size);
}

EXPORT int GetClassNameW(void *hwnd, uint16_t *buffer, int size)
{
    return copy_text(window_text(hwnd, 1), buffer, size);
}

EXPORT int IsWindowVisible(void *hwnd)
{
    void *display = x_display();
    XWindowAttributes attributes;
    int ok;
    if (!display || !hwnd)
        return 0;
    x_begin();
    ok = ((int (*)(void *, Window, XWindowAttributes *))xlib("XGetWindowAttributes"))(display, (Window)hwnd, &attributes);
    ok = x_end(display) && ok;
    return ok && attributes.map_state == IsViewable;
}
