/*
 * Stand-in for the instrument maker's serial DLL (RSDLL.dll), for machines without it.
 * It serves the five calls Rs.cs imports over a POSIX tty, opened raw and non-blocking.
 * Which tty a port number opens is a setting: the environment variable RSDLL_PORT holds a
 * printf pattern (default "/dev/ttyUSB%d") that gets the zero-based port number.
 * Every call returns 0 on success and -1 on failure; the counts go to *len1.
 * On Windows the maker's RSDLL.dll goes next to the exe instead.
 */
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <stdio.h>
#include <stdlib.h>
#include <termios.h>
#include <unistd.h>

#define PORT_MAX 256
#define WAIT_MS  10

static int g_fd[PORT_MAX]; /* fd + 1, 0 = closed */

static int port_fd(int port)
{
	if (port < 0 || port >= PORT_MAX) return -1;
	return g_fd[port] - 1;
}

int Com_OpenComm(int port)
{
	char path[256];
	const char *pattern = getenv("RSDLL_PORT");
	struct termios tio;
	int fd;

	if (port < 0 || port >= PORT_MAX) return -1;
	if (g_fd[port]) return 0;
	snprintf(path, sizeof path, pattern && *pattern ? pattern : "/dev/ttyUSB%d", port);
	fd = open(path, O_RDWR | O_NOCTTY | O_NONBLOCK);
	if (fd < 0) return -1;
	if (tcgetattr(fd, &tio) == 0) {
		cfmakeraw(&tio);
		cfsetispeed(&tio, B115200);
		cfsetospeed(&tio, B115200);
		tio.c_cc[VMIN] = 0;
		tio.c_cc[VTIME] = 0;
		tcsetattr(fd, TCSANOW, &tio);
	}
	g_fd[port] = fd + 1;
	return 0;
}

int Com_CloseComm(int port)
{
	int fd = port_fd(port);

	if (fd < 0) return -1;
	close(fd);
	g_fd[port] = 0;
	return 0;
}

int Com_IsConnected(int port)
{
	return port_fd(port) >= 0;
}

int Com_WriteComm(int port, unsigned char *buff, int len, int *len1)
{
	int fd = port_fd(port);
	ssize_t n;

	*len1 = 0;
	if (fd < 0) return -1;
	n = write(fd, buff, (size_t)len);
	if (n < 0) return (errno == EAGAIN || errno == EWOULDBLOCK || errno == EINTR) ? 0 : -1;
	*len1 = (int)n;
	return 0;
}

/* Waits a little for data, so that the caller's polling loop does not spin. */
int Com_ReadComm(int port, unsigned char *buff, int len, int *len1)
{
	int fd = port_fd(port);
	struct pollfd pfd;
	ssize_t n;

	*len1 = 0;
	if (fd < 0) return -1;
	pfd.fd = fd;
	pfd.events = POLLIN;
	if (poll(&pfd, 1, WAIT_MS) <= 0) return 0;
	n = read(fd, buff, (size_t)len);
	if (n < 0) return (errno == EAGAIN || errno == EWOULDBLOCK || errno == EINTR) ? 0 : -1;
	*len1 = (int)n;
	return 0;
}
