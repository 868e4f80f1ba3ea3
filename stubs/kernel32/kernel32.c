/*
 * Stand-in for kernel32 on Linux: only GetPrivateProfileString, the one call UninstallTool makes,
 * which Mono does not have. The test project builds it with gcc into libkernel32.so beside the
 * test assembly, where Mono finds [DllImport("kernel32")].
 *
 * It reads the INI file, finds the key in the section (names matched without regard to case,
 * whitespace around names and values trimmed), copies its value, else the default, into the
 * buffer cut to size - 1 characters, and returns the number of characters copied. A missing file
 * gives the default.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Cuts the whitespace around s in place and returns its first character that is not blank. */
static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
    {
        s++;
    }
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
    {
        end--;
    }
    *end = '\0';
    return s;
}

static int copy_out(const char *value, char *buffer, int size)
{
    int n = (int)strlen(value);
    if (n > size - 1)
    {
        n = size - 1;
    }
    memcpy(buffer, value, n);
    buffer[n] = '\0';
    return n;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *buffer, int size, const char *file)
{
    FILE *f = fopen(file, "r");
    char *line = NULL;
    size_t capacity = 0;
    int in_section = 0;
    int copied = -1;
    if (f == NULL)
    {
        return copy_out(def, buffer, size);
    }
    while (copied < 0 && getline(&line, &capacity, f) != -1)
    {
        char *text = trim(line);
        char *equals;
        if (*text == '[')
        {
            char *close = strchr(text, ']');
            if (close != NULL)
            {
                *close = '\0';
            }
            in_section = strcasecmp(trim(text + 1), section) == 0;
        }
        else if (in_section && (equals = strchr(text, '=')) != NULL)
        {
            *equals = '\0';
            if (strcasecmp(trim(text), key) == 0)
            {
                copied = copy_out(trim(equals + 1), buffer, size);
            }
        }
    }
    free(line);
    fclose(f);
    return copied < 0 ? copy_out(def, buffer, size) : copied;
}
