/* STAND-IN, not the real thing: the Windows display driver calls of user32.dll and gdi32.dll
 * (EnumDisplayDevices, CreateDC, DeleteDC, GetDeviceGammaRamp, SetDeviceGammaRamp, SendMessage with
 * SC_MONITORPOWER, mouse_event), which Mono does not have. Built into libdisplaystandin.so and
 * reached through the <dllmap> entries of BrasaToCommon.dll.config and MonitorCalibration.exe.config.
 * One adapter per X screen, named as Mono names the screen ("Display 0"), with one monitor on it.
 * Ramps and monitor power live in the state file of display_state.h. */
#include <stdint.h>
#include <string.h>
#include <unistd.h>
#include "display_state.h"

/* user32 DISPLAY_DEVICE as DisplaysInfo marshals it (ANSI strings) */
typedef struct {
    unsigned int cb;
    char DeviceName[32];
    char DeviceString[128];
    unsigned int StateFlags;
    char DeviceID[128];
    char DeviceKey[128];
} DISPLAY_DEVICE;

/* 1 when the state file was written, as the driver reports a ramp it could not set */
static int SaveState(const DisplayState *s)
{
    char tmp[4096];
    snprintf(tmp, sizeof tmp, "%s.%d", StatePath(), (int)getpid());
    FILE *f = fopen(tmp, "wb");
    if (!f) return 0;
    fwrite(s, sizeof *s, 1, f);
    fclose(f);
    return rename(tmp, StatePath()) == 0;
}

/* The adapter index of "Display N", or -1 */
static int AdapterIndex(const char *name)
{
    int n;
    if (!name || sscanf(name, "Display %d", &n) != 1 || n < 0 || n >= ADAPTERS) return -1;
    return n;
}

/* Adapters when lpDevice is NULL, else the monitors of adapter lpDevice */
int EnumDisplayDevices(const char *lpDevice, unsigned int iDevNum, DISPLAY_DEVICE *d, unsigned int dwFlags)
{
    if (!lpDevice) {
        if (iDevNum >= ADAPTERS) return 0;
        snprintf(d->DeviceName, 32, "Display %u", iDevNum);
        snprintf(d->DeviceString, 128, "Stand-in display adapter");
        d->StateFlags = 0x1 | (iDevNum == 0 ? 0x4 : 0);   /* attached to desktop, primary */
        snprintf(d->DeviceID, 128, "PCI\\VEN_0000&DEV_0000&SUBSYS_00000000&REV_0%u", iDevNum);
        snprintf(d->DeviceKey, 128, "\\Registry\\Machine\\System\\CurrentControlSet\\Control\\Video\\{00000000-0000-0000-0000-00000000000%u}\\0000", iDevNum);
        return 1;
    }
    int a = AdapterIndex(lpDevice);
    if (a < 0 || iDevNum != 0) return 0;
    snprintf(d->DeviceName, 32, "Display %d\\Monitor0", a);
    snprintf(d->DeviceString, 128, "Stand-in monitor");
    d->StateFlags = 0x1 | 0x2;                              /* active, attached */
    snprintf(d->DeviceID, 128, "MONITOR\\STD0000\\{4d36e96e-e325-11ce-bfc1-08002be10318}\\000%d", a);
    snprintf(d->DeviceKey, 128, "\\Registry\\Machine\\System\\CurrentControlSet\\Control\\Class\\{4d36e96e-e325-11ce-bfc1-08002be10318}\\000%d", a);
    return 1;
}

/* The device context of an adapter is its index plus one */
void *CreateDC(const char *lpszDriver, const char *lpszDevice, const char *lpszOutput, void *lpInitData)
{
    int a = AdapterIndex(lpszDevice);
    return a < 0 ? NULL : (void *)(intptr_t)(a + 1);
}

int GetDeviceGammaRamp(void *hdc, unsigned short ramp[3][256])
{
    int a = (int)(intptr_t)hdc - 1;
    if (a < 0 || a >= ADAPTERS) return 0;
    DisplayState s;
    LoadState(&s);
    memcpy(ramp, s.Adapter[a].Ramp, sizeof s.Adapter[a].Ramp);
    return 1;
}

int SetDeviceGammaRamp(void *hdc, unsigned short ramp[3][256])
{
    int a = (int)(intptr_t)hdc - 1;
    if (a < 0 || a >= ADAPTERS) return 0;
    DisplayState s;
    LoadState(&s);
    memcpy(s.Adapter[a].Ramp, ramp, sizeof s.Adapter[a].Ramp);
    return SaveState(&s);
}

/* The device context holds nothing to release */
int DeleteDC(void *hdc)
{
    return hdc != NULL;
}

static void SetPower(int power)
{
    DisplayState s;
    LoadState(&s);
    for (int a = 0; a < ADAPTERS; a++) s.Adapter[a].Power = power;
    SaveState(&s);
}

/* Only WM_SYSCOMMAND SC_MONITORPOWER does anything: it sets every monitor's power */
int SendMessage(void *hWnd, int hMsg, int wParam, int lParam)
{
    if (hMsg == 0x0112 && (wParam & 0xFFF0) == 0xF170) SetPower(lParam);
    return 0;
}

/* Any mouse input wakes the monitors */
void mouse_event(int dwFlags, int dx, int dy, int dwData, uintptr_t dwExtraInfo)
{
    SetPower(-1);
}
