/* Stand-in for the two user32.dll functions that Retail.Util's WinAPI imports, for Mono on Linux,
   where there is no user32: it answers from the X server named by DISPLAY. Under Mono's Windows
   Forms, Control.Handle is the id of the control's client X window, which sits inside the control's
   outer window. Mono loads it as libuser32.so for "user32.dll". */
#include <X11/Xlib.h>

typedef struct { int x, y; } POINT;
typedef struct { int left, top, right, bottom; } RECT;

static int ignore_error(Display *display, XErrorEvent *error) { return 0; }

static Display *open_display(void)
{
    static Display *display;
    if (!display) {
        XSetErrorHandler(ignore_error);
        display = XOpenDisplay(NULL);
    }
    return display;
}

int GetCursorPos(POINT *point)
{
    Display *display = open_display();
    Window root, child;
    int root_x, root_y, x, y;
    unsigned int mask;
    if (!display || !XQueryPointer(display, DefaultRootWindow(display), &root, &child, &root_x, &root_y, &x, &y, &mask))
        return 0;
    point->x = root_x;
    point->y = root_y;
    return 1;
}

int GetWindowRect(void *window, RECT *rect)
{
    Display *display = open_display();
    XWindowAttributes attributes;
    Window child, root, parent, *children;
    unsigned int count;
    int x, y;
    if (!display)
        return 0;
    /* Measure the outer window, the client window's parent, as Windows measures a control with its border. */
    if (XQueryTree(display, (Window)window, &root, &parent, &children, &count)) {
        if (children)
            XFree(children);
        if (parent && parent != root)
            window = (void *)parent;
    }
    if (!XGetWindowAttributes(display, (Window)window, &attributes)
        || !XTranslateCoordinates(display, (Window)window, DefaultRootWindow(display), 0, 0, &x, &y, &child))
        return 0;
    rect->left = x;
    rect->top = y;
    rect->right = x + attributes.width;
    rect->bottom = y + attributes.height;
    return 1;
}
