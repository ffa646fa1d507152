/*
 * Stand-in for the vendor's USB driver CUSBD.DLL, which RalveTor's USB class imports; the dllmap in
 * RalveTor.dll.config maps that name to this library. It offers one device, at index 1, whose ID
 * is 1. Its send pipe (0) and receive pipe (1) carry the frames to the controller stand-in over TCP
 * on 127.0.0.1, at the port named by the environment variable CUSBD_PORT.
 */
#include <arpa/inet.h>
#include <poll.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

/* The driver's invalid handle. */
#define INVALID ((void *)-1)

struct device;

struct pipe
{
	struct device *device;
	int number;
};

struct device
{
	int socket;
	struct pipe pipes[2];
};

static int valid(const void *handle)
{
	return handle != NULL && handle != INVALID;
}

void *Cusbd_Open(unsigned int index)
{
	const char *port = getenv("CUSBD_PORT");
	if (index != 1 || port == NULL)
		return INVALID;

	struct sockaddr_in address = { .sin_family = AF_INET, .sin_port = htons(atoi(port)) };
	address.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
	int s = socket(AF_INET, SOCK_STREAM, 0);
	if (s < 0)
		return INVALID;
	if (connect(s, (struct sockaddr *)&address, sizeof address) != 0)
	{
		close(s);
		return INVALID;
	}

	struct device *device = calloc(1, sizeof *device);
	device->socket = s;
	for (int i = 0; i < 2; i++)
	{
		device->pipes[i].device = device;
		device->pipes[i].number = i;
	}
	return device;
}

void Cusbd_Close(struct device *device)
{
	if (valid(device))
	{
		close(device->socket);
		free(device);
	}
}

/* 0 when the device is there, -50 for a bad handle. */
int Cusbd_Check(struct device *device)
{
	return valid(device) ? 0 : -50;
}

int Cusbd_ResetDevice(struct device *device)
{
	return valid(device);
}

void *Cusbd_OpenPipe(struct device *device, unsigned char number)
{
	return valid(device) && number < 2 ? (void *)&device->pipes[number] : INVALID;
}

int Cusbd_AbortPipe(struct pipe *pipe)
{
	return valid(pipe);
}

int Cusbd_ResetPipe(struct pipe *pipe)
{
	return valid(pipe);
}

/* Sends on pipe 0; a zero-length write ends the transfer and sends nothing. */
int Cusbd_WriteFile(struct pipe *pipe, const unsigned char *buffer, unsigned int size, unsigned int *written, int timeout)
{
	(void)timeout;
	*written = 0;
	if (!valid(pipe) || pipe->number != 0)
		return 0;
	while (*written < size)
	{
		ssize_t n = send(pipe->device->socket, buffer + *written, size - *written, MSG_NOSIGNAL);
		if (n <= 0)
			return 0;
		*written += n;
	}
	return 1;
}

/* One transfer on pipe 1: waits up to timeout ms for a reply, then takes what comes until the line
 * has been quiet for 20 ms or the buffer is full. Fails when nothing came. */
int Cusbd_ReadFile(struct pipe *pipe, unsigned char *buffer, unsigned int size, unsigned int *read, int timeout)
{
	*read = 0;
	if (!valid(pipe) || pipe->number != 1)
		return 0;
	struct pollfd line = { .fd = pipe->device->socket, .events = POLLIN };
	for (int wait = timeout; *read < size && poll(&line, 1, wait) > 0; wait = 20)
	{
		ssize_t n = recv(line.fd, buffer + *read, size - *read, 0);
		if (n <= 0)
			break;
		*read += n;
	}
	return *read > 0;
}

/* Answers the one vendor request USB.cs sends: read the unit's ID, in bytes 2 and 3 low byte first. */
int Cusbd_VendorRequest(struct device *device, int dirIn, unsigned char recipient, unsigned char request,
	uint16_t value, uint16_t index, uint16_t length, unsigned char *data)
{
	(void)value;
	(void)index;
	if (!valid(device) || !dirIn || recipient != 0x17 || request != 1 || length < 4)
		return 0;
	memset(data, 0, length);
	data[2] = 1;
	return 1;
}
