/* Stand-in shim: Mono's SerialPort.Open sets the modem lines (DTR) with ioctls that a
 * pseudo-terminal refuses (ENOTTY). Preloaded (LD_PRELOAD), this makes TIOCMGET, TIOCMSET,
 * TIOCMBIS and TIOCMBIC succeed on such a device; every other ioctl goes through unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, void *);
	va_list args;
	void *arg;
	int result;

	va_start(args, request);
	arg = va_arg(args, void *);
	va_end(args);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
	result = real_ioctl(fd, request, arg);
	if (result < 0 && (errno == ENOTTY || errno == EINVAL) &&
	    (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
		if (request == TIOCMGET)
			*(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
		return 0;
	}
	return result;
}
