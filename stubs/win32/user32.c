/*
 * Stands in for user32.dll's LockWindowUpdate, which 007's SQLISenseCtrl (a Windows Forms control)
 * calls around its keyword colouring to hold back repaints. Under Mono that name resolves to Mono's
 * own Windows Forms support library, which lacks it. Built into libuser32-standin.so next to the main
 * assembly; IBM.Data.dll.config maps this one entry point of user32.dll here, so every other user32
 * name keeps Mono's own resolution. Mono's Windows Forms draws through X11, not through this call,
 * so there is no repaint to hold back: what stays is Win32's rule that one window at a time is locked
 * (a second window fails while another is locked; a null handle releases the lock).
 */
#include <stddef.h>

static void *locked;

int LockWindowUpdate(void *hwnd)
{
    if (hwnd != NULL && locked != NULL && locked != hwnd)
        return 0;
    locked = hwnd;
    return 1;
}
