// Stand-in for the admin theme's scripts (another maker's bundle, not available here). It defines
// only the objects and functions the program calls (KTThemeMode, KTMenu, KTComponents,
// KTAppSidebar, KTLayoutSearch, KTModalUserSearch, KTModalUpgradePlan, KTModalNewTarget,
// KTCreateApp) and does their work on the page's own elements: theme mode on <html data-bs-theme>,
// active menu links, menu toggles, the sidebar's minimize state, search boxes and modal close
// buttons. Served as /theme/theme.js (copied to wwwroot/theme by src/Directory.Build.targets).
(function () {
    'use strict';

    // ---------------------------------------------------------------- theme mode
    // The chosen mode ("light", "dark" or "system") is kept in localStorage["data-bs-theme-mode"];
    // the applied one ("light" or "dark") is on <html data-bs-theme>.
    const MOD_ANAHTARI = 'data-bs-theme-mode';
    const sistemSorgusu = window.matchMedia ? window.matchMedia('(prefers-color-scheme: dark)') : null;

    const KTThemeMode = {
        getSystemMode() {
            return sistemSorgusu && sistemSorgusu.matches ? 'dark' : 'light';
        },
        getMode() {
            const kayitli = localStorage.getItem(MOD_ANAHTARI);
            if (kayitli === 'light' || kayitli === 'dark' || kayitli === 'system') return kayitli;
            return document.documentElement.getAttribute('data-bs-theme-mode')
                || document.documentElement.getAttribute('data-bs-theme')
                || 'light';
        },
        setMode(mode) {
            const secilen = mode === 'dark' || mode === 'system' ? mode : 'light';
            const uygulanan = secilen === 'system' ? this.getSystemMode() : secilen;
            localStorage.setItem(MOD_ANAHTARI, secilen);
            document.documentElement.setAttribute('data-bs-theme-mode', secilen);
            document.documentElement.setAttribute('data-bs-theme', uygulanan);
            document.querySelectorAll('[data-kt-element="mode"][data-kt-value]').forEach(el =>
                el.classList.toggle('active', el.getAttribute('data-kt-value') === secilen));
        },
        init() {
            this.setMode(this.getMode());
            if (this._dinleniyor) return;
            this._dinleniyor = true;
            if (sistemSorgusu) {
                sistemSorgusu.addEventListener('change', () => {
                    if (this.getMode() === 'system') this.setMode('system');
                });
            }
            document.addEventListener('click', e => {
                const secici = e.target.closest && e.target.closest('[data-kt-element="mode"][data-kt-value]');
                if (secici) {
                    e.preventDefault();
                    this.setMode(secici.getAttribute('data-kt-value'));
                }
            });
        }
    };

    // ---------------------------------------------------------------- menus
    // A [data-kt-menu-trigger] opens or closes the .menu-sub next to it; links with a path are
    // marked active for the current address.
    const KTMenu = {
        init() {
            if (this._kuruldu) return;
            this._kuruldu = true;
            document.addEventListener('click', e => {
                const tetik = e.target.closest && e.target.closest('[data-kt-menu-trigger]');
                if (!tetik) return;
                const oge = tetik.closest('.menu-item') || tetik.parentElement;
                const alt = oge && oge.querySelector(':scope > .menu-sub');
                if (!alt) return;
                e.preventDefault();
                const acik = oge.classList.toggle('show');
                alt.classList.toggle('show', acik);
            });
        },
        updateByLinkAttribute(path) {
            const hedef = String(path || '/').replace(/\/+$/, '') || '/';
            document.querySelectorAll('.menu-link[href], [data-kt-menu] a[href]').forEach(a => {
                let yol;
                try { yol = new URL(a.getAttribute('href'), document.baseURI).pathname.replace(/\/+$/, '') || '/'; } catch { return; }
                const aktif = yol === hedef;
                a.classList.toggle('active', aktif);
                if (aktif) {
                    let ust = a.closest('.menu-sub');
                    while (ust) {
                        ust.classList.add('show');
                        ust.parentElement && ust.parentElement.classList.add('here', 'show');
                        ust = ust.parentElement && ust.parentElement.closest('.menu-sub');
                    }
                }
            });
        }
    };

    // ---------------------------------------------------------------- sidebar
    // [data-kt-toggle-name="app-sidebar-minimize"] flips <body data-kt-app-sidebar-minimize> and
    // keeps the state in the "sidebar_minimize_state" cookie that the layout reads on the server.
    const KTAppSidebar = {
        init() {
            if (this._kuruldu) return;
            this._kuruldu = true;
            document.addEventListener('click', e => {
                const dugme = e.target.closest && e.target.closest('[data-kt-toggle-name="app-sidebar-minimize"], #kt_app_sidebar_toggle');
                if (!dugme) return;
                const yeni = document.body.getAttribute('data-kt-app-sidebar-minimize') === 'on' ? 'off' : 'on';
                document.body.setAttribute('data-kt-app-sidebar-minimize', yeni);
                document.cookie = `sidebar_minimize_state=${yeni}; path=/; max-age=${60 * 60 * 24 * 365}; samesite=lax`;
                dugme.classList.toggle('active', yeni === 'on');
            });
        }
    };

    // ---------------------------------------------------------------- search
    // An input inside [data-kt-search] filters the items of its [data-kt-search-element="results"]
    // by their text; [data-kt-search-element="clear"] empties it.
    const KTLayoutSearch = {
        init() {
            document.querySelectorAll('[data-kt-search]').forEach(kutu => {
                if (kutu.dataset.ktSearchKuruldu) return;
                kutu.dataset.ktSearchKuruldu = '1';
                const input = kutu.querySelector('[data-kt-search-element="input"], input[type="text"], input[type="search"]');
                const sonuc = kutu.querySelector('[data-kt-search-element="results"]');
                if (!input) return;
                const suz = () => {
                    const aranan = input.value.trim().toLocaleLowerCase('tr-TR');
                    if (!sonuc) return;
                    Array.from(sonuc.children).forEach(c => {
                        c.style.display = !aranan || c.textContent.toLocaleLowerCase('tr-TR').includes(aranan) ? '' : 'none';
                    });
                };
                input.addEventListener('input', suz);
                const temizle = kutu.querySelector('[data-kt-search-element="clear"]');
                if (temizle) temizle.addEventListener('click', () => { input.value = ''; suz(); input.focus(); });
            });
        }
    };

    // ---------------------------------------------------------------- components
    const KTComponents = {
        init() {
            KTMenu.init();
            KTLayoutSearch.init();
            document.querySelectorAll('[data-kt-scroll="true"]').forEach(el => { el.style.overflowY = 'auto'; });
        }
    };

    // ---------------------------------------------------------------- modals
    // The demo modals of the theme: when such a modal is on the page, its close buttons and its
    // forms' cancel buttons hide it and reset its form.
    function modal(id) {
        return {
            init() {
                const el = document.getElementById(id);
                if (!el || el.dataset.ktModalKuruldu) return;
                el.dataset.ktModalKuruldu = '1';
                el.addEventListener('click', e => {
                    const kapat = e.target.closest && e.target.closest('[data-bs-dismiss="modal"], [data-kt-modal-action-type="cancel"], [data-kt-modal-action-type="close"]');
                    if (!kapat) return;
                    e.preventDefault();
                    el.querySelectorAll('form').forEach(f => f.reset());
                    if (window.bootstrap && window.bootstrap.Modal) window.bootstrap.Modal.getOrCreateInstance(el).hide();
                    else {
                        el.classList.remove('show');
                        el.style.display = 'none';
                    }
                });
            }
        };
    }

    window.KTThemeMode = KTThemeMode;
    window.KTMenu = KTMenu;
    window.KTAppSidebar = KTAppSidebar;
    window.KTLayoutSearch = KTLayoutSearch;
    window.KTComponents = KTComponents;
    window.KTModalUserSearch = modal('kt_modal_users_search');
    window.KTModalUpgradePlan = modal('kt_modal_upgrade_plan');
    window.KTModalNewTarget = modal('kt_modal_new_target');
    window.KTCreateApp = modal('kt_modal_create_app');

    // The applied mode is set before the first paint, as the theme does.
    document.documentElement.setAttribute('data-bs-theme', KTThemeMode.getMode() === 'system' ? KTThemeMode.getSystemMode() : (KTThemeMode.getMode() === 'dark' ? 'dark' : 'light'));
})();
