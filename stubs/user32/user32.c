/* Stand-in for the two user32.dll calls that bravaRen's EvvivanForm makes to reach the host
   program's window, for Mono on Linux (bravaRen.dll.config maps user32.dll here). The host's
   window is the FIFO named by HOST_WINDOW_FIFO: FindWindow returns a handle only while a stand-in
   host reads it (stubs/host.sh), and SendMessage with WM_COPYDATA writes one line holding dwData,
   cbData and the payload, then closes the handle. */
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define WM_COPYDATA 0x004A

typedef struct
{
    intptr_t dwData;
    int32_t cbData;
    const char *lpData;
} COPYDATASTRUCT;

intptr_t FindWindow(void *className, const char *windowName)
{
    const char *fifo = getenv("HOST_WINDOW_FIFO");
    if (fifo == NULL || *fifo == '\0')
        return 0;
    /* Opening a FIFO for writing without blocking fails while nobody reads it. */
    int fd = open(fifo, O_WRONLY | O_NONBLOCK);
    return fd < 0 ? 0 : (intptr_t)fd + 1;
}

int SendMessage(intptr_t hwnd, uint32_t msg, intptr_t wparam, const COPYDATASTRUCT *data)
{
    if (hwnd == 0)
        return 0;
    int fd = (int)(hwnd - 1);
    int result = 0;
    if (msg == WM_COPYDATA && data != NULL && data->cbData >= 0)
    {
        char head[64];
        int headLength = snprintf(head, sizeof head, "%ld %d ", (long)data->dwData, (int)data->cbData);
        size_t length = (size_t)headLength + (size_t)data->cbData + 1;
        char *line = malloc(length);
        memcpy(line, head, (size_t)headLength);
        memcpy(line + headLength, data->lpData, (size_t)data->cbData);
        line[length - 1] = '\n';
        fcntl(fd, F_SETFL, fcntl(fd, F_GETFL) & ~O_NONBLOCK);
        size_t written = 0;
        while (written < length)
        {
            ssize_t n = write(fd, line + written, length - written);
            if (n <= 0)
                break;
            written += (size_t)n;
        }
        result = written == length;
        free(line);
    }
    close(fd);
    return result;
}
