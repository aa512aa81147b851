/*
 * Stand-in for the native ConfigurationFileu.dll that 009 (FirmwareUtilityHelper), 006 (ConfigDatHelper),
 * 013 (FWDownload) and 015 import. config.dat is a plain text file of "Name=value" lines; the path handed in
 * is either config.dat itself or the folder that holds it. GenerateDigest belongs to a licence step and
 * always refuses (returns no digest).
 */
#include <stdio.h>
#include <sys/stat.h>
#include "wstr.h"

#define OPTION_COUNT 9
static const char *const OptionNames[OPTION_COUNT] = {
    "OxygenGas", "MakeupGas", "PlasmaAuxGas", "CellGasB", "Elevation",
    "PressurizeDelay", "ExhaustDelay", "ChannelDelay", "FlowDelay"
};
#define FIRST_DELAY 5

static char *config_dat_path(const uint16_t *path)
{
    struct stat st;
    char *p = path_from_utf16(path);
    if (p != NULL && stat(p, &st) == 0 && S_ISDIR(st.st_mode)) {
        char *full = malloc(strlen(p) + 12);
        size_t n = strlen(p);
        strcpy(full, p);
        if (n > 0 && full[n - 1] != '/')
            strcat(full, "/");
        strcat(full, "config.dat");
        free(p);
        return full;
    }
    return p;
}

/* Reads the options found in config.dat into values; found[i] tells which were there. 0 if the file can't be read. */
static int read_options(const uint16_t *path, int values[OPTION_COUNT], int found[OPTION_COUNT])
{
    char line[256];
    char *file = config_dat_path(path);
    FILE *f = file ? fopen(file, "r") : NULL;
    free(file);
    memset(found, 0, sizeof(int) * OPTION_COUNT);
    if (f == NULL)
        return 0;
    while (fgets(line, sizeof line, f)) {
        char *eq = strchr(line, '=');
        if (eq == NULL)
            continue;
        *eq = 0;
        for (int i = 0; i < OPTION_COUNT; i++)
            if (strcmp(line, OptionNames[i]) == 0) {
                values[i] = atoi(eq + 1);
                found[i] = 1;
            }
    }
    fclose(f);
    return 1;
}

/* A negative delay keeps the delay already in config.dat. Returns 1 when written. */
int SetOptions(const uint16_t *sConfigFile, int bOxygenGas, int bMakeupGas, int bPlasmaAuxGas, int bCellGasB,
               int nElevation, int pressurizeDelay, int exhaustDelay, int channelDelay, int flowDelay)
{
    int old[OPTION_COUNT], found[OPTION_COUNT];
    int values[OPTION_COUNT] = { bOxygenGas != 0, bMakeupGas != 0, bPlasmaAuxGas != 0, bCellGasB != 0, nElevation,
                                 pressurizeDelay, exhaustDelay, channelDelay, flowDelay };
    char *file;
    FILE *f;
    read_options(sConfigFile, old, found);
    file = config_dat_path(sConfigFile);
    f = file ? fopen(file, "w") : NULL;
    free(file);
    if (f == NULL)
        return 0;
    for (int i = 0; i < OPTION_COUNT; i++) {
        if (i >= FIRST_DELAY && values[i] < 0) {
            if (!found[i])
                continue;
            values[i] = old[i];
        }
        fprintf(f, "%s=%d\n", OptionNames[i], values[i]);
    }
    return fclose(f) == 0;
}

/* Options missing from config.dat leave their argument as it was. Returns 1 when config.dat was read. */
int GetOptions(const uint16_t *sConfigFile, int *bOxygenGas, int *bMakeupGas, int *bPlasmaAuxGas, int *bCellGasB,
               int *nElevation, int *pressurizeDelay, int *exhaustDelay, int *channelDelay, int *flowDelay)
{
    int values[OPTION_COUNT], found[OPTION_COUNT];
    int *out[OPTION_COUNT] = { bOxygenGas, bMakeupGas, bPlasmaAuxGas, bCellGasB, nElevation,
                               pressurizeDelay, exhaustDelay, channelDelay, flowDelay };
    if (!read_options(sConfigFile, values, found))
        return 0;
    for (int i = 0; i < OPTION_COUNT; i++)
        if (found[i])
            *out[i] = values[i];
    return 1;
}

int GetPlasmaAuxOption(const uint16_t *sConfigFile, int *bPlasmaAuxGas)
{
    int values[OPTION_COUNT], found[OPTION_COUNT];
    if (!read_options(sConfigFile, values, found) || !found[2])
        return 0;
    *bPlasmaAuxGas = values[2];
    return 1;
}

/* An older config.dat has no delay lines: 1 then, 0 for a current file, -1 when there is none. */
int IsPreSyn2Version(const uint16_t *sConfigFile)
{
    int values[OPTION_COUNT], found[OPTION_COUNT];
    if (!read_options(sConfigFile, values, found))
        return -1;
    for (int i = FIRST_DELAY; i < OPTION_COUNT; i++)
        if (!found[i])
            return 1;
    return 0;
}

/* The state table's in2 input carries the manifold sensor: bit 0 on PelsaRa, bit 1 on Gama. 1 = pneumatic. */
int GetIsVacuumManifoldPneumatic(int gamaInstalled, int mneumonicValue)
{
    return (mneumonicValue & (gamaInstalled ? 2 : 1)) != 0;
}

/* No security database is opened by this stand-in, so there is nothing to close. */
int CloseSecurityDatabase(void)
{
    return 1;
}

/* Writes Diagnostics.xml beside config.dat from its options, plasma/aux as given. Returns 1 when written. */
int GenerateDiagnosticsXml(const uint16_t *sConfigFile, int bPlasmaAuxGas)
{
    int values[OPTION_COUNT], found[OPTION_COUNT];
    char *file, *slash;
    FILE *f;
    if (!read_options(sConfigFile, values, found))
        return 0;
    values[2] = bPlasmaAuxGas != 0;
    found[2] = 1;
    file = config_dat_path(sConfigFile);
    slash = strrchr(file, '/');
    file = realloc(file, strlen(file) + 20);
    strcpy(slash ? strrchr(file, '/') + 1 : file, "Diagnostics.xml");
    f = fopen(file, "w");
    free(file);
    if (f == NULL)
        return 0;
    fprintf(f, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Diagnostics>\n");
    for (int i = 0; i < OPTION_COUNT; i++)
        if (found[i])
            fprintf(f, "  <Option Name=\"%s\" Value=\"%d\" />\n", OptionNames[i], values[i]);
    fprintf(f, "</Diagnostics>\n");
    return fclose(f) == 0;
}

/* Part of the flex-mode licence step: always refuses, no digest is made. */
uint16_t *GenerateDigest(const uint16_t *sId1, const uint16_t *sId2)
{
    (void)sId1;
    (void)sId2;
    return NULL;
}
