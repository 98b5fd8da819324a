/*
 * A plain stand-in for the device's coredll.dll, for running here under Mono on Linux.
 * Only the calls a run reaches: memory figures from the system, a volume kept in memory,
 * touch calibration / sounds accepted, a font file registered with fontconfig (which libgdiplus
 * looks up), free disk space from statvfs, and DrawText
 * measuring and drawing through libgdiplus (under Mono, Font.ToHfont() is the GpFont* and
 * Graphics.GetHdc() the GpGraphics*), and DeleteObject of that font. Strings arrive as UTF-8
 * (DllImport without CharSet).
 */
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include <unistd.h>
#include <stdio.h>
#include <sys/sysinfo.h>
#include <sys/statvfs.h>

typedef unsigned short WCHAR;
typedef struct { float X, Y, Width, Height; } RectF;
typedef struct { int left, top, right, bottom; } RECT;
typedef struct {
    unsigned int dwLength, dwMemoryLoad, dwTotalPhys, dwAvailPhys,
                 dwTotalPageFile, dwAvailPageFile, dwTotalVirtual, dwAvailVirtual;
} MEMORYSTATUS;

/* libgdiplus flat API (no headers installed) */
int GdipMeasureString(void *graphics, const WCHAR *s, int len, void *font, const RectF *layout,
                      void *format, RectF *box, int *fitted, int *lines);
int GdipDrawString(void *graphics, const WCHAR *s, int len, void *font, const RectF *layout,
                   void *format, void *brush);
int GdipCreateStringFormat(int flags, int language, void **format);
int GdipSetStringFormatAlign(void *format, int align);
/* fontconfig, which libgdiplus uses to find font families */
void *FcConfigGetCurrent(void);
int FcConfigAppFontAddFile(void *config, const char *file);
int GdipDeleteStringFormat(void *format);
int GdipCreateSolidFill(unsigned int argb, void **brush);
int GdipDeleteBrush(void *brush);
int GdipCreateBitmapFromScan0(int w, int h, int stride, int pixfmt, void *scan0, void **bitmap);
int GdipGetImageGraphicsContext(void *image, void **graphics);

#define DT_CENTER    1
#define DT_RIGHT     2
#define DT_WORDBREAK 16
#define DT_NOCLIP    256
#define DT_CALCRECT  1024

#define StringFormatFlagsNoWrap 0x1000
#define StringFormatFlagsNoClip 0x4000
#define PixelFormat32bppARGB    0x26200A

static unsigned int volume = 0xFFFFFFFF;
static void *cur_font;
static void *scratch;   /* graphics of a small bitmap, handed out by GetDC */

static unsigned int clamp32(unsigned long long v)
{
    return v > 0xFFFFFFFFull ? 0xFFFFFFFFu : (unsigned int)v;
}

void GlobalMemoryStatus(MEMORYSTATUS *ms)
{
    struct sysinfo si;
    unsigned long long total, avail, rss = 0, size = 0;
    FILE *f;

    sysinfo(&si);
    total = (unsigned long long)si.totalram * si.mem_unit;
    avail = (unsigned long long)(si.freeram + si.bufferram) * si.mem_unit;
    f = fopen("/proc/self/statm", "r");
    if (f) {
        if (fscanf(f, "%llu %llu", &size, &rss) != 2) rss = 0;
        fclose(f);
    }
    rss *= (unsigned long long)sysconf(_SC_PAGESIZE);
    ms->dwLength = sizeof(*ms);
    ms->dwMemoryLoad = total ? (unsigned int)(100 - avail * 100 / total) : 0;
    ms->dwTotalPhys = clamp32(total);
    ms->dwAvailPhys = clamp32(avail);
    ms->dwTotalPageFile = clamp32((unsigned long long)si.totalswap * si.mem_unit);
    ms->dwAvailPageFile = clamp32((unsigned long long)si.freeswap * si.mem_unit);
    ms->dwTotalVirtual = 0x7FFE0000u;   /* a 32-bit process's user space */
    ms->dwAvailVirtual = rss < 0x7FFE0000u ? 0x7FFE0000u - (unsigned int)rss : 0;
}

int GetSystemMemoryDivision(unsigned int *storePages, unsigned int *ramPages, unsigned int *pageSize)
{
    struct sysinfo si;
    unsigned long long page = (unsigned long long)sysconf(_SC_PAGESIZE);

    sysinfo(&si);
    *storePages = 0;
    *ramPages = clamp32((unsigned long long)si.totalram * si.mem_unit / page);
    *pageSize = (unsigned int)page;
    return 1;
}

int waveOutSetVolume(void *device, int vol)
{
    volume = (unsigned int)vol;
    return 0;   /* MMSYSERR_NOERROR */
}

int waveOutGetVolume(void *device, int *vol)
{
    *vol = (int)volume;
    return 0;
}

int TouchCalibrate(void) { return 1; }
int PlaySound(const void *sound, void *module, unsigned int flags) { return 1; }
int AddFontResource(const char *file)
{
    char *path = strdup(file), *p;
    int ok;

    for (p = path; *p; p++)
        if (*p == '\\') *p = '/';
    ok = FcConfigAppFontAddFile(FcConfigGetCurrent(), path);
    free(path);
    return ok ? 1 : 0;
}

int GetDiskFreeSpaceEx(const char *dir, unsigned long long *freeAvail,
                       unsigned long long *total, unsigned long long *totalFree)
{
    struct statvfs st;
    char *path = strdup(dir), *p;
    int ok;

    for (p = path; *p; p++)
        if (*p == '\\') *p = '/';
    ok = statvfs(path, &st) == 0;
    free(path);
    *freeAvail = ok ? (unsigned long long)st.f_bavail * st.f_frsize : 0;
    *total = ok ? (unsigned long long)st.f_blocks * st.f_frsize : 0;
    *totalFree = ok ? (unsigned long long)st.f_bfree * st.f_frsize : 0;
    return ok;
}

void *GetDC(void *hwnd)
{
    if (!scratch) {
        void *bmp = NULL;
        GdipCreateBitmapFromScan0(16, 16, 0, PixelFormat32bppARGB, NULL, &bmp);
        GdipGetImageGraphicsContext(bmp, &scratch);
    }
    return scratch;
}

int ReleaseDC(void *hwnd, void *hdc) { return 1; }

void *SelectObject(void *hdc, void *obj)
{
    void *old = cur_font;
    cur_font = obj;
    return old;
}

/* Font.ToHfont() is the Font's own GpFont, which the Font frees: nothing to delete here. */
int DeleteObject(void *obj) { return 1; }

/* UTF-8 to UTF-16, at most max units (max < 0: all) */
static int to_utf16(const char *s, int max, WCHAR *out)
{
    const unsigned char *p = (const unsigned char *)s;
    int n = 0;

    while (*p && (max < 0 || n < max)) {
        unsigned int c = *p++, extra = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (extra) c &= 0x3F >> extra;
        while (extra-- && (*p & 0xC0) == 0x80)
            c = (c << 6) | (*p++ & 0x3F);
        if (c >= 0x10000) {
            c -= 0x10000;
            out[n++] = (WCHAR)(0xD800 + (c >> 10));
            c = 0xDC00 + (c & 0x3FF);
        }
        out[n++] = (WCHAR)c;
    }
    return n;
}

static float text_width(void *g, void *fmt, const WCHAR *s, int len)
{
    RectF layout = { 0, 0, 0, 0 }, box = { 0, 0, 0, 0 };
    int fitted, lines;

    if (len > 0)
        GdipMeasureString(g, s, len, cur_font, &layout, fmt, &box, &fitted, &lines);
    return box.Width;
}

/* Lays the text out in lines (split at newlines, and at spaces to the rect width with
 * DT_WORDBREAK; a word wider than the rect keeps its own line, as the device does),
 * then either returns the needed rect (DT_CALCRECT) or draws the lines in black. */
int DrawText(void *hdc, const char *text, int count, RECT *rc, unsigned int flags)
{
    static const WCHAR sample[] = { 'A', 'y' };
    RectF layout = { 0, 0, 0, 0 }, box = { 0, 0, 0, 0 };
    void *fmt = NULL, *brush = NULL;
    float width = (float)(rc->right - rc->left), lineh, maxw = 0;
    int n, i = 0, lines = 0, fitted, nl, height;
    WCHAR *w;

    if (!hdc || !cur_font || !text)
        return 0;
    w = malloc((strlen(text) + 1) * sizeof(WCHAR));
    n = to_utf16(text, count, w);
    GdipCreateStringFormat(StringFormatFlagsNoWrap | StringFormatFlagsNoClip, 0, &fmt);
    GdipMeasureString(hdc, sample, 2, cur_font, &layout, fmt, &box, &fitted, &nl);
    lineh = box.Height;
    if (!(flags & DT_CALCRECT)) {
        GdipSetStringFormatAlign(fmt, (flags & DT_RIGHT) ? 2 : (flags & DT_CENTER) ? 1 : 0);
        GdipCreateSolidFill(0xFF000000, &brush);
    }
    for (;;) {
        int start = i, end = i, pend = i, len;
        float lw;

        while (pend < n && w[pend] != '\n')
            pend++;
        if (!(flags & DT_WORDBREAK))
            end = pend;
        else
            while (end < pend) {
                int k = end;
                while (k < pend && w[k] == ' ') k++;
                while (k < pend && w[k] != ' ') k++;
                if (end > start && text_width(hdc, fmt, w + start, k - start) > width)
                    break;
                end = k;
            }
        len = end - start;
        while (len > 0 && (w[start + len - 1] == ' ' || w[start + len - 1] == '\r'))
            len--;
        lw = text_width(hdc, fmt, w + start, len);
        if (lw > maxw)
            maxw = lw;
        if (brush && len > 0 && ((flags & DT_NOCLIP) || rc->top + lines * lineh < rc->bottom)) {
            RectF r = { (float)rc->left, rc->top + lines * lineh, width, 0 };
            GdipDrawString(hdc, w + start, len, cur_font, &r, fmt, brush);
        }
        lines++;
        i = end;
        while (i < pend && w[i] == ' ')
            i++;
        if (i < pend)
            continue;
        if (pend >= n)
            break;
        i = pend + 1;
    }
    height = (int)ceilf(lines * lineh);
    if (flags & DT_CALCRECT) {
        rc->right = rc->left + (int)ceilf(maxw);
        rc->bottom = rc->top + height;
    }
    if (brush)
        GdipDeleteBrush(brush);
    GdipDeleteStringFormat(fmt);
    free(w);
    return height;
}
