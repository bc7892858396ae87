/* Stand-in for the TSC driver library TSCLIB.dll and a TSC TE200 printer, for the tests: Mono
   loads it as libTSCLIB.so. The printer is kept in a file: openport appends to the file that the
   environment variable TSCLIB_PORT names, and answers 0 (no printer connected) when it is unset or
   the file can't be opened. Each call then writes what it received; with no port open every call
   answers 0 and writes nothing. */
#include <stdio.h>
#include <stdlib.h>

static FILE *port;

int openport(const char *printerName)
{
    const char *path = getenv("TSCLIB_PORT");
    if (port == NULL && path != NULL)
        port = fopen(path, "a");
    if (port == NULL)
        return 0;
    fprintf(port, "OPENPORT %s\n", printerName);
    return 1;
}

int sendcommand(const char *command)
{
    if (port == NULL)
        return 0;
    fprintf(port, "%s\n", command);
    return 1;
}

int clearbuffer(void)
{
    return sendcommand("CLS");
}

int downloadpcx(const char *fileName, const char *imageName)
{
    FILE *file;
    long size = 0;
    if (port == NULL || (file = fopen(fileName, "rb")) == NULL)
        return 0;
    while (fgetc(file) != EOF)
        size++;
    fclose(file);
    fprintf(port, "DOWNLOAD \"%s\",%ld\n", imageName, size);
    return 1;
}

int printlabel(const char *set, const char *copy)
{
    if (port == NULL)
        return 0;
    fprintf(port, "PRINT %s,%s\n", set, copy);
    return 1;
}

int closeport(void)
{
    if (port == NULL)
        return 0;
    fprintf(port, "CLOSEPORT\n");
    fclose(port);
    port = NULL;
    return 1;
}
