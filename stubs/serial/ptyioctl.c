/*
 * Stands in for the modem-control lines of a real serial port.
 *
 * Preloaded (LD_PRELOAD) into Mono so that System.IO.Ports.SerialPort can use one end of a
 * socat pty pair as its port: a pty has no DTR/RTS lines and refuses TIOCMBIS, TIOCMBIC,
 * TIOCMSET and TIOCMGET with ENOTTY, which makes SerialPort.Open throw. Those four calls
 * succeed here instead (TIOCMGET reports no lines set); every other call is passed on unchanged.
 *
 * Build: gcc -shared -fPIC -o stubs/serial/libptyioctl.so stubs/serial/ptyioctl.c -ldl
 */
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
	if (result == -1 && errno == ENOTTY)
	{
		switch (request)
		{
		case TIOCMGET:
			*(int *)arg = 0;
			return 0;
		case TIOCMBIS:
		case TIOCMBIC:
		case TIOCMSET:
			return 0;
		}
	}

	return result;
}
