/*
 * Stand-in for Windows' registry functions in Advapi32.dll (RegOpenKeyExA, RegEnumKeyExA,
 * RegQueryValueExA, RegCloseKey), which Mono on Linux lacks. It is not the Windows registry: it
 * reads a plain store of folders and files. A key is a folder, a REG_SZ value is a file holding
 * the string, under the root folder that the environment variable BELRILOR_REGISTRY_ROOT names:
 *
 *     $BELRILOR_REGISTRY_ROOT/<view>/<hive>/<key path>/<value name>
 *
 * <view> is 32 or 64, chosen by the access flags KEY_WOW64_32KEY and KEY_WOW64_64KEY (64 when
 * neither is given); <hive> is the name of the predefined key, such as HKEY_LOCAL_MACHINE; the
 * backslashes of a key path are folder separators.
 */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define ERROR_SUCCESS 0
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_MORE_DATA 234
#define ERROR_NO_MORE_ITEMS 259
#define KEY_WOW64_32KEY 0x0200
#define REG_SZ 1

static const char *hives[] = {
    "HKEY_CLASSES_ROOT", "HKEY_CURRENT_USER", "HKEY_LOCAL_MACHINE", "HKEY_USERS",
    "HKEY_PERFORMANCE_DATA", "HKEY_CURRENT_CONFIG", "HKEY_DYN_DATA"
};

/* An open key: the handle is a pointer to its folder path. */
typedef struct { char path[4096]; } open_key;

/* Whether the handle is a predefined key (HKEY_CLASSES_ROOT 0x80000000 to HKEY_DYN_DATA). */
static int predefined(uintptr_t handle)
{
    uint32_t low = (uint32_t)handle, high = (uint32_t)((uint64_t)handle >> 32);
    return (high == 0 || high == 0xFFFFFFFFu) && low >= 0x80000000u && low <= 0x80000006u;
}

/* The folder of a key handle: a predefined key in the view that sam picks, or a key opened before. */
static const char *key_path(uintptr_t handle, int sam, char *buffer, size_t size)
{
    const char *root = getenv("BELRILOR_REGISTRY_ROOT");
    if (!predefined(handle)) return handle ? ((open_key *)handle)->path : NULL;
    snprintf(buffer, size, "%s/%s/%s", root ? root : ".", (sam & KEY_WOW64_32KEY) ? "32" : "64",
             hives[(uint32_t)handle - 0x80000000u]);
    return buffer;
}

int RegOpenKeyExA(uintptr_t hKey, const char *lpSubKey, unsigned int ulOptions, int samDesired,
                  uintptr_t *phkResult)
{
    char base[4096];
    const char *parent = key_path(hKey, samDesired, base, sizeof base);
    struct stat st;
    open_key *key;
    char *c;
    (void)ulOptions;
    *phkResult = 0;
    if (!parent) return ERROR_INVALID_HANDLE;
    key = malloc(sizeof *key);
    snprintf(key->path, sizeof key->path, "%s/%s", parent, lpSubKey ? lpSubKey : "");
    for (c = key->path + strlen(parent); *c; ++c)
        if (*c == '\\') *c = '/';
    if (stat(key->path, &st) != 0 || !S_ISDIR(st.st_mode)) {
        free(key);
        return ERROR_FILE_NOT_FOUND;
    }
    *phkResult = (uintptr_t)key;
    return ERROR_SUCCESS;
}

int RegCloseKey(uintptr_t hKey)
{
    if (!hKey) return ERROR_INVALID_HANDLE;
    if (!predefined(hKey)) free((open_key *)hKey);
    return ERROR_SUCCESS;
}

static int only_folders(const struct dirent *entry)
{
    return entry->d_type == DT_DIR && strcmp(entry->d_name, ".") && strcmp(entry->d_name, "..");
}

/* lpcName: the size of lpName in characters with the terminating zero; out: the length written. */
int RegEnumKeyExA(uintptr_t hKey, unsigned int dwIndex, char *lpName, unsigned int *lpcName,
                  void *lpReserved, char *lpClass, unsigned int *lpcClass, int64_t *lpftLastWriteTime)
{
    char base[4096];
    const char *path = key_path(hKey, 0, base, sizeof base);
    struct dirent **entries;
    int count, i, status = ERROR_SUCCESS;
    (void)lpReserved; (void)lpClass; (void)lpcClass;
    if (!path) return ERROR_INVALID_HANDLE;
    count = scandir(path, &entries, only_folders, alphasort);
    if (count < 0) return ERROR_FILE_NOT_FOUND;
    if (dwIndex >= (unsigned int)count) {
        status = ERROR_NO_MORE_ITEMS;
    } else {
        size_t length = strlen(entries[dwIndex]->d_name);
        if (length + 1 > *lpcName) {
            status = ERROR_MORE_DATA;
        } else {
            memcpy(lpName, entries[dwIndex]->d_name, length + 1);
            *lpcName = (unsigned int)length;
            if (lpftLastWriteTime) *lpftLastWriteTime = 0;
        }
    }
    for (i = 0; i < count; ++i) free(entries[i]);
    free(entries);
    return status;
}

/* lpcbData: the size of lpData in bytes; out: the size of the string with its terminating zero. */
int RegQueryValueExA(uintptr_t hKey, const char *lpValueName, void *lpReserved, unsigned int *lpType,
                     unsigned char *lpData, unsigned int *lpcbData)
{
    char base[4096], path[4096];
    const char *folder = key_path(hKey, 0, base, sizeof base);
    struct stat st;
    unsigned int size;
    FILE *file;
    (void)lpReserved;
    if (!folder) return ERROR_INVALID_HANDLE;
    snprintf(path, sizeof path, "%s/%s", folder, lpValueName ? lpValueName : "");
    if (stat(path, &st) != 0 || !S_ISREG(st.st_mode)) return ERROR_FILE_NOT_FOUND;
    size = (unsigned int)st.st_size + 1;
    if (lpType) *lpType = REG_SZ;
    if (lpData && lpcbData && size > *lpcbData) {
        *lpcbData = size;
        return ERROR_MORE_DATA;
    }
    if (lpData) {
        file = fopen(path, "rb");
        if (!file) return ERROR_FILE_NOT_FOUND;
        size = (unsigned int)fread(lpData, 1, size - 1, file) + 1;
        lpData[size - 1] = 0;
        fclose(file);
    }
    if (lpcbData) *lpcbData = size;
    return ERROR_SUCCESS;
}
