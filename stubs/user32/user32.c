/*
 * Stands in for user32.dll under Mono on Linux, for the three functions the program
 * imports: GetSystemMetrics, FindWindow and SendMessage. Mono maps "user32.dll" to
 * libuser32.so beside the .exe. Windows are X11 windows: FindWindow looks one up by
 * title, and SendMessage(WM_CLOSE) asks it to close the way a window manager does.
 * Build: gcc -shared -fPIC -o libuser32.so user32.c -lX11
 */
#include <stdint.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

#define WM_CLOSE 0x0010

static XErrorHandler oldHandler;
static Display *ourDisplay;

/* This machine has no tablet, touch screen or digitizer, so every metric is 0. */
int GetSystemMetrics(int index)
{
    (void)index;
    return 0;
}

/* Ignores errors on our own connection (a window may vanish while we use it). */
static int ignoreErrors(Display *display, XErrorEvent *event)
{
    if (display != ourDisplay && oldHandler != NULL)
    {
        return oldHandler(display, event);
    }
    return 0;
}

/* Each call has its own connection: the caller is a thread-pool thread. */
static Display *openDisplay(void)
{
    Display *display = XOpenDisplay(NULL);

    if (display != NULL)
    {
        ourDisplay = display;
        oldHandler = XSetErrorHandler(ignoreErrors);
    }
    return display;
}

static void closeDisplay(Display *display)
{
    XSync(display, False);
    XSetErrorHandler(oldHandler);
    XCloseDisplay(display);
}

/* Depth-first search below window for one titled title. */
static Window findTitled(Display *display, Window window, const char *title)
{
    char *name = NULL;
    Window root, parent, *children = NULL, found = 0;
    unsigned int count = 0, i;

    if (XFetchName(display, window, &name) && name != NULL)
    {
        found = strcmp(name, title) == 0 ? window : 0;
        XFree(name);
    }
    if (found == 0 && XQueryTree(display, window, &root, &parent, &children, &count))
    {
        for (i = 0; i < count && found == 0; i++)
        {
            found = findTitled(display, children[i], title);
        }
        if (children != NULL)
        {
            XFree(children);
        }
    }
    return found;
}

/* The class name is ignored; the window is found by its title only. */
intptr_t FindWindow(const char *className, const char *windowName)
{
    Display *display;
    Window found;

    (void)className;
    if (windowName == NULL || (display = openDisplay()) == NULL)
    {
        return 0;
    }
    found = findTitled(display, DefaultRootWindow(display), windowName);
    closeDisplay(display);
    return (intptr_t)found;
}

/* Only WM_CLOSE is handled: it becomes a WM_DELETE_WINDOW client message. */
intptr_t SendMessage(intptr_t hwnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
    Display *display;
    XEvent event;

    (void)wParam;
    (void)lParam;
    if (msg != WM_CLOSE || hwnd == 0 || (display = openDisplay()) == NULL)
    {
        return 0;
    }
    memset(&event, 0, sizeof(event));
    event.xclient.type = ClientMessage;
    event.xclient.window = (Window)hwnd;
    event.xclient.message_type = XInternAtom(display, "WM_PROTOCOLS", False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = XInternAtom(display, "WM_DELETE_WINDOW", False);
    event.xclient.data.l[1] = CurrentTime;
    XSendEvent(display, (Window)hwnd, False, NoEventMask, &event);
    XFlush(display);
    closeDisplay(display);
    return 0;
}
