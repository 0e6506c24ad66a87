/* Stand-in for the Windows API on this host: Mono on Linux has no kernel32, so this library,
 * built as libkernel32.so beside pos.exe and autoUpdate.exe, serves the two INI calls their
 * [DllImport("kernel32")] declarations make. Sections and keys compare without regard to case;
 * text is UTF-8 as Mono passes it. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* Reads the whole file into memory; NULL when it cannot be opened. */
static char *read_file(const char *path, long *len)
{
    FILE *f = fopen(path, "rb");
    char *buf;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    *len = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(*len + 1);
    *len = (long)fread(buf, 1, *len, f);
    buf[*len] = 0;
    fclose(f);
    return buf;
}

/* "[name]" line: copies the name into out and returns 1. */
static int section_of(const char *line, char *out, size_t n)
{
    char tmp[1024], *t, *end;
    strncpy(tmp, line, sizeof tmp - 1);
    tmp[sizeof tmp - 1] = 0;
    t = trim(tmp);
    if (*t != '[' || !(end = strchr(t, ']'))) return 0;
    *end = 0;
    strncpy(out, trim(t + 1), n - 1);
    out[n - 1] = 0;
    return 1;
}

/* "key=value" line whose key equals key: returns the value's start in line, else NULL. */
static char *value_of(char *line, const char *key)
{
    char *eq = strchr(line, '='), *k, save;
    if (!eq) return NULL;
    save = *eq;
    *eq = 0;
    k = trim(line);
    if (strcasecmp(k, key) != 0) { *eq = save; return NULL; }
    *eq = save;
    return eq + 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    long len;
    char *buf = read_file(path, &len), *line, *next, *val = NULL;
    char cur[1024] = "";
    int in = 0, n;
    const char *src = def ? def : "";
    if (buf && section && key) {
        for (line = buf; line && !val; line = next) {
            next = strchr(line, '\n');
            if (next) *next++ = 0;
            if (section_of(line, cur, sizeof cur)) { in = strcasecmp(cur, section) == 0; continue; }
            if (in) val = value_of(line, key);
        }
        if (val) src = trim(val);
    }
    if (size <= 0) { free(buf); return 0; }
    n = (int)strlen(src);
    if (n > size - 1) n = size - 1;
    memcpy(ret, src, n);
    ret[n] = 0;
    free(buf);
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    long len = 0;
    char *buf = read_file(path, &len), *line, *next;
    char cur[1024] = "";
    int in = 0, seen = 0, done = 0;
    FILE *f;
    if (!section || !key || !val) { free(buf); return 0; }
    f = fopen(path, "wb");
    if (!f) { free(buf); return 0; }
    for (line = buf; line && *line; line = next) {
        char copy[4096];
        next = strchr(line, '\n');
        if (next) *next++ = 0;
        strncpy(copy, line, sizeof copy - 1);
        copy[sizeof copy - 1] = 0;
        if (section_of(line, cur, sizeof cur)) {
            if (in && !done) { fprintf(f, "%s=%s\n", key, val); done = 1; }
            in = strcasecmp(cur, section) == 0;
            if (in) seen = 1;
        } else if (in && !done && value_of(copy, key)) {
            fprintf(f, "%s=%s\n", key, val);
            done = 1;
            continue;
        }
        fprintf(f, "%s\n", line);
    }
    if (!done) {
        if (!seen) fprintf(f, "[%s]\n", section);
        fprintf(f, "%s=%s\n", key, val);
    }
    fclose(f);
    free(buf);
    return 1;
}
