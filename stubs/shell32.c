/* Stand-in for shell32.dll's SHCreateDirectory: makes a directory and its missing parents,
   answering with Windows' error codes. */
#include <errno.h>
#include <sys/stat.h>

int SHCreateDirectory(void *hwnd, const unsigned short *pszPath)
{
    char path[4096];
    int n = 0;
    for (; *pszPath; pszPath++)
    {
        unsigned c = *pszPath;
        if ((c & 0xFC00) == 0xD800 && (pszPath[1] & 0xFC00) == 0xDC00)
        {
            c = 0x10000 + ((c & 0x3FF) << 10) + (*++pszPath & 0x3FF);
        }
        int len = c < 0x80 ? 1 : c < 0x800 ? 2 : c < 0x10000 ? 3 : 4;
        if (n + len >= (int)sizeof path)
        {
            return 206; /* ERROR_FILENAME_EXCED_RANGE */
        }
        for (int i = len - 1; i > 0; i--, c >>= 6)
        {
            path[n + i] = 0x80 | (c & 0x3F);
        }
        path[n] = len == 1 ? (c == '\\' ? '/' : c) : (0xF00 >> len) | c;
        n += len;
    }
    path[n] = 0;
    struct stat st;
    if (path[0] != '/')
    {
        return 161; /* ERROR_BAD_PATHNAME */
    }
    if (stat(path, &st) == 0)
    {
        return 183; /* ERROR_ALREADY_EXISTS */
    }
    for (int i = 1; i <= n; i++)
    {
        if (path[i] == '/' || i == n)
        {
            path[i] = 0;
            if (mkdir(path, 0777) != 0 && errno != EEXIST)
            {
                return errno == ENAMETOOLONG ? 206 : 3; /* ERROR_PATH_NOT_FOUND */
            }
            path[i] = '/';
        }
    }
    return 0;
}
