// Module of Comps/MobileNavigator: avatars and the touch behaviour of the tab bar, the module
// sheet and the account popup.
export { WriteProfilePicture } from '../../js/profile-picture.js';

// A downward swipe on the sheet closes it (CloseSheetFromJS); a touch outside the account popup
// closes it (CloseHesapPopupFromJS); scrolling down shrinks the tab bar and scrolling up restores
// it (SetTabBarMini); the bar's height is reported when the window size changes
// (SetNavigationBarHeight).
export function InitSwipeToClose(dotNetRef) {
    const sheet = document.getElementById('mobileSheet');
    if (sheet && !sheet.dataset.kaydirma) {
        sheet.dataset.kaydirma = '1';
        let y0 = null, fark = 0;
        sheet.addEventListener('touchstart', e => {
            const govde = sheet.querySelector('.mobile-sheet-body');
            // Only from the top of the list, so scrolling the list does not close the sheet.
            y0 = (!govde || govde.scrollTop <= 0) ? e.touches[0].clientY : null;
            fark = 0;
        }, { passive: true });
        sheet.addEventListener('touchmove', e => {
            if (y0 === null) return;
            fark = Math.max(0, e.touches[0].clientY - y0);
            sheet.style.transform = fark ? `translateY(${fark}px)` : '';
        }, { passive: true });
        sheet.addEventListener('touchend', () => {
            sheet.style.transform = '';
            if (y0 !== null && fark > 80) dotNetRef.invokeMethodAsync('CloseSheetFromJS');
            y0 = null;
        });
    }

    if (document.body.dataset.mobilNavigator) return;
    document.body.dataset.mobilNavigator = '1';

    document.addEventListener('touchstart', e => {
        const popup = document.getElementById('mobHesapPopup');
        const btn = document.getElementById('mobHesapBtn');
        if (popup && popup.classList.contains('open') && !popup.contains(e.target) && !(btn && btn.contains(e.target))) {
            dotNetRef.invokeMethodAsync('CloseHesapPopupFromJS');
        }
    }, { passive: true });

    let sonY = window.scrollY, mini = false;
    const kaydirmaDinle = hedef => {
        const y = hedef === window ? window.scrollY : hedef.scrollTop;
        if (Math.abs(y - sonY) < 12) return;
        const yeni = y > sonY && y > 40;
        sonY = y;
        if (yeni !== mini) {
            mini = yeni;
            dotNetRef.invokeMethodAsync('SetTabBarMini', mini);
        }
    };
    window.addEventListener('scroll', () => kaydirmaDinle(window), { passive: true });
    document.addEventListener('scroll', e => {
        if (e.target instanceof HTMLElement && e.target.scrollHeight > e.target.clientHeight + 50) kaydirmaDinle(e.target);
    }, { passive: true, capture: true });

    const yukseklik = () => {
        const bar = document.getElementById('mobileTabBar');
        if (bar) dotNetRef.invokeMethodAsync('SetNavigationBarHeight', Math.round(bar.getBoundingClientRect().height));
    };
    window.addEventListener('resize', yukseklik);
    yukseklik();
}
