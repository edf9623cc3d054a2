/*
 * Stand-in for the PC/SC reader (WinScard.dll) and the unit's card memory, for the tests on
 * Linux. It is not the product's code and talks to no device.
 *
 * Built by tests/Quabelix.Tests/Quabelix.Tests.csproj (gcc, off Windows) into the test output
 * folder as libWinScard.dll.so, the name .NET probes on Linux for DllImport("WinScard.dll").
 * It implements the PCSC.cs entry points that modFelicaLib calls, with the Windows types
 * (LONG and DWORD 32-bit, handles pointer-sized):
 *   SCardEstablishContext, SCardReleaseContext, SCardListReadersA, SCardConnectA,
 *   SCardDisconnect, SCardTransmit, SCardControl.
 * Reader: one, named by the environment variable QUABELIX_STANDIN_READER when it is set
 * (set but empty: no reader is listed), else "Quabelix Stand-in Reader 0".
 * Card: two areas (00 00 the tag's storage, 00 01 the tunnel to the unit's memory) of 256
 * blocks of 16 bytes each (byte addresses 0x000-0xFFF), all zero at load. It answers the PC/SC
 * part-3 storage-card APDUs modFelicaLib sends, from that memory only:
 *   FF CA 00 00 00            GET DATA: the card id
 *   FF A4 00 00 02 A1 A2      SELECT FILE: area A1A2 for the reads and writes that follow
 *   FF B0 P1 P2 Le            READ BINARY: Le bytes from block P1P2
 *   FF D6 P1 P2 Lc data       UPDATE BINARY: stores data at block P1P2
 * Anything written (a frame at the tunnel request area too) is simply stored and read back.
 * SCardControl takes the PC/SC part-3 transparent-session commands (FF C2 ...): start and end
 * a session, and a protocol switch, accepted only inside a session.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t LONG;
typedef uint32_t DWORD;
typedef uintptr_t HANDLE_T;

#define SCARD_S_SUCCESS 0
#define SCARD_E_INVALID_HANDLE ((LONG)0x80100003)
#define SCARD_E_INSUFFICIENT_BUFFER ((LONG)0x80100008)
#define SCARD_E_UNKNOWN_READER ((LONG)0x80100009)
#define SCARD_E_INVALID_PARAMETER ((LONG)0x80100004)
#define SCARD_E_NO_READERS_AVAILABLE ((LONG)0x8010002E)

#define CONTEXT_HANDLE 0x51
#define CARD_HANDLE 0x52
#define BLOCKS 256
#define BLOCK_SIZE 16

static uint8_t memories[2][BLOCKS * BLOCK_SIZE];
static uint8_t *memory = memories[0];
static const uint8_t card_id[7] = { 0x04, 0x51, 0x55, 0x41, 0x42, 0x45, 0x4C };
static int card_connected;
static int in_session;

static const char *reader_name(void)
{
    const char *name = getenv("QUABELIX_STANDIN_READER");
    return name ? name : "Quabelix Stand-in Reader 0";
}

LONG SCardEstablishContext(DWORD scope, void *r1, void *r2, HANDLE_T *context)
{
    (void)scope; (void)r1; (void)r2;
    *context = CONTEXT_HANDLE;
    return SCARD_S_SUCCESS;
}

LONG SCardReleaseContext(HANDLE_T context)
{
    return context == CONTEXT_HANDLE ? SCARD_S_SUCCESS : SCARD_E_INVALID_HANDLE;
}

LONG SCardListReadersA(HANDLE_T context, const char *groups, char *readers, DWORD *length)
{
    (void)groups;
    if (context != CONTEXT_HANDLE) return SCARD_E_INVALID_HANDLE;
    const char *name = reader_name();
    if (name[0] == 0) return SCARD_E_NO_READERS_AVAILABLE;
    DWORD need = (DWORD)strlen(name) + 2; /* name, its null, the closing null */
    if (readers == NULL) { *length = need; return SCARD_S_SUCCESS; }
    if (*length < need) { *length = need; return SCARD_E_INSUFFICIENT_BUFFER; }
    memcpy(readers, name, need - 2);
    readers[need - 2] = 0;
    readers[need - 1] = 0;
    *length = need;
    return SCARD_S_SUCCESS;
}

LONG SCardConnectA(HANDLE_T context, const char *reader, DWORD share, DWORD protocols,
                   HANDLE_T *card, DWORD *active)
{
    (void)share; (void)protocols;
    if (context != CONTEXT_HANDLE) return SCARD_E_INVALID_HANDLE;
    const char *name = reader_name();
    if (name[0] == 0 || reader == NULL || strcmp(reader, name) != 0) return SCARD_E_UNKNOWN_READER;
    card_connected = 1;
    *card = CARD_HANDLE;
    *active = 2; /* T=1 */
    return SCARD_S_SUCCESS;
}

LONG SCardDisconnect(HANDLE_T card, DWORD disposition)
{
    (void)disposition;
    if (card != CARD_HANDLE || !card_connected) return SCARD_E_INVALID_HANDLE;
    card_connected = 0;
    return SCARD_S_SUCCESS;
}

static DWORD put_sw(uint8_t *out, DWORD at, uint16_t sw)
{
    out[at] = (uint8_t)(sw >> 8);
    out[at + 1] = (uint8_t)sw;
    return at + 2;
}

LONG SCardTransmit(HANDLE_T card, const void *send_pci, const uint8_t *apdu, DWORD apdu_len,
                   void *recv_pci, uint8_t *out, DWORD *out_len)
{
    (void)send_pci; (void)recv_pci;
    if (card != CARD_HANDLE || !card_connected) return SCARD_E_INVALID_HANDLE;
    if (apdu == NULL || apdu_len < 5 || out == NULL) return SCARD_E_INVALID_PARAMETER;
    DWORD room = *out_len, n;
    DWORD block = ((DWORD)apdu[2] << 8) | apdu[3];
    DWORD count = apdu[4] ? apdu[4] : 256;
    if (room < 2) return SCARD_E_INSUFFICIENT_BUFFER;
    if (apdu[0] != 0xFF) { *out_len = put_sw(out, 0, 0x6E00); return SCARD_S_SUCCESS; }
    switch (apdu[1])
    {
    case 0xCA: /* GET DATA */
        if (room < sizeof card_id + 2) return SCARD_E_INSUFFICIENT_BUFFER;
        memcpy(out, card_id, sizeof card_id);
        *out_len = put_sw(out, sizeof card_id, 0x9000);
        return SCARD_S_SUCCESS;
    case 0xA4: /* SELECT FILE */
        if (apdu_len < 7 || apdu[4] != 2 || apdu[5] != 0 || apdu[6] > 1) { *out_len = put_sw(out, 0, 0x6A82); break; }
        memory = memories[apdu[6]];
        *out_len = put_sw(out, 0, 0x9000);
        break;
    case 0xB0: /* READ BINARY */
        if (block * BLOCK_SIZE + count > sizeof memories[0]) { *out_len = put_sw(out, 0, 0x6B00); break; }
        if (room < count + 2) return SCARD_E_INSUFFICIENT_BUFFER;
        memcpy(out, memory + block * BLOCK_SIZE, count);
        *out_len = put_sw(out, count, 0x9000);
        break;
    case 0xD6: /* UPDATE BINARY */
        n = apdu[4];
        if (apdu_len < 5 + n) { *out_len = put_sw(out, 0, 0x6700); break; }
        if (block * BLOCK_SIZE + n > sizeof memories[0]) { *out_len = put_sw(out, 0, 0x6B00); break; }
        memcpy(memory + block * BLOCK_SIZE, apdu + 5, n);
        *out_len = put_sw(out, 0, 0x9000);
        break;
    default:
        *out_len = put_sw(out, 0, 0x6D00);
        break;
    }
    return SCARD_S_SUCCESS;
}

LONG SCardControl(HANDLE_T card, DWORD code, const uint8_t *in, DWORD in_len,
                  uint8_t *out, DWORD out_room, DWORD *out_len)
{
    uint16_t sw = 0x6A81;
    (void)code;
    if (card != CARD_HANDLE || !card_connected) return SCARD_E_INVALID_HANDLE;
    if (out_room < 2) return SCARD_E_INSUFFICIENT_BUFFER;
    if (in_len >= 7 && in[0] == 0xFF && in[1] == 0xC2 && in[3] == 0x00) /* manage session */
    {
        if (in[5] == 0x81) { in_session = 1; sw = 0x9000; }
        if (in[5] == 0x82) { in_session = 0; sw = 0x9000; }
    }
    else if (in_len >= 9 && in[0] == 0xFF && in[1] == 0xC2 && in[3] == 0x02 && in[5] == 0x8F)
    {
        if (in_session) sw = 0x9000; /* switch protocol */
        else sw = 0x6985;
    }
    *out_len = put_sw(out, 0, sw);
    return SCARD_S_SUCCESS;
}
