#!/usr/bin/env python3
# Stand-in CDN tool: rewrites the size and md5 of every bundle listed in manifest.txt from the files beside it, then
# status.txt (the manifest's md5), as the real CDN's build would. Usage: python3 stubs/Player/cdn.py [data/cdn/1.0.0/windows]
import hashlib, os, sys
d = sys.argv[1] if len(sys.argv) > 1 else os.path.join(os.path.dirname(__file__), '..', '..', 'data', 'cdn', '1.0.0', 'windows')
md5 = lambda b: hashlib.md5(b).hexdigest().upper()
out = []
for line in open(os.path.join(d, 'manifest.txt')).read().splitlines():
    t = line.split(' ')
    if len(t) > 1:
        data = open(os.path.join(d, t[0]), 'rb').read()
        line = '%s %d %s' % (t[0], len(data), md5(data))
    if line.strip():
        out.append(line)
manifest = ('\n'.join(out) + '\n').encode()
open(os.path.join(d, 'manifest.txt'), 'wb').write(manifest)
open(os.path.join(d, 'status.txt'), 'w').write(md5(manifest))
