/*
 * Stand-in for the Win32 calls the program reaches (kernel32.dll, user32.dll, psapi), for Mono
 * on Linux: the program's App.config maps those DLL names here with dllmap (ignored on Windows).
 *   GetPrivateProfileString / WritePrivateProfileString: real INI files ('\' in paths read as '/').
 *   FindWindow / SendMessage(WM_CLOSE): X11 windows by title; WM_CLOSE becomes WM_DELETE_WINDOW.
 *   SetProcessWorkingSetSize, GetCurrentProcess, EmptyWorkingSet: plain stand-ins that succeed.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

#define WM_CLOSE 0x0010

static char *unix_path(const char *path)
{
    char *p = strdup(path), *c;
    for (c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    return p;
}

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
        s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return s;
}

/* "[name]" -> name; NULL when the line is no section header */
static char *section_name(char *line)
{
    char *s = trim(line), *close;
    if (*s != '[' || (close = strchr(s, ']')) == NULL)
        return NULL;
    *close = '\0';
    return trim(s + 1);
}

static char **read_lines(const char *path, int *count)
{
    FILE *f = fopen(path, "r");
    char **lines = NULL, buf[4096];
    *count = 0;
    if (f == NULL)
        return NULL;
    while (fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = '\0';
        lines = realloc(lines, sizeof(char *) * (*count + 1));
        lines[(*count)++] = strdup(buf);
    }
    fclose(f);
    return lines;
}

/* 1 when the line is "key=..." for this key, with the value in *value */
static int key_line(const char *line, const char *key, char **value, char *work, size_t size)
{
    char *eq;
    snprintf(work, size, "%s", line);
    if ((eq = strchr(work, '=')) == NULL)
        return 0;
    *eq = '\0';
    if (strcasecmp(trim(work), key) != 0)
        return 0;
    *value = trim(eq + 1);
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *retVal, int size, const char *filePath)
{
    char *path = unix_path(filePath), *value = NULL, work[4096];
    int count = 0, i, in_section = 0;
    char **lines = read_lines(path, &count);
    const char *result = def ? def : "";

    for (i = 0; i < count; i++) {
        char copy[4096], *name;
        snprintf(copy, sizeof copy, "%s", lines[i]);
        if ((name = section_name(copy)) != NULL)
            in_section = strcasecmp(name, section) == 0;
        else if (in_section && key_line(lines[i], key, &value, work, sizeof work)) {
            result = value;
            break;
        }
    }
    if (size > 0) {
        snprintf(retVal, size, "%s", result);
    }
    for (i = 0; i < count; i++)
        free(lines[i]);
    free(lines);
    free(path);
    return size > 0 ? (int)strlen(retVal) : 0;
}

/* A NULL key removes the section, a NULL value removes the key. */
long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *filePath)
{
    char *path = unix_path(filePath), *value, work[4096];
    int count = 0, i, in_section = 0, found_section = 0, written = 0;
    char **lines = read_lines(path, &count);
    FILE *f = fopen(path, "w");

    if (f == NULL) {
        free(path);
        return 0;
    }
    for (i = 0; i < count; i++) {
        char copy[4096], *name;
        snprintf(copy, sizeof copy, "%s", lines[i]);
        if ((name = section_name(copy)) != NULL) {
            if (in_section && !written && key && val) {
                fprintf(f, "%s=%s\n", key, val);
                written = 1;
            }
            in_section = strcasecmp(name, section) == 0;
            found_section |= in_section;
            if (in_section && key == NULL)
                continue;
        } else if (in_section) {
            if (key == NULL)
                continue;
            if (key_line(lines[i], key, &value, work, sizeof work)) {
                if (val && !written)
                    fprintf(f, "%s=%s\n", key, val);
                written = 1;
                continue;
            }
        }
        fprintf(f, "%s\n", lines[i]);
    }
    if (key && val && !written) {
        if (!found_section)
            fprintf(f, "[%s]\n", section);
        fprintf(f, "%s=%s\n", key, val);
    }
    fclose(f);
    for (i = 0; i < count; i++)
        free(lines[i]);
    free(lines);
    free(path);
    return 1;
}

static Window find_by_name(Display *display, Window window, const char *title)
{
    Window root, parent, *children = NULL, found = 0;
    unsigned int n, i;
    char *name = NULL;

    if (XFetchName(display, window, &name) && name) {
        int same = strcmp(name, title) == 0;
        XFree(name);
        if (same)
            return window;
    }
    if (!XQueryTree(display, window, &root, &parent, &children, &n))
        return 0;
    for (i = 0; i < n && !found; i++)
        found = find_by_name(display, children[i], title);
    if (children)
        XFree(children);
    return found;
}

void *FindWindow(const char *lpClassName, const char *lpWindowName)
{
    Display *display = XOpenDisplay(NULL);
    Window found = 0;
    if (display == NULL || lpWindowName == NULL)
        return NULL;
    found = find_by_name(display, DefaultRootWindow(display), lpWindowName);
    XCloseDisplay(display);
    return (void *)found;
}

void *SendMessage(void *hWnd, unsigned int Msg, void *wParam, void *lParam)
{
    Display *display;
    XEvent event;
    if (Msg != WM_CLOSE || (display = XOpenDisplay(NULL)) == NULL)
        return NULL;
    memset(&event, 0, sizeof event);
    event.xclient.type = ClientMessage;
    event.xclient.window = (Window)hWnd;
    event.xclient.message_type = XInternAtom(display, "WM_PROTOCOLS", False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = XInternAtom(display, "WM_DELETE_WINDOW", False);
    event.xclient.data.l[1] = CurrentTime;
    XSendEvent(display, (Window)hWnd, False, NoEventMask, &event);
    XFlush(display);
    XCloseDisplay(display);
    return NULL;
}

int SetProcessWorkingSetSize(void *process, int minimum, int maximum)
{
    return 1;
}

void *GetCurrentProcess(void)
{
    return (void *)-1;
}

int EmptyWorkingSet(void *process)
{
    return 1;
}
