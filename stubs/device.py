#!/usr/bin/env python3
"""Stand-in for the LoRaWAN field-test device, which these machines lack.

Opens a pseudo-terminal, links its slave end as /dev/ttyUSB0 (or the path given) and answers the
device's AT protocol line by line from a configuration it holds in memory. It keeps its own slave
end open, so the program can close and reopen the port. The link is removed when it ends.
"""
import os, pty, signal, sys, termios, tty

BANDS = ["EU433", "CN470", "CN470PREQUEL", "CN779", "IN865", "EU868", "US915", "US915HYBRID",
         "AU915", "AU915OLD", "KR920", "JP920", "STE920", "AS923"]
SF = ["SF7", "SF8", "SF9", "SF10", "SF11", "SF12"]
BW = ["BW125", "BW250", "BW500"]
SW = ["ON", "OFF"]
F, I = "float", "int"

# Each settable item: its key in the reply, the kinds of its values, and the values it starts with.
ITEMS = {
    ("HW",): ([F, I, SF, BW], ["868.1", "14", "SF7", "BW125"]),
    ("NS",): ([F], ["868.1"]),
    ("P2P",): ([F, I, I, I, SF, BW, ["MASTER", "SLAVE"]],
               ["868.3", "14", "0", "1", "SF7", "BW125", "MASTER"]),
    ("SYS",): ([I, I, I, SW], ["30", "10", "8", "ON"]),
    ("LW", "BASE"): ([BANDS, I, I, ["ABP", "OTAA"], SW, I, I, I],
                     ["EU868", "14", "0", "OTAA", "ON", "60", "3", "0"]),
    ("LW", "DEVADDR"): ([8], ["26011F2A"]),
    ("LW", "DEVEUI"): ([16], ["0004A30B001C0530"]),
    ("LW", "APPEUI"): ([16], ["70B3D57ED0000001"]),
    ("LW", "NWKSKEY"): ([32], ["2B7E151628AED2A6ABF7158809CF4F3C"]),
    ("LW", "APPSKEY"): ([32], ["3C4FCF098815F7ABA6D2AE2816157E2B"]),
    ("LW", "APPKEY"): ([32], ["000102030405060708090A0B0C0D0E0F"]),
    ("LW", "RXWIN2"): ([F, I], ["869.525", "0"]),
    ("LW", "CH", "NUM"): ([24], ["070000000000000000000000"]),
}
CHANNEL = [F, I, I]


class Device:
    def __init__(self):
        self.cfg = {key: list(start) for key, (kinds, start) in ITEMS.items()}
        # EU868: three channels from 868.1 MHz in 200 kHz steps, DR0 to DR5.
        self.chl = {n: ["%.1f" % (868.1 + n * 0.2), "0", "5"] for n in range(3)}

    def parse(self, kinds, values):
        """Gives the values as stored, or None when one does not fit its kind."""
        if len(values) != len(kinds):
            return None
        out = []
        for kind, value in zip(kinds, values):
            try:
                if kind == F:
                    float(value)
                elif kind == I:
                    value = str(int(value))
                elif isinstance(kind, int):
                    if len(value) != kind:
                        return None
                    int(value, 16)
                elif value not in kind:
                    return None
            except ValueError:
                return None
            out.append(value)
        return out

    def answer(self, line):
        line = line.strip().upper()
        if line == "AT":
            return "+AT: OK"
        if line == "AT+DEV":
            return "+DEV: RHF4T003"
        if not line.startswith("AT+CFG="):
            return None
        args = [a.strip() for a in line[len("AT+CFG="):].split(",")]
        if args == ["SYNC"]:
            return "+CFG: SYNC, OK"
        if args[:2] == ["LW", "CH"] and len(args) > 2:
            if args[2] == "CLEAR" and len(args) == 3:
                self.chl = {}
                return "+CFG: LW, CH, CLEAR"
            if args[2].isdigit() and int(args[2]) < 96:
                n = int(args[2])
                if len(args) > 3:
                    values = self.parse(CHANNEL, args[3:])
                    if values is None:
                        return None
                    self.chl[n] = values
                return "+CFG: " + ", ".join(["LW", "CH", str(n)] + self.chl.get(n, ["0", "0", "0"]))
        for key, (kinds, start) in ITEMS.items():
            if tuple(args[:len(key)]) == key:
                if len(args) > len(key):
                    values = self.parse(kinds, args[len(key):])
                    if values is None:
                        return None
                    self.cfg[key] = values
                return "+CFG: " + ", ".join(list(key) + self.cfg[key])
        return None


def main():
    link = sys.argv[1] if len(sys.argv) > 1 else "/dev/ttyUSB0"
    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)

    def stop(signum, frame):
        raise SystemExit(0)
    signal.signal(signal.SIGTERM, stop)

    device = Device()
    pending = b""
    try:
        while True:
            pending += os.read(master, 1024)
            while b"\n" in pending:
                line, pending = pending.split(b"\n", 1)
                reply = device.answer(line.decode("ascii", "replace"))
                os.write(master, ((reply or "+AT: ERROR") + "\r\n").encode())
    finally:
        os.remove(link)


if __name__ == "__main__":
    main()
