/*
 * Stand-in for the Windows sound call PlaySound (winmm.dll), built as libwinmm.so so that
 * Mono finds it for DTXGC's [DllImport("winmm.dll")] on Linux. It plays nothing: it takes the
 * in-memory RIFF/WAVE it is given, walks its chunks to the end of the "data" chunk (the RIFF
 * size field is not trusted), writes those bytes to the file named by the environment variable
 * PLAYSOUND_FILE when that is set, and returns 1.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static size_t chunk_size(const unsigned char *p)
{
	return p[0] | p[1] << 8 | p[2] << 16 | (size_t)p[3] << 24;
}

int PlaySound(const unsigned char *sound, int module, int flags)
{
	const char *path = getenv("PLAYSOUND_FILE");
	size_t pos = 12;
	FILE *file;

	if (sound == NULL || path == NULL || memcmp(sound, "RIFF", 4) != 0)
		return 1;
	while (memcmp(sound + pos, "data", 4) != 0)
		pos += 8 + chunk_size(sound + pos + 4) + (chunk_size(sound + pos + 4) & 1);
	file = fopen(path, "wb");
	if (file == NULL)
		return 1;
	fwrite(sound, 1, pos + 8 + chunk_size(sound + pos + 4), file);
	fclose(file);
	return 1;
}
