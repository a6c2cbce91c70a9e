/* Stand-in for the few Windows API functions (user32, kernel32, advapi32, wininet) that iTunBack's WinApi
 * declares. Those libraries don't exist here; this library answers as a desktop without such windows would:
 * FindWindow finds no window, SendMessage and FlashWindowEx do nothing, token and shutdown calls are refused,
 * GetDiskFreeSpaceEx reports the real free space of the path's file system. The one window it knows is the
 * iTunes stand-in's pop-up (stubs/WS_TRANSFER): FindWindow of class "iTunesCustomModalDialog" returns a handle
 * while the file "iTunes Modal Dialog" exists in $HOME/Music/iTunes, and SendMessage(that handle, WM_CLOSE)
 * closes the pop-up by removing the file. iTunBack.exe.config maps the Windows library names to libwin32.so.
 * Strings arrive as UTF-16 (CharSet.Unicode). */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <sys/statvfs.h>

typedef int BOOL;

#define WM_CLOSE 0x0010
/* The handle of the iTunes pop-up: any value that is not 0. */
#define ITUNES_DIALOG ((void *)(intptr_t)0x1D1A)

static void DialogFile(char *path, size_t size)
{
    const char *home = getenv("HOME");
    snprintf(path, size, "%s/Music/iTunes/iTunes Modal Dialog", home ? home : "");
}

void *FindWindow(const uint16_t *className, const uint16_t *windowName)
{
    static const char dialogClass[] = "iTunesCustomModalDialog";
    char path[1024];
    size_t i = 0;
    if (!className) return 0;
    while (dialogClass[i] && className[i] == (uint16_t)dialogClass[i]) i++;
    if (dialogClass[i] || className[i]) return 0;
    DialogFile(path, sizeof(path));
    return access(path, F_OK) == 0 ? ITUNES_DIALOG : 0;
}

void *SendMessage(void *hWnd, uint32_t msg, int wParam, int lParam)
{
    char path[1024];
    if (hWnd == ITUNES_DIALOG && msg == WM_CLOSE) {
        DialogFile(path, sizeof(path));
        unlink(path);
    }
    return 0;
}
int GetWindowLong(void *hWnd, int index) { return 0; }
BOOL ShowWindow(void *hWnd, int cmdShow) { return 0; }
BOOL SetForegroundWindow(void *hWnd) { return 0; }
BOOL FlashWindowEx(void *info) { return 0; }
BOOL ExitWindowsEx(int flags, int reason) { return 0; }

void *GetCurrentProcess(void) { return (void *)(intptr_t)-1; }
BOOL OpenProcessToken(void *process, int access, void **token) { return 0; }
BOOL LookupPrivilegeValue(const uint16_t *system, const uint16_t *name, int64_t *luid) { return 0; }
BOOL AdjustTokenPrivileges(void *token, BOOL disableAll, void *newState, int length, void *previous, void *returnLength) { return 0; }

BOOL InternetSetOption(void *hInternet, int option, void *buffer, int length) { return 1; }
/* No embedded browser has stored cookies here. */
BOOL InternetGetCookie(const uint16_t *url, const uint16_t *name, uint16_t *data, int *size) { return 0; }
BOOL InternetSetCookie(const uint16_t *url, const uint16_t *name, const uint16_t *data) { return 0; }

/* "C:\dir" and "C:\" name a Windows drive: here everything is one file system, so a drive letter is left
 * out and backslashes are read as slashes. */
BOOL GetDiskFreeSpaceEx(const uint16_t *dir, uint64_t *freeToCaller, uint64_t *total, uint64_t *totalFree)
{
    char path[1024];
    size_t n = 0;
    struct statvfs st;
    if (dir && dir[0] && dir[1] == ':') dir += 2;
    for (; dir && *dir && n < sizeof(path) - 1; dir++)
        path[n++] = (char)(*dir == '\\' ? '/' : (*dir < 128 ? *dir : '_'));
    path[n] = 0;
    if (n == 0) strcpy(path, "/");
    if (statvfs(path, &st) != 0) return 0;
    if (freeToCaller) *freeToCaller = (uint64_t)st.f_bavail * st.f_frsize;
    if (total) *total = (uint64_t)st.f_blocks * st.f_frsize;
    if (totalFree) *totalFree = (uint64_t)st.f_bfree * st.f_frsize;
    return 1;
}
