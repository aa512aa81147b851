/*
 * Stand-in for the native GetRegistryValueForAllUsersu.dll that 009 (FirmwareUtilityHelper) imports.
 * The users' registries are Mono's file registries (<home>/.mono/registry/CurrentUser, key names in lower case,
 * values in values.xml). Data folders are listed with ';' between them. A folder named "DataSet" (any case) holds
 * data sets: left out of sizes and copies when includeDataSets is 0, and then named in the returned "precluded" list.
 */
#include <ctype.h>
#include <dirent.h>
#include <errno.h>
#include <pwd.h>
#include <stdio.h>
#include <strings.h>
#include <sys/stat.h>
#include "wstr.h"

static char *read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    strbuf b = { 0 };
    char chunk[4096];
    size_t n;
    if (f == NULL)
        return NULL;
    sb_add(&b, "");
    while ((n = fread(chunk, 1, sizeof chunk - 1, f)) > 0) {
        chunk[n] = 0;
        sb_add(&b, chunk);
    }
    fclose(f);
    return b.s;
}

/* The text of string value `name` in a Mono values.xml, unescaped, or NULL. */
static char *registry_string(const char *xml, const char *name)
{
    char pattern[512];
    const char *p, *end;
    strbuf out = { 0 };
    snprintf(pattern, sizeof pattern, "<value name=\"%s\"", name);
    if ((p = strstr(xml, pattern)) == NULL || (p = strchr(p, '>')) == NULL || (end = strstr(p, "</value>")) == NULL)
        return NULL;
    sb_add(&out, "");
    for (p++; p < end; p++) {
        static const char *const ent[][2] = { { "&amp;", "&" }, { "&lt;", "<" }, { "&gt;", ">" }, { "&quot;", "\"" }, { "&apos;", "'" } };
        char one[2] = { *p, 0 };
        const char *rep = one;
        for (size_t i = 0; i < sizeof ent / sizeof ent[0]; i++)
            if (strncmp(p, ent[i][0], strlen(ent[i][0])) == 0) {
                rep = ent[i][1];
                p += strlen(ent[i][0]) - 1;
                break;
            }
        sb_add(&out, rep);
    }
    return out.s;
}

/* Whether entry stands whole in the ';'-separated list. */
static int listed(const char *list, const char *entry)
{
    size_t n = strlen(entry);
    for (const char *p = list; (p = strstr(p, entry)) != NULL; p++)
        if ((p == list || p[-1] == ';') && (p[n] == ';' || p[n] == 0))
            return 1;
    return 0;
}

uint16_t *GetPelsaRaDataPathForAllUsers(const uint16_t *lanritroUserKey, const uint16_t *userPelsaRaDataFolderKey,
                                        const uint16_t *userPelsaRaDataFolderValue, const uint16_t *appendDataDir)
{
    char *key1 = path_from_utf16(lanritroUserKey), *key2 = path_from_utf16(userPelsaRaDataFolderKey);
    char *value = path_from_utf16(userPelsaRaDataFolderValue), *append = path_from_utf16(appendDataDir);
    strbuf found = { 0 };
    struct passwd *pw;
    uint16_t *result;
    for (char *c = key1; *c; c++)
        *c = (char)tolower((unsigned char)*c);
    for (char *c = key2; *c; c++)
        *c = (char)tolower((unsigned char)*c);
    sb_add(&found, "");
    setpwent();
    /* The current HOME first (Mono puts the running user's registry there), then every account's home. */
    for (const char *home = getenv("HOME"); home != NULL || (pw = getpwent()) != NULL; home = NULL) {
        char path[4096], *xml, *folder;
        strbuf entry = { 0 };
        snprintf(path, sizeof path, "%s/.mono/registry/CurrentUser/%s/%s/values.xml", home ? home : pw->pw_dir, key1, key2);
        if ((xml = read_file(path)) == NULL)
            continue;
        folder = registry_string(xml, value);
        free(xml);
        if (folder == NULL || *folder == 0) {
            free(folder);
            continue;
        }
        sb_add(&entry, folder);
        if (*append) {
            size_t n = strlen(folder);
            if (folder[n - 1] != '/' && folder[n - 1] != '\\')
                sb_add(&entry, "/");
            sb_add(&entry, append);
        }
        if (!listed(found.s, entry.s)) {
            if (found.len > 0)
                sb_add(&found, ";");
            sb_add(&found, entry.s);
        }
        free(entry.s);
        free(folder);
    }
    endpwent();
    result = utf16_from_utf8(found.s);
    free(found.s);
    free(key1);
    free(key2);
    free(value);
    free(append);
    return result;
}

static int is_data_set(const char *name)
{
    return strcasecmp(name, "DataSet") == 0;
}

/* Size of a tree in bytes, data-set folders left out unless includeDataSets. */
static long long tree_size(const char *path, int includeDataSets)
{
    struct stat st;
    long long total = 0;
    DIR *d;
    struct dirent *e;
    if (stat(path, &st) != 0)
        return 0;
    if (!S_ISDIR(st.st_mode))
        return st.st_size;
    if ((d = opendir(path)) == NULL)
        return 0;
    while ((e = readdir(d)) != NULL) {
        char child[4096];
        if (strcmp(e->d_name, ".") == 0 || strcmp(e->d_name, "..") == 0)
            continue;
        snprintf(child, sizeof child, "%s/%s", path, e->d_name);
        if (!includeDataSets && is_data_set(e->d_name) && stat(child, &st) == 0 && S_ISDIR(st.st_mode))
            continue;
        total += tree_size(child, includeDataSets);
    }
    closedir(d);
    return total;
}

void CalculateBackupSize(const uint16_t *dataFolders, const uint16_t *installDirectory, int includeDataSets,
                         long long *totalBackupSize)
{
    char *folders = path_from_utf16(dataFolders), *install = path_from_utf16(installDirectory);
    long long total = tree_size(install, 1);
    for (char *next, *folder = folders; folder != NULL; folder = next) {
        if ((next = strchr(folder, ';')) != NULL)
            *next++ = 0;
        if (*folder)
            total += tree_size(folder, includeDataSets);
    }
    *totalBackupSize = total;
    free(folders);
    free(install);
}

static void note(strbuf *list, const char *path)
{
    sb_add(list, path);
    sb_add(list, "\n");
}

static int copy_file(const char *from, const char *to)
{
    char chunk[65536];
    size_t n;
    int ok = 1;
    FILE *in = fopen(from, "rb"), *out;
    if (in == NULL)
        return 0;
    if ((out = fopen(to, "wb")) == NULL) {
        fclose(in);
        return 0;
    }
    while ((n = fread(chunk, 1, sizeof chunk, in)) > 0)
        if (fwrite(chunk, 1, n, out) != n)
            ok = 0;
    if (ferror(in))
        ok = 0;
    fclose(in);
    return fclose(out) == 0 && ok;
}

/* Copies the tree from into to; what is left out or fails to copy is added to precluded. */
static void copy_tree(const char *from, const char *to, int includeDataSets, strbuf *precluded)
{
    DIR *d = opendir(from);
    struct dirent *e;
    if (d == NULL || (mkdir(to, 0777) != 0 && errno != EEXIST)) {
        note(precluded, from);
        if (d)
            closedir(d);
        return;
    }
    while ((e = readdir(d)) != NULL) {
        char src[4096], dst[4096];
        struct stat st;
        if (strcmp(e->d_name, ".") == 0 || strcmp(e->d_name, "..") == 0)
            continue;
        snprintf(src, sizeof src, "%s/%s", from, e->d_name);
        snprintf(dst, sizeof dst, "%s/%s", to, e->d_name);
        if (stat(src, &st) != 0)
            note(precluded, src);
        else if (S_ISDIR(st.st_mode)) {
            if (!includeDataSets && is_data_set(e->d_name))
                note(precluded, src);
            else
                copy_tree(src, dst, includeDataSets, precluded);
        } else if (!copy_file(src, dst))
            note(precluded, src);
    }
    closedir(d);
}

static uint16_t *backup(const uint16_t *sourceFolder, const uint16_t *targetFolder, int includeDataSets)
{
    char *from = path_from_utf16(sourceFolder), *to = path_from_utf16(targetFolder);
    strbuf precluded = { 0 };
    uint16_t *result;
    sb_add(&precluded, "");
    copy_tree(from, to, includeDataSets, &precluded);
    result = utf16_from_utf8(precluded.s);
    free(precluded.s);
    free(from);
    free(to);
    return result;
}

uint16_t *BackupDirectory(const uint16_t *sourceFolder, const uint16_t *targetFolder, int includeDataSets)
{
    return backup(sourceFolder, targetFolder, includeDataSets);
}

uint16_t *BackupProgramFiles(const uint16_t *sourceFolder, const uint16_t *targetFolder)
{
    return backup(sourceFolder, targetFolder, 1);
}
