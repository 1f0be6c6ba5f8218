/* Stand-in for Windows' User32.dll, built by src/BuildSQL.csproj as libUser32.dll.so next to
 * BuildSQL.exe. Only GetWindowThreadProcessId, which Export.Kill calls: the Excel stand-in's
 * window handle is its process id, so the handle maps straight to it. */
#include <stdint.h>

int GetWindowThreadProcessId(intptr_t hwnd, int *processId)
{
    *processId = (int)hwnd;
    return *processId;
}
