// Draws a user's or an account's initials as a round avatar on a canvas. Shared by the page
// modules that export WriteProfilePicture.

const renkler = ['#1b84ff', '#17c653', '#f6c000', '#f8285a', '#7239ea', '#00a3ff', '#e4572e', '#2d9cdb'];

function hedefBul(target) {
    if (!target) return null;
    if (target instanceof HTMLElement) return target;
    const s = String(target);
    return document.getElementById(s.replace(/^#/, '')) || document.querySelector(s);
}

function basHarfler(ad) {
    const parcalar = String(ad || '').trim().split(/\s+/).filter(Boolean);
    if (parcalar.length === 0) return '?';
    const ilk = parcalar[0][0];
    const son = parcalar.length > 1 ? parcalar[parcalar.length - 1][0] : '';
    return (ilk + son).toLocaleUpperCase('tr-TR');
}

function renkSec(ad) {
    let h = 0;
    for (const c of String(ad || '')) h = (h * 31 + c.codePointAt(0)) >>> 0;
    return renkler[h % renkler.length];
}

// name: text whose initials are drawn; target: a canvas (or its id / selector), or an element that
// gets a canvas; background: colour (quotes around it are ignored), default one picked from the
// name; size: width and height in pixels, default the canvas's own size.
export function WriteProfilePicture(name, target, background, size) {
    let canvas = hedefBul(target);
    if (!canvas) return;
    if (canvas.tagName !== 'CANVAS') {
        const c = document.createElement('canvas');
        canvas.replaceChildren(c);
        canvas = c;
    }
    if (size) {
        canvas.width = size;
        canvas.height = size;
    }
    const w = canvas.width || 40;
    const h = canvas.height || 40;
    const ctx = canvas.getContext('2d');
    const renk = background ? String(background).replace(/^['"]|['"]$/g, '') : renkSec(name);

    ctx.clearRect(0, 0, w, h);
    ctx.fillStyle = renk;
    ctx.beginPath();
    ctx.arc(w / 2, h / 2, Math.min(w, h) / 2, 0, Math.PI * 2);
    ctx.fill();

    ctx.fillStyle = '#ffffff';
    ctx.font = `600 ${Math.round(Math.min(w, h) * 0.4)}px sans-serif`;
    ctx.textAlign = 'center';
    ctx.textBaseline = 'middle';
    ctx.fillText(basHarfler(name), w / 2, h / 2 + 1);
    canvas.setAttribute('title', name || '');
}
