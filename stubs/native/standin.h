/* Shared part of the native stand-ins (libscenariobuilder.so for scenariobuilder.dll, libimglibx86.so for
   imglibx86.dll, libuser32.so for user32.dll): images through libgdiplus and the screen and windows through
   libX11. Both are loaded with dlopen, the same libraries Mono's System.Drawing and WinForms use, so a bitmap
   made here is one System.Drawing can take and no -dev package is needed to build.
   Mono passes CharSet.Unicode strings as UTF-16 (uint16_t) and CharSet.Auto/Ansi ones as UTF-8. */
#ifndef STANDIN_H
#define STANDIN_H
#include <stdint.h>

#define EXPORT __attribute__((visibility("default")))

/* A function of libgdiplus, or NULL; GDI+ is started on first use if the process has not done so. */
void *gdip(const char *name);
/* A function of libX11, or NULL. */
void *xlib(const char *name);
/* This library's own connection to the X server ($DISPLAY), or NULL. */
void *x_display(void);
/* Runs X requests with a handler that records errors instead of ending the process, one caller at a time;
   x_end(display) waits for the replies on display and returns 0 if an error came. */
void x_begin(void);
int x_end(void *display);

/* A malloc'ed UTF-16 copy of a UTF-8 string. */
uint16_t *utf16_from_utf8(const char *s);
/* Writes s (UTF-8) into buf as UTF-16, at most size-1 units; returns the length. */
int utf16_copy(uint16_t *buf, int size, const char *s);

/* Loads an image file (BMP, PNG, JPEG, GIF...) as a GDI+ bitmap; NULL if it cannot. */
void *image_load(const uint16_t *file);
/* Its size and its pixels as 0xAARRGGBB, row by row (malloc'ed). */
uint32_t *image_pixels(void *bitmap, int *width, int *height);
#endif
