/*
 * Stand-in for the PBX's configuration store and call-control client (the host's native library
 * tcxpscom_native, which is not part of this project). It opens no socket: the "server" is this
 * in-memory store, optionally kept in a plain text file, and call control only checks and logs.
 *
 * Every object handed out is a record: class, integer ID and named fields (int, string, binary,
 * string array; an fk field holds the ID of the record it points at). New records get an ID that
 * no class uses; a record written with a given ID (the PBX's own type tables, whose IDs are fixed
 * values such as the rule hour types 1..7) is keyed by class and ID, so other classes may use it.
 * Each pointer handed out is a copy owned by the caller; set_* change only that copy, and a batch
 * commit writes copies into the store and tells the registered listeners.
 *
 * Environment: TCXPSCOM_DATA names the data file (loaded at Connect, written after each commit);
 * TCXPSCOM_PBX_LOG names the file that gets one line per accepted call-control command.
 */
#include "store.h"

#include <strings.h>

#include <cerrno>
#include <cstdint>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <map>
#include <mutex>
#include <string>
#include <unordered_map>
#include <unordered_set>
#include <vector>

namespace {

enum : unsigned { MAG_REC = 0x52454331, MAG_BATCH = 0x42415431, MAG_RES = 0x52455331 };

struct CiLess {
    bool operator()(const std::string &a, const std::string &b) const { return strcasecmp(a.c_str(), b.c_str()) < 0; }
};

enum FType { F_INT, F_STR, F_BIN, F_ARR, F_FK };

struct Field {
    FType t = F_INT;
    long long i = 0;                 // F_INT value, F_FK target ID (0: none or not saved yet)
    unsigned long long ref = 0;      // F_FK to a record not saved yet: its entity number
    std::string s;                   // F_STR text, F_BIN bytes
    std::vector<std::string> arr;    // F_ARR
    std::string txt;                 // a number as text, kept while the field lives
    struct Cls *to = nullptr;        // F_FK: the target's class, when set from a record
};

struct Cls;
struct Rec;

// A child list set on a record (set_Wx_list_<child>_<fk>): applied when the record is committed.
struct PendList {
    Cls *child;
    std::string fk;
    std::vector<Rec *> items;
};

struct Rec {
    unsigned magic = MAG_REC;
    Cls *cls = nullptr;
    int id = 0;
    unsigned long long eid = 0;      // entity number: copies share it, so an unsaved record is known
    std::map<std::string, Field, CiLess> f;
    std::vector<PendList> lists;
    std::string idtxt;
};

struct Cls {
    std::string name;
    std::map<int, Rec *> recs;
};

struct Op {
    bool del;
    Rec *rec;
    Cls *cls;
    bool keep = false;               // written with its ID: inserted under it when the class lacks it
};
struct Batch {
    unsigned magic = MAG_BATCH;
    std::vector<Op> ops;
};
struct Entry {
    Cls *cls;
    int id;
    unsigned long long eid;
    char op;                         // 'I', 'U', 'D', or 'N' (saved, nothing changed)
};
struct Result {
    unsigned magic = MAG_RES;
    std::vector<Entry> e;
};
struct Note {
    std::string cls;
    char op;
    int id;
    Rec *now;
    Rec *prev;
};
struct Holder {
    void *list;
};

typedef void (*listener_t)(const char *, const char *, int, Holder *, Holder *);

std::recursive_mutex mu;
std::map<std::string, Cls *, CiLess> classes;
std::unordered_map<unsigned long long, Rec *> byeid;
std::unordered_set<Rec *> live;
int next_id = 1;
unsigned long long next_eid = 1;
Rec globals;
std::vector<listener_t> listeners;
bool connected = false, pbx_connected = false;
unsigned commits = 0, notes_sent = 0;
long long bytes_read = 0, bytes_written = 0;

typedef std::lock_guard<std::recursive_mutex> Lock;

// ---- records -------------------------------------------------------------------------------

Cls *cls_of(const char *name, bool create) {
    if (!name || !*name) return nullptr;
    auto it = classes.find(name);
    if (it != classes.end()) return it->second;
    if (!create) return nullptr;
    Cls *c = new Cls;
    for (const char *p = name; *p; ++p) c->name += (char)toupper((unsigned char)*p);
    classes[c->name] = c;
    return c;
}

Rec *mk(Cls *c) {
    Rec *r = new Rec;
    r->cls = c;
    r->eid = next_eid++;
    return r;
}

Rec *dup(const Rec *src) {
    Rec *r = new Rec;
    r->cls = src->cls;
    r->id = src->id;
    r->eid = src->eid;
    r->f = src->f;
    for (auto &l : src->lists) {
        PendList nl{l.child, l.fk, {}};
        for (Rec *it : l.items) nl.items.push_back(dup(it));
        r->lists.push_back(nl);
    }
    return r;
}

void drop_lists(Rec *r) {
    for (auto &l : r->lists)
        for (Rec *it : l.items) {
            drop_lists(it);
            delete it;
        }
    r->lists.clear();
}

void drop(Rec *r) {
    if (!r) return;
    drop_lists(r);
    delete r;
}

Rec *find_rec(const Cls *c, long long id) {
    if (!c || !id) return nullptr;
    auto it = c->recs.find((int)id);
    return it != c->recs.end() ? it->second : nullptr;
}

// The record an fk field points at: in the class it was set to, else in the class its name ends
// with (fkidtenant, fkforwardtodn; the longest such name), else in any class (the first by name).
Rec *fk_rec(const std::string &name, const Field &fl, long long id) {
    if (!id) return nullptr;
    if (fl.t == F_FK && fl.to) return find_rec(fl.to, id);
    const Cls *named = nullptr;
    for (auto &c : classes)
        if (c.first.size() <= name.size() && strcasecmp(name.c_str() + name.size() - c.first.size(), c.first.c_str()) == 0 &&
            (!named || c.first.size() > named->name.size()))
            named = c.second;
    if (Rec *r = find_rec(named, id)) return r;
    for (auto &c : classes)
        if (Rec *r = find_rec(c.second, id)) return r;
    return nullptr;
}

Rec *out(Rec *r) {
    live.insert(r);
    return r;
}

Rec *rec(void *p) {
    Rec *r = (Rec *)p;
    return r && r->magic == MAG_REC ? r : nullptr;
}

bool is_id(const char *name) { return name && strcasecmp(name, "id") == 0; }

// The record's ID; an unsaved copy of a record saved since is known by its entity number.
int rid(const Rec *r) {
    if (!r) return 0;
    if (r->id) return r->id;
    auto it = byeid.find(r->eid);
    return it != byeid.end() ? it->second->id : 0;
}

// Copies the stored state into a handed-out object; pending child lists are dropped.
void assign(Rec *dst, const Rec *src) {
    drop_lists(dst);
    dst->cls = src->cls;
    dst->id = src->id;
    dst->eid = src->eid;
    dst->f = src->f;
}

long long fk_target(const Field &fl) {
    if (fl.i || !fl.ref) return fl.i;
    auto it = byeid.find(fl.ref);
    return it != byeid.end() ? it->second->id : 0;
}

bool field_int(const Rec *r, const char *name, long long &v) {
    if (is_id(name)) {
        v = rid(r);
        return true;
    }
    auto it = r->f.find(name);
    if (it == r->f.end()) return false;
    const Field &fl = it->second;
    switch (fl.t) {
    case F_INT: v = fl.i; return true;
    case F_FK: v = fk_target(fl); return true;
    case F_STR: v = strtoll(fl.s.c_str(), nullptr, 10); return true;
    default: return false;
    }
}

long long get_i(const Rec *r, const char *name) {
    long long v = 0;
    return r && field_int(r, name, v) ? v : 0;
}

void set_i(Rec *r, const char *name, long long v) {
    if (!r || !name) return;
    if (is_id(name)) {
        r->id = (int)v;
        return;
    }
    Field &fl = r->f[name];
    fl = Field();
    fl.i = v;
}

// Text of a field, NUL-terminated, valid while the field is unchanged; null when absent.
const char *get_text(Rec *r, const char *name, size_t *len) {
    if (!r || !name) return nullptr;
    if (is_id(name)) {
        r->idtxt = std::to_string(rid(r));
        *len = r->idtxt.size();
        return r->idtxt.c_str();
    }
    auto it = r->f.find(name);
    if (it == r->f.end()) return nullptr;
    Field &fl = it->second;
    switch (fl.t) {
    case F_STR:
    case F_BIN: *len = fl.s.size(); return fl.s.c_str();
    case F_INT:
    case F_FK: fl.txt = std::to_string(fl.t == F_FK ? fk_target(fl) : fl.i); *len = fl.txt.size(); return fl.txt.c_str();
    default: return nullptr;
    }
}

void set_text(Rec *r, const char *name, const char *v, FType t, size_t len) {
    if (!r || !name) return;
    if (is_id(name)) {
        r->id = v ? atoi(v) : 0;
        return;
    }
    Field &fl = r->f[name];
    fl = Field();
    fl.t = t;
    if (v) fl.s.assign(v, len);
}

bool same_fields(const Rec *a, const Rec *b) {
    if (a->f.size() != b->f.size()) return false;
    for (auto ia = a->f.begin(), ib = b->f.begin(); ia != a->f.end(); ++ia, ++ib) {
        const Field &x = ia->second, &y = ib->second;
        if (strcasecmp(ia->first.c_str(), ib->first.c_str()) || x.t != y.t || x.i != y.i || x.ref != y.ref || x.s != y.s || x.arr != y.arr)
            return false;
    }
    return true;
}

void **ptr_array(const std::vector<Rec *> &v, int *sz) {
    if (sz) *sz = (int)v.size();
    if (v.empty()) return nullptr;
    void **a = (void **)malloc(v.size() * sizeof(void *));
    for (size_t i = 0; i < v.size(); ++i) a[i] = out(v[i]);
    return a;
}

// One block: the pointer array, then the strings; freed whole by Release_paramlist_stringarray.
char **string_block(const std::vector<std::string> &v, int *sz) {
    if (sz) *sz = (int)v.size();
    if (v.empty()) return nullptr;
    size_t total = v.size() * sizeof(char *);
    for (auto &s : v) total += s.size() + 1;
    char **a = (char **)malloc(total);
    char *p = (char *)(a + v.size());
    for (size_t i = 0; i < v.size(); ++i) {
        memcpy(p, v[i].c_str(), v[i].size() + 1);
        a[i] = p;
        p += v[i].size() + 1;
    }
    return a;
}

std::string utf16_to_utf8(const unsigned short *w) {
    std::string s;
    for (; w && *w; ++w) {
        unsigned c = *w;
        if (c >= 0xD800 && c < 0xDC00 && w[1] >= 0xDC00 && w[1] < 0xE000) c = 0x10000 + ((c - 0xD800) << 10) + (*++w - 0xDC00);
        if (c < 0x80) s += (char)c;
        else if (c < 0x800) s += (char)(0xC0 | c >> 6), s += (char)(0x80 | (c & 0x3F));
        else if (c < 0x10000) s += (char)(0xE0 | c >> 12), s += (char)(0x80 | (c >> 6 & 0x3F)), s += (char)(0x80 | (c & 0x3F));
        else s += (char)(0xF0 | c >> 18), s += (char)(0x80 | (c >> 12 & 0x3F)), s += (char)(0x80 | (c >> 6 & 0x3F)), s += (char)(0x80 | (c & 0x3F));
    }
    return s;
}

// The stored records of a class whose field has the text s (or, s null, the number i), in ID order.
std::vector<Rec *> match(const char *cls, const char *field, const char *s, long long i, bool first) {
    std::vector<Rec *> res;
    Cls *c = cls_of(cls, false);
    if (!c || !field) return res;
    for (auto &kv : c->recs) {
        Rec *r = kv.second;
        bool hit;
        if (s) {
            size_t len;
            const char *t = get_text(r, field, &len);
            hit = t && strlen(s) == len && memcmp(t, s, len) == 0;
        } else {
            long long v;
            hit = field_int(r, field, v) && v == i;
        }
        if (hit) {
            res.push_back(r);
            if (first) break;
        }
    }
    return res;
}

std::vector<Rec *> find(const char *cls, const char *field, const char *s, long long i, bool first) {
    std::vector<Rec *> res = match(cls, field, s, i, first);
    for (Rec *&r : res) r = dup(r);
    return res;
}

// ---- data file ---------------------------------------------------------------------------

std::string quote(const std::string &s) {
    std::string o = "\"";
    for (char ch : s) {
        switch (ch) {
        case '"': o += "\\\""; break;
        case '\\': o += "\\\\"; break;
        case '\n': o += "\\n"; break;
        case '\r': o += "\\r"; break;
        case '\t': o += "\\t"; break;
        default: o += ch;
        }
    }
    return o + "\"";
}

std::string value_text(const Field &fl) {
    static const char hex[] = "0123456789abcdef";
    switch (fl.t) {
    case F_INT: return std::to_string(fl.i);
    case F_FK: return std::to_string(fk_target(fl));
    case F_STR: return quote(fl.s);
    case F_BIN: {
        std::string o = "0x";
        for (unsigned char b : fl.s) o += hex[b >> 4], o += hex[b & 15];
        return o;
    }
    case F_ARR: {
        std::string o = "[";
        for (size_t k = 0; k < fl.arr.size(); ++k) o += (k ? "," : "") + quote(fl.arr[k]);
        return o + "]";
    }
    }
    return "";
}

std::string fields_text(const Rec *r) {
    std::string o;
    for (auto &kv : r->f) o += " " + kv.first + "=" + value_text(kv.second);
    return o;
}

void save_file() {
    const char *path = getenv("TCXPSCOM_DATA");
    if (!path || !*path || !connected) return;
    std::string o = "# configuration store: one record a line, CLASS ID name=value ...\n";
    if (!globals.f.empty()) o += "GLOBAL" + fields_text(&globals) + "\n";
    for (auto &c : classes)
        for (auto &kv : c.second->recs) o += c.second->name + " " + std::to_string(kv.first) + fields_text(kv.second) + "\n";
    std::string tmp = std::string(path) + ".tmp";
    FILE *fp = fopen(tmp.c_str(), "w");
    if (!fp) {
        fprintf(stderr, "tcxpscom_native: cannot write %s: %s\n", tmp.c_str(), strerror(errno));
        return;
    }
    fwrite(o.data(), 1, o.size(), fp);
    fclose(fp);
    if (rename(tmp.c_str(), path) != 0)
        fprintf(stderr, "tcxpscom_native: cannot replace %s: %s\n", path, strerror(errno));
    else
        bytes_written += (long long)o.size();
}

bool parse_quoted(const char *&p, std::string &s) {
    ++p;
    for (; *p && *p != '"'; ++p) {
        if (*p == '\\' && p[1]) {
            ++p;
            s += *p == 'n' ? '\n' : *p == 'r' ? '\r' : *p == 't' ? '\t' : *p;
        } else
            s += *p;
    }
    if (*p != '"') return false;
    ++p;
    return true;
}

// name=value: "text", [ "a", "b" ], 0x<hex bytes>, an integer, or a bare word (text).
bool parse_fields(const char *p, Rec *r, std::string &err) {
    for (;;) {
        while (*p == ' ' || *p == '\t') ++p;
        if (!*p) return true;
        const char *eq = p;
        while (*eq && *eq != '=' && *eq != ' ' && *eq != '\t') ++eq;
        if (*eq != '=' || eq == p) return err = "expected name=value at '" + std::string(p) + "'", false;
        std::string name(p, eq);
        p = eq + 1;
        Field fl;
        if (*p == '"') {
            fl.t = F_STR;
            if (!parse_quoted(p, fl.s)) return err = "unterminated text in " + name, false;
        } else if (*p == '[') {
            fl.t = F_ARR;
            ++p;
            for (;;) {
                while (*p == ' ' || *p == ',') ++p;
                if (*p == ']') break;
                std::string s;
                if (*p != '"' || !parse_quoted(p, s)) return err = "bad list in " + name, false;
                fl.arr.push_back(s);
            }
            ++p;
        } else {
            const char *e = p;
            while (*e && *e != ' ' && *e != '\t') ++e;
            std::string w(p, e);
            p = e;
            char *end;
            long long v = strtoll(w.c_str(), &end, 10);
            if (w.size() > 2 && w[0] == '0' && w[1] == 'x') {
                fl.t = F_BIN;
                for (size_t k = 2; k + 1 < w.size(); k += 2) fl.s += (char)strtol(w.substr(k, 2).c_str(), nullptr, 16);
            } else if (!w.empty() && *end == 0) {
                fl.i = v;
            } else {
                fl.t = F_STR;
                fl.s = w;
            }
        }
        if (is_id(name.c_str())) return err = "the ID is the second word of the line, not a field", false;
        r->f[name] = fl;
    }
}

void clear_store() {
    for (auto &c : classes) {
        for (auto &kv : c.second->recs) drop(kv.second);
        delete c.second;
    }
    classes.clear();
    byeid.clear();
    globals.f.clear();
    next_id = 1;
}

void put(Rec *r) {
    r->cls->recs[r->id] = r;
    byeid[r->eid] = r;
    if (r->id >= next_id) next_id = r->id + 1;
}

void unput(Rec *r) {
    r->cls->recs.erase(r->id);
    byeid.erase(r->eid);
}

bool load_file() {
    const char *path = getenv("TCXPSCOM_DATA");
    if (!path || !*path) return true;
    FILE *fp = fopen(path, "r");
    if (!fp) return errno == ENOENT;    // no file yet: it is written at the first commit
    clear_store();
    char *line = nullptr;
    size_t cap = 0;
    ssize_t n;
    int lineno = 0;
    bool ok = true;
    std::string err;
    while (ok && (n = getline(&line, &cap, fp)) >= 0) {
        ++lineno;
        bytes_read += n;
        while (n > 0 && (line[n - 1] == '\n' || line[n - 1] == '\r')) line[--n] = 0;
        const char *p = line;
        while (*p == ' ' || *p == '\t') ++p;
        if (!*p || *p == '#') continue;
        char cls[256];
        int id = 0, used = 0;
        if (sscanf(p, "%255s%n", cls, &used) != 1) continue;
        p += used;
        if (strcmp(cls, "GLOBAL") == 0) {
            ok = parse_fields(p, &globals, err);
            continue;
        }
        if (sscanf(p, "%d%n", &id, &used) != 1 || id <= 0) {
            ok = false;
            err = "expected CLASS ID (ID > 0)";
            break;
        }
        p += used;
        if (find_rec(cls_of(cls, true), id)) {
            ok = false;
            err = "ID " + std::to_string(id) + " used twice in " + cls;
            break;
        }
        Rec *r = mk(cls_of(cls, true));
        r->id = id;
        if (!(ok = parse_fields(p, r, err))) {
            drop(r);
            break;
        }
        put(r);
    }
    free(line);
    fclose(fp);
    if (!ok) {
        fprintf(stderr, "tcxpscom_native: %s:%d: %s\n", path, lineno, err.c_str());
        clear_store();
    }
    return ok;
}

// ---- commit --------------------------------------------------------------------------------

struct Act {
    bool del;
    Rec *rec;
    Cls *cls;
    int parent;          // index of the parent's action for a child list item, or -1
    std::string pfk;     // the child's fk field that points at the parent
    bool keep = false;   // as Op::keep
};

void plan(std::vector<Act> &acts, bool del, Rec *r, Cls *c, int parent, const std::string &pfk) {
    int me = (int)acts.size();
    acts.push_back(Act{del, r, c, parent, pfk});
    if (del) return;
    for (auto &l : r->lists)
        for (Rec *it : l.items) plan(acts, false, it, l.child, me, l.fk);
}

void note(std::vector<Note> &notes, char op, Cls *c, int id, const Rec *now, Rec *prev) {
    notes.push_back(Note{c->name, op, id, now ? dup(now) : nullptr, prev});
}

void remove_rec(Rec *old, std::vector<Note> &notes, Result *res) {
    unput(old);
    res->e.push_back(Entry{old->cls, old->id, old->eid, 'D'});
    note(notes, 'D', old->cls, old->id, nullptr, old);
}

// The children of a list that the new list leaves out are deleted.
void prune(const Rec *r, int id, std::vector<Note> &notes, Result *res, const std::unordered_map<unsigned long long, int> &fresh) {
    for (auto &l : r->lists) {
        std::unordered_set<int> keep;
        for (Rec *it : l.items) {
            auto f = fresh.find(it->eid);
            keep.insert(f != fresh.end() ? f->second : rid(it));
        }
        std::vector<Rec *> gone;
        for (auto &kv : l.child->recs) {
            long long v;
            if (field_int(kv.second, l.fk.c_str(), v) && v == id && !keep.count(kv.first)) gone.push_back(kv.second);
        }
        for (Rec *g : gone) remove_rec(g, notes, res);
    }
}

// A change to a record that belongs to a DN (an fk field to the DN, or to a record that has one:
// a queue, its member links, a DN property, an extension's user) is also told as an update of
// that DN, as the library's listener knows DNs and not their parts; once per DN and commit, and
// not for a DN already told in it.
void note_owner_dns(std::vector<Note> &notes) {
    Cls *dn = cls_of("DN", false);
    std::unordered_set<int> told;
    for (auto &n : notes)
        if (n.cls == "DN") told.insert(n.id);
    std::vector<int> owners;
    auto own = [&](long long id) {
        if (find_rec(dn, id) && told.insert((int)id).second) owners.push_back((int)id);
    };
    for (auto &n : notes) {
        const Rec *r = n.now ? n.now : n.prev;
        if (n.cls == "DN" || !r) continue;
        for (auto &kv : r->f) {
            long long v;
            if (strncasecmp(kv.first.c_str(), "fk", 2) || !field_int(r, kv.first.c_str(), v)) continue;
            const Rec *t = fk_rec(kv.first, kv.second, v);
            if (t && t->cls == dn) own(v);
            else if (t) own(get_i(t, "fkiddn"));
        }
    }
    for (int id : owners) note(notes, 'U', dn, id, find_rec(dn, id), dup(find_rec(dn, id)));
}

Result *commit(std::vector<Op> &ops, std::vector<Note> &notes, std::string &err) {
    std::vector<Act> acts;
    for (auto &op : ops) {
        size_t at = acts.size();
        plan(acts, op.del, op.rec, op.cls, -1, "");
        acts[at].keep = op.keep;
    }

    // New records get their IDs first, so fk fields between records of this batch resolve.
    std::unordered_map<unsigned long long, int> fresh;
    std::vector<int> ids(acts.size());
    int first_new = next_id;
    for (size_t k = 0; k < acts.size(); ++k) {
        Act &a = acts[k];
        auto f = fresh.find(a.rec->eid);
        int id = a.rec->id ? a.rec->id : f != fresh.end() ? f->second : rid(a.rec);
        if (!a.del && !id) fresh[a.rec->eid] = id = next_id++;
        if (!a.del && id < first_new && !a.keep) {
            if (!find_rec(a.cls, id)) {
                err = a.cls->name + " " + std::to_string(id) + " does not exist";
                next_id = first_new;
                return nullptr;
            }
        }
        ids[k] = id;
    }

    Result *res = new Result;
    for (size_t k = 0; k < acts.size(); ++k) {
        Act &a = acts[k];
        int id = ids[k];
        if (a.del) {
            if (Rec *old = find_rec(a.cls, id)) remove_rec(old, notes, res);
            else res->e.push_back(Entry{a.cls, id, a.rec->eid, 'D'});
            prune(a.rec, id, notes, res, fresh);
            continue;
        }
        Rec *old = find_rec(a.cls, id);
        Rec *nr = new Rec;
        nr->cls = a.cls;
        nr->id = id;
        nr->eid = old ? old->eid : a.rec->eid;
        nr->f = a.rec->f;
        for (auto &kv : nr->f) {
            Field &fl = kv.second;
            if (fl.t != F_FK || fl.i || !fl.ref) continue;
            auto f = fresh.find(fl.ref);
            if (f != fresh.end()) fl.i = f->second, fl.ref = 0;
            else if (byeid.count(fl.ref)) fl.i = byeid[fl.ref]->id, fl.ref = 0;
        }
        if (a.parent >= 0) {
            Field &fl = nr->f[a.pfk];
            fl = Field();
            fl.t = F_FK;
            fl.i = ids[a.parent];
        }
        char op = 'I';
        if (old) {
            op = same_fields(old, nr) ? 'N' : 'U';
            unput(old);
        }
        put(nr);
        res->e.push_back(Entry{a.cls, id, a.rec->eid, op});
        if (op == 'N') drop(old);
        else note(notes, op, a.cls, id, nr, old);
        prune(a.rec, id, notes, res, fresh);
    }
    note_owner_dns(notes);
    // The child lists of the committed objects are applied: their holders read them from the store.
    std::unordered_set<unsigned long long> done;
    for (auto &a : acts) done.insert(a.rec->eid);
    for (Rec *l : live)
        if (done.count(l->eid)) drop_lists(l);
    // Records saved earlier that point at a record first saved now.
    for (auto &c : classes)
        for (auto &kv : c.second->recs)
            for (auto &fv : kv.second->f)
                if (fv.second.t == F_FK && !fv.second.i && fv.second.ref && byeid.count(fv.second.ref))
                    fv.second.i = byeid[fv.second.ref]->id, fv.second.ref = 0;
    ++commits;
    save_file();
    return res;
}

// Runs outside the lock: a listener may call back into the store.
void deliver(std::vector<Note> &notes) {
    std::vector<listener_t> ls;
    {
        Lock g(mu);
        ls = listeners;
        notes_sent += (unsigned)notes.size();
    }
    for (auto &n : notes) {
        char op[2] = {n.op, 0};
        Holder now{n.now}, prev{n.prev};
        for (listener_t l : ls) l(n.cls.c_str(), op, n.id, n.now ? &now : nullptr, n.prev ? &prev : nullptr);
        drop(n.now);
        drop(n.prev);
    }
}

Result *commit_now(std::vector<Op> &ops) {
    std::vector<Note> notes;
    std::string err;
    Result *res;
    {
        Lock g(mu);
        res = commit(ops, notes, err);
        for (auto &op : ops) drop(op.rec);
        ops.clear();
    }
    if (!res) fprintf(stderr, "tcxpscom_native: commit refused: %s\n", err.c_str());
    deliver(notes);
    return res;
}

bool matches(const Entry &e, const Rec *r) {
    return e.eid == r->eid || (e.id && e.id == rid(r) && e.cls == r->cls);
}

// ---- call control --------------------------------------------------------------------------

std::string cmd_arg(const char *name, const char *v) { return std::string(" ") + name + "=" + quote(v ? v : ""); }
std::string cmd_arg(const char *name, long long v) { return std::string(" ") + name + "=" + std::to_string(v); }

bool dn_known(const char *number) { return number && *number && !match("DN", "value", number, 0, true).empty(); }

bool call_known(int callid, int legid) {
    Cls *c = cls_of("CONNECTION", false);
    if (!c) return false;
    for (auto &kv : c->recs)
        if (get_i(kv.second, "callid") == callid && (!legid || get_i(kv.second, "legid") == legid)) return true;
    return false;
}

char *pbx_error(const std::string &text) { return strdup(text.c_str()); }

// Null when accepted (and logged), else the error text; an empty text means "not connected".
char *pbx_accept(const std::string &line) {
    const char *path = getenv("TCXPSCOM_PBX_LOG");
    if (path && *path) {
        FILE *fp = fopen(path, "a");
        if (!fp) return pbx_error("cannot write the command log " + std::string(path));
        fprintf(fp, "%s\n", line.c_str());
        fclose(fp);
    }
    return nullptr;
}

char *pbx_check(const char *dn, int callid, int legid) {
    if (!pbx_connected) return pbx_error("");
    if (dn && !dn_known(dn)) return pbx_error("unknown DN " + std::string(dn));
    if (callid && !call_known(callid, legid)) return pbx_error("unknown call " + std::to_string(callid) + "." + std::to_string(legid));
    return nullptr;
}

std::string params_text(void *plist) {
    Rec *r = rec(plist);
    return r ? fields_text(r) : "";
}

} // namespace

// ---- generic functions for the generated exports -----------------------------------------------

extern "C" {

void *st_new(const char *cls, void **holder) {
    Lock g(mu);
    Rec *src = holder ? rec(*holder) : nullptr;
    Rec *r = src ? dup(src) : mk(nullptr);
    if (cls) r->cls = cls_of(cls, true);
    return out(r);
}

void *st_by_id(const char *cls, int id) {
    Lock g(mu);
    Rec *r = find_rec(cls_of(cls, false), id);
    return r ? out(dup(r)) : nullptr;
}

void *st_all(const char *cls, int *sz) {
    Lock g(mu);
    std::vector<Rec *> v;
    if (Cls *c = cls_of(cls, false))
        for (auto &kv : c->recs) v.push_back(dup(kv.second));
    return ptr_array(v, sz);
}

void st_release_array(void *arr) { free(arr); }

void st_free(void *obj) {
    if (!obj) return;
    Lock g(mu);
    switch (*(unsigned *)obj) {
    case MAG_REC:
        live.erase((Rec *)obj);
        drop((Rec *)obj);
        break;
    case MAG_RES: delete (Result *)obj; break;
    case MAG_BATCH:
        for (auto &op : ((Batch *)obj)->ops) drop(op.rec);
        delete (Batch *)obj;
        break;
    }
}

int st_id(void *obj) {
    Lock g(mu);
    return rid(rec(obj));
}

static int add_op(void *obj, void *batch, const char *cls, bool del) {
    Lock g(mu);
    Rec *r = rec(obj);
    Batch *b = (Batch *)batch;
    if (!r || !b || b->magic != MAG_BATCH) return 0;
    Cls *c = cls ? cls_of(cls, true) : r->cls;
    if (!c) return 0;
    Rec *copy = dup(r);
    copy->cls = c;
    b->ops.push_back(Op{del, copy, c});
    return 1;
}

int st_save_batch(void *obj, void *batch, const char *cls) { return add_op(obj, batch, cls, false); }
int st_delete_batch(void *obj, void *batch, const char *cls) { return add_op(obj, batch, cls, true); }

int st_refresh(void *obj) {
    Lock g(mu);
    Rec *r = rec(obj);
    Rec *s = r ? find_rec(r->cls, rid(r)) : nullptr;
    if (!s) return 0;
    assign(r, s);
    return 1;
}

int st_reload(void *obj, int id, const char *cls) {
    Lock g(mu);
    Rec *r = rec(obj);
    Rec *s = find_rec(cls_of(cls, false), id);
    if (!r || !s) return 0;
    assign(r, s);
    return 1;
}

int st_reload_batch(const char *cls, void *res) {
    Lock g(mu);
    Result *rs = (Result *)res;
    Cls *c = cls_of(cls, false);
    if (!rs || rs->magic != MAG_RES) return 0;
    for (Rec *r : live) {
        if (r->cls != c) continue;
        for (auto &e : rs->e)
            if (e.cls == c && e.op != 'D' && matches(e, r) && find_rec(c, e.id)) {
                assign(r, find_rec(c, e.id));
                break;
            }
    }
    return 1;
}

int st_id_from_batch(const char *cls, void *res) {
    Lock g(mu);
    Result *rs = (Result *)res;
    Cls *c = cls_of(cls, false);
    if (!rs || rs->magic != MAG_RES) return 0;
    for (auto &e : rs->e)
        if (e.cls == c) return e.id;
    return 0;
}

int st_reload_from_batch(void *obj, void *res) {
    Lock g(mu);
    Rec *r = rec(obj);
    Result *rs = (Result *)res;
    if (!r || !rs || rs->magic != MAG_RES) return 0;
    for (auto &e : rs->e)
        if (matches(e, r)) {
            if (e.op == 'D' || !find_rec(e.cls, e.id)) return 0;
            assign(r, find_rec(e.cls, e.id));
            return 1;
        }
    return 0;
}

int st_get_int(void *obj, const char *field) {
    Lock g(mu);
    return (int)get_i(rec(obj), field);
}

void st_set_int(void *obj, const char *field, int v) {
    Lock g(mu);
    set_i(rec(obj), field, v);
}

void *st_get_str(void *obj, const char *field, int *sz) {
    Lock g(mu);
    size_t len = 0;
    const char *t = get_text(rec(obj), field, &len);
    if (sz) *sz = (int)len;
    return (void *)t;
}

void st_set_str(void *obj, const char *field, const char *utf8) {
    Lock g(mu);
    set_text(rec(obj), field, utf8, F_STR, utf8 ? strlen(utf8) : 0);
}

void *st_get_fk(void *obj, const char *field) {
    Lock g(mu);
    Rec *r = rec(obj);
    if (!r) return nullptr;
    auto it = r->f.find(field);
    if (it == r->f.end()) return nullptr;
    long long id = 0;
    field_int(r, field, id);
    if (Rec *t = fk_rec(it->first, it->second, id)) return out(dup(t));
    // Points at a record not saved yet: a copy of that record as its holder has it now.
    if (it->second.t == F_FK && it->second.ref)
        for (Rec *l : live)
            if (l->eid == it->second.ref) return out(dup(l));
    return nullptr;
}

void st_set_fk(void *obj, const char *field, void *target) {
    Lock g(mu);
    Rec *r = rec(obj), *t = rec(target);
    if (!r || !field) return;
    Field &fl = r->f[field];
    fl = Field();
    fl.t = F_FK;
    if (!t) return;
    fl.to = t->cls;
    fl.i = rid(t);
    if (!fl.i) fl.ref = t->eid;
}

void *st_first_s(const char *cls, const char *field, const char *v) {
    Lock g(mu);
    auto r = find(cls, field, v ? v : "", 0, true);
    return r.empty() ? nullptr : out(r[0]);
}

void *st_first_i(const char *cls, const char *field, int v) {
    Lock g(mu);
    auto r = find(cls, field, nullptr, v, true);
    return r.empty() ? nullptr : out(r[0]);
}

void *st_first_w(const char *cls, const char *field, const unsigned short *v) {
    return st_first_s(cls, field, utf16_to_utf8(v).c_str());
}

void *st_find_s(const char *cls, const char *field, const char *v, int *sz) {
    Lock g(mu);
    return ptr_array(find(cls, field, v ? v : "", 0, false), sz);
}

void *st_find_i(const char *cls, const char *field, int v, int *sz) {
    Lock g(mu);
    return ptr_array(find(cls, field, nullptr, v, false), sz);
}

void *st_find_w(const char *cls, const char *field, const unsigned short *v, int *sz) {
    return st_find_s(cls, field, utf16_to_utf8(v).c_str(), sz);
}

void *st_get_list(void *obj, const char *child, const char *fk, int *sz) {
    Lock g(mu);
    Rec *r = rec(obj);
    Cls *c = cls_of(child, true);
    std::vector<Rec *> v;
    if (!r) return ptr_array(v, sz);
    for (auto &l : r->lists)
        if (l.child == c && strcasecmp(l.fk.c_str(), fk) == 0) {
            for (Rec *it : l.items) v.push_back(dup(it));
            return ptr_array(v, sz);
        }
    int id = rid(r);
    if (id)
        for (auto &kv : c->recs)
            if (get_i(kv.second, fk) == id) v.push_back(dup(kv.second));
    return ptr_array(v, sz);
}

void st_set_list(void *obj, const char *child, const char *fk, void **arr, int n) {
    Lock g(mu);
    Rec *r = rec(obj);
    Cls *c = cls_of(child, true);
    if (!r) return;
    PendList nl{c, fk, {}};
    for (int k = 0; arr && k < n; ++k)
        if (Rec *it = rec(arr[k])) nl.items.push_back(dup(it));
    for (auto &l : r->lists)
        if (l.child == c && strcasecmp(l.fk.c_str(), fk) == 0) {
            for (Rec *it : l.items) drop(it);
            l.items = nl.items;
            return;
        }
    r->lists.push_back(nl);
}

// ---- the library's other exports, by name ------------------------------------------------------

EXPORT int Connect(const char *app, const char *host, int port, const char *user, const char *password) {
    (void)app, (void)user, (void)password;
    Lock g(mu);
    if (!host || !*host || port <= 0) return 0;
    if (!connected && !load_file()) return 0;
    connected = true;
    return 1;
}

EXPORT void NativeDisconnect(void) {
    Lock g(mu);
    connected = false;
    pbx_connected = false;
}

EXPORT void RegisterListener(listener_t f) {
    Lock g(mu);
    if (f) listeners.push_back(f);
}

EXPORT void UnregisterListener(listener_t f) {
    Lock g(mu);
    for (auto it = listeners.begin(); it != listeners.end(); ++it)
        if (*it == f) {
            listeners.erase(it);
            break;
        }
}

EXPORT void RegisterExtraDBClass(const char *cls) {
    Lock g(mu);
    cls_of(cls, true);
}

// Lookups scan the class in ID order, so an index changes nothing here but that the class exists.
EXPORT void AddIndex(const char *cls, const char *field) {
    (void)field;
    Lock g(mu);
    cls_of(cls, true);
}

EXPORT void *get_global_params(void) {
    Lock g(mu);
    Rec *r = mk(nullptr);
    r->f = globals.f;
    return out(r);
}

EXPORT int set_global_params(void *data) {
    Lock g(mu);
    Rec *r = rec(data);
    if (!r) return 0;
    for (auto &kv : r->f) globals.f[kv.first] = kv.second;
    save_file();
    return 1;
}

#pragma pack(push, 1)
struct InternalStat {
    unsigned ApplicationObjectCount, messageObjectCount, awaitingRequestCount, outgoingQueueSize, incomingQueueSize,
        holdersCount, sendTransactions, recvTransactions;
    long long received, sent;
};
#pragma pack(pop)

// Records in the store, objects handed out and not freed, commits, notifications delivered, and
// the bytes read from and written to the data file.
EXPORT int get_internal_stat(InternalStat *here, int sz) {
    Lock g(mu);
    if (!here || sz != (int)sizeof(InternalStat)) return 0;
    memset(here, 0, sizeof *here);
    for (auto &c : classes) here->ApplicationObjectCount += (unsigned)c.second->recs.size();
    here->holdersCount = (unsigned)live.size();
    here->sendTransactions = commits;
    here->recvTransactions = notes_sent;
    here->received = bytes_read;
    here->sent = bytes_written;
    return 1;
}

EXPORT void *create_batch(void) { return new Batch; }

EXPORT void *commit_batch(void *batch) {
    Batch *b = (Batch *)batch;
    if (!b || b->magic != MAG_BATCH) return nullptr;
    std::vector<Op> ops;
    {
        Lock g(mu);
        ops.swap(b->ops);
    }
    return commit_now(ops);
}

EXPORT void release_batch(void *batch) { st_free(batch); }

EXPORT int batch_update(void **arr, int sz) {
    std::vector<Op> ops;
    {
        Lock g(mu);
        for (int k = 0; arr && k < sz; ++k)
            if (Rec *r = rec(arr[k]))
                if (r->cls) ops.push_back(Op{false, dup(r), r->cls});
    }
    Result *res = commit_now(ops);
    delete res;
    return res != nullptr;
}

// ---- parameter lists -------------------------------------------------------------------------

EXPORT void *construct_WParamListHolder(void **holder) { return st_new(nullptr, holder); }
EXPORT void *construct_WParamListHolder_by_ID(const char *cls, int id) { return st_by_id(cls, id); }
EXPORT void destruct_WParamListHolder(void *obj) { st_free(obj); }
EXPORT void ReleaseArray_WParamListHolder_all(void *arr) { free(arr); }
EXPORT void *get_WParamListHolder_all(const char *cls, int *sz) { return st_all(cls, sz); }
EXPORT void *get_WParamListHolder_by_string_value(const char *cls, const char *field, const char *v, int *sz) { return st_find_s(cls, field, v, sz); }
EXPORT void *get_WParamListHolder_by_int_value(const char *cls, const char *field, int v, int *sz) { return st_find_i(cls, field, v, sz); }

EXPORT void *direct_search_object(const char *cls, const char *table, const char *field, const char *v, int *sz) {
    Lock g(mu);
    return st_find_s(cls_of(cls, false) ? cls : table, field, v, sz);
}

EXPORT unsigned get_paramlist_int32(void *obj, const char *name) { return (unsigned)st_get_int(obj, name); }
EXPORT void set_paramlist_int32(void *obj, const char *name, unsigned v) { st_set_int(obj, name, (int)v); }

EXPORT long long get_paramlist_int64(void *obj, const char *name) {
    Lock g(mu);
    return get_i(rec(obj), name);
}

EXPORT void set_paramlist_int64(void *obj, const char *name, unsigned long long v) {
    Lock g(mu);
    set_i(rec(obj), name, (long long)v);
}

EXPORT const char *get_paramlist_string(void *obj, const char *name) { return (const char *)st_get_str(obj, name, nullptr); }
EXPORT void set_paramlist_string(void *obj, const char *name, const char *utf8) { st_set_str(obj, name, utf8); }

EXPORT char **get_paramlist_stringarray(void *obj, const char *name, int *sz) {
    Lock g(mu);
    Rec *r = rec(obj);
    if (sz) *sz = 0;
    auto it = r && name ? r->f.find(name) : std::map<std::string, Field, CiLess>::iterator();
    if (!r || !name || it == r->f.end() || it->second.t != F_ARR) return nullptr;
    return string_block(it->second.arr, sz);
}

EXPORT void set_paramlist_stringarray(void *obj, const char *name, const char **data, int sz) {
    Lock g(mu);
    Rec *r = rec(obj);
    if (!r || !name || is_id(name)) return;
    Field &fl = r->f[name];
    fl = Field();
    fl.t = F_ARR;
    for (int k = 0; data && k < sz; ++k) fl.arr.push_back(data[k] ? data[k] : "");
}

EXPORT void Release_paramlist_stringarray(void *arr) { free(arr); }

EXPORT char **get_paramlist_names(void *obj, int *sz) {
    Lock g(mu);
    Rec *r = rec(obj);
    std::vector<std::string> names;
    if (r)
        for (auto &kv : r->f) names.push_back(kv.first);
    return string_block(names, sz);
}

EXPORT const void *get_paramlist_binary(void *obj, const char *name, int *sz) {
    Lock g(mu);
    Rec *r = rec(obj);
    if (sz) *sz = 0;
    if (!r || !name) return nullptr;
    auto it = r->f.find(name);
    if (it == r->f.end() || (it->second.t != F_BIN && it->second.t != F_STR)) return nullptr;
    if (sz) *sz = (int)it->second.s.size();
    return it->second.s.data();
}

EXPORT void set_paramlist_binary(void *obj, const char *name, const unsigned char *data, int sz) {
    Lock g(mu);
    set_text(rec(obj), name, (const char *)data, F_BIN, data && sz > 0 ? (size_t)sz : 0);
}

// The ID of a parameter list is its ID, or the field idfield names ("ideventlog").
static int list_id(Rec *r, const char *idfield) { return is_id(idfield) || !idfield ? rid(r) : (int)get_i(r, idfield); }

EXPORT int update_object(void *obj, const char *cls, const char *idfield) {
    std::vector<Op> ops;
    Cls *c;
    {
        Lock g(mu);
        Rec *r = rec(obj);
        if (!r || !(c = cls_of(cls, true))) return 0;
        Rec *copy = dup(r);
        copy->id = list_id(r, idfield);
        copy->cls = c;
        ops.push_back(Op{false, copy, c, copy->id != 0});
    }
    Result *res = commit_now(ops);
    if (!res) return 0;
    Lock g(mu);
    Rec *r = rec(obj);
    int id = res->e.empty() ? 0 : res->e[0].id;
    delete res;
    r->id = id;
    r->cls = c;
    if (idfield && !is_id(idfield)) {
        set_i(r, idfield, id);
        if (Rec *s = find_rec(c, id)) set_i(s, idfield, id);
    }
    return 1;
}

EXPORT int delete_object(void *obj, const char *cls, const char *idfield) {
    std::vector<Op> ops;
    int id;
    {
        Lock g(mu);
        Rec *r = rec(obj);
        Cls *c = cls_of(cls, false);
        id = list_id(r, idfield);
        if (!r || !c || !find_rec(c, id)) return 0;
        Rec *copy = dup(r);
        copy->id = id;
        ops.push_back(Op{true, copy, c});
    }
    Result *res = commit_now(ops);
    delete res;
    return res != nullptr;
}

EXPORT void *discard_all_data(void *obj) {
    Lock g(mu);
    Rec *r = rec(obj);
    if (!r) return out(mk(nullptr));
    drop_lists(r);
    r->f.clear();
    r->id = 0;
    return r;
}

// ---- call control ----------------------------------------------------------------------------

EXPORT int InitializePBXConnection(const char *host, int port, const char *auth, int authlen) {
    (void)auth, (void)authlen;
    Lock g(mu);
    pbx_connected = connected && host && *host && port > 0;
    return pbx_connected;
}

EXPORT void free_pbx_result_string(char *s) { free(s); }

#define PBX_CHECK(dn, callid, legid)                                                                \
    Lock g(mu);                                                                                     \
    if (char *e = pbx_check(dn, callid, legid)) return e

EXPORT char *pbx_make_call(const char *from, const char *to) {
    PBX_CHECK(from ? from : "", 0, 0);
    if (!to || !*to) return pbx_error("no number to call");
    return pbx_accept("make_call" + cmd_arg("from", from) + cmd_arg("to", to));
}

EXPORT char *pbx_make_call2(const char *dn, void *params) {
    PBX_CHECK(dn ? dn : "", 0, 0);
    return pbx_accept("make_call" + cmd_arg("from", dn) + params_text(params));
}

EXPORT char *pbx_pickup_call(const char *dn, const char *from, int callid, int legid) {
    PBX_CHECK(dn ? dn : "", callid, legid);
    if (!dn_known(from)) return pbx_error("unknown DN " + std::string(from ? from : ""));
    return pbx_accept("pickup_call" + cmd_arg("dn", dn) + cmd_arg("from", from) + cmd_arg("callid", callid) + cmd_arg("legid", legid));
}

EXPORT char *pbx_divert_call(const char *dn, int callid, int legid, const char *dest, int vmbox) {
    PBX_CHECK(dn ? dn : "", callid, legid);
    if (!vmbox && (!dest || !*dest)) return pbx_error("no destination");
    return pbx_accept("divert_call" + cmd_arg("dn", dn) + cmd_arg("callid", callid) + cmd_arg("legid", legid) + cmd_arg("to", dest) + cmd_arg("vmbox", vmbox != 0));
}

EXPORT char *pbx_record_call(int callid, const char *dn, int yes) {
    PBX_CHECK(dn ? dn : "", callid, 0);
    return pbx_accept("record_call" + cmd_arg("callid", callid) + cmd_arg("dn", dn) + cmd_arg("on", yes != 0));
}

EXPORT char *pbx_bargein_call(const char *dn, const char *whisperto, int callid, int legid, int mode) {
    PBX_CHECK(dn ? dn : "", callid, legid);
    if (mode < 0 || mode > 2) return pbx_error("unknown barge-in mode " + std::to_string(mode));
    return pbx_accept("bargein_call" + cmd_arg("dn", dn) + cmd_arg("party", whisperto) + cmd_arg("callid", callid) + cmd_arg("legid", legid) + cmd_arg("mode", mode));
}

EXPORT char *pbx_transfer_call(int callid, int legid, const char *dn, const char *to) {
    PBX_CHECK(dn ? dn : "", callid, legid);
    if (!to || !*to) return pbx_error("no number to transfer to");
    return pbx_accept("transfer_call" + cmd_arg("callid", callid) + cmd_arg("legid", legid) + cmd_arg("dn", dn) + cmd_arg("to", to));
}

EXPORT char *pbx_refresh_registration(const char *line) {
    PBX_CHECK(line ? line : "", 0, 0);
    return pbx_accept("refresh_registration" + cmd_arg("dn", line));
}

EXPORT char *pbx_drop_call(int callid, int legid, const char *dn) {
    PBX_CHECK(dn ? dn : "", callid, legid);
    return pbx_accept("drop_call" + cmd_arg("callid", callid) + cmd_arg("legid", legid) + cmd_arg("dn", dn));
}

EXPORT char *pbx_handsfree_intercom_answer(int callid, int legid, const char *contact) {
    PBX_CHECK(nullptr, callid, legid);
    if (!callid) return pbx_error("no call");
    return pbx_accept("handsfree_intercom_answer" + cmd_arg("callid", callid) + cmd_arg("legid", legid) + cmd_arg("contact", contact));
}

EXPORT char *pbx_invoke_command(const char *name, void *params) {
    PBX_CHECK(nullptr, 0, 0);
    if (!name || !*name) return pbx_error("no command name");
    return pbx_accept("invoke_command" + cmd_arg("name", name) + params_text(params));
}

} // extern "C"
