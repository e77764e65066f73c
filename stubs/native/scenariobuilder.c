/* Stand-in for scenariobuilder.dll, ScenarioBuilder's own native library, built as libscenariobuilder.so
   (Mono finds it beside ScenarioBuilder.exe). Exports, all CharSet.Unicode (UTF-16):
   encode/decode (Utils/Misc.cs, the encrypted Set-Variable values), findbitmap (Forms/BitmapCoords.cs) and
   detrv (the licence decoder declared on mainForm), which always refuses. */
#include <stdio.h>
#include <stdlib.h>
#include "standin.h"

static int u16len(const uint16_t *s)
{
    int n = 0;
    while (s && s[n])
        n++;
    return n;
}

/* The keyed value of unit i: text XOR key XOR a position mask, so equal characters encode differently. */
static uint16_t mask(const uint16_t *key, int keylen, int i)
{
    return (uint16_t)((keylen ? key[i % keylen] : 0) ^ (i * 0x9E3B));
}

/* Every UTF-16 unit of intext becomes four hex digits: 4*len units plus the end, which fits the caller's
   buffer of 4 per character plus 4. */
EXPORT void encode(const uint16_t *intext, const uint16_t *key, uint16_t *outtext)
{
    static const char hex[] = "0123456789abcdef";
    int n = u16len(intext), keylen = u16len(key);
    for (int i = 0; i < n; i++) {
        uint16_t v = intext[i] ^ mask(key, keylen, i);
        for (int d = 0; d < 4; d++)
            outtext[4 * i + d] = (uint16_t)hex[(v >> (12 - 4 * d)) & 15];
    }
    outtext[4 * n] = 0;
}

/* The reverse of encode; it stops at the first group that is not four hex digits. */
EXPORT void decode(const uint16_t *intext, const uint16_t *key, uint16_t *outtext)
{
    int n = u16len(intext) / 4, keylen = u16len(key), i;
    for (i = 0; i < n; i++) {
        uint16_t v = 0;
        int d;
        for (d = 0; d < 4; d++) {
            uint16_t c = intext[4 * i + d];
            int digit = c >= '0' && c <= '9' ? c - '0' : c >= 'a' && c <= 'f' ? c - 'a' + 10 : c >= 'A' && c <= 'F' ? c - 'A' + 10 : -1;
            if (digit < 0)
                break;
            v = (uint16_t)(v << 4 | digit);
        }
        if (d < 4)
            break;
        outtext[i] = v ^ mask(key, keylen, i);
    }
    outtext[i] = 0;
}

/* The screen of $DISPLAY as 0xRRGGBB values, row by row (malloc'ed), or NULL. */
static uint32_t *screen_pixels(int *width, int *height)
{
    void *display = x_display();
    int (*default_screen)(void *) = xlib("XDefaultScreen");
    unsigned long (*root)(void *) = xlib("XDefaultRootWindow");
    int (*display_width)(void *, int) = xlib("XDisplayWidth");
    int (*display_height)(void *, int) = xlib("XDisplayHeight");
    void *(*get_image)(void *, unsigned long, int, int, unsigned, unsigned, unsigned long, int) = xlib("XGetImage");
    unsigned long (*get_pixel)(void *, int, int) = xlib("XGetPixel");
    int (*destroy_image)(void *) = xlib("XDestroyImage");
    uint32_t *pixels;
    void *image;
    int w, h;
    if (!display)
        return NULL;
    w = display_width(display, default_screen(display));
    h = display_height(display, default_screen(display));
    x_begin();
    image = get_image(display, root(display), 0, 0, (unsigned)w, (unsigned)h, ~0UL, 2 /* ZPixmap */);
    x_end(display);
    if (!image)
        return NULL;
    pixels = malloc((size_t)w * h * sizeof(uint32_t));
    for (int y = 0; y < h; y++)
        for (int x = 0; x < w; x++)
            pixels[y * w + x] = (uint32_t)get_pixel(image, x, y) & 0xFFFFFF;
    destroy_image(image);
    *width = w;
    *height = h;
    return pixels;
}

/* Looks for the image file on the screen, pixel for pixel (colour only), and writes where its top-left corner
   is as decimal text into x and y, or -1 and -1 when it is not there. */
EXPORT void findbitmap(const uint16_t *inp, uint16_t *x, uint16_t *y)
{
    int foundx = -1, foundy = -1, w = 0, h = 0, sw = 0, sh = 0;
    char text[16];
    void *bitmap = image_load(inp);
    uint32_t *image = bitmap ? image_pixels(bitmap, &w, &h) : NULL;
    uint32_t *screen = image ? screen_pixels(&sw, &sh) : NULL;
    if (bitmap)
        ((int (*)(void *))gdip("GdipDisposeImage"))(bitmap);
    for (int sy = 0; screen && w > 0 && sy + h <= sh && foundx < 0; sy++) {
        for (int sx = 0; sx + w <= sw && foundx < 0; sx++) {
            int match = 1;
            for (int iy = 0; iy < h && match; iy++)
                for (int ix = 0; ix < w && match; ix++)
                    match = screen[(sy + iy) * sw + sx + ix] == (image[iy * w + ix] & 0xFFFFFF);
            if (match) {
                foundx = sx;
                foundy = sy;
            }
        }
    }
    free(image);
    free(screen);
    snprintf(text, sizeof text, "%d", foundx);
    utf16_copy(x, sizeof text, text);
    snprintf(text, sizeof text, "%d", foundy);
    utf16_copy(y, sizeof text, text);
}

/* The licence decoder: no licence text is decoded here, so it always refuses and writes nothing. */
EXPORT void detrv(const uint16_t *intext, uint16_t *outtext, uint16_t *expirydate)
{
    (void)intext;
    (void)outtext;
    (void)expirydate;
}
