/* Stand-in for winscard.dll, the Windows smart-card (PC/SC) API, and for the contactless reader behind it:
   the device can't be had here. Mono loads it for "winscard.dll" as libwinscard.so from LD_LIBRARY_PATH.
   It holds the calls that ModWinsCard declares, with the same argument sizes.
   The readers come from WINSCARD_STUB_READERS, names separated by ';' (unset: one reader; empty: none),
   read at each call. Each reader keeps a configuration memory and a user memory, blank (FF): it holds no
   authentication key. Through SCardControl it answers Form1's commands FF 00 00 00 Lc INS P1 P2:
   C0 selects the memory page P1 (1: configuration), C1 reads P2 bytes of the selected configuration from P1,
   C2 reads P2 pages of 16 bytes of user memory from page P1; each reply ends in 90 00. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define SCARD_E_INVALID_HANDLE ((int32_t)0x80100003)
#define SCARD_E_INVALID_PARAMETER ((int32_t)0x80100004)
#define SCARD_E_INSUFFICIENT_BUFFER ((int32_t)0x80100008)
#define SCARD_E_UNKNOWN_READER ((int32_t)0x80100009)
#define SCARD_E_NO_READERS_AVAILABLE ((int32_t)0x8010002E)
#define IOCTL_ESCAPE 3225264
#define PAGES 64

static intptr_t contexts;                  /* contexts 1 .. contexts are established */
static struct { int open, page; } cards[256]; /* handle h is cards[h - 1] */
static const unsigned char config_memory[16] = "STUB-READER-0001";
static unsigned char user_memory[PAGES * 16];

/* The readers as the API lists them: names ended by NUL, the list by one more. Returns its length. */
static int32_t reader_list(char *list)
{
    const char *names = getenv("WINSCARD_STUB_READERS");
    int32_t n = 0;
    if (names == NULL)
        names = "Stub Contactless Reader 0";
    for (; *names && n < 1000; names++)
        if (*names != ';')
            list[n++] = *names;
        else if (n > 0 && list[n - 1] != '\0')
            list[n++] = '\0';
    if (n > 0 && list[n - 1] != '\0')
        list[n++] = '\0';
    list[n] = '\0';
    return n == 0 ? 0 : n + 1;
}

int32_t SCardEstablishContext(int32_t dwScope, void *pvReserved1, void *pvReserved2, intptr_t *phContext)
{
    if (phContext == NULL)
        return SCARD_E_INVALID_PARAMETER;
    if (contexts == 0)
        memset(user_memory, 0xFF, sizeof user_memory);
    *phContext = ++contexts;
    return 0;
}

int32_t SCardListReaders(intptr_t hContext, const char *mszGroups, char *mszReaders, int32_t *pcchReaders)
{
    char list[1002];
    int32_t len = reader_list(list);
    if (hContext < 1 || hContext > contexts)
        return SCARD_E_INVALID_HANDLE;
    if (pcchReaders == NULL)
        return SCARD_E_INVALID_PARAMETER;
    if (len == 0)
        return SCARD_E_NO_READERS_AVAILABLE;
    if (mszReaders != NULL && *pcchReaders < len)
        return SCARD_E_INSUFFICIENT_BUFFER;
    if (mszReaders != NULL)
        memcpy(mszReaders, list, len);
    *pcchReaders = len;
    return 0;
}

int32_t SCardConnect(intptr_t hContext, const char *szReader, int32_t dwShareMode, int32_t dwPreferredProtocols,
                     intptr_t *phCard, int32_t *pdwActiveProtocol)
{
    char list[1002];
    int32_t len = reader_list(list), at = 0, h;
    if (hContext < 1 || hContext > contexts)
        return SCARD_E_INVALID_HANDLE;
    while (at < len - 1 && strcmp(list + at, szReader) != 0)
        at += strlen(list + at) + 1;
    if (at >= len - 1)
        return SCARD_E_UNKNOWN_READER;
    for (h = 0; h < 256 && cards[h].open; h++)
        ;
    if (h == 256)
        return SCARD_E_INVALID_PARAMETER;
    cards[h].open = 1;
    cards[h].page = 0;
    *phCard = h + 1;
    *pdwActiveProtocol = 0;
    return 0;
}

int32_t SCardControl(intptr_t hCard, int32_t dwControlCode, const unsigned char *in, int32_t nInBufferSize,
                     unsigned char *out, int32_t nOutBufferSize, int32_t *lpBytesReturned)
{
    int32_t n = 0;
    if (hCard < 1 || hCard > 256 || !cards[hCard - 1].open)
        return SCARD_E_INVALID_HANDLE;
    if (dwControlCode != IOCTL_ESCAPE || nInBufferSize < 5 || nInBufferSize < 5 + in[4] || in[0] != 0xFF || in[4] < 3)
        return SCARD_E_INVALID_PARAMETER;
    if (in[5] == 0xC1 && cards[hCard - 1].page == 1 && in[6] + in[7] <= 16)
        n = in[7];
    else if (in[5] == 0xC2 && in[6] + in[7] <= PAGES)
        n = in[7] * 16;
    if (nOutBufferSize < n + 2)
        return SCARD_E_INSUFFICIENT_BUFFER;
    if (in[5] == 0xC0)
        cards[hCard - 1].page = in[6];
    if (in[5] == 0xC1)
        memcpy(out, config_memory + in[6], n);
    if (in[5] == 0xC2)
        memcpy(out, user_memory + in[6] * 16, n);
    out[n] = (in[5] == 0xC0 || n > 0) ? 0x90 : 0x6A;
    out[n + 1] = (in[5] == 0xC0 || n > 0) ? 0x00 : 0x82;
    *lpBytesReturned = n + 2;
    return 0;
}

int32_t SCardDisconnect(intptr_t hCard, int32_t dwDisposition)
{
    if (hCard < 1 || hCard > 256 || !cards[hCard - 1].open)
        return SCARD_E_INVALID_HANDLE;
    cards[hCard - 1].open = 0;
    return 0;
}
