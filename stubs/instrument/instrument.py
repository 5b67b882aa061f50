#!/usr/bin/env python3
"""Stand-in for the serial gas-flow instruments GalnoNex talks to (001 DalvaTor.cs): several units (addresses A-Z)
on one serial line, simulated on a pseudo-terminal. Each unit has its own register table (8..79, laid out as
support files/translation/Translations.xml and Mappings.xml describe) and live readings: a controller's flow
follows its set point, the totalizer counts the flow, tare ($$V flow, $$P pressure) removes the sensors' zero
drift, the gas follows register 46's low byte, $$W stores a register.

Usage: instrument.py --link bin/COM3 --units A,B     (a unit may name its kind: A:MC = mass controller, B:M = meter)
Commands (each ends with CR): U poll | U$$R<n> | U$$W<n>=<v> | U$$P | U$$V | U$$T | U??G* | U??G<n> | "U <int>" set point
(64000 = full scale). Empty lines, other units' lines and unknown commands get no answer.
"""
import argparse, errno, math, os, random, re, select, signal, sys, time, tty

GASES = ["Air", "Ar", "CH4", "CO", "CO2", "C2H6", "H2", "He", "N2", "N2O", "Ne", "O2", "C3H8", "nC4H10",
         "C2H2", "C2H4", "iC4H10", "Kr", "Xe", "SF6"]

# Register meaning (Translations.xml reads the same locations and bits).
DEVICE_OPTIONS, DISPLAY_OPTIONS, CONTROL_OPTIONS, SENSOR_OPTIONS = 16, 17, 18, 19
P_SCALE, P_DEC, T_SCALE, T_DEC, V_SCALE, V_DEC, M_SCALE, M_DEC = 25, 26, 28, 29, 31, 32, 34, 35
TOT_DEC, TOT_INPUT, OUTPUT_DEFINITIONS, GAS, SET_POINT, SERIAL = 37, 38, 45, 46, 47, 76

PROFILES = {
    # mass-flow controller: 10.000 SLPM, 160.00 PSIA, totalizer on mass (SL), gas selectable
    "MC": {16: 0x000F, 17: 0x001F, 18: 0, 19: 0x000F, 20: 8, 21: 16, 22: 1200, 23: 2500, 24: 40,
           25: 16000, 26: 2, 27: 0, 28: 5000, 29: 2, 30: 0, 31: 10000, 32: 3, 33: 0, 34: 10000, 35: 3, 36: 0,
           37: 2, 38: 1, 39: 0, 40: 0, 41: 2, 45: 0x0401, 46: 0x0200, 47: 0,
           72: 3, 73: 14, 74: 2023, 75: 1, 77: 0, 78: 41235},
    # mass-flow meter: 500.0 SCCM, 100.00 PSIA, totalizer on volume (CC), gas selectable
    "M": {16: 0x000E, 17: 0x001F, 18: 0, 19: 0x000F, 20: 8, 21: 8, 22: 0, 23: 0, 24: 0,
          25: 10000, 26: 2, 27: 0, 28: 5000, 29: 2, 30: 0, 31: 5000, 32: 1, 33: 1, 34: 5000, 35: 1, 36: 1,
          37: 1, 38: 0, 39: 1, 40: 1, 41: 2, 45: 0x0401, 46: 0x0202, 47: 0,
          72: 11, 73: 2, 74: 2022, 75: 2, 77: 0, 78: 40871},
}


class Unit:
    def __init__(self, letter, kind):
        self.letter, self.kind = letter, kind
        self.regs = {n: 0 for n in range(8, 80)}
        self.regs.update(PROFILES[kind])
        self.regs[SERIAL] = 10000 + 1111 * (ord(letter) - 64)          # A 11111, B 12222, ...
        self.rng = random.Random(letter)
        self.t0 = self.last = time.monotonic()
        self.mass = 0.0 if kind == "MC" else 0.4 * self.fs(M_SCALE, M_DEC)  # true mass flow
        self.pressure = 14.70
        self.flow_drift = 0.004 * self.fs(M_SCALE, M_DEC)                 # zero drift removed by $$V
        self.p_drift = 0.08                                               # removed by $$P
        self.total = 0.0

    def fs(self, scale, dec):
        return self.regs[scale] / 10 ** self.regs[dec]

    def controller(self):
        return bool(self.regs[DEVICE_OPTIONS] & 1)

    def advance(self):
        now = time.monotonic()
        dt, t = now - self.last, now - self.t0
        self.last = now
        k = 1 - math.exp(-dt / 0.6)
        mfs, pfs = self.fs(M_SCALE, M_DEC), self.fs(P_SCALE, P_DEC)
        base_p = 14.70 + 0.05 * math.sin(t / 30)
        if self.controller():
            target = self.regs[SET_POINT] / 64000.0
            loop = self.regs[OUTPUT_DEFINITIONS] & 0x700
            if loop == 0x100:                                   # pressure control
                self.pressure += (target * pfs - self.pressure) * k
            else:
                self.pressure += (base_p - self.pressure) * k
                if loop == 0x300:                               # volumetric control: mass follows via density
                    target = target * self.fs(V_SCALE, V_DEC) / self.vol_factor() / mfs
                self.mass += (target * mfs - self.mass) * k
        else:
            self.pressure += (base_p - self.pressure) * k
            self.mass = mfs * (0.4 + 0.1 * math.sin(t / 20))
        self.flow_drift += self.rng.gauss(0, 0.00005 * mfs) * math.sqrt(dt)
        self.p_drift += self.rng.gauss(0, 0.0005) * math.sqrt(dt)
        flow = self.reading(M_SCALE, M_DEC) if self.regs[TOT_INPUT] & 1 else self.reading(V_SCALE, V_DEC)
        self.total += max(flow, 0.0) * dt / 60.0

    def temperature(self):
        return 25.0 + 0.3 * math.sin((time.monotonic() - self.t0) / 60)

    def vol_factor(self):
        return (self.temperature() + 273.15) / 298.15 * 14.696 / max(self.pressure, 0.1)

    def reading(self, scale, dec):
        noise = self.rng.gauss(0, 0.0003 * self.fs(M_SCALE, M_DEC))
        m = self.mass + self.flow_drift + noise
        if scale == V_SCALE:
            return m * self.vol_factor()                        # same unit family (SLPM/LPM, SCCM/CCM)
        return m

    def poll(self):
        self.advance()
        shown, enabled, opts = self.regs[DISPLAY_OPTIONS], self.regs[SENSOR_OPTIONS], self.regs[DEVICE_OPTIONS]

        def num(v, dec, digits=3):
            d = self.regs[dec]
            return "%+0*.*f" % (1 + digits + (d + 1 if d else 0), d, v)

        tokens = []
        for bit, value, dec in ((1, self.pressure + self.p_drift, P_DEC), (2, self.temperature(), T_DEC),
                                (4, self.reading(V_SCALE, V_DEC), V_DEC), (8, self.reading(M_SCALE, M_DEC), M_DEC)):
            if enabled & bit and shown & bit:
                tokens.append(num(value, dec))
        if opts & 1:
            loop = self.regs[OUTPUT_DEFINITIONS] & 0x700
            scale, dec = {0x100: (P_SCALE, P_DEC), 0x200: (T_SCALE, T_DEC), 0x300: (V_SCALE, V_DEC)}.get(loop, (M_SCALE, M_DEC))
            tokens.append(num(self.regs[SET_POINT] / 64000.0 * self.fs(scale, dec), dec))
        if opts & 8 and not shown & 0x20:
            tokens.append(num(self.total, TOT_DEC, 7))
        if opts & 2 and shown & 0x10:
            g = self.regs[GAS] & 0xFF
            tokens.append(GASES[g] if g < len(GASES) else "??GAS??")
        return self.letter + " " + " ".join(tokens)

    def command(self, body):
        """Answer one command line (without the unit letter); None means no answer."""
        u = self.letter
        m = re.fullmatch(r"\$\$R(\d+)", body)
        if m:
            n = int(m.group(1))
            return "%s   %03d = %d" % (u, n, self.regs.get(n, 0))
        m = re.fullmatch(r"\$\$W(\d+)=(-?\d+)", body)
        if m:
            self.advance()
            n, v = int(m.group(1)), int(m.group(2))
            self.regs[n] = v
            return "%s   %03d = %d" % (u, n, v)
        if body in ("$$V", "$$P", "$$T"):
            self.advance()
            if body == "$$V":
                self.flow_drift = 0.0
            elif body == "$$P":
                self.p_drift = 0.0
            else:
                self.total = 0.0
            return None
        if body == "??G*":
            return "\r".join("%s G%02d %s" % (u, i, g) for i, g in enumerate(GASES))
        m = re.fullmatch(r"\?\?G(\d+)", body)
        if m:
            n = int(m.group(1))
            return "%s G%02d %s %s" % (u, n, GASES[n], GASES[n]) if n < len(GASES) else "%s G%02d" % (u, n)
        m = re.fullmatch(r"\s+(\d+)", body)
        if m:
            self.advance()
            if self.controller():
                self.regs[SET_POINT] = min(int(m.group(1)), 65535)
            return self.poll()
        if body == "":
            return self.poll()
        return None


def main():
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument("--link", required=True, help="path of the symlink to make to the pty (e.g. bin/COM3)")
    ap.add_argument("--units", default="A,B", help="unit letters, optionally with a kind: A:MC,B:M")
    ap.add_argument("-v", "--verbose", action="store_true", help="print each command and answer on stderr")
    args = ap.parse_args()

    units = {}
    for i, spec in enumerate(args.units.split(",")):
        letter, _, kind = spec.strip().partition(":")
        units[letter.upper()] = Unit(letter.upper(), kind.upper() or ("MC" if i % 2 == 0 else "M"))

    master, slave = os.openpty()
    tty.setraw(slave)
    os.set_blocking(master, False)
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(os.ttyname(slave), args.link)

    def stop(*_):
        if os.path.islink(args.link):
            os.remove(args.link)
        sys.exit(0)
    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    for u in units.values():
        print("unit %s: %s serial %d" % (u.letter, "mass-flow controller" if u.kind == "MC" else "mass-flow meter",
                                         u.regs[SERIAL]), file=sys.stderr)
    print("listening on %s -> %s" % (args.link, os.ttyname(slave)), file=sys.stderr, flush=True)

    buf = b""
    while True:
        select.select([master], [], [])
        try:
            buf += os.read(master, 4096)
        except OSError as e:
            if e.errno in (errno.EAGAIN, errno.EIO):
                time.sleep(0.05)
                continue
            raise
        *lines, buf = re.split(rb"[\r\n]", buf)
        for raw in lines:
            line = raw.decode("ascii", "replace")
            unit = units.get(line[:1]) if line else None
            if unit is None:
                continue
            answer = unit.command(line[1:])
            if args.verbose:
                print("<< %r\n>> %r" % (line, answer), file=sys.stderr, flush=True)
            if answer is not None:
                try:
                    os.write(master, (answer + "\r").encode("ascii"))
                except BlockingIOError:
                    pass                                            # nobody reads: drop the answer


if __name__ == "__main__":
    main()
