/* Device stand-in for the iOS app binary's native getDPR: the device pixel ratio, read from the
   environment variable DEVICE_PIXEL_RATIO, 1 when unset. Built into lib__Internal.so. */
#include <stdlib.h>

float getDPR(void)
{
    const char *ratio = getenv("DEVICE_PIXEL_RATIO");
    return ratio && *ratio ? (float)atof(ratio) : 1.0f;
}
