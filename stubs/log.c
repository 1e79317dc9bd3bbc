/*
 * Stand-in for log.dll, the tunnel driver's log library. logging() appends a dated
 * line to vnc.log in $VNCLOG_DIR (else the user's home folder) when the level set is
 * not NONE (0) and the line's level is at or above it.
 */
#include <stdio.h>
#include <stdlib.h>
#include <time.h>

static const char *level_names[] = { "NONE", "DEBUG", "INFO", "WARNING", "ERROR" };
static int log_level, log_days, packet_type;
static char log_path[1024];

void log_init(void)
{
    const char *dir = getenv("VNCLOG_DIR");
    snprintf(log_path, sizeof(log_path), "%s/vnc.log", dir != NULL ? dir : getenv("HOME"));
}

void Setloglevel(int level, int day, int pkttype)
{
    log_level = level;
    log_days = day;
    packet_type = pkttype;
}

void logging(int level, const char *message)
{
    char stamp[32];
    time_t now = time(NULL);
    FILE *file;

    if (log_level == 0 || level < log_level || level > 4 || (file = fopen(log_path, "a")) == NULL) {
        return;
    }
    strftime(stamp, sizeof(stamp), "%Y-%m-%d %H:%M:%S", localtime(&now));
    fprintf(file, "%s [%s] %s\n", stamp, level_names[level], message);
    fclose(file);
}
