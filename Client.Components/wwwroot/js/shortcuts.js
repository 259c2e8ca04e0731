// Forwards the registered key combinations to the ShortcutHeader component of the page.
let registered = null;

export function register(dotNetObject, filters) {
    unregister();
    registered = function (event) {
        const key = event.key || "";
        const match = filters.some(f =>
            f.key.toLowerCase() === key.toLowerCase() &&
            f.ctrl === event.ctrlKey && f.shift === event.shiftKey && f.alt === event.altKey);
        if (!match) return;
        event.preventDefault();
        dotNetObject.invokeMethodAsync("OnShortcut", key, event.ctrlKey, event.shiftKey, event.altKey);
    };
    document.addEventListener("keydown", registered);
}

export function unregister() {
    if (registered) {
        document.removeEventListener("keydown", registered);
        registered = null;
    }
}
