#!/usr/bin/env python3
"""Stand-in for the PBX's configuration store and call-control client (tcxpscom_native): writes
its exported functions.

Reads every DllImport declaration for "tcxpscom_native" under the given source folder and writes a
C file with one exported one-liner per entry point, over the store's generic functions
(store.h), by name pattern, for class Wx (store class "X" in upper case):
  construct_Wx(holder) construct_Wx_by_ID get_Wx_all ReleaseArray_Wx destruct_Wx get_Wx_ID
  save_batch_Wx delete_batch_Wx refresh_Wx reload_Wx reload_batch_Wx get_id_from_batch_Wx
  reload_Wx_from_batch, get_/set_Wx_<field> (int, string or fk, told by the getter's signature),
  construct_Wx_by_<field> / get_Wx_by_<field> (first / all matches),
  get_/set_Wx_list_<child>_<fkfield> (records of class <child> whose <fkfield> points here).
Names outside these patterns must be written by hand in store.cpp (EXPORT ... name(); the build
fails naming any that is neither.

usage: gen_exports.py <source folder> <store.cpp> <output .c>
"""
import collections
import os
import re
import sys

LIB = "tcxpscom_native"


def strip_comments(s):
    s = re.sub(r"/\*.*?\*/", " ", s, flags=re.S)
    return re.sub(r"//[^\n]*", "", s)


def split_top(s):
    parts, depth, cur = [], 0, ""
    for ch in s:
        depth += ch in "([" and 1 or ch in ")]" and -1 or 0
        if ch == "," and depth == 0:
            parts.append(cur)
            cur = ""
        else:
            cur += ch
    return parts + [cur] if cur.strip() else parts


def take_attributes(s):
    """Splits leading [..] attributes off a declaration or parameter."""
    attrs, s = [], s.strip()
    while s.startswith("["):
        depth = 0
        for j, ch in enumerate(s):
            depth += ch == "[" and 1 or ch == "]" and -1 or 0
            if depth == 0:
                break
        attrs.append(s[1:j])
        s = s[j + 1:].strip()
    return attrs, s


def declarations(root):
    """Yields (entry point, return type, [(modifier, type, marshal-as)], charset, file)."""
    for folder, _, files in sorted(os.walk(root)):
        for name in sorted(files):
            if not name.endswith(".cs"):
                continue
            src = strip_comments(open(os.path.join(folder, name), encoding="utf-8-sig").read())
            consts = collections.defaultdict(set)
            for k, v in re.findall(r'const\s+string\s+(\w+)\s*=\s*@?"([^"]*)"', src):
                consts[k].add(v)
            for m in re.finditer(r"\[\s*(?:System\.Runtime\.InteropServices\.)?DllImport(?:Attribute)?\s*\(", src):
                attr, _ = take_attributes(src[m.start():])
                args = attr[0][attr[0].index("(") + 1:attr[0].rindex(")")]
                lib = split_top(args)[0].strip().lstrip("@")
                if not (lib.strip('"') == LIB if lib.startswith('"') else LIB in consts.get(lib, ())):
                    continue
                rest = src[m.start():]
                decl = rest[:rest.index(";")]
                _, decl = take_attributes(decl)          # the DllImport and any [return: ...]
                head, params = decl[:decl.index("(")].split(), decl[decl.index("(") + 1:decl.rindex(")")]
                ep = re.search(r'EntryPoint\s*=\s*"(\w+)"', args)
                cs = re.search(r"CharSet\s*=\s*(?:[\w.]*\.)?CharSet\.(\w+)", args)
                ps = []
                for p in split_top(params):
                    pattrs, p = take_attributes(p)
                    toks = p.split()
                    mod = toks.pop(0) if toks[0] in ("out", "ref", "in") else ""
                    marshal = "".join(a for a in pattrs if "MarshalAs" in a)
                    ps.append((mod, toks[0].split(".")[-1], marshal))
                yield ep.group(1) if ep else head[-1], head[-2].split(".")[-1], ps, cs.group(1) if cs else "Ansi", name


CTYPE = {"IntPtr": "void *", "nint": "void *", "Int32": "int", "int": "int", "UInt32": "unsigned", "uint": "unsigned",
         "Boolean": "int", "bool": "int", "Int64": "long long", "long": "long long", "UInt64": "unsigned long long",
         "ulong": "unsigned long long", "void": "void", "IntPtr[]": "void **", "nint[]": "void **",
         "byte[]": "const unsigned char *", "ParamListHolder": "void **"}


def ctype(mod, t, marshal, charset):
    if mod in ("out", "ref"):
        return (CTYPE.get(t, "void") if mod == "out" else "void") + " *"
    if t in ("string", "String"):
        wide = "LPWStr" in marshal or ("LPStr" not in marshal and charset == "Unicode")
        return "const unsigned short *" if wide else "const char *"
    if t not in CTYPE:
        return "void *"        # a delegate or struct passed by pointer
    return CTYPE[t]


def shape(ret, ps):
    """Signature shape: return letter, then one letter per parameter (P pointer, i int, s string, w
    UTF-16 string, o out int, A pointer array, H holder)."""
    letters = []
    for mod, t, marshal in ps:
        c = ctype(mod, t, marshal, "Ansi")
        letters.append("o" if c == "int *" else "H" if t == "ParamListHolder" else "A" if c == "void **" else
                       "w" if "LPWStr" in marshal else "s" if c == "const char *" else "i" if c == "int" else "P")
    r = ctype("", ret, "", "Ansi")
    return ("v" if r == "void" else "i" if r == "int" else "P") + "(" + "".join(letters) + ")"


def main(src, store_cpp, out_c):
    decls = {}
    for name, ret, ps, cs, f in declarations(src):
        decls.setdefault(name, (ret, ps, cs, f))
    handwritten = set(re.findall(r"EXPORT\s+[\w\s*]+?\b(\w+)\s*\(", open(store_cpp).read()))
    classes = {n[len("construct_"):] for n in decls if re.fullmatch(r"construct_W[a-z0-9]+", n)}
    classes |= {n[len("ReleaseArray_"):] for n in decls if re.fullmatch(r"ReleaseArray_W[a-z0-9]+", n)}
    by_length = sorted(classes, key=len, reverse=True)
    fixed = {"construct_%s": ("P(H)", "st_new({C}, a0)"), "construct_%s_by_ID": ("P(i)", "st_by_id({C}, a0)"),
             "get_%s_all": ("P(o)", "st_all({C}, a0)"), "ReleaseArray_%s": ("v(P)", "st_release_array(a0)"),
             "destruct_%s": ("v(P)", "st_free(a0)"), "get_%s_ID": ("i(P)", "st_id(a0)"),
             "save_batch_%s": ("i(PP)", "st_save_batch(a0, a1, {C})"), "delete_batch_%s": ("i(PP)", "st_delete_batch(a0, a1, {C})"),
             "refresh_%s": ("i(P)", "st_refresh(a0)"), "reload_%s": ("i(Pi)", "st_reload(a0, a1, {C})"),
             "reload_batch_%s": ("i(P)", "st_reload_batch({C}, a0)"), "get_id_from_batch_%s": ("i(P)", "st_id_from_batch({C}, a0)"),
             "reload_%s_from_batch": ("i(PP)", "st_reload_from_batch(a0, a1)")}
    field = {"i(P)": "st_get_int(a0, {F})", "P(Po)": "st_get_str(a0, {F}, a1)", "P(P)": "st_get_fk(a0, {F})",
             "v(Pi)": "st_set_int(a0, {F}, a1)"}
    search = {"P(s)": "st_first_s({C}, {F}, a0)", "P(i)": "st_first_i({C}, {F}, a0)", "P(w)": "st_first_w({C}, {F}, a0)",
              "P(so)": "st_find_s({C}, {F}, a0, a1)", "P(io)": "st_find_i({C}, {F}, a0, a1)", "P(wo)": "st_find_w({C}, {F}, a0, a1)"}

    def body(name, sig):
        for c in by_length:
            C = '"%s"' % c[1:].upper()
            for pattern, (want, call) in fixed.items():
                if name == pattern % c:
                    return call.format(C=C) if sig == want else None
            m = re.fullmatch(r"(get|set|construct)_%s_(\w+)" % c, name)
            if not m:
                continue
            op, rest = m.groups()
            if rest.startswith("list_") and "_fk" in rest:
                child, fk = rest[5:].rsplit("_fk", 1)
                args = '"%s", "fk%s"' % (child.upper(), fk)
                return {"get": {"P(Po)": "st_get_list(a0, %s, a1)" % args},
                        "set": {"v(PAi)": "st_set_list(a0, %s, a1, a2)" % args}}.get(op, {}).get(sig)
            if rest.startswith("by_"):
                return search.get(sig, "").format(C=C, F='"%s"' % rest[3:]) or None
            F = '"%s"' % rest
            if op == "set" and sig == "v(PP)":
                getter = decls.get("get_%s_%s" % (c, rest))
                is_fk = shape(getter[0], getter[1]) == "P(P)" if getter else rest.startswith("fk")
                return ("st_set_fk(a0, %s, a1)" if is_fk else "st_set_str(a0, %s, a1)") % F
            call = field.get(sig) if (op == "get") == sig.startswith(("i", "P")) else None
            return call.format(F=F) if call else None
        return None

    lines = ["/* Stand-in for the PBX's configuration store and call-control client (tcxpscom_native).",
             " * Generated by gen_exports.py from the DllImport declarations; do not edit. */",
             '#include "store.h"', ""]
    missing = []
    for name in sorted(decls):
        ret, ps, cs, f = decls[name]
        if name in handwritten:
            continue
        call = body(name, shape(ret, ps))
        if call is None:
            missing.append("%s (%s, %s)" % (name, f, shape(ret, ps)))
            continue
        params = ", ".join("%s a%d" % (ctype(m, t, ma, cs), k) for k, (m, t, ma) in enumerate(ps)) or "void"
        rt = ctype("", ret, "", cs)
        lines.append("EXPORT %s %s(%s) { %s%s; }" % (rt, name, params, "" if rt == "void" else "return ", call))
    if missing:
        sys.exit("gen_exports.py: no pattern fits and store.cpp does not define:\n  " + "\n  ".join(missing))
    tmp = out_c + ".tmp"
    with open(tmp, "w") as fp:
        fp.write("\n".join(lines) + "\n")
    os.replace(tmp, out_c)
    print("gen_exports.py: %d entry points, %d generated over %d classes" % (len(decls), len(lines) - 4, len(classes)))


if __name__ == "__main__":
    if len(sys.argv) != 4:
        sys.exit(__doc__)
    main(*sys.argv[1:])
