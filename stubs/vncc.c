/*
 * Stand-in for vncc.dll, the tunnel driver's control-plane library, and the gateway
 * behind it. No server is asked: VNCC_DLL_VNCC_Ex fills the tunnel parameters from its
 * inputs, as a gateway's answer would, and fails with 605 (no response) without a
 * gateway host or port.
 */
#include <stdio.h>

#define LONG_BUFFER 257

int VNCC_DLL_VNCC_Ex(const char *username, const char *domain, const char *vng_host, int vng_port,
    const char *vns_sipuri, const char *password, const char *self_ip, int port,
    const char *cert_file, int pktdump, int filter_strlen, char *tun_type, char *transport,
    char *initmode, char *vns_address4, char *vns_address6, int *vns_port, char *auth_id,
    char *auth_passwd, char *c_algorith, char *c_initkey, int *c_keylen, char *vnm_ip,
    int *vnm_port, char *vnm_uri, int *notify_interval, char *vns_uri,
    char *ipv4_filter1, char *ipv4_filter2, char *ipv4_filter3, char *ipv4_filter4,
    char *ipv4_filter5, char *ipv4_filter6, char *ipv4_filter7, char *ipv4_filter8,
    char *netmask_filter1, char *netmask_filter2, char *netmask_filter3, char *netmask_filter4,
    char *netmask_filter5, char *netmask_filter6, char *netmask_filter7, char *netmask_filter8)
{
    char *ipv4[8] = { ipv4_filter1, ipv4_filter2, ipv4_filter3, ipv4_filter4,
                      ipv4_filter5, ipv4_filter6, ipv4_filter7, ipv4_filter8 };
    char *netmask[8] = { netmask_filter1, netmask_filter2, netmask_filter3, netmask_filter4,
                         netmask_filter5, netmask_filter6, netmask_filter7, netmask_filter8 };
    unsigned key = 5381;
    const char *p;
    int i;

    if (vng_host == NULL || *vng_host == '\0' || vng_port <= 0) {
        return 605;
    }
    for (p = password; p != NULL && *p != '\0'; p++) {
        key = key * 33 + (unsigned char)*p;
    }

    snprintf(tun_type, filter_strlen, "L3");
    snprintf(transport, filter_strlen, "UDP");
    snprintf(initmode, filter_strlen, "client");
    snprintf(vns_address4, filter_strlen, "%s", vng_host);
    snprintf(vns_address6, filter_strlen, "%s", "");
    *vns_port = vng_port;
    snprintf(auth_id, LONG_BUFFER, "%s@%s", username, domain);
    snprintf(auth_passwd, LONG_BUFFER, "%s", password);
    snprintf(c_algorith, filter_strlen, "AES");
    snprintf(c_initkey, filter_strlen, "%08x%08x", key, ~key);
    *c_keylen = 16;
    snprintf(vnm_ip, filter_strlen, "%s", vng_host);
    *vnm_port = vng_port;
    snprintf(vnm_uri, LONG_BUFFER, "vnm@%s", domain);
    *notify_interval = 60;
    snprintf(vns_uri, LONG_BUFFER, "%s", vns_sipuri);
    for (i = 0; i < 8; i++) {
        snprintf(ipv4[i], filter_strlen, "10.%d.0.0", i);
        snprintf(netmask[i], filter_strlen, "255.255.0.0");
    }
    return 0;
}
