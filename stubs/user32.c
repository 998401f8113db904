/*
 * Stand-in for the two functions of Windows' user32.dll that BackgroundPage calls on a
 * mouse-down to start a window drag. Mono has no user32; built as libuser32.dll.so beside the
 * exe, where Mono looks for "user32.dll". It lets the code run; the window does not move.
 */
int ReleaseCapture(void)
{
    return 1;
}

int SendMessage(void *hwnd, int msg, int wparam, int lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 0;
}
