/* Stand-in for imglibx86.dll, the image library behind the B&W contrast dialog (Forms/Contrast.cs,
   Utils/imglib/imglib.cs), built as libimglibx86.so. Load turns an image black and white at a contrast,
   compatiblebitmap gives it as a bitmap handle for Image.FromHbitmap, Delete frees what Load made.
   Under Mono an HBITMAP is a libgdiplus bitmap (what GdipCreateHBITMAPFromBitmap makes and
   Image.FromHbitmap copies), so both are GDI+ bitmaps from the libgdiplus System.Drawing uses. */
#include <stdlib.h>
#include "standin.h"

enum { PixelFormat32bppARGB = 0x26200A };

typedef struct {
    void *bitmap;  /* the black and white image */
    void *hbitmap; /* made by compatiblebitmap, freed with it */
} BlackAndWhite;

static void dispose(void *image)
{
    if (image)
        ((int (*)(void *))gdip("GdipDisposeImage"))(image);
}

/* A pixel turns black when its brightness is below contrast percent of white, else white;
   contrast 1..100 (the dialog's range). Returns NULL when the file cannot be read. */
static BlackAndWhite *load(const uint16_t *file, int contrast)
{
    int (*from_scan0)(int, int, int, int, void *, void **) = gdip("GdipCreateBitmapFromScan0");
    int (*set_pixel)(void *, int, int, uint32_t) = gdip("GdipBitmapSetPixel");
    void *source = image_load(file);
    BlackAndWhite *result;
    uint32_t *pixels;
    int w, h;
    if (!source)
        return NULL;
    pixels = image_pixels(source, &w, &h);
    dispose(source);
    result = calloc(1, sizeof *result);
    from_scan0(w, h, 0, PixelFormat32bppARGB, NULL, &result->bitmap);
    for (int i = 0; i < w * h; i++) {
        uint32_t p = pixels[i];
        int brightness = (299 * (int)(p >> 16 & 255) + 587 * (int)(p >> 8 & 255) + 114 * (int)(p & 255)) / 1000;
        set_pixel(result->bitmap, i % w, i / w, brightness * 100 < contrast * 255 ? 0xFF000000u : 0xFFFFFFFFu);
    }
    free(pixels);
    return result;
}

/* CharSet.Auto: Mono on Linux passes UTF-8 and looks for "Load". */
EXPORT void *Load(const char *file, int contrast)
{
    uint16_t *wide = utf16_from_utf8(file);
    BlackAndWhite *result = load(wide, contrast);
    free(wide);
    return result;
}

EXPORT void *compatiblebitmap(void *ptr)
{
    BlackAndWhite *image = ptr;
    int (*to_hbitmap)(void *, void **, uint32_t) = gdip("GdipCreateHBITMAPFromBitmap");
    if (!image)
        return NULL;
    if (!image->hbitmap)
        to_hbitmap(image->bitmap, &image->hbitmap, 0xFFFFFFFFu);
    return image->hbitmap;
}

/* Frees what Load made and clears the caller's pointer; returns 1, or 0 for an empty pointer. */
EXPORT int Delete(void **ptr)
{
    BlackAndWhite *image = ptr ? *ptr : NULL;
    if (!image)
        return 0;
    dispose(image->hbitmap);
    dispose(image->bitmap);
    free(image);
    *ptr = NULL;
    return 1;
}
