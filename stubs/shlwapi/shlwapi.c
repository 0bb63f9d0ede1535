/*
 * Stand-in for the three path functions of Windows' shlwapi.dll that
 * 009_BelrilorStandaloneConfig (PathUtility) calls and Mono lacks: PathRelativePathTo,
 * PathIsRelative and PathCanonicalize. They work on the path text alone, as the Windows
 * functions do, and accept '/' and '\' as separators; a result uses the separator of the
 * path given. Results are at most MAX_PATH (260) characters, as on Windows.
 * Mapped by 009_BelrilorStandaloneConfig/Belrilor.StandaloneConfig.dll.config.
 */
#include <ctype.h>
#include <string.h>

#define MAX_PATH 260
#define MAX_PARTS 128
#define FILE_ATTRIBUTE_DIRECTORY 16

static int is_sep(char c)
{
    return c == '/' || c == '\\';
}

static char separator_of(const char *path)
{
    return (strchr(path, '\\') != NULL && strchr(path, '/') == NULL) ? '\\' : '/';
}

/* Length of the root: "/" or "\", "X:" and "X:\"; 0 for a relative path. */
static size_t root_length(const char *path)
{
    if (is_sep(path[0]))
        return 1;
    if (isalpha((unsigned char)path[0]) && path[1] == ':')
        return is_sep(path[2]) ? 3 : 2;
    return 0;
}

/* Splits the path after its root into its non-empty parts; returns their count or -1. */
static int split(const char *path, const char *parts[], size_t lengths[])
{
    int count = 0;
    const char *p = path + root_length(path);
    while (*p != '\0')
    {
        const char *start = p;
        while (*p != '\0' && !is_sep(*p))
            p++;
        if (p > start)
        {
            if (count == MAX_PARTS)
                return -1;
            parts[count] = start;
            lengths[count++] = (size_t)(p - start);
        }
        while (is_sep(*p))
            p++;
    }
    return count;
}

static int append(char *result, size_t *length, const char *text, size_t count)
{
    if (*length + count >= MAX_PATH)
        return 0;
    memcpy(result + *length, text, count);
    *length += count;
    result[*length] = '\0';
    return 1;
}

int PathIsRelative(const char *path)
{
    return path == NULL || root_length(path) == 0;
}

int PathRelativePathTo(char *result, const char *from, unsigned int fromAttributes, const char *to, unsigned int toAttributes)
{
    const char *fromParts[MAX_PARTS], *toParts[MAX_PARTS];
    size_t fromLengths[MAX_PARTS], toLengths[MAX_PARTS];
    size_t fromRoot, length = 0;
    int fromCount, toCount, common = 0, i;
    char sep[1];

    (void)toAttributes;
    if (result == NULL || from == NULL || to == NULL)
        return 0;
    result[0] = '\0';
    fromRoot = root_length(from);
    /* Both paths must start from the same root. */
    if (fromRoot != root_length(to) || strncmp(from, to, fromRoot) != 0)
        return 0;
    fromCount = split(from, fromParts, fromLengths);
    toCount = split(to, toParts, toLengths);
    if (fromCount < 0 || toCount < 0)
        return 0;
    /* A file is taken from its folder. */
    if ((fromAttributes & FILE_ATTRIBUTE_DIRECTORY) == 0 && fromCount > 0)
        fromCount--;
    while (common < fromCount && common < toCount && fromLengths[common] == toLengths[common]
           && strncmp(fromParts[common], toParts[common], fromLengths[common]) == 0)
        common++;
    /* Paths that share nothing below a relative root have no relative form. */
    if (fromRoot == 0 && common == 0)
        return 0;
    sep[0] = separator_of(to);
    if (common == fromCount && !append(result, &length, ".", 1))
        return 0;
    for (i = common; i < fromCount; i++)
    {
        if ((i > common && !append(result, &length, sep, 1)) || !append(result, &length, "..", 2))
            return 0;
    }
    for (i = common; i < toCount; i++)
    {
        if (!append(result, &length, sep, 1) || !append(result, &length, toParts[i], toLengths[i]))
            return 0;
    }
    return 1;
}

int PathCanonicalize(char *result, const char *path)
{
    const char *parts[MAX_PARTS];
    size_t lengths[MAX_PARTS];
    size_t root, length = 0;
    int count, kept = 0, i;
    char sep[1];

    if (result == NULL || path == NULL)
        return 0;
    result[0] = '\0';
    count = split(path, parts, lengths);
    if (count < 0)
        return 0;
    /* Drops "." and takes back the part before each "..". */
    for (i = 0; i < count; i++)
    {
        if (lengths[i] == 1 && parts[i][0] == '.')
            continue;
        if (lengths[i] == 2 && parts[i][0] == '.' && parts[i][1] == '.')
        {
            if (kept > 0)
                kept--;
            continue;
        }
        parts[kept] = parts[i];
        lengths[kept++] = lengths[i];
    }
    sep[0] = separator_of(path);
    root = root_length(path);
    if (!append(result, &length, path, root))
        return 0;
    for (i = 0; i < kept; i++)
    {
        if ((i > 0 && !append(result, &length, sep, 1)) || !append(result, &length, parts[i], lengths[i]))
            return 0;
    }
    if (length == 0 && !append(result, &length, sep, 1))
        return 0;
    return 1;
}
