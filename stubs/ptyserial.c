/*
 * Stand-in helper for the LED light source (a device this machine lacks), built and preloaded by
 * light-source.sh. Mono's SerialPort reads and sets a port's modem lines, which a pseudo-terminal
 * refuses with ENOTTY; this lets those ioctls succeed on a pty, so the stand-in's port opens.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);

    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real(fd, request, arg);
    if (result == -1 && errno == ENOTTY && isatty(fd) && (request == TIOCMGET || request == TIOCMSET))
    {
        // A pty has no modem lines: report them all low, and take any setting.
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
