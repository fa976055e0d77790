# Sourced by start.sh and test.sh: builds the stand-in device's modem-line shim (ptymodem.c) and
# preloads it into Mono, so that SerialPort.Open works on the device's pseudo-terminal.
so=stubs/SerialDevice/bin/ptymodem.so
if [ ! "$so" -nt stubs/SerialDevice/ptymodem.c ]; then
  mkdir -p "${so%/*}" && cc -shared -fPIC -o "$so" stubs/SerialDevice/ptymodem.c -ldl
fi
export LD_PRELOAD="$PWD/$so"
