#!/usr/bin/env python3
"""Writes the pinyin data files from the kMandarin readings of the Unihan data (Debian's unicode-data):
HzpyData/UnicodeHzPy.txt (every BMP Hanzi) and HzpyData/GBK2312HzPy.txt (the GB2312 Hanzi), one line a
Hanzi: the Hanzi, then its readings separated by spaces; and ../Client/mdb/HzPyDict.csv (the GB2312 Hanzi),
one line a reading, as HzPyMapperImpl_Dictionary reads it (32 characters a reading field).
Readings are written without tones, lower case, with v for u-umlaut."""
import bz2, os, unicodedata
here = os.path.dirname(os.path.abspath(__file__))
readings = {}
with bz2.open('/usr/share/unicode/Unihan_Readings.txt.bz2', 'rt', encoding='utf-8') as f:
    for line in f:
        p = line.rstrip('\n').split('\t')
        if len(p) == 3 and p[1] == 'kMandarin':
            cp = int(p[0][2:], 16)
            if cp <= 0xFFFF:
                pys = []
                for r in p[2].split():
                    r = unicodedata.normalize('NFD', r).lower().replace('u\u0308', 'v')
                    r = ''.join(c for c in r if not unicodedata.combining(c))
                    if r not in pys:
                        pys.append(r)
                readings[chr(cp)] = pys
def gb2312(c):
    try:
        return len(c.encode('gb2312')) == 2
    except UnicodeEncodeError:
        return False
head = '// Hanzi and pinyin readings, from the kMandarin field of the Unihan data\n'
def write(path, chars, per_reading=False):
    with open(path, 'w', encoding='utf-8', newline='\n') as f:
        f.write(head)
        for c in chars:
            if per_reading:
                for r in readings[c]:
                    f.write(c + ' ' + r + '\n')
            else:
                f.write(c + ' ' + ' '.join(readings[c]) + '\n')
allc = sorted(readings)
gb = [c for c in allc if gb2312(c)]
write(os.path.join(here, 'UnicodeHzPy.txt'), allc)
write(os.path.join(here, 'GBK2312HzPy.txt'), gb)
os.makedirs(os.path.join(here, '..', '..', 'Client', 'mdb'), exist_ok=True)
write(os.path.join(here, '..', '..', 'Client', 'mdb', 'HzPyDict.csv'), gb, per_reading=True)
