// Module of Uretim/IsEmri/IsEmriResim: an inline picture viewer for the hidden #zoom-element
// image, with zoom (wheel, buttons), drag to move, rotate and reset.
const gorunumler = [];

export function initViewer() {
    clearList();
    const img = document.getElementById('zoom-element');
    if (!img) return null;

    const kap = document.createElement('div');
    kap.className = 'isemri-viewer';
    kap.style.cssText = `position:relative;overflow:hidden;height:${img.style.height || '70vh'};background:#1e1e2d;user-select:none;cursor:grab`;
    const resim = document.createElement('img');
    resim.src = img.src;
    resim.alt = img.alt || '';
    resim.draggable = false;
    resim.style.cssText = 'position:absolute;left:50%;top:50%;max-width:none;transform-origin:center center';
    kap.appendChild(resim);

    const arac = document.createElement('div');
    arac.style.cssText = 'position:absolute;bottom:10px;left:50%;transform:translateX(-50%);display:flex;gap:6px;z-index:2';
    kap.appendChild(arac);

    const durum = { olcek: 1, aci: 0, x: 0, y: 0 };
    const uygula = () => {
        resim.style.transform = `translate(calc(-50% + ${durum.x}px), calc(-50% + ${durum.y}px)) rotate(${durum.aci}deg) scale(${durum.olcek})`;
    };
    const sigdir = () => {
        const w = resim.naturalWidth || 1, h = resim.naturalHeight || 1;
        durum.olcek = Math.min(kap.clientWidth / w, kap.clientHeight / h, 1) || 1;
        durum.aci = 0;
        durum.x = durum.y = 0;
        uygula();
    };
    const yakinlastir = oran => {
        durum.olcek = Math.min(Math.max(durum.olcek * oran, 0.05), 20);
        uygula();
    };
    [['+', () => yakinlastir(1.25)], ['−', () => yakinlastir(0.8)], ['⟳', () => { durum.aci = (durum.aci + 90) % 360; uygula(); }], ['1:1', sigdir]]
        .forEach(([yazi, is]) => {
            const b = document.createElement('button');
            b.type = 'button';
            b.className = 'btn btn-sm btn-light';
            b.textContent = yazi;
            b.addEventListener('click', is);
            arac.appendChild(b);
        });

    kap.addEventListener('wheel', e => {
        e.preventDefault();
        yakinlastir(e.deltaY < 0 ? 1.1 : 0.9);
    }, { passive: false });
    let surukle = null;
    kap.addEventListener('pointerdown', e => {
        if (e.target.tagName === 'BUTTON') return;
        surukle = { x: e.clientX - durum.x, y: e.clientY - durum.y };
        kap.style.cursor = 'grabbing';
        kap.setPointerCapture(e.pointerId);
    });
    kap.addEventListener('pointermove', e => {
        if (!surukle) return;
        durum.x = e.clientX - surukle.x;
        durum.y = e.clientY - surukle.y;
        uygula();
    });
    kap.addEventListener('pointerup', () => {
        surukle = null;
        kap.style.cursor = 'grab';
    });

    img.insertAdjacentElement('afterend', kap);
    if (resim.complete) sigdir(); else resim.addEventListener('load', sigdir, { once: true });

    const gorunum = {
        zoomIn: () => yakinlastir(1.25),
        zoomOut: () => yakinlastir(0.8),
        reset: sigdir,
        destroy: () => kap.remove()
    };
    gorunumler.push(gorunum);
    return gorunum;
}

// Removes every viewer this module made.
export function clearList() {
    while (gorunumler.length) gorunumler.pop().destroy();
}
