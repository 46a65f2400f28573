/*
 * Stand-in for the Win32 calls the program makes (user32.dll and wininet.dll), which Mono cannot
 * find on this host. The program's config maps both DLL names to this library.
 */
#include <ifaddrs.h>
#include <net/if.h>
#include <stddef.h>

/* user32.dll: there is no Windows message loop here, so starting a title-bar drag does nothing. */
int SendMessageA(int hwnd, int msg, int wParam, int lParam)
{
    return 0;
}

int ReleaseCapture(void)
{
    return 1;
}

/* wininet.dll: connected when an interface other than loopback is up. */
int InternetGetConnectedState(int *flags, int reserved)
{
    struct ifaddrs *list, *item;
    int connected = 0;

    if (flags != NULL)
        *flags = 0;
    if (getifaddrs(&list) != 0)
        return 0;
    for (item = list; item != NULL; item = item->ifa_next)
    {
        if ((item->ifa_flags & IFF_UP) && (item->ifa_flags & IFF_RUNNING) && !(item->ifa_flags & IFF_LOOPBACK))
            connected = 1;
    }
    freeifaddrs(list);
    return connected;
}
