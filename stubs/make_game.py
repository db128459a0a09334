#!/usr/bin/env python3
"""Stand-in for the installed Unity game (a host program that isn't rebuilt here).

Usage: make_game.py DIR

Writes a plain stand-in install into DIR, in the stand-in file format of stubs/AssetsTools.NET.cs:
FHUOR2.exe of 409600 bytes, FHUOR2_Data/StreamingAssets/aa/catalog.json whose m_ExtraDataString is
base64 of UTF-16LE text holding several "m_Crc":<digits> values, and the scripts bundle (a ZIP)
whose CAB entry holds a TextAsset for each AssetName of ReplaceList (src/Form1.ReplaceList.cs) beside a few
assets of other names and classes.
"""
import base64
import json
import os
import re
import sys
import zipfile

BUNDLE = "scripts__57375c49e701be84ccacead7f68cc534.bundle"
ENTRY = "CAB-1116cdd59321d78a840f0c8e413e96d5"


def asset(path_id, class_id, name, text):
    return {"PathId": path_id, "ClassId": class_id, "Name": name,
            "Data": base64.b64encode(text.encode("utf-8")).decode()}


def main(root):
    data = os.path.join(root, "FHUOR2_Data")
    aa = os.path.join(data, "StreamingAssets", "aa")
    os.makedirs(os.path.join(aa, "StandaloneWindows64"), exist_ok=True)

    with open(os.path.join(root, "FHUOR2.exe"), "wb") as f:
        f.write(b"\0" * 409600)

    extra = ('{"m_Hash":"5d1c2a","m_Crc":3141592653,"m_BundleName":"scripts"}'
             '{"m_Crc": 271828,"m_BundleSize":2048}{"m_Crc":7,"m_ChunkedTransfer":false}')
    catalog = {"m_LocatorId": "AddressablesMainContentCatalog",
               "m_ExtraDataString": base64.b64encode(extra.encode("utf-16-le")).decode()}
    with open(os.path.join(aa, "catalog.json"), "w") as f:
        json.dump(catalog, f)

    source = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "src", "Form1.ReplaceList.cs")
    with open(source, encoding="utf-8") as f:
        names = re.findall(r'AssetName = "([^"]+)"', f.read())
    assets = [asset(i + 1, 49, name, "original " + name) for i, name in enumerate(names)]
    assets += [asset(1001, 114, "GameManager", "script"), asset(1002, 128, "NotoSans", "font"),
               asset(1003, 28, "Logo", "texture"), asset(1004, 1, "STRING", "a GameObject")]
    with zipfile.ZipFile(os.path.join(aa, "StandaloneWindows64", BUNDLE), "w") as z:
        z.writestr(ENTRY, json.dumps({"UnityVersion": "2022.3.0f1", "Assets": assets}))


if __name__ == "__main__":
    if len(sys.argv) != 2:
        sys.exit(__doc__)
    main(sys.argv[1])
