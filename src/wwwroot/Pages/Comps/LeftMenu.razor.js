// Module of Comps/LeftMenu: avatars, the draggable mobile menu button and the flyout sub menus of
// the collapsed sidebar.
export { WriteProfilePicture } from '../../js/profile-picture.js';

const KONUM_ANAHTARI = 'leftmenu-hamburger-top';

// The mobile menu button can be dragged up and down along the screen edge; its place is kept. A
// swipe from the left edge opens the menu, a swipe to the left on the open menu closes it (both
// through ToggleMobileMenuFromJS).
export function InitDraggableHamburger(dotNetRef) {
    const btn = document.getElementById('mobileHamburgerBtn');
    if (btn && !btn.dataset.suruklenebilir) {
        btn.dataset.suruklenebilir = '1';
        const kayitli = localStorage.getItem(KONUM_ANAHTARI);
        if (kayitli) btn.style.top = kayitli;

        let baslaY = null, ilkTop = 0, suruklendi = false;
        const basla = y => {
            baslaY = y;
            ilkTop = btn.getBoundingClientRect().top;
            suruklendi = false;
        };
        const tasi = y => {
            if (baslaY === null) return;
            const fark = y - baslaY;
            if (Math.abs(fark) > 5) suruklendi = true;
            if (!suruklendi) return;
            const top = Math.min(Math.max(ilkTop + fark, 8), window.innerHeight - btn.offsetHeight - 8);
            btn.style.top = top + 'px';
        };
        const bitir = () => {
            if (baslaY !== null && suruklendi) localStorage.setItem(KONUM_ANAHTARI, btn.style.top);
            baslaY = null;
        };
        btn.addEventListener('touchstart', e => basla(e.touches[0].clientY), { passive: true });
        btn.addEventListener('touchmove', e => tasi(e.touches[0].clientY), { passive: true });
        btn.addEventListener('touchend', bitir);
        btn.addEventListener('mousedown', e => basla(e.clientY));
        window.addEventListener('mousemove', e => tasi(e.clientY));
        window.addEventListener('mouseup', bitir);
        // A drag is not a click.
        btn.addEventListener('click', e => {
            if (suruklendi) {
                e.stopImmediatePropagation();
                e.preventDefault();
                suruklendi = false;
            }
        }, true);
    }

    if (!document.body.dataset.leftmenuKaydirma) {
        document.body.dataset.leftmenuKaydirma = '1';
        let x0 = null, y0 = null;
        document.addEventListener('touchstart', e => {
            x0 = e.touches[0].clientX;
            y0 = e.touches[0].clientY;
        }, { passive: true });
        document.addEventListener('touchend', e => {
            if (x0 === null) return;
            const dx = e.changedTouches[0].clientX - x0;
            const dy = e.changedTouches[0].clientY - y0;
            const acik = document.getElementById('sidebar')?.classList.contains('mobile-open');
            if (Math.abs(dx) > 60 && Math.abs(dx) > Math.abs(dy) * 2) {
                if ((!acik && x0 < 24 && dx > 0) || (acik && dx < 0)) {
                    dotNetRef.invokeMethodAsync('ToggleMobileMenuFromJS');
                }
            }
            x0 = y0 = null;
        });
    }
}

// While the sidebar is collapsed, pointing at a module shows its entries in a panel beside the
// sidebar; leaving both closes it. Called again after the sidebar collapses.
export function InitFlyout() {
    const sidebar = document.getElementById('sidebar');
    if (!sidebar) return;
    sidebar.querySelectorAll('.tree-root').forEach(kok => {
        if (kok.dataset.flyout) return;
        kok.dataset.flyout = '1';
        let zaman = null;
        kok.addEventListener('mouseenter', () => {
            if (!sidebar.classList.contains('collapsed')) return;
            clearTimeout(zaman);
            sidebar.querySelectorAll('.tree-root.flyout-open').forEach(d => d !== kok && flyoutKapat(d));
            const govde = kok.querySelector('.tree-root-body');
            if (!govde) return;
            const r = kok.getBoundingClientRect();
            kok.classList.add('flyout-open');
            Object.assign(govde.style, {
                position: 'fixed',
                left: sidebar.getBoundingClientRect().right + 'px',
                top: Math.min(r.top, window.innerHeight - 80) + 'px',
                maxHeight: (window.innerHeight - Math.min(r.top, window.innerHeight - 80) - 8) + 'px',
                overflowY: 'auto',
                display: 'block',
                minWidth: '220px',
                zIndex: 1050
            });
        });
        kok.addEventListener('mouseleave', () => {
            zaman = setTimeout(() => flyoutKapat(kok), 200);
        });
    });
    if (!sidebar.classList.contains('collapsed')) {
        sidebar.querySelectorAll('.tree-root.flyout-open').forEach(flyoutKapat);
    }
}

function flyoutKapat(kok) {
    kok.classList.remove('flyout-open');
    const govde = kok.querySelector('.tree-root-body');
    if (govde) ['position', 'left', 'top', 'maxHeight', 'overflowY', 'display', 'minWidth', 'zIndex'].forEach(k => govde.style[k] = '');
}
