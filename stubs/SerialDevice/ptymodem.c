/* Stand-in for the modem-control lines (DTR, RTS ...) of the serial port the stand-in device presents:
   a pseudo-terminal has none, so Linux answers TIOCMGET/TIOCMSET with ENOTTY and Mono's SerialPort.Open
   fails ("Inappropriate ioctl for device") when it sets DTR and RTS. Preloaded into Mono (LD_PRELOAD),
   this answers those two requests from a line word of its own where the terminal can't. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, void *);
    static int lines;
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int rc = real(fd, request, arg);
    if (rc == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET))
    {
        if (request == TIOCMGET)
            *(int *)arg = lines;
        else
            lines = *(int *)arg;
        rc = 0;
    }
    return rc;
}
