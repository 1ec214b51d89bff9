/*
 * Stand-in for the Windows sound API (Winmm.DLL), which this OS lacks.
 * No sound device is driven: PlaySound only checks that the sound it is given, a file name
 * (SND_FILENAME) or bytes in memory (SND_MEMORY), starts with a RIFF/WAVE header, says so on
 * stderr and returns TRUE; anything else returns FALSE.
 * Built beside RamMachine.exe as libWinmm.so and mapped by the dllmap in App.config.
 */
#include <stdio.h>
#include <string.h>

#define SND_MEMORY   0x0004
#define SND_FILENAME 0x00020000

static int is_wave(const unsigned char *header)
{
    return memcmp(header, "RIFF", 4) == 0 && memcmp(header + 8, "WAVE", 4) == 0;
}

int PlaySound(const void *sound, void *module, int flags)
{
    unsigned char header[12];
    (void)module;

    if (sound == NULL)
        return 0;

    if (flags & SND_MEMORY) {
        memcpy(header, sound, sizeof header);
    } else if (flags & SND_FILENAME) {
        FILE *file = fopen((const char *)sound, "rb");
        size_t count;
        if (file == NULL)
            return 0;
        count = fread(header, 1, sizeof header, file);
        fclose(file);
        if (count != sizeof header)
            return 0;
    } else {
        return 0;
    }

    if (!is_wave(header))
        return 0;

    fprintf(stderr, "PlaySound: wave sound played (stand-in, no audio device)\n");
    return 1;
}
