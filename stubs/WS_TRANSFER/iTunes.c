/* Stand-in for the running iTunes application: a process named "iTunes" that stays running until it
 * is killed. The library itself is kept by libWS_TRANSFER.so (WS_TRANSFER.cpp). */
#include <unistd.h>

int main(void)
{
    for (;;)
        pause();
}
