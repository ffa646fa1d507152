/*
 * Stand-in for the modem lines and line settings of the engineering cable. The cable is a pty pair
 * made by socat, and a pty refuses the modem-line requests (TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC)
 * that Mono's SerialPort sends when it opens a port; and a pty keeps only 8 data bits and no
 * parity, so the C library refuses a 7E1 setting. Loaded with LD_PRELOAD, this library answers as
 * a port would: it keeps DTR and RTS per descriptor and reports CTS, DSR and CD as up, and it
 * accepts any data bits and parity. Everything else goes to the C library unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

/* DTR and RTS as last set on each descriptor. */
static int lines[1024];

int tcsetattr(int fd, int actions, const struct termios *termios)
{
	static int (*real_tcsetattr)(int, int, const struct termios *);
	if (!real_tcsetattr)
		real_tcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");

	int result = real_tcsetattr(fd, actions, termios);
	if (result == -1 && errno == EINVAL && isatty(fd))
	{
		/* The C library refuses what the pty did not keep: set what it keeps, as a port would take all. */
		struct termios kept = *termios;
		kept.c_cflag = (kept.c_cflag & ~(CSIZE | PARENB)) | CS8;
		result = real_tcsetattr(fd, actions, &kept);
	}
	return result;
}

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list arguments;
	va_start(arguments, request);
	void *argument = va_arg(arguments, void *);
	va_end(arguments);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

	int result = real_ioctl(fd, request, argument);
	int error = errno;
	int *bits = argument;
	if (result == -1 && (error == ENOTTY || error == EINVAL) && 0 <= fd && fd < 1024 && isatty(fd))
	{
		switch (request)
		{
		case TIOCMGET:
			*bits = lines[fd] | TIOCM_CTS | TIOCM_DSR | TIOCM_CAR;
			return 0;
		case TIOCMSET:
			lines[fd] = *bits & (TIOCM_DTR | TIOCM_RTS);
			return 0;
		case TIOCMBIS:
			lines[fd] |= *bits & (TIOCM_DTR | TIOCM_RTS);
			return 0;
		case TIOCMBIC:
			lines[fd] &= ~*bits;
			return 0;
		}
	}
	errno = error;
	return result;
}
