/*
 * Stand-in for vncm.dll, the tunnel driver's management-plane library, and the virtual
 * network management server behind it. VNCM_DLL_Setup is the only entry the client
 * calls; with no management server here it has nothing to register and returns.
 */
void VNCM_DLL_Setup(const char *username, const char *domain, const char *vnm_host, int vnm_port,
    const char *vns_sipuri, const char *auth_id, const char *self_ip, int port,
    const char *cert_file, int pktdump, const char *vnm_uri, const char *passwd,
    const char *vnc_version)
{
}
