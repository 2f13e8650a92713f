/* Stand-in for Windows' ole32 and the CLoggedUserServer sign-in server, which do not exist here.
   Mono's COM interop loads it as libole32.so: CoCreateInstance gives the server, whose tickets are
   issued to the user this process runs as, and SetCurrentLevel stands for the server's level change. */
#include <pwd.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef struct { uint32_t a; uint16_t b, c; uint8_t d[8]; } GUID;
#define OK 0
#define E_NOINTERFACE 0x80004002
#define E_NOTIMPL 0x80004001
#define CLASS_E_NOTREG 0x80040154
#define CONNECT_E_NOCONNECTION 0x80040200
#define CONNECT_E_ADVISELIMIT 0x80040201
#define CONNECT_E_CANNOTCONNECT 0x80040202
#define COM 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}
#define CP 0xBAB4, 0x101A, {0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07}
static const GUID IID_IUnknown = {0, COM}, IID_IDispatch = {0x00020400, COM},
    IID_IConnectionPointContainer = {0xB196B284, CP}, IID_IConnectionPoint = {0xB196B286, CP},
    CLSID_CLoggedUserServerClass = {0xAE58FBA4, 0x56F8, 0x407E, {0x93, 0x76, 0xD0, 0x52, 0xAC, 0xB2, 0x81, 0x5A}},
    IID_ILoggedUser = {0x8ACFE3D6, 0x4EE0, 0x4DEC, {0x80, 0x65, 0x35, 0xE1, 0x1B, 0x48, 0x30, 0x38}},
    IID_IUpdLvlNotifySink = {0x6F489760, 0xD894, 0x11DC, {0x95, 0xFF, 0x08, 0x00, 0x20, 0x0C, 0x9A, 0x66}};
#define IS(iid, x) (!memcmp(iid, &x, sizeof(GUID)))

typedef int32_t (*QueryInterfaceFn)(void *self, const GUID *iid, void **out);
typedef void (*SendPasswordFn)(void *self, short level);
#define VTABLE(p) (*(void ***)(p))
#define MAX_SINKS 32
static void *sinks[MAX_SINKS];
static struct ticket { struct ticket *next; uid_t uid; char text[96]; } *tickets;
static unsigned issued;

/* The objects are static: they live as long as the library, so reference counts are not kept. */
static uint32_t AddRef(void *self) { return 1; }
static uint32_t Release(void *self) { return 1; }
static int32_t NotImplemented(void) { return E_NOTIMPL; }
static void *server[2], *point[1];

static int32_t ServerQueryInterface(void *self, const GUID *iid, void **out)
{
    if (IS(iid, IID_IUnknown) || IS(iid, IID_IDispatch) || IS(iid, IID_ILoggedUser)) *out = &server[0];
    else if (IS(iid, IID_IConnectionPointContainer)) *out = &server[1];
    else return *out = NULL, E_NOINTERFACE;
    return OK;
}

/* The connection point is an object of its own, as a real server's is. */
static int32_t PointQueryInterface(void *self, const GUID *iid, void **out)
{
    if (!IS(iid, IID_IUnknown) && !IS(iid, IID_IConnectionPoint)) return *out = NULL, E_NOINTERFACE;
    *out = point;
    return OK;
}

/* A BSTR here: UTF-16 text, its length in bytes in the 4 bytes before it, freed by Mono as free(p - 4). */
static uint16_t *GetCurrentUserTicket(void *self)
{
    struct passwd *user = getpwuid(geteuid());
    struct ticket *t = calloc(1, sizeof *t);
    unsigned long long nonce = 0;
    FILE *random = fopen("/dev/urandom", "rb");
    if (random) fread(&nonce, sizeof nonce, 1, random), fclose(random);
    t->uid = geteuid();
    int n = snprintf(t->text, sizeof t->text, "%.40s-%u-%016llx", user ? user->pw_name : "?", ++issued, nonce);
    t->next = tickets;
    tickets = t;
    uint32_t *bstr = malloc(4 + 2 * (n + 1));
    bstr[0] = 2 * n;
    uint16_t *text = (uint16_t *)(bstr + 1);
    for (int i = 0; i <= n; i++) text[i] = (unsigned char)t->text[i];
    return text;
}

/* True (-1) only for a ticket this server issued to the user this process runs as. */
static int32_t VerifyTicketForCurrentUser(void *self, const uint16_t *ticket)
{
    if (!ticket || !*ticket) return 0;
    for (struct ticket *t = tickets; t; t = t->next) {
        int i = 0;
        while (t->text[i] && (unsigned char)t->text[i] == ticket[i]) i++;
        if (t->uid == geteuid() && !t->text[i] && !ticket[i]) return -1;
    }
    return 0;
}

static int32_t FindConnectionPoint(void *self, const GUID *iid, void **out)
{
    if (!IS(iid, IID_IUpdLvlNotifySink)) return *out = NULL, CONNECT_E_NOCONNECTION;
    *out = point;
    return OK;
}

static int32_t Advise(void *self, void *unknown, uint32_t *cookie)
{
    for (int i = 0; i < MAX_SINKS; i++) {
        if (sinks[i]) continue;
        if (((QueryInterfaceFn)VTABLE(unknown)[0])(unknown, &IID_IUpdLvlNotifySink, &sinks[i]) != OK)
            return sinks[i] = NULL, CONNECT_E_CANNOTCONNECT;
        *cookie = i + 1;
        return OK;
    }
    return CONNECT_E_ADVISELIMIT;
}

static int32_t Unadvise(void *self, uint32_t cookie)
{
    if (cookie < 1 || cookie > MAX_SINKS || !sinks[cookie - 1]) return CONNECT_E_NOCONNECTION;
    ((uint32_t (*)(void *))VTABLE(sinks[cookie - 1])[2])(sinks[cookie - 1]);
    sinks[cookie - 1] = NULL;
    return OK;
}

/* The server's change of the signed-in user's access level: every advised sink is told. */
void SetCurrentLevel(short level)
{
    for (int i = 0; i < MAX_SINKS; i++)
        if (sinks[i]) ((SendPasswordFn)VTABLE(sinks[i])[7])(sinks[i], level);
}

static void *LoggedUserVtable[] = {ServerQueryInterface, AddRef, Release, NotImplemented, NotImplemented,
    NotImplemented, NotImplemented, GetCurrentUserTicket, VerifyTicketForCurrentUser};
static void *ContainerVtable[] = {ServerQueryInterface, AddRef, Release, NotImplemented, FindConnectionPoint};
static void *PointVtable[] = {PointQueryInterface, AddRef, Release, NotImplemented, NotImplemented, Advise,
    Unadvise, NotImplemented};
static void *server[2] = {LoggedUserVtable, ContainerVtable}, *point[1] = {PointVtable};

int32_t CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **out)
{
    if (!IS(clsid, CLSID_CLoggedUserServerClass)) return *out = NULL, CLASS_E_NOTREG;
    return ServerQueryInterface(server, iid, out);
}
