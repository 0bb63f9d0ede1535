/*
 * Stand-in for the two Windows functions that the overlay helpers of Belrilor.Windows.Forms call
 * and Mono on Linux lacks: ImageList_SetOverlayImage of comctl32.dll and SendMessage of user32.dll
 * (only the messages LVM_SETITEM and TVM_SETITEM, which set the overlay bits of a list view item's
 * or tree node's state). It is not Windows: Mono's image lists, list views and tree views draw no
 * overlays, so nothing is painted. Each call checks its arguments as Windows does and answers
 * whether Windows would have accepted it (nonzero) or not (zero).
 */
#include <stdint.h>

#define LVM_SETITEMA 0x1006
#define LVM_SETITEMW 0x104C
#define TVM_SETITEMA 0x110D
#define TVM_SETITEMW 0x113F
#define LVIF_STATE 0x0008
#define TVIF_STATE 0x0008
#define TVIF_HANDLE 0x0010
#define OVERLAYMASK 0x0F00

/* The head of LVITEM. */
typedef struct { int mask; int iItem; int iSubItem; int state; int stateMask; } lvitem_t;

/* The head of TVITEM. */
typedef struct { int mask; void *hItem; int state; int stateMask; } tvitem_t;

/* Windows keeps 15 overlay slots (1 to 15) for each image list. */
int ImageList_SetOverlayImage(void *himl, int iImage, int iOverlay)
{
    return himl != 0 && iImage >= 0 && iOverlay >= 1 && iOverlay <= 15;
}

/* Whether the state and its mask only touch the overlay bits with an overlay slot of 0 to 15. */
static int overlay_state(int state, int stateMask)
{
    return (stateMask & ~OVERLAYMASK) == 0 && (state & ~OVERLAYMASK) == 0;
}

intptr_t SendMessage(void *hWnd, int msg, intptr_t wParam, void *lParam)
{
    if (hWnd == 0 || lParam == 0)
        return 0;
    switch (msg)
    {
    case LVM_SETITEMA:
    case LVM_SETITEMW:
    {
        const lvitem_t *item = (const lvitem_t *)lParam;
        return (item->mask & LVIF_STATE) && item->iItem >= 0 && item->iSubItem == 0
            && overlay_state(item->state, item->stateMask);
    }
    case TVM_SETITEMA:
    case TVM_SETITEMW:
    {
        const tvitem_t *item = (const tvitem_t *)lParam;
        return (item->mask & TVIF_STATE) && (item->mask & TVIF_HANDLE) && item->hItem != 0
            && overlay_state(item->state, item->stateMask);
    }
    default:
        return 0;
    }
}
