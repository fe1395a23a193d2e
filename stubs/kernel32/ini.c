/*
 * Stand-in for kernel32's INI calls (GetPrivateProfileStringA, WritePrivateProfileStringA,
 * GetPrivateProfileIntA) on Mono, where kernel32.dll does not exist. CALRAVEL.exe.config maps
 * kernel32.dll to this library. Sections and keys match without regard to case, as on Windows;
 * a missing file, section or key gives the default; a write creates what is missing.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define SATIR 1024

/* Windows paths arrive with backslashes. */
static void yol(const char *dosya, char *cikti, size_t boyut)
{
    size_t i;
    for (i = 0; dosya[i] && i + 1 < boyut; i++)
        cikti[i] = dosya[i] == '\\' ? '/' : dosya[i];
    cikti[i] = 0;
}

static char *kirp(char *s)
{
    char *son;
    while (isspace((unsigned char)*s)) s++;
    son = s + strlen(s);
    while (son > s && isspace((unsigned char)son[-1])) *--son = 0;
    return s;
}

/* Copies the value of section/key into deger; returns 1 when found. */
static int oku(const char *section, const char *key, char *deger, size_t boyut, const char *dosya)
{
    char ad[4096], satir[SATIR];
    int bolumde = 0, bulundu = 0;
    FILE *f;
    yol(dosya, ad, sizeof ad);
    if (!(f = fopen(ad, "r"))) return 0;
    while (!bulundu && fgets(satir, sizeof satir, f)) {
        char *s = kirp(satir), *esit;
        if (*s == '[') {
            char *kapa = strchr(s, ']');
            if (kapa) *kapa = 0;
            bolumde = strcasecmp(kirp(s + 1), section) == 0;
        } else if (bolumde && (esit = strchr(s, '=')) != NULL) {
            *esit = 0;
            if (strcasecmp(kirp(s), key) == 0) {
                snprintf(deger, boyut, "%s", kirp(esit + 1));
                bulundu = 1;
            }
        }
    }
    fclose(f);
    return bulundu;
}

int GetPrivateProfileStringA(const char *section, const char *key, const char *def, char *ret, int size, const char *dosya)
{
    char deger[SATIR];
    if (size <= 0) return 0;
    if (!section || !key || !oku(section, key, deger, sizeof deger, dosya))
        snprintf(deger, sizeof deger, "%s", def ? def : "");
    snprintf(ret, (size_t)size, "%s", deger);
    return (int)strlen(ret);
}

unsigned int GetPrivateProfileIntA(const char *section, const char *key, int def, const char *dosya)
{
    char deger[SATIR];
    if (!oku(section, key, deger, sizeof deger, dosya)) return (unsigned int)def;
    return (unsigned int)strtol(deger, NULL, 10);
}

int WritePrivateProfileStringA(const char *section, const char *key, const char *value, const char *dosya)
{
    char ad[4096], satir[SATIR], kopya[SATIR];
    char *eski = NULL;
    size_t uzunluk = 0, kapasite = 0;
    long ekle = -1;           /* where a new key goes: after the section's last key */
    int bolumde = 0, yazildi = 0;
    FILE *f;

    /* Null section, key and value only flush the cache, and there is none here. */
    if (!section && !key && !value) return 1;
    if (!section || !key || !value) return 0;
    yol(dosya, ad, sizeof ad);

    if ((f = fopen(ad, "r")) != NULL) {
        while (fgets(satir, sizeof satir, f)) {
            size_t n = strlen(satir);
            char *s, *esit;
            if (uzunluk + n + 1 > kapasite) {
                kapasite = (uzunluk + n + 1) * 2;
                eski = realloc(eski, kapasite);
            }
            snprintf(kopya, sizeof kopya, "%s", satir);
            s = kirp(kopya);
            if (*s == '[') {
                char *kapa = strchr(s, ']');
                if (kapa) *kapa = 0;
                bolumde = strcasecmp(kirp(s + 1), section) == 0;
                if (bolumde) ekle = (long)(uzunluk + n);
            } else if (bolumde && !yazildi && (esit = strchr(s, '=')) != NULL) {
                *esit = 0;
                if (strcasecmp(kirp(s), key) == 0) {
                    /* Replace the value in place. */
                    n = (size_t)snprintf(satir, sizeof satir, "%s=%s\n", key, value);
                    if (uzunluk + n + 1 > kapasite) {
                        kapasite = (uzunluk + n + 1) * 2;
                        eski = realloc(eski, kapasite);
                    }
                    yazildi = 1;
                }
                ekle = (long)(uzunluk + n);
            }
            if (bolumde && *s && *s != '[' && !yazildi) ekle = (long)(uzunluk + n);
            memcpy(eski + uzunluk, satir, n);
            uzunluk += n;
            if (n && satir[n - 1] != '\n' && bolumde) {
                eski[uzunluk++] = '\n';
                ekle = (long)uzunluk;
            }
        }
        fclose(f);
    }

    if (!(f = fopen(ad, "w"))) { free(eski); return 0; }
    if (yazildi) {
        fwrite(eski, 1, uzunluk, f);
    } else if (ekle >= 0) {
        /* The section exists: the key goes after its last line. */
        fwrite(eski, 1, (size_t)ekle, f);
        fprintf(f, "%s=%s\n", key, value);
        fwrite(eski + ekle, 1, uzunluk - (size_t)ekle, f);
    } else {
        if (uzunluk) fwrite(eski, 1, uzunluk, f);
        if (uzunluk && eski[uzunluk - 1] != '\n') fputc('\n', f);
        fprintf(f, "[%s]\n%s=%s\n", section, key, value);
    }
    fclose(f);
    free(eski);
    return 1;
}
