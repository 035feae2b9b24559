/*
 * Stand-in for the report engine's native preview viewer (the window class that culs11.dll
 * registers) and for the two Windows calls the preview control makes: kernel32's LoadLibrary
 * and user32's SendMessage. It keeps the viewer's state per window handle and draws nothing.
 * A preview file here is a text file whose pages are separated by form feeds.
 * Actions that leave no state to read write one line to standard error.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int (*LlCallback)(short nMsg, intptr_t lParam, int lUserParam);

typedef struct Viewer
{
	void *hWnd;
	struct Viewer *next;
	LlCallback callback;
	char file[4096];
	char saveAs[4096];
	int pages, page, zoom;
	int options[16];
	int buttons[26];
	char *optionNames[32], *optionValues[32];
	int optionCount;
} Viewer;

static Viewer *viewers;

static Viewer *find(void *hWnd)
{
	Viewer *v;
	for (v = viewers; v; v = v->next)
		if (v->hWnd == hWnd) return v;
	v = calloc(1, sizeof(Viewer));
	v->hWnd = hWnd;
	v->next = viewers;
	memset(v->buttons, 0xff, sizeof(v->buttons));
	viewers = v;
	return v;
}

static int findOption(Viewer *v, const char *name)
{
	int i;
	for (i = 0; i < v->optionCount; i++)
		if (strcmp(v->optionNames[i], name) == 0) return i;
	return -1;
}

/* Writes UTF-8 text into a UTF-16 buffer, or only counts its UTF-16 units when out is NULL. */
static int toUtf16(const unsigned char *s, uint16_t *out)
{
	int n = 0;
	while (*s)
	{
		unsigned c = *s++;
		int more = c >= 0xf0 ? 3 : c >= 0xe0 ? 2 : c >= 0xc0 ? 1 : 0;
		if (more) c &= 0x3f >> more;
		while (more-- && (*s & 0xc0) == 0x80) c = (c << 6) | (*s++ & 0x3f);
		if (c >= 0x10000)
		{
			if (out) { out[n] = 0xd800 + ((c - 0x10000) >> 10); out[n + 1] = 0xdc00 + (c & 0x3ff); }
			n += 2;
		}
		else
		{
			if (out) out[n] = c;
			n++;
		}
	}
	if (out) out[n] = 0;
	return n;
}

static int openFile(Viewer *v, const char *name)
{
	FILE *f;
	int c;
	v->file[0] = 0;
	v->pages = v->page = 0;
	if (!*name || !(f = fopen(name, "rb"))) return *name ? -1 : 0;
	snprintf(v->file, sizeof(v->file), "%s", name);
	v->pages = 1;
	while ((c = fgetc(f)) != EOF)
		if (c == '\f') v->pages++;
	fclose(f);
	return 0;
}

static int saveAs(Viewer *v)
{
	FILE *in, *out;
	char buffer[8192];
	size_t n;
	if (!v->file[0] || !v->saveAs[0] || !(in = fopen(v->file, "rb"))) return -1;
	if (!(out = fopen(v->saveAs, "wb"))) { fclose(in); return -1; }
	while ((n = fread(buffer, 1, sizeof(buffer), in)) > 0) fwrite(buffer, 1, n, out);
	fclose(in);
	fclose(out);
	return 0;
}

int LoadLibrary(const char *name)
{
	return 1;
}

int SendMessage(void *hWnd, unsigned msg, intptr_t wParam, intptr_t lParam)
{
	static const int ids[] = { 100, 101, 102, 103, 104, 105, 108, 112, 113, 114, 115, 116, 117, 124, 125 };
	Viewer *v = find(hWnd);
	int i, option = (int)wParam;
	switch (msg)
	{
	case 1029: /* LLP_SETFILENAMEW */
		return openFile(v, (const char *)lParam);
	case 1030: /* LLP_SETOPTION */
		if (option == 8) snprintf(v->saveAs, sizeof(v->saveAs), "%s", (const char *)lParam);
		else if (option >= 0 && option < 16) v->options[option] = (int)lParam;
		return 0;
	case 1032: /* LLP_CANCLOSE */
		return 1;
	case 1034: /* LLP_SETZOOM */
		v->zoom = option;
		return 0;
	case 1036: /* LLP_ZOOMREVERT: original size */
		v->zoom = 100;
		return 0;
	case 1037: /* LLP_ZOOMRESET: fit page, kept as 0 */
		v->zoom = 0;
		return 0;
	case 1038: /* LLP_ZOOMTIMES2 */
		v->zoom = (v->zoom ? v->zoom : 100) * 2;
		return 0;
	case 1044: /* LLP_SETCURRENTPAGE */
		if (option < 0 || option >= v->pages) return -1;
		v->page = option;
		if (v->callback) v->callback(1, option, 0); /* LLP_WM_PAGEOVER */
		return 0;
	case 1045: /* LLP_GETCURRENTPAGE */
		return v->page;
	case 1046: /* LLP_GETPAGECOUNT */
		return v->pages;
	case 1055: /* LLP_PRINTCURRENTPAGE */
		fprintf(stderr, "viewer: print page %d of %s%s\n", v->page + 1, v->file, option ? " with options dialog" : "");
		return 0;
	case 1056: /* LLP_PRINTALLPAGES */
		fprintf(stderr, "viewer: print %d pages of %s%s\n", v->pages, v->file, option ? " with options dialog" : "");
		return 0;
	case 1059: /* LLP_REFRESHTOOLBAR */
		for (i = 0; i < 15 && v->callback; i++)
			v->buttons[ids[i] - 100] = v->callback(9, ids[i], 0); /* LLP_WM_GETDEFBUTTON */
		return 0;
	case 1061: /* LLP_SAVEAS */
		return saveAs(v);
	case 1063: /* LLP_SENDTO */
		fprintf(stderr, "viewer: send %s\n", v->file);
		return 0;
	case 1064: /* LLP_SETOPTIONSTRING */
		i = findOption(v, (const char *)wParam);
		if (i < 0)
		{
			if (v->optionCount == 32) return -1;
			i = v->optionCount++;
			v->optionNames[i] = strdup((const char *)wParam);
		}
		else free(v->optionValues[i]);
		v->optionValues[i] = strdup((const char *)lParam);
		return 0;
	case 1065: /* LLP_GETOPTIONSTRING */
		i = findOption(v, (const char *)wParam);
		if (i < 0) return -1;
		toUtf16((const unsigned char *)v->optionValues[i], (uint16_t *)lParam);
		return 0;
	case 1066: /* LLP_GETOPTIONSTRINGLENGTH */
		i = findOption(v, (const char *)wParam);
		return i < 0 ? 0 : toUtf16((const unsigned char *)v->optionValues[i], NULL);
	case 1067: /* LLP_SETCALLBACK */
		v->callback = (LlCallback)lParam;
		return 0;
	case 1069: /* LLP_GETBUTTONSTATE: the callback's answer -1 keeps the default, visible */
		if (option < 100 || option > 125) return -1;
		return v->buttons[option - 100] < 0 ? 1 : 1 - v->buttons[option - 100];
	}
	return 0;
}

/* Stands in for the user's click on a toolbar button. */
int LlViewerClick(void *hWnd, int button)
{
	Viewer *v = find(hWnd);
	if (v->callback && v->callback(8, button, 0) == 1) return 0; /* LLP_WM_BUTTONPRESSED */
	switch (button)
	{
	case 100: return SendMessage(hWnd, 1038, 0, 0);
	case 101: return SendMessage(hWnd, 1036, 0, 0);
	case 102: return SendMessage(hWnd, 1044, 0, 0);
	case 103: return SendMessage(hWnd, 1044, v->pages - 1, 0);
	case 104: return SendMessage(hWnd, 1044, v->page - 1, 0);
	case 105: return SendMessage(hWnd, 1044, v->page + 1, 0);
	case 108: return SendMessage(hWnd, 1037, 0, 0);
	case 112: return SendMessage(hWnd, 1055, 1, 0);
	case 113: return SendMessage(hWnd, 1056, 1, 0);
	case 115: return SendMessage(hWnd, 1063, 0, 0);
	case 116: return SendMessage(hWnd, 1061, 0, 0);
	}
	fprintf(stderr, "viewer: button %d pressed\n", button);
	return 0;
}

/* What the viewer keeps, for a test to read: an LLP_OPTION_* value, or the zoom factor for -1. */
int LlViewerState(void *hWnd, int option)
{
	Viewer *v = find(hWnd);
	return option < 0 ? v->zoom : v->options[option];
}
