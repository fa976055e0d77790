#!/usr/bin/env bash
# Stand-in for the serial instrument on the far side of a port: presents a pseudo-terminal at the
# path given (the PortName for SYBETRO SERIAL_PORT CONFIGURE) and sends back every byte it receives.
# Runs until stopped: stubs/SerialDevice/device.sh /tmp/ttySYB0 &
exec socat pty,rawer,echo=0,link="$1" exec:cat
