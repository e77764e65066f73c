/* Shared part of the native stand-ins for scenariobuilder.dll, imglibx86.dll and user32.dll: see standin.h. */
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>
#include "standin.h"

enum { GdipOk = 0, GdipNotInitialized = 18 };

static void *library(void **handle, const char *file, const char *name)
{
    if (!*handle)
        *handle = dlopen(file, RTLD_NOW | RTLD_GLOBAL);
    return *handle ? dlsym(*handle, name) : NULL;
}

void *gdip(const char *name)
{
    static void *handle;
    static int started;
    void *fn = library(&handle, "libgdiplus.so.0", name);
    if (fn && !started) {
        /* Starts GDI+ only when a call says it is not started; in a Mono process System.Drawing has done it. */
        int (*width)(void *, uint32_t *) = library(&handle, "libgdiplus.so.0", "GdipGetImageWidth");
        uint32_t w;
        if (width(NULL, &w) == GdipNotInitialized) {
            struct { uint32_t version; void *callback; int noThread, noCodecs; } input = { 1, NULL, 0, 0 };
            uintptr_t token;
            int (*startup)(uintptr_t *, void *, void *) = library(&handle, "libgdiplus.so.0", "GdiplusStartup");
            startup(&token, &input, NULL);
        }
        started = 1;
    }
    return fn;
}

void *xlib(const char *name)
{
    static void *handle;
    return library(&handle, "libX11.so.6", name);
}

static void *display;

static void open_display(void)
{
    void *(*open)(const char *) = xlib("XOpenDisplay");
    display = open ? open(NULL) : NULL;
}

void *x_display(void)
{
    static pthread_once_t once = PTHREAD_ONCE_INIT;
    pthread_once(&once, open_display);
    return display;
}

static pthread_mutex_t x_lock = PTHREAD_MUTEX_INITIALIZER;
static int x_error;
static void *x_previous_handler;

static int record_error(void *display, void *event)
{
    (void)display; (void)event;
    x_error = 1;
    return 0;
}

void x_begin(void)
{
    void *(*set_handler)(void *) = xlib("XSetErrorHandler");
    pthread_mutex_lock(&x_lock);
    x_error = 0;
    x_previous_handler = set_handler(record_error);
}

int x_end(void *display)
{
    void *(*set_handler)(void *) = xlib("XSetErrorHandler");
    int (*sync)(void *, int) = xlib("XSync");
    int ok;
    sync(display, 0);
    set_handler(x_previous_handler);
    ok = !x_error;
    pthread_mutex_unlock(&x_lock);
    return ok;
}

uint16_t *utf16_from_utf8(const char *s)
{
    size_t n = strlen(s), o = 0;
    uint16_t *out = malloc((n + 1) * sizeof(uint16_t));
    for (size_t i = 0; i < n;) {
        unsigned char c = (unsigned char)s[i];
        int extra = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        uint32_t cp = extra ? c & (0x3F >> extra) : c;
        for (i++; extra-- > 0 && i < n; i++)
            cp = (cp << 6) | ((unsigned char)s[i] & 0x3F);
        if (cp >= 0x10000) {
            cp -= 0x10000;
            out[o++] = (uint16_t)(0xD800 | (cp >> 10));
            cp = 0xDC00 | (cp & 0x3FF);
        }
        out[o++] = (uint16_t)cp;
    }
    out[o] = 0;
    return out;
}

int utf16_copy(uint16_t *buf, int size, const char *s)
{
    uint16_t *wide = utf16_from_utf8(s);
    int n = 0;
    if (size <= 0) {
        free(wide);
        return 0;
    }
    while (wide[n] && n < size - 1) {
        buf[n] = wide[n];
        n++;
    }
    buf[n] = 0;
    free(wide);
    return n;
}

void *image_load(const uint16_t *file)
{
    int (*from_file)(const uint16_t *, void **) = gdip("GdipCreateBitmapFromFile");
    void *bitmap = NULL;
    if (!from_file || !file || from_file(file, &bitmap) != GdipOk)
        return NULL;
    return bitmap;
}

uint32_t *image_pixels(void *bitmap, int *width, int *height)
{
    int (*get_width)(void *, uint32_t *) = gdip("GdipGetImageWidth");
    int (*get_height)(void *, uint32_t *) = gdip("GdipGetImageHeight");
    int (*get_pixel)(void *, int, int, uint32_t *) = gdip("GdipBitmapGetPixel");
    uint32_t w = 0, h = 0;
    uint32_t *pixels;
    get_width(bitmap, &w);
    get_height(bitmap, &h);
    pixels = malloc((size_t)w * h * sizeof(uint32_t) + 1);
    for (uint32_t y = 0; y < h; y++)
        for (uint32_t x = 0; x < w; x++)
            get_pixel(bitmap, (int)x, (int)y, &pixels[y * w + x]);
    *width = (int)w;
    *height = (int)h;
    return pixels;
}
