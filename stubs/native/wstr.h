/* Shared helpers of the native stand-ins: UTF-16 (CharSet.Unicode) <-> UTF-8 and Windows paths. */
#ifndef WSTR_H
#define WSTR_H
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

/* UTF-16 from the caller to a malloc'ed UTF-8 string; backslashes become '/' as MONO_IOMAP does for managed code. */
static inline char *path_from_utf16(const uint16_t *w)
{
    size_t n = 0, i = 0;
    char *s;
    if (w == NULL)
        return NULL;
    while (w[n])
        n++;
    s = malloc(n * 3 + 1);
    for (size_t k = 0; k < n; k++) {
        uint32_t c = w[k];
        if (c >= 0xD800 && c < 0xDC00 && k + 1 < n) {
            c = 0x10000 + ((c - 0xD800) << 10) + (w[k + 1] - 0xDC00);
            k++;
        }
        if (c == '\\')
            s[i++] = '/';
        else if (c < 0x80)
            s[i++] = (char)c;
        else if (c < 0x800) {
            s[i++] = (char)(0xC0 | (c >> 6));
            s[i++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            s[i++] = (char)(0xE0 | (c >> 12));
            s[i++] = (char)(0x80 | ((c >> 6) & 0x3F));
            s[i++] = (char)(0x80 | (c & 0x3F));
        } else {
            s[i++] = (char)(0xF0 | (c >> 18));
            s[i++] = (char)(0x80 | ((c >> 12) & 0x3F));
            s[i++] = (char)(0x80 | ((c >> 6) & 0x3F));
            s[i++] = (char)(0x80 | (c & 0x3F));
        }
    }
    s[i] = 0;
    return s;
}

/* UTF-8 to a malloc'ed UTF-16 string; the marshaller frees a returned string with free(). */
static inline uint16_t *utf16_from_utf8(const char *s)
{
    size_t n = strlen(s), i = 0;
    uint16_t *w = malloc((n + 1) * sizeof(uint16_t));
    for (size_t k = 0; k < n;) {
        unsigned char b = (unsigned char)s[k];
        uint32_t c;
        int len = b < 0x80 ? 1 : b < 0xE0 ? 2 : b < 0xF0 ? 3 : 4;
        c = len == 1 ? b : len == 2 ? (b & 0x1F) : len == 3 ? (b & 0x0F) : (b & 0x07);
        for (int j = 1; j < len && k + j < n; j++)
            c = (c << 6) | ((unsigned char)s[k + j] & 0x3F);
        k += len;
        if (c >= 0x10000) {
            c -= 0x10000;
            w[i++] = (uint16_t)(0xD800 + (c >> 10));
            w[i++] = (uint16_t)(0xDC00 + (c & 0x3FF));
        } else
            w[i++] = (uint16_t)c;
    }
    w[i] = 0;
    return w;
}

/* Growing text buffer. */
typedef struct { char *s; size_t len, cap; } strbuf;

static inline void sb_add(strbuf *b, const char *t)
{
    size_t n = strlen(t);
    if (b->len + n + 1 > b->cap) {
        b->cap = (b->len + n + 1) * 2;
        b->s = realloc(b->s, b->cap);
    }
    memcpy(b->s + b->len, t, n + 1);
    b->len += n;
}
#endif
