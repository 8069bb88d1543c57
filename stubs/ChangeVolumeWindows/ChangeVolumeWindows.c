/* Stand-in for the native plugin "ChangeVolumeWindows" (a Windows library that reads and sets the
 * system's master volume, which can't be had here). It keeps the volume in this library instead of the
 * sound system, with the same exported calls that VolumeManager declares. */
#include <math.h>

#define EXPORT __attribute__((visibility("default")))

/* Matches VolumeManager.VolumeUnit. */
enum { UNIT_DECIBEL = 0, UNIT_SCALAR = 1 };

/* Lowest level in decibels; a scalar volume of 0 reads as this. */
#define MIN_DB -96.0

static double volume = 1.0; /* scalar, 0..1 */

/* Answers 1 to show the library is loaded and callable. */
EXPORT int test(void)
{
	return 1;
}

EXPORT float GetSystemVolume(int vUnit)
{
	if (vUnit == UNIT_DECIBEL)
		return (float)(volume <= 0.0 ? MIN_DB : fmax(MIN_DB, 20.0 * log10(volume)));
	return (float)volume;
}

EXPORT void SetSystemVolume(double newVolume, int vUnit)
{
	double v = vUnit == UNIT_DECIBEL ? pow(10.0, newVolume / 20.0) : newVolume;
	volume = v < 0.0 ? 0.0 : v > 1.0 ? 1.0 : v;
}
