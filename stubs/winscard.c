/*
 * Stand-in for the Windows smart-card service (winscard.dll) with one reader attached,
 * for machines with neither. Built with gcc into libwinscard.so, which Mono loads for
 * DllImport("winscard.dll"). It exports the six calls that PcscReader makes, with
 * Windows' types (LONG and DWORD 32 bits, handles pointer-sized), and answers escape
 * frames "E0 P1 00 CMD LEN [data]" as the reader would: LEN 0 reads the value kept for
 * (P1, CMD), LEN above 0 writes it; either way the reply is "E1 00 00 00 N [value]".
 */
#include <stdint.h>
#include <string.h>

#define SCARD_S_SUCCESS             0x00000000
#define SCARD_E_INVALID_HANDLE      0x80100003
#define SCARD_E_INVALID_PARAMETER   0x80100004
#define SCARD_E_INSUFFICIENT_BUFFER 0x80100008
#define SCARD_E_UNKNOWN_READER      0x80100009

#define ESCAPE_CONTROL_CODE 3225264u
#define MAX_VALUE 255

static const char readerName[] = "Stand-in NFC Reader 0";
static const char firmware[] = "STANDIN_NFC_V1.0";

static uintptr_t nextHandle = 1;
static uintptr_t connectedCard;

/* One value for each (P1, CMD); the serial number is kept under CMD 33. */
static uint8_t values[256][256][MAX_VALUE];
static uint8_t valueLengths[256][256];
static int serialLocked;

int32_t SCardEstablishContext(uint32_t scope, const void *reserved1, const void *reserved2, uintptr_t *context)
{
    *context = nextHandle++;
    return SCARD_S_SUCCESS;
}

int32_t SCardReleaseContext(uintptr_t context)
{
    return SCARD_S_SUCCESS;
}

int32_t SCardListReadersA(uintptr_t context, const char *groups, char *readers, uint32_t *length)
{
    uint32_t needed = sizeof readerName + 1;
    if (readers != NULL)
    {
        if (*length < needed)
        {
            return SCARD_E_INSUFFICIENT_BUFFER;
        }
        memcpy(readers, readerName, sizeof readerName);
        readers[sizeof readerName] = '\0';
    }
    *length = needed;
    return SCARD_S_SUCCESS;
}

int32_t SCardConnectA(uintptr_t context, const char *reader, uint32_t shareMode, uint32_t protocols, uintptr_t *card, uint32_t *activeProtocol)
{
    if (reader == NULL || strcmp(reader, readerName) != 0)
    {
        return SCARD_E_UNKNOWN_READER;
    }
    connectedCard = nextHandle++;
    *card = connectedCard;
    *activeProtocol = 0;
    return SCARD_S_SUCCESS;
}

int32_t SCardDisconnect(uintptr_t card, uint32_t disposition)
{
    if (card == 0 || card != connectedCard)
    {
        return SCARD_E_INVALID_HANDLE;
    }
    connectedCard = 0;
    return SCARD_S_SUCCESS;
}

int32_t SCardControl(uintptr_t card, uint32_t code, const uint8_t *in, uint32_t inLength, uint8_t *out, uint32_t outLength, uint32_t *returned)
{
    if (card == 0 || card != connectedCard)
    {
        return SCARD_E_INVALID_HANDLE;
    }
    if (code != ESCAPE_CONTROL_CODE || inLength < 5 || in[0] != 0xE0 || inLength < 5u + in[4])
    {
        return SCARD_E_INVALID_PARAMETER;
    }
    uint8_t p1 = in[1], command = in[3], length = in[4];
    const uint8_t *data = in + 5;
    const uint8_t *value;
    uint32_t valueLength;

    if (command == 0x18)
    {
        value = (const uint8_t *)firmware;
        valueLength = sizeof firmware - 1;
    }
    else
    {
        if (command == 0x3E)
        {
            serialLocked = 0;
        }
        else if (command == 0xDA || command == 0xD9)
        {
            if (!serialLocked)
            {
                memcpy(values[p1][0x33], data, length);
                valueLengths[p1][0x33] = length;
                serialLocked = command == 0xD9;
            }
            command = 0x33;
        }
        else if (length > 0)
        {
            memcpy(values[p1][command], data, length);
            valueLengths[p1][command] = length;
        }
        value = values[p1][command];
        valueLength = valueLengths[p1][command] > 0 ? valueLengths[p1][command] : 1;
    }

    if (outLength < 5 + valueLength)
    {
        return SCARD_E_INSUFFICIENT_BUFFER;
    }
    out[0] = 0xE1;
    out[1] = out[2] = out[3] = 0x00;
    out[4] = (uint8_t)valueLength;
    memcpy(out + 5, value, valueLength);
    *returned = 5 + valueLength;
    return SCARD_S_SUCCESS;
}
