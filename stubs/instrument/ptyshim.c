/* Stand-in for a real serial port's modem lines: an LD_PRELOAD shim for the simulated instrument's pseudo-terminal.
 * Mono's SerialPort sets and reads the modem-control lines (DTR/RTS) with ioctl; a pty refuses those requests.
 * This wrapper passes every ioctl on, and reports success for TIOCMBIS/TIOCMBIC/TIOCMSET/TIOCMGET when the real call fails.
 * Build: cc -shared -fPIC -o libptyshim.so ptyshim.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int r;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    r = real(fd, request, arg);
    if (r == -1 && (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMSET || request == TIOCMGET)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        return 0;
    }
    return r;
}
