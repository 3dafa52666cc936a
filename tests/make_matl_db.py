#!/usr/bin/env python3
"""Writes the plainest materials database that ships with the engine (Finglow2000/data/dbNN.dat).

Run once from the repository root: python3 tests/make_matl_db.py. The files are committed.
Every file: 8-byte header (u16 version, u16 record count, u32 stamp), then fixed-length records,
each ending in a 4-byte stamp. Text fields of type 4097 are stored raised by (i mod shift).

db00  field tables: one record per field of the other databases (db, type, offset, length, shift)
db01  spec records (material class 0)      db02  group records (class 1 and 2)
db05, db06, db07  property-against-temperature tables (GetMatlDbTable4: 30, 30 and 35 values)
"""
import os
import struct

VERSION = 1
STAMP = 0x20261213
TXT, U16, U32, DBL, NONE = 4097, 2, 4, 8, 0
SHIFT = 5


class Db:
    def __init__(self, num):
        self.num, self.fields, self.size, self.recs = num, [], 0, []

    def field(self, ftype, length=0):
        n = {U16: 2, U32: 4, DBL: 8}.get(ftype, length)
        self.fields.append((ftype, self.size if ftype else 0, length, SHIFT if ftype == TXT else 0))
        self.size += n

    def record(self, values):
        buf = bytearray(self.size + 4)
        for i, v in values.items():
            ftype, off, length, shift = self.fields[i]
            if ftype == TXT:
                raw = bytes(c + k % shift for k, c in enumerate(v.encode('ascii')))
                buf[off:off + len(raw)] = raw[:length]
            elif ftype:
                buf[off:off + {U16: 2, U32: 4, DBL: 8}[ftype]] = struct.pack(
                    {U16: '<H', U32: '<I', DBL: '<d'}[ftype], v)
        buf[-4:] = struct.pack('<I', STAMP)
        self.recs.append(bytes(buf))
        return len(self.recs) - 1

    def write(self, folder, recs=None):
        recs = self.recs if recs is None else recs
        with open(os.path.join(folder, 'db%02d.dat' % self.num), 'wb') as f:
            f.write(struct.pack('<HHI', VERSION, len(recs), STAMP))
            f.write(b''.join(recs))


# Spec records: name, Group, EN group, EN subgroup, elongation A %; then 8 code lines of 6 fields
# from field 5 (rule, spec, spec for code 5 class 1, Re, two spare); then from field 53 the 8 x 6
# table pointers (dp << 16 | rec) of table types 1 to 6, line by line.
spec = Db(1)
spec.field(TXT, 32)
for _ in range(4):
    spec.field(U16)
for _ in range(8):
    spec.field(U16); spec.field(TXT, 24); spec.field(TXT, 24); spec.field(DBL); spec.field(NONE); spec.field(NONE)
for _ in range(48):
    spec.field(U32)

# Group records: name, Group, EN group, EN subgroup, A %, spare; p1 US/SI (table pointer of table
# type 1), spec US/SI, p1 for code 0, p3 US/SI (Re) - the numbering of MatlGroupFields.
group = Db(2)
group.field(TXT, 32)
for _ in range(4):
    group.field(U16)
group.field(NONE)
group.field(U32); group.field(U32); group.field(TXT, 24); group.field(TXT, 24); group.field(U32)
group.field(DBL); group.field(DBL)

# Table records: units (0 = degC and N/mm2, 1 = degF and psi), number of temperatures n, mask of the
# property bits held, name; from the first value field (GetMatlDbTable4) n temperatures, then one row
# of n values for each bit of the mask, lowest bit first.
tables = {}
for dp, count, first in ((5, 30, 54), (6, 30, 39), (7, 35, 38)):
    t = Db(dp)
    t.field(U16); t.field(U16); t.field(U16); t.field(TXT, 42)
    while len(t.fields) < first:
        t.field(NONE)
    for _ in range(count):
        t.field(DBL)
    t.first = first
    tables[dp] = t


def table(dp, units, name, temps, rows):
    t = tables[dp]
    mask = 0
    vals = {0: units, 1: len(temps), 3: name}
    k = t.first
    for v in temps:
        vals[k] = float(v); k += 1
    for bit, row in sorted(rows.items()):
        mask |= bit
        assert len(row) == len(temps)
        for v in row:
            vals[k] = float(v); k += 1
    vals[2] = mask
    return dp << 16 | t.record(vals)


# EN 10028-2:2009, P265GH (t <= 16 mm): ReH 265, Rm 410 at room temperature; Rp0.2 at elevated
# temperature, Table 5.
P265_RT = table(5, 0, 'P265GH RT', [20], {1: [410], 4: [265]})
P265_RP = table(6, 0, 'P265GH Rp0.2/T', [50, 100, 150, 200, 250, 300, 350, 400],
                {16: [256, 241, 223, 205, 188, 173, 160, 150]})
# ASME II-D (customary), Table 1A SA-516 70: S in psi against deg F (Div. 1), used for the cold (64)
# and hot (128) value alike.
# The tensile strength Rm (bit 1, read at room temperature only) takes the row of its minimum.
S516 = [20000, 20000, 18100, 14800, 12000, 9300, 6700]
A516_S = table(6, 1, 'SA-516 70 S Div.1', [100, 650, 700, 750, 800, 850, 900],
               {1: [70000] * 7, 64: S516, 128: S516})
# ASME II-D Table 5A SA-516 70 (Div. 2): 2/3 of the Table Y-1 yield, psi against deg F.
S516_2 = [25300, 23200, 22400, 21700, 20700, 19400]
A516_S2 = table(6, 1, 'SA-516 70 S Div.2', [100, 200, 300, 400, 500, 600],
                {1: [70000] * 6, 64: S516_2, 128: S516_2})
# ASME II-D Table Y-1 SA-516 70: yield strength in psi against deg F.
A516_Y = table(6, 1, 'SA-516 70 Sy', [100, 200, 300, 400, 500, 600],
               {16: [38000, 34800, 33600, 32500, 31000, 29100]})
# ASME II-D Table TM-1, carbon steels C <= 0.30 %: E in psi against deg F.
E_CS = [29.4e6, 28.8e6, 28.3e6, 27.7e6, 27.3e6, 26.7e6, 25.5e6, 24.2e6]
A_CS_E = table(7, 1, 'TM-1 carbon steel E', [70, 200, 300, 400, 500, 600, 700, 800], {256: E_CS, 512: E_CS})
# ASME II-D Table TE-1, carbon steels (group 1): mean expansion from 70 deg F, 1/deg F.
A_CS_A = table(7, 1, 'TE-1 carbon steel alpha', [70, 200, 300, 400, 500, 600, 700, 800],
               {1024: [6.4e-6, 6.7e-6, 6.9e-6, 7.1e-6, 7.3e-6, 7.4e-6, 7.6e-6, 7.8e-6]})

# EN 10028-7:2016, X5CrNi18-10 (1.4301) plate: Rm 520, Rp0.2 210, Rp1.0 250 at room temperature;
# Rp0.2, Rp1.0 and Rm at elevated temperature.
T304 = [100, 150, 200, 250, 300, 350, 400, 450, 500, 550]
X5_RT = table(5, 0, 'X5CrNi18-10 RT', [20], {1: [520], 4: [210], 8: [250]})
X5_RP = table(6, 0, 'X5CrNi18-10 Rp0.2/T', T304, {16: [157, 142, 127, 118, 110, 104, 98, 95, 92, 90]})
X5_R1 = table(6, 0, 'X5CrNi18-10 Rp1.0/T', T304, {32: [191, 172, 157, 145, 135, 129, 125, 122, 120, 120]})
X5_RM = table(6, 0, 'X5CrNi18-10 Rm/T', [100, 200, 300, 400, 500], {2: [450, 400, 380, 370, 360]})
# ASME II-D Table 1A SA-240 304 (Div. 1), psi against deg F.
S304 = [20000, 16700, 15000, 13800, 12900, 12300, 12000, 11700]
A304_S = table(7, 1, 'SA-240 304 S Div.1', [100, 200, 300, 400, 500, 600, 650, 700],
               {1: [75000] * 8, 64: S304, 128: S304})
# ASME II-D Table TM-1, austenitic steels: E in psi against deg F.
E_SS = [28.3e6, 27.6e6, 27.0e6, 26.5e6, 25.8e6, 25.3e6, 24.8e6, 24.1e6]
A_SS_E = table(7, 1, 'TM-1 austenitic E', [70, 200, 300, 400, 500, 600, 700, 800], {256: E_SS, 512: E_SS})

# EN 10269:2013, 42CrMo4 (QT, d <= 60 mm): Rm 860, Rp0.2 730; Rp0.2 at elevated temperature.
B42_RT = table(5, 0, '42CrMo4 RT', [20], {1: [860], 4: [730]})
B42_RP = table(6, 0, '42CrMo4 Rp0.2/T', [100, 200, 300, 400], {16: [705, 670, 630, 590]})
# ASME II-D Table 3 SA-193 B7 (d <= 2.5 in), Div. 1 bolting: S in psi against deg F.
SB7 = [25000, 25000, 23600, 21000, 17000, 12500, 8500, 4500]
AB7_S = table(7, 1, 'SA-193 B7 S', [100, 700, 750, 800, 850, 900, 950, 1000],
              {1: [125000] * 8, 64: SB7, 128: SB7})


def material(name, grp, grp_en, sub_en, elong, lines):
    vals = {0: name, 1: grp, 2: grp_en, 3: sub_en, 4: elong}
    for line, (rule, s1, s2, re, tabs) in lines.items():
        base = line * 6 + 5
        vals[base], vals[base + 1], vals[base + 2], vals[base + 3] = rule, s1, s2, re
        for ttype, ptr in tabs.items():
            vals[53 + line * 6 + ttype - 1] = ptr
    return spec.record(vals)


# Code lines (DbMatlSpecLine): 0 PD 5500, 2 EN 13445, 1 and 6 ASME VIII-1 US and SI, 5 and 7
# ASME VIII-2 US and SI. Rule bit 1: hot values below the first table temperature are interpolated
# from the room-temperature value; bit 2: a cast steel. Re: yield at room temperature in the line's
# units.
material('Carbon steel plate', 1, 1, 11, 22, {
    0: (1, 'EN 10028-2 P265GH', '', 265.0, {1: P265_RT, 2: P265_RP}),
    2: (1, 'EN 10028-2 P265GH', '', 265.0, {1: P265_RT, 2: P265_RP}),
    1: (0, 'SA-516 70', '', 38000.0, {1: A516_S, 5: A_CS_E, 6: A_CS_A}),
    6: (0, 'SA-516 70', '', 260.0, {1: A516_S, 5: A_CS_E, 6: A_CS_A}),
    5: (0, 'SA-516 70', 'SA-516 70', 38000.0, {1: A516_S2, 2: A516_Y, 5: A_CS_E, 6: A_CS_A}),
    7: (0, 'SA-516 70', 'SA-516 70', 260.0, {1: A516_S2, 2: A516_Y, 5: A_CS_E, 6: A_CS_A})})
material('Austenitic stainless plate', 2, 8, 81, 45, {
    0: (1, 'EN 10028-7 X5CrNi18-10', '', 210.0, {1: X5_RT, 2: X5_RP, 3: X5_R1}),
    2: (1, 'EN 10028-7 X5CrNi18-10', '', 210.0, {1: X5_RT, 2: X5_RP, 3: X5_R1, 4: X5_RM}),
    1: (0, 'SA-240 304', '', 30000.0, {1: A304_S, 5: A_SS_E}),
    6: (0, 'SA-240 304', '', 205.0, {1: A304_S, 5: A_SS_E})})
material('Bolting steel', 8, 3, 31, 14, {
    0: (0, 'EN 10269 42CrMo4', '', 730.0, {1: B42_RT, 2: B42_RP}),
    2: (1, 'EN 10269 42CrMo4', '', 730.0, {1: B42_RT, 2: B42_RP}),
    1: (0, 'SA-193 B7', '', 105000.0, {1: AB7_S}),
    6: (0, 'SA-193 B7', '', 720.0, {1: AB7_S})})

# A group: ASME P-No. 1 Gr. 2 carbon steel with the SA-516 70 table and yield (ASME II-D, Y-1).
group.record({0: 'Carbon steel P-No. 1', 1: 1, 2: 1, 3: 11, 4: 22, 6: A516_S, 7: A516_S,
              8: 'P-No. 1 Gr. 2', 9: 'P-No. 1 Gr. 2', 11: 38000.0, 12: 260.0})

fields = Db(0)
for _ in range(5):
    fields.field(U16)
dict_recs = []
for db in (spec, group, tables[5], tables[6], tables[7]):
    for f in db.fields:
        dict_recs.append(struct.pack('<5H', db.num, *f) + struct.pack('<I', STAMP))

folder = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'Finglow2000', 'data')
os.makedirs(folder, exist_ok=True)
fields.write(folder, dict_recs)
for db in (spec, group, tables[5], tables[6], tables[7]):
    db.write(folder)
