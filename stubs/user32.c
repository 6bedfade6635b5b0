/* Stand-in for Windows' user32.dll; Mono loads it as stubs/libuser32.so.
   A window of class C is the named pipe /tmp/C that its program reads. */
#include <fcntl.h>
#include <stdio.h>
#include <unistd.h>

typedef struct { void *dwData; int cbData; const char *lpData; } COPYDATASTRUCT;

int FindWindow(const char *className, const char *windowName)
{
    char path[4096];
    snprintf(path, sizeof path, "/tmp/%s", className);
    int fd = open(path, O_WRONLY | O_NONBLOCK);
    return fd < 0 ? 0 : fd;
}

int SendMessage(int hWnd, int msg, int wParam, COPYDATASTRUCT *data)
{
    char line[4096];
    int n = snprintf(line, sizeof line, "message 0x%X wParam 0x%X %.*s\n", msg, wParam, data->cbData - 1, data->lpData);
    return n < (int)sizeof line && write(hWnd, line, n) == n;
}
