/*
 * Stand-in for the native UtilLibraryu.dll that 019 (Reporter) imports, worked out from its callers.
 *
 * Bracketed numbers: a value shown in brackets ("[12.3]") travels as the value times BRACKET_SCALE,
 * far beyond any intensity or concentration and below double's maximum (which the reporter shows as
 * "S"). IsOffsetForBracketting tells such a value (magnitude at least BRACKET_FLOOR);
 * RestoreBracketedValue gives the value back (other values come back unchanged).
 *
 * Mode comparers: the order of the reporter's "sort by mode". Analytes are ordered by their acquisition
 * environment's place in icpRfPowerOrder, then in acqEnvNameOrder (lists of acquisition environment names
 * separated by ';' or ','; a name not listed, or no list, comes after the listed ones, then by name), then
 * by mode (the ModeType values: undefined, standard, DRC, KED), by gas name, for mixed gases by the basic
 * gas names and flows, and last by mass. The plain gas flow arrays come without a length, so they are not
 * read.
 */
#include <math.h>
#include <float.h>
#include <string.h>

#define BRACKET_SCALE 1e200
#define BRACKET_FLOOR 1e150

int IsOffsetForBracketting(double d)
{
    double a = fabs(d);
    return isfinite(d) && a >= BRACKET_FLOOR && a != DBL_MAX;
}

double RestoreBracketedValue(double d)
{
    return IsOffsetForBracketting(d) ? d / BRACKET_SCALE : d;
}

/* Place of name in a ';' or ',' separated list; names not found (or no list) get a place after all. */
static int place_in(const char *list, const char *name)
{
    int place = 0;
    size_t n;
    if (list == NULL || name == NULL)
        return 1 << 30;
    n = strlen(name);
    for (const char *p = list; *p;) {
        size_t len = strcspn(p, ";,");
        if (len == n && strncmp(p, name, n) == 0)
            return place;
        place++;
        p += len;
        if (*p)
            p++;
    }
    return 1 << 30;
}

static int sign(double v)
{
    return v < 0 ? -1 : v > 0 ? 1 : 0;
}

static int compare_strings(const char *x, const char *y)
{
    return sign(strcmp(x ? x : "", y ? y : ""));
}

static int compare_head(const char *acqEnvNameOrder, const char *icpRfPowerOrder, const char *acqEnvXName,
                        const char *acqEnvYName, const char *gasXName, const char *gasYName, int modeX, int modeY)
{
    int r = place_in(icpRfPowerOrder, acqEnvXName) - place_in(icpRfPowerOrder, acqEnvYName);
    if (r == 0)
        r = place_in(acqEnvNameOrder, acqEnvXName) - place_in(acqEnvNameOrder, acqEnvYName);
    if (r == 0)
        r = compare_strings(acqEnvXName, acqEnvYName);
    if (r == 0)
        r = modeX - modeY;
    if (r == 0)
        r = compare_strings(gasXName, gasYName);
    return sign(r);
}

int ModeComparerReporter(const char *acqEnvNameOrder, const char *icpRfPowerOrder, const char *acqEnvXName,
                         const char *acqEnvYName, const char *gasXName, const char *gasYName,
                         const float *gasXFlows, const float *gasYFlows, int modeX, int modeY, double massX, double massY)
{
    int r = compare_head(acqEnvNameOrder, icpRfPowerOrder, acqEnvXName, acqEnvYName, gasXName, gasYName, modeX, modeY);
    (void)gasXFlows;
    (void)gasYFlows;
    return r != 0 ? r : sign(massX - massY);
}

int ModeComparerReporterIfMixedGases(const char *acqEnvNameOrder, const char *icpRfPowerOrder, const char *acqEnvXName,
                                     const char *acqEnvYName, const char *gasXName, const char *gasYName,
                                     const float *gasXFlows, const float *gasYFlows,
                                     const float *basicGasFlowsX, int numBasicGasFlowsX, const char *basicGasNamesX,
                                     const float *basicGasFlowsY, int numBasicGasFlowsY, const char *basicGasNamesY,
                                     int modeX, int modeY, double massX, double massY)
{
    int r = compare_head(acqEnvNameOrder, icpRfPowerOrder, acqEnvXName, acqEnvYName, gasXName, gasYName, modeX, modeY);
    (void)gasXFlows;
    (void)gasYFlows;
    if (r == 0)
        r = compare_strings(basicGasNamesX, basicGasNamesY);
    for (int i = 0; r == 0 && i < numBasicGasFlowsX && i < numBasicGasFlowsY; i++)
        r = sign((double)basicGasFlowsX[i] - (double)basicGasFlowsY[i]);
    if (r == 0)
        r = sign((double)numBasicGasFlowsX - (double)numBasicGasFlowsY);
    return r != 0 ? r : sign(massX - massY);
}
