/* STAND-IN, not the real thing: the state of the stand-in display (the Windows display driver
 * that user32.dll/gdi32.dll reach), shared by the display driver stand-in (displaydriver.c) and the
 * colorimeter stand-in (colorimeter.c). Each adapter's 3 x 256 gamma ramp and its monitor power
 * are kept in one state file, so that every process sees the same display, as on one Windows
 * machine. Its path is PELDEFEN_DISPLAY_STATE, by default /tmp/peldefen-display.state. */
#include <stdio.h>
#include <stdlib.h>

#define ADAPTERS 1

typedef struct {
    int Power;                  /* SC_MONITORPOWER lParam: -1 on, 1 low power, 2 off */
    unsigned short Ramp[3][256];
} AdapterState;

typedef struct { AdapterState Adapter[ADAPTERS]; } DisplayState;

static const char *StatePath(void)
{
    const char *p = getenv("PELDEFEN_DISPLAY_STATE");
    return p && *p ? p : "/tmp/peldefen-display.state";
}

/* Monitors on and identity ramps until the state file says otherwise */
static void LoadState(DisplayState *s)
{
    FILE *f = fopen(StatePath(), "rb");
    int ok = f && fread(s, sizeof *s, 1, f) == 1;
    if (f) fclose(f);
    if (ok) return;
    for (int a = 0; a < ADAPTERS; a++) {
        s->Adapter[a].Power = -1;
        for (int c = 0; c < 3; c++)
            for (int i = 0; i < 256; i++) s->Adapter[a].Ramp[c][i] = (unsigned short)(i * 257);
    }
}
