/*
 * Stand-in for the PBX's configuration store and call-control client (the host's native library
 * tcxpscom_native, which is not part of this project).
 *
 * The generic functions of the record store. gen_exports.py writes one exported one-liner per
 * DllImport name of the configuration library over these; store.cpp implements them. Class names
 * are given as the store's canonical names (upper case, e.g. "DN", "QUEUE2DN").
 */
#ifndef TCXPSCOM_STORE_H
#define TCXPSCOM_STORE_H

#ifdef __cplusplus
extern "C" {
#endif

#define EXPORT __attribute__((visibility("default")))

void *st_new(const char *cls, void **holder);
void *st_by_id(const char *cls, int id);
void *st_all(const char *cls, int *sz);
void st_release_array(void *arr);
void st_free(void *obj);
int st_id(void *obj);
int st_save_batch(void *obj, void *batch, const char *cls);
int st_delete_batch(void *obj, void *batch, const char *cls);
int st_refresh(void *obj);
int st_reload(void *obj, int id, const char *cls);
int st_reload_batch(const char *cls, void *res);
int st_id_from_batch(const char *cls, void *res);
int st_reload_from_batch(void *obj, void *res);

int st_get_int(void *obj, const char *field);
void st_set_int(void *obj, const char *field, int v);
void *st_get_str(void *obj, const char *field, int *sz);
void st_set_str(void *obj, const char *field, const char *utf8);
void *st_get_fk(void *obj, const char *field);
void st_set_fk(void *obj, const char *field, void *target);

void *st_first_s(const char *cls, const char *field, const char *v);
void *st_first_i(const char *cls, const char *field, int v);
void *st_first_w(const char *cls, const char *field, const unsigned short *v);
void *st_find_s(const char *cls, const char *field, const char *v, int *sz);
void *st_find_i(const char *cls, const char *field, int v, int *sz);
void *st_find_w(const char *cls, const char *field, const unsigned short *v, int *sz);

void *st_get_list(void *obj, const char *child, const char *fk, int *sz);
void st_set_list(void *obj, const char *child, const char *fk, void **arr, int n);

#ifdef __cplusplus
}
#endif

#endif
