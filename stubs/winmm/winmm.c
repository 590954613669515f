/* Stand-in for Windows' winmm.dll, a device query written for this port (not Microsoft's code):
   waveOutGetNumDevs answers with the number of sound output devices this machine has, counted as
   the ALSA playback devices under /dev/snd (pcmC<card>D<device>p). */
#include <dirent.h>
#include <string.h>

int waveOutGetNumDevs(void)
{
	DIR *dir = opendir("/dev/snd");
	struct dirent *entry;
	int count = 0;
	if (!dir)
		return 0;
	while ((entry = readdir(dir)) != NULL) {
		size_t length = strlen(entry->d_name);
		if (strncmp(entry->d_name, "pcm", 3) == 0 && entry->d_name[length - 1] == 'p')
			count++;
	}
	closedir(dir);
	return count;
}
