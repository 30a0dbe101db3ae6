/*
 * Stand-in for user32.dll's SendMessage, for the one message the program sends:
 * EM_FORMATRANGE to a rich edit control (ReportProgram.PrintRichTextBox.FormatRange).
 * There is no rich edit control here, and Mono's own answer is 0, so a page print would never
 * end. This lays out nothing and draws nothing: it reports the whole range as laid out, i.e.
 * returns chrg.cpMax, so the print ends after the text. Any other message answers 0.
 * Built by build/outside.targets as libLohnUser32.so and mapped for user32.dll in Lohn.exe.config.
 */
#include <stdint.h>

#define EM_FORMATRANGE (0x0400 + 57)

typedef struct { int32_t left, top, right, bottom; } STRUCT_RECT;
typedef struct { int32_t cpMin, cpMax; } STRUCT_CHARRANGE;
typedef struct
{
    void *hdc;
    void *hdcTarget;
    STRUCT_RECT rc;
    STRUCT_RECT rcPage;
    STRUCT_CHARRANGE chrg;
} STRUCT_FORMATRANGE;

int32_t SendMessage(void *hWnd, int32_t msg, int32_t wParam, void *lParam)
{
    if (msg == EM_FORMATRANGE && lParam != 0)
    {
        return ((STRUCT_FORMATRANGE *)lParam)->chrg.cpMax;
    }
    return 0;
}
