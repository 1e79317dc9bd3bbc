/*
 * Stand-in for vnc32.dll, the tunnel driver's data-plane library, and the virtual
 * network server behind it. No tunnel is made: Setup/Start and the disconnect calls
 * only set the steps that VN_DLL_GetLibraryStatus walks through, one step a poll, and
 * VN_DLL_GetStatus hands back counters that grow from poll to poll.
 * VNSTUB_ERROR=<code> in the environment drops a connected tunnel with that code.
 */
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

typedef struct {
    uint32_t bytes, giga_bytes, packets, giga_packets, errors, dropped;
} VnTraffic;

typedef struct {
    int32_t reason_code;
    int32_t setting_status;
    uint32_t vpath_status, serial, keep_alive, reserve1, reserve2, reserve3;
    VnTraffic rx_traffic, tx_traffic;
    uint32_t thread_status[8];
} VpathStatus;

/* Library states, as VirtualNetwork.CONNECT_STATUS names them. */
enum { NONE = 0, VNS_CONNECTING = 1, S_IP_ADDRESS = 2, S_DNS_SERVERS = 3, S_IP_ROUTES = 4,
       CONNECTED = 5, ERROR = 6, CSCP_PROCESSING = 7, V_NETWORK_DISCONNECT = 9,
       TAP_DEVICE_CLOSING = 10, ENDING = 11 };

static const int setup_steps[] = { CSCP_PROCESSING };
static const int connect_steps[] = { VNS_CONNECTING, S_IP_ADDRESS, S_DNS_SERVERS, S_IP_ROUTES, CONNECTED };
static const int request_steps[] = { V_NETWORK_DISCONNECT };
static const int stop_steps[] = { TAP_DEVICE_CLOSING };
static const int close_steps[] = { ENDING, NONE };
static const int none_steps[] = { NONE };
static const int error_steps[] = { ERROR };

static const int *steps = none_steps;
static int step_count = 1, step;
static int last_error, polls_connected;
static VpathStatus status;

#define WALK(s) walk(s, sizeof(s) / sizeof(s[0]))

static void walk(const int *s, int count)
{
    steps = s;
    step_count = count;
    step = 0;
}

int VN_DLL_Setup(const char *driver, const char *vns, int vnsport, const char *id,
                 const char *pass, const char *algorithm, const char *key, int keylen,
                 int notifyint, char **ipv4_filters, char **netmask_filters, int filter_size)
{
    if (vns == NULL || *vns == '\0' || vnsport <= 0) {
        return last_error = 605;
    }
    memset(&status, 0, sizeof(status));
    status.keep_alive = (uint32_t)notifyint;
    polls_connected = 0;
    WALK(setup_steps);
    return 0;
}

int VN_DLL_Start(void)
{
    WALK(connect_steps);
    return 0;
}

int VN_DLL_SendDisConnectReq(int reasonCode, int res_flg)
{
    status.reason_code = reasonCode;
    WALK(request_steps);
    return 0;
}

int VN_DLL_Stop(void)
{
    status.vpath_status = 0;
    WALK(stop_steps);
    return 0;
}

int VN_DLL_Close(void)
{
    WALK(close_steps);
    return 0;
}

int VN_DLL_GetLibraryStatus(void)
{
    int current = steps[step];
    if (step < step_count - 1) {
        step++;
    }
    if (current == CONNECTED && getenv("VNSTUB_ERROR") != NULL && ++polls_connected > 2) {
        last_error = atoi(getenv("VNSTUB_ERROR"));
        WALK(error_steps);
    }
    return current;
}

void VN_DLL_GetStatus(VpathStatus *stat)
{
    status.vpath_status = 1;
    status.setting_status = 1;
    status.serial++;
    status.rx_traffic.packets += 3;
    status.rx_traffic.bytes += 3 * 1400;
    status.tx_traffic.packets += 2;
    status.tx_traffic.bytes += 2 * 600;
    *stat = status;
}

int VN_DLL_GetLastError(void)
{
    return last_error;
}
