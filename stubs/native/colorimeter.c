/* STAND-IN, not the real thing: the i1Display3 colorimeter and its vendor library (i1d3SDK.dll),
 * with the calls that BrasaToCommon.i1d3Photometer imports. Built into libi1d3standin.so and reached
 * through the <dllmap> of BrasaToCommon.dll.config. One device, always connected. It measures what
 * the screen shows: the pixel at the centre of the X screen ($DISPLAY), passed through adapter 0's
 * gamma ramp and monitor power from the display stand-in's state file (display_state.h) and a fixed
 * display response (black 0.5 cd/m2, white 300 cd/m2, gamma 2.2, sRGB primaries, D65 white), plus
 * the room light the screen reflects. The diffuser position and the room illuminance are read at
 * each measurement from the settings file PELDEFEN_COLORIMETER_SETTINGS (by default
 * /tmp/peldefen-colorimeter.conf), lines "diffuser=1" (over the lens) or "diffuser=0", and
 * "illuminance=<lux>"; missing values are diffuser 0 and 20 lux. */
#include <math.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include "display_state.h"

enum { i1d3StatusSuccess = 0, i1d3ErrorDeviceNotOpen = 1, i1d3ErrorNoDeviceFound = 2, i1d3ErrorIntTimePolarizer = 3 };

typedef struct {
    char strProductName[32];
    unsigned short usProductType;
    char strFirmwareVersion[32];
    char strFirmwareDate[32];
    unsigned char ucIsLocked;
} i1d3DEVICE_INFO;

/* A calibration: its display technology, a line number of TechnologyStrings.txt */
typedef struct { int TechnologyType; } i1d3CALIBRATION_ENTRY;

static i1d3CALIBRATION_ENTRY Cals[] = { {0}, {1}, {2}, {3} };
static i1d3CALIBRATION_ENTRY *CalList[] = { &Cals[0], &Cals[1], &Cals[2], &Cals[3] };
static struct { int Open; i1d3CALIBRATION_ENTRY *Cal; } Device = { 0, &Cals[0] };

#define BLACK 0.5
#define WHITE 300.0
#define GAMMA 2.2
#define REFLECTION 0.005            /* diffuse reflection coefficient, cd/m2 per lux */
static const double D65[3] = { 0.95047, 1.0, 1.08883 };
static const double Primaries[3][3] = { { 0.4124, 0.3576, 0.1805 }, { 0.2126, 0.7152, 0.0722 }, { 0.0193, 0.1192, 0.9505 } };

static double Setting(const char *key, double def)
{
    const char *p = getenv("PELDEFEN_COLORIMETER_SETTINGS");
    FILE *f = fopen(p && *p ? p : "/tmp/peldefen-colorimeter.conf", "r");
    char line[256];
    size_t n = strlen(key);
    if (!f) return def;
    while (fgets(line, sizeof line, f))
        if (!strncmp(line, key, n) && line[n] == '=') def = atof(line + n + 1);
    fclose(f);
    return def;
}

/* The 8-bit R, G, B of the pixel at the centre of the X screen */
static int CentrePixel(int rgb[3])
{
    Display *d = XOpenDisplay(NULL);
    if (!d) return 0;
    int s = DefaultScreen(d);
    XImage *img = XGetImage(d, RootWindow(d, s), DisplayWidth(d, s) / 2, DisplayHeight(d, s) / 2, 1, 1, AllPlanes, ZPixmap);
    if (img) {
        unsigned long p = XGetPixel(img, 0, 0), mask[3] = { img->red_mask, img->green_mask, img->blue_mask };
        for (int c = 0; c < 3; c++) {
            unsigned long low = mask[c] & -mask[c];
            rgb[c] = (int)(((p & mask[c]) / low) * 255 / (mask[c] / low));
        }
        XDestroyImage(img);
    }
    XCloseDisplay(d);
    return img != NULL;
}

int i1d3Initialize(void) { return i1d3StatusSuccess; }
unsigned int i1d3GetNumberOfDevices(void) { return 1; }

int i1d3GetDeviceHandle(unsigned int whichDevice, void **devHndl)
{
    if (whichDevice != 0) return i1d3ErrorNoDeviceFound;
    *devHndl = &Device;
    return i1d3StatusSuccess;
}

int i1d3DeviceOpen(void *devHndl)
{
    if (devHndl != &Device) return i1d3ErrorNoDeviceFound;
    Device.Open = 1;
    return i1d3StatusSuccess;
}

int i1d3DeviceClose(void *devHndl)
{
    if (devHndl != &Device || !Device.Open) return i1d3ErrorDeviceNotOpen;
    Device.Open = 0;
    return i1d3StatusSuccess;
}

int i1d3Destroy(void)
{
    Device.Open = 0;
    Device.Cal = &Cals[0];
    return i1d3StatusSuccess;
}

int i1d3GetDeviceInfo(void *devHndl, i1d3DEVICE_INFO *info)
{
    if (devHndl != &Device || !Device.Open) return i1d3ErrorDeviceNotOpen;
    memset(info, 0, sizeof *info);
    strcpy(info->strProductName, "i1Display3 stand-in");
    info->usProductType = 1;
    strcpy(info->strFirmwareVersion, "1.0");
    strcpy(info->strFirmwareDate, "2024-01-01");
    return i1d3StatusSuccess;
}

int i1d3GetSerialNumber(void *devHndl, char *serial)
{
    if (devHndl != &Device || !Device.Open) return i1d3ErrorDeviceNotOpen;
    strcpy(serial, "STANDIN0001");
    return i1d3StatusSuccess;
}

int i1d3GetCalibrationList(void *devHndl, int *count, i1d3CALIBRATION_ENTRY ***list)
{
    if (devHndl != &Device || !Device.Open) return i1d3ErrorDeviceNotOpen;
    *count = sizeof CalList / sizeof CalList[0];
    *list = CalList;
    return i1d3StatusSuccess;
}

int i1d3SetCalibration(void *devHndl, i1d3CALIBRATION_ENTRY *cal)
{
    if (devHndl != &Device || !Device.Open) return i1d3ErrorDeviceNotOpen;
    Device.Cal = cal;
    return i1d3StatusSuccess;
}

int i1d3GetCalibration(void *devHndl, i1d3CALIBRATION_ENTRY **cal)
{
    if (devHndl != &Device || !Device.Open) return i1d3ErrorDeviceNotOpen;
    *cal = Device.Cal;
    return i1d3StatusSuccess;
}

/* XYZ in cd/m2 of the screen's centre; the diffuser must be off the lens */
int i1d3MeasureXYZ(void *devHndl, int lumUnits, int measMode, double XYZ[3], int *intTime)
{
    int rgb[3] = { 0, 0, 0 };
    if (devHndl != &Device || !Device.Open) return i1d3ErrorDeviceNotOpen;
    if (Setting("diffuser", 0) != 0) return i1d3ErrorIntTimePolarizer;
    DisplayState s;
    LoadState(&s);
    int lit = s.Adapter[0].Power <= 0 && CentrePixel(rgb);
    double ambient = REFLECTION * Setting("illuminance", 20);
    for (int i = 0; i < 3; i++) {
        XYZ[i] = D65[i] * (ambient + (lit ? BLACK : 0));
        for (int c = 0; lit && c < 3; c++)
            XYZ[i] += (WHITE - BLACK) * Primaries[i][c] * pow(s.Adapter[0].Ramp[c][rgb[c]] / 65535.0, GAMMA);
    }
    *intTime = (int)(200 + 2000 / (1 + XYZ[1]));
    return i1d3StatusSuccess;
}

/* The room illuminance in lux; the diffuser must be over the lens */
int i1d3MeasureAmbient(void *devHndl, double *lux)
{
    if (devHndl != &Device || !Device.Open) return i1d3ErrorDeviceNotOpen;
    if (Setting("diffuser", 0) == 0) return i1d3ErrorIntTimePolarizer;
    *lux = Setting("illuminance", 20);
    return i1d3StatusSuccess;
}
