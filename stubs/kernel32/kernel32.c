/*
 * Stand-in for kernel32's WritePrivateProfileString and GetPrivateProfileString
 * (Windows), so that DllImport("kernel32") finds them on Linux as libkernel32.so.
 * The file is a plain INI text file as Windows keeps it: "[section]" lines, then
 * "key=value" lines; sections and keys match without regard to case.
 * The strings come as UTF-8 char* (the DllImport declares no CharSet).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <stdint.h>

/* Reads the whole file; an absent file reads as empty. */
static char *read_all(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    char *buf;
    long n;

    *len = 0;
    if (f == NULL)
        return calloc(1, 1);
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc((size_t)n + 1);
    *len = fread(buf, 1, (size_t)n, f);
    buf[*len] = '\0';
    fclose(f);
    return buf;
}

/* Trims blanks (and the '\r' of a CRLF line) from both ends of [*b, *e). */
static void trim(const char **b, const char **e)
{
    while (*b < *e && isspace((unsigned char)**b))
        (*b)++;
    while (*e > *b && isspace((unsigned char)(*e)[-1]))
        (*e)--;
}

static int same(const char *b, const char *e, const char *name)
{
    size_t n = strlen(name);
    return (size_t)(e - b) == n && strncasecmp(b, name, n) == 0;
}

/* For a line [b, e): 1 when it is "[section]", and sets *in to whether it is this one. */
static int section_line(const char *b, const char *e, const char *section, int *in)
{
    trim(&b, &e);
    if (b == e || *b != '[')
        return 0;
    b++;
    if (e > b && e[-1] == ']')
        e--;
    trim(&b, &e);
    *in = same(b, e, section);
    return 1;
}

/* For a line [b, e): 1 when it is "key=...", and sets [*vb, *ve) to the value. */
static int key_line(const char *b, const char *e, const char *key, const char **vb, const char **ve)
{
    const char *eq = memchr(b, '=', (size_t)(e - b));
    const char *kb = b, *ke;

    if (eq == NULL)
        return 0;
    ke = eq;
    trim(&kb, &ke);
    if (!same(kb, ke, key))
        return 0;
    *vb = eq + 1;
    *ve = e;
    trim(vb, ve);
    return 1;
}

int64_t WritePrivateProfileString(const char *section, const char *key, const char *val, const char *filePath)
{
    size_t len;
    char *text;
    const char *p, *end, *line_b, *line_e, *vb, *ve;
    const char *replace_b = NULL, *replace_e = NULL; /* the key's old line */
    const char *insert_at = NULL;                     /* after the section's last line */
    int in = 0, found_section = 0;
    FILE *f;

    if (section == NULL || key == NULL || val == NULL || filePath == NULL)
        return 0;

    text = read_all(filePath, &len);
    end = text + len;
    for (p = text; p < end && replace_b == NULL; p = line_e < end ? line_e + 1 : end)
    {
        line_b = p;
        line_e = memchr(p, '\n', (size_t)(end - p));
        if (line_e == NULL)
            line_e = end;
        if (section_line(line_b, line_e, section, &in))
        {
            if (in)
            {
                found_section = 1;
                insert_at = line_e < end ? line_e + 1 : end;
            }
            continue;
        }
        if (!in)
            continue;
        if (key_line(line_b, line_e, key, &vb, &ve))
        {
            replace_b = line_b;
            replace_e = line_e < end ? line_e + 1 : end;
        }
        else
        {
            const char *b = line_b, *e = line_e;
            trim(&b, &e);
            if (b != e)
                insert_at = line_e < end ? line_e + 1 : end;
        }
    }

    f = fopen(filePath, "wb");
    if (f == NULL)
    {
        free(text);
        return 0;
    }
    if (replace_b != NULL)
    {
        fwrite(text, 1, (size_t)(replace_b - text), f);
        fprintf(f, "%s=%s\r\n", key, val);
        fwrite(replace_e, 1, (size_t)(end - replace_e), f);
    }
    else if (found_section)
    {
        fwrite(text, 1, (size_t)(insert_at - text), f);
        if (insert_at > text && insert_at[-1] != '\n')
            fputs("\r\n", f);
        fprintf(f, "%s=%s\r\n", key, val);
        fwrite(insert_at, 1, (size_t)(end - insert_at), f);
    }
    else
    {
        fwrite(text, 1, len, f);
        if (len > 0 && text[len - 1] != '\n')
            fputs("\r\n", f);
        fprintf(f, "[%s]\r\n%s=%s\r\n", section, key, val);
    }
    fclose(f);
    free(text);
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *retVal, int size, const char *filePath)
{
    size_t len, n;
    char *text = NULL;
    const char *p, *end, *line_b, *line_e, *vb, *ve;
    int in = 0;

    if (def == NULL)
        def = "";
    vb = def;
    ve = def + strlen(def);

    if (section != NULL && key != NULL && filePath != NULL)
    {
        text = read_all(filePath, &len);
        end = text + len;
        for (p = text; p < end; p = line_e < end ? line_e + 1 : end)
        {
            const char *b, *e;
            line_b = p;
            line_e = memchr(p, '\n', (size_t)(end - p));
            if (line_e == NULL)
                line_e = end;
            if (section_line(line_b, line_e, section, &in))
                continue;
            if (in && key_line(line_b, line_e, key, &b, &e))
            {
                vb = b;
                ve = e;
                break;
            }
        }
    }

    /* As on Windows: at most size - 1 characters, then the terminating zero. */
    n = (size_t)(ve - vb);
    if (n > (size_t)size - 1)
        n = (size_t)size - 1;
    memcpy(retVal, vb, n);
    retVal[n] = '\0';
    free(text);
    return (int)n;
}
