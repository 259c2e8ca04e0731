// The program's own browser functions, called from .NET through IJSRuntime.
(function () {
    'use strict';

    // ------------------------------------------------------------------ files and printing

    const mimeTurleri = {
        xlsx: 'application/vnd.openxmlformats-officedocument.spreadsheetml.sheet',
        xls: 'application/vnd.ms-excel',
        csv: 'text/csv',
        pdf: 'application/pdf',
        xml: 'application/xml',
        txt: 'text/plain',
        json: 'application/json',
        zip: 'application/zip',
        png: 'image/png',
        jpg: 'image/jpeg',
        jpeg: 'image/jpeg'
    };

    function mimeTuru(dosyaAdi) {
        const uzanti = String(dosyaAdi || '').split('.').pop().toLowerCase();
        return mimeTurleri[uzanti] || 'application/octet-stream';
    }

    function indir(blob, dosyaAdi) {
        const url = URL.createObjectURL(blob);
        const a = document.createElement('a');
        a.href = url;
        a.download = dosyaAdi || 'dosya';
        a.style.display = 'none';
        document.body.appendChild(a);
        a.click();
        a.remove();
        setTimeout(() => URL.revokeObjectURL(url), 10000);
    }

    function base64Baytlar(base64) {
        const metin = atob(String(base64 || '').replace(/^data:[^,]*,/, ''));
        const baytlar = new Uint8Array(metin.length);
        for (let i = 0; i < metin.length; i++) baytlar[i] = metin.charCodeAt(i);
        return baytlar;
    }

    // The file's content comes as base64 text.
    window.downloadFileFromBytes = function (fileName, base64) {
        indir(new Blob([base64Baytlar(base64)], { type: mimeTuru(fileName) }), fileName);
    };

    // The content comes as bytes (a .NET byte[] arrives as Uint8Array).
    window.downloadPdfContent = function (bytes, fileName) {
        const veri = typeof bytes === 'string' ? base64Baytlar(bytes) : bytes;
        indir(new Blob([veri], { type: 'application/pdf' }), fileName);
    };

    window.downloadXmlContent = function (content, fileName) {
        indir(new Blob([content ?? ''], { type: 'application/xml;charset=utf-8' }), fileName);
    };

    // Prints the frame with the given id; any other element is printed alone through a hidden
    // frame holding its content.
    window.printIframe = function (id) {
        const el = document.getElementById(id);
        if (!el) return;
        if (el.tagName === 'IFRAME' && el.contentWindow) {
            el.contentWindow.focus();
            el.contentWindow.print();
            return;
        }
        const cerceve = document.createElement('iframe');
        cerceve.style.cssText = 'position:fixed;width:0;height:0;border:0;right:0;bottom:0';
        document.body.appendChild(cerceve);
        const belge = cerceve.contentWindow.document;
        belge.open();
        belge.write('<!DOCTYPE html><html><head><meta charset="utf-8"></head><body>' + el.innerHTML + '</body></html>');
        belge.close();
        cerceve.contentWindow.focus();
        cerceve.contentWindow.print();
        setTimeout(() => cerceve.remove(), 1000);
    };

    // ------------------------------------------------------------------ focus and scrolling

    window.focusElement = function (element) {
        if (element && typeof element.focus === 'function') {
            element.focus();
            if (typeof element.select === 'function') element.select();
        }
    };

    // On a narrow screen the on-screen keyboard covers the lower half: the input is brought to
    // the middle once the keyboard is up.
    window.scrollInputOnMobile = function (element) {
        if (!element || window.innerWidth >= 768) return;
        setTimeout(() => element.scrollIntoView({ block: 'center', behavior: 'smooth' }), 300);
    };

    window.scrollToBottom = function (id) {
        const el = typeof id === 'string' ? document.getElementById(id) : id;
        if (el) el.scrollTop = el.scrollHeight;
    };

    // The mobile list's pager hides while the user scrolls down and comes back on scrolling up
    // or at the end of the page.
    window.initScrollPagination = function (dotNetRef) {
        let sonY = window.scrollY, gorunur = true;
        const bildir = deger => {
            if (deger === gorunur) return;
            gorunur = deger;
            dotNetRef.invokeMethodAsync('SetPaginationVisible', deger).catch(() => { });
        };
        window.addEventListener('scroll', () => {
            const y = window.scrollY;
            const sonda = window.innerHeight + y >= document.documentElement.scrollHeight - 40;
            if (sonda || y < sonY - 10) bildir(true);
            else if (y > sonY + 10) bildir(false);
            sonY = y;
        }, { passive: true });
    };

    // Sends a key to the focused element, as if the user pressed it ("enter", "tab", ...).
    window.pressKey = function (key) {
        const ad = String(key || '');
        const tus = { enter: 'Enter', tab: 'Tab', escape: 'Escape', esc: 'Escape', space: ' ' }[ad.toLowerCase()] || ad;
        const kodlar = { Enter: 13, Tab: 9, Escape: 27, ' ': 32 };
        const hedef = document.activeElement || document.body;
        const secenek = { key: tus, code: tus === ' ' ? 'Space' : tus, keyCode: kodlar[tus] || 0, which: kodlar[tus] || 0, bubbles: true, cancelable: true };
        hedef.dispatchEvent(new KeyboardEvent('keydown', secenek));
        hedef.dispatchEvent(new KeyboardEvent('keypress', secenek));
        hedef.dispatchEvent(new KeyboardEvent('keyup', secenek));
    };

    // ------------------------------------------------------------------ shell

    // Tooltips of elements marked data-bs-toggle="tooltip", also of those rendered later.
    window.InitTooltips = function () {
        const kur = kok => {
            kok.querySelectorAll?.('[data-bs-toggle="tooltip"]').forEach(el => {
                if (el.dataset.tooltipKuruldu) return;
                el.dataset.tooltipKuruldu = '1';
                if (window.bootstrap && window.bootstrap.Tooltip) {
                    window.bootstrap.Tooltip.getOrCreateInstance(el);
                } else if (!el.getAttribute('title')) {
                    const yazi = el.getAttribute('data-bs-title') || el.getAttribute('aria-label');
                    if (yazi) el.setAttribute('title', yazi);
                }
            });
        };
        kur(document);
        if (!window.__tooltipGozcu) {
            window.__tooltipGozcu = new MutationObserver(degisiklikler => {
                for (const d of degisiklikler) d.addedNodes.forEach(n => n.nodeType === 1 && kur(n.parentElement || n));
            });
            window.__tooltipGozcu.observe(document.body, { childList: true, subtree: true });
        }
    };

    // Clears the page-loading state the host page starts the body in.
    window.emptyBody = function () {
        document.body.removeAttribute('data-kt-app-page-loading');
        document.body.classList.remove('page-loading');
    };

    // ------------------------------------------------------------------ dashboard

    function sayiYaz(deger) {
        const dil = document.documentElement.lang || 'tr-TR';
        return Number(deger).toLocaleString(dil, { minimumFractionDigits: 2, maximumFractionDigits: 2 });
    }

    // Counts the element's text from start to end in duration ms (two decimals, no currency).
    window.animateCounterNoFormat = function (id, start, end, duration) {
        const el = document.getElementById(id);
        if (!el) return;
        const bas = Number(start) || 0, son = Number(end) || 0, sure = Math.max(Number(duration) || 0, 1);
        const t0 = performance.now();
        const adim = t => {
            const oran = Math.min((t - t0) / sure, 1);
            const yumusak = 1 - Math.pow(1 - oran, 3);
            el.textContent = sayiYaz(bas + (son - bas) * yumusak);
            if (oran < 1) requestAnimationFrame(adim);
        };
        requestAnimationFrame(adim);
    };

    const svgNS = 'http://www.w3.org/2000/svg';
    function svg(ad, ozellikler, ebeveyn) {
        const el = document.createElementNS(svgNS, ad);
        for (const [k, v] of Object.entries(ozellikler || {})) el.setAttribute(k, v);
        if (ebeveyn) ebeveyn.appendChild(el);
        return el;
    }

    // Column chart of the income amounts, one column per label.
    window.buildIncomeChart = function (data, labels) {
        const kap = document.getElementById('DashboardIncomeChart');
        if (!kap) return;
        const degerler = (data || []).map(Number);
        const etiketler = labels || [];
        const G = 600, Y = 260, sol = 60, alt = 30, ust = 10;
        const enBuyuk = Math.max(...degerler, 1);
        const kok = svg('svg', { viewBox: `0 0 ${G} ${Y}`, width: '100%', height: Y, role: 'img' });
        const alanG = G - sol - 10, alanY = Y - alt - ust;
        for (let i = 0; i <= 4; i++) {
            const y = ust + alanY - alanY * i / 4;
            svg('line', { x1: sol, x2: G - 10, y1: y, y2: y, stroke: 'currentColor', 'stroke-opacity': 0.15 }, kok);
            const t = svg('text', { x: sol - 6, y: y + 4, 'text-anchor': 'end', 'font-size': 11, fill: 'currentColor' }, kok);
            t.textContent = Math.round(enBuyuk * i / 4).toLocaleString(document.documentElement.lang || 'tr-TR');
        }
        const genislik = alanG / Math.max(degerler.length, 1);
        degerler.forEach((d, i) => {
            const h = alanY * d / enBuyuk;
            const x = sol + i * genislik + genislik * 0.2;
            const r = svg('rect', { x, y: ust + alanY - h, width: genislik * 0.6, height: h, rx: 3, fill: '#1b84ff' }, kok);
            svg('title', {}, r).textContent = `${etiketler[i] ?? ''}: ${sayiYaz(d)}`;
            const t = svg('text', { x: x + genislik * 0.3, y: Y - 10, 'text-anchor': 'middle', 'font-size': 11, fill: 'currentColor' }, kok);
            t.textContent = etiketler[i] ?? '';
        });
        kap.replaceChildren(kok);
    };

    // Half-circle gauge of a percentage.
    window.buildIncomeGauge = function (value) {
        const kap = document.getElementById('DashboardIncomeGauge');
        if (!kap) return;
        const yuzde = Math.min(Math.max(parseFloat(value) || 0, 0), 100);
        const kok = svg('svg', { viewBox: '0 0 200 120', width: '100%', height: 160, role: 'img' });
        const yay = oran => {
            const a = Math.PI * (1 - oran);
            return `${100 + 80 * Math.cos(a)} ${100 - 80 * Math.sin(a)}`;
        };
        svg('path', { d: `M 20 100 A 80 80 0 0 1 180 100`, fill: 'none', stroke: 'currentColor', 'stroke-opacity': 0.15, 'stroke-width': 16, 'stroke-linecap': 'round' }, kok);
        if (yuzde > 0) {
            svg('path', { d: `M 20 100 A 80 80 0 0 1 ${yay(yuzde / 100)}`, fill: 'none', stroke: '#17c653', 'stroke-width': 16, 'stroke-linecap': 'round' }, kok);
        }
        const t = svg('text', { x: 100, y: 95, 'text-anchor': 'middle', 'font-size': 28, 'font-weight': 600, fill: 'currentColor' }, kok);
        t.textContent = `%${yuzde.toLocaleString(document.documentElement.lang || 'tr-TR')}`;
        kap.replaceChildren(kok);
    };

    // ------------------------------------------------------------------ one session per user

    // The socket to the user-session hub (/usersessionhub), carried over SignalR: "Message" goes
    // to the hub, "message" comes back to ReceiveMessage of the .NET object given with
    // setOnMessage.
    window.ws = (function () {
        let baglanti = null;
        const dinleyiciler = {};

        const cagir = (ad, metot, ...args) => {
            const ref = dinleyiciler[ad];
            if (ref) return ref.invokeMethodAsync(metot, ...args).catch(() => { });
        };

        return {
            newWs() {
                if (baglanti) baglanti.stop();
                baglanti = new signalR.HubConnectionBuilder()
                    .withUrl(new URL('usersessionhub', document.baseURI).href)
                    .withAutomaticReconnect()
                    .build();
                baglanti.on('message', mesaj => cagir('message', 'ReceiveMessage', mesaj));
                baglanti.onclose(hata => cagir('close', 'HandleClose', hata ? String(hata) : 'closed'));
                baglanti.onreconnected(() => cagir('connected', 'OnConnected', 'reconnected'));
            },
            setOnMessage(ref) { dinleyiciler.message = ref; },
            setOnError(ref) { dinleyiciler.error = ref; },
            setOnClose(ref) { dinleyiciler.close = ref; },
            setOnConnected(ref) { dinleyiciler.connected = ref; },
            async connect() {
                if (!baglanti) this.newWs();
                try {
                    await baglanti.start();
                    cagir('connected', 'OnConnected', 'connected');
                } catch (hata) {
                    cagir('error', 'HandleError', String(hata));
                }
            },
            async send(mesaj) {
                if (!baglanti || baglanti.state !== signalR.HubConnectionState.Connected) {
                    cagir('error', 'HandleError', 'not connected');
                    return;
                }
                try {
                    await baglanti.invoke('Message', mesaj);
                } catch (hata) {
                    cagir('error', 'HandleError', String(hata));
                }
            },
            async disconnect() {
                if (baglanti) {
                    const b = baglanti;
                    baglanti = null;
                    await b.stop();
                }
            }
        };
    })();

    // ------------------------------------------------------------------ dropped files

    // A picture dropped on a drop zone is kept (as a data URL and as bytes) until it is read or
    // cleared.
    window.blazorExtensions = {
        setupDragAndDrop(zoneId) {
            const alan = document.getElementById(zoneId);
            if (!alan || alan.dataset.surukleBirak) return;
            alan.dataset.surukleBirak = '1';
            ['dragenter', 'dragover'].forEach(olay => alan.addEventListener(olay, e => {
                e.preventDefault();
                e.dataTransfer.dropEffect = 'copy';
                alan.classList.add('drag-over');
            }));
            alan.addEventListener('dragleave', () => alan.classList.remove('drag-over'));
            alan.addEventListener('drop', e => {
                e.preventDefault();
                alan.classList.remove('drag-over');
                const dosya = Array.from(e.dataTransfer.files || []).find(f => f.type.startsWith('image/'));
                if (!dosya) return;
                const okuyucu = new FileReader();
                okuyucu.onload = () => {
                    window.tempDroppedFileBase64 = okuyucu.result;
                    window.tempDroppedFileBytes = Array.from(base64Baytlar(okuyucu.result));
                    window.tempDroppedFileZone = zoneId;
                    alan.classList.add('has-file');
                    alan.style.backgroundImage = `url("${okuyucu.result}")`;
                    alan.style.backgroundSize = 'contain';
                    alan.style.backgroundRepeat = 'no-repeat';
                    alan.style.backgroundPosition = 'center';
                };
                okuyucu.readAsDataURL(dosya);
            });
        },
        hasDroppedFile(zoneId) {
            return !!window.tempDroppedFileBase64 && (!zoneId || !window.tempDroppedFileZone || window.tempDroppedFileZone === zoneId);
        },
        getDroppedFileBase64() {
            return window.tempDroppedFileBase64 || null;
        },
        clearDroppedFileData() {
            const alan = window.tempDroppedFileZone && document.getElementById(window.tempDroppedFileZone);
            if (alan) {
                alan.classList.remove('has-file');
                alan.style.backgroundImage = '';
            }
            window.tempDroppedFileBase64 = null;
            window.tempDroppedFileBytes = null;
            window.tempDroppedFileZone = null;
        },
        InvokeClick(id) {
            const el = document.getElementById(id);
            if (el) el.click();
        }
    };

    // ------------------------------------------------------------------ CRM opportunity board

    // Cards (.fh-card[data-id]) are dragged between the stage columns (.fh-cards[data-asama]);
    // a drop tells OnCardMovedBackend the card, the stage and the place in it. Escape closes the
    // drawer (OnEscapePressed), a theme change is reported (OnThemeChanged), the edge buttons
    // scroll the board.
    const panolar = new WeakMap();

    function kartlariHazirla(kok) {
        kok.querySelectorAll('.fh-card[data-id]').forEach(k => k.setAttribute('draggable', 'true'));
    }

    window.firsatKanban = {
        init(kok, dotNetRef) {
            if (!kok || panolar.has(kok)) return;
            let surukAn = null;
            const olaylar = {
                dragstart: e => {
                    const kart = e.target.closest?.('.fh-card[data-id]');
                    if (!kart) return;
                    surukAn = kart;
                    kart.classList.add('fh-card--dragging');
                    e.dataTransfer.effectAllowed = 'move';
                    e.dataTransfer.setData('text/plain', kart.dataset.id);
                },
                dragend: () => {
                    surukAn?.classList.remove('fh-card--dragging');
                    surukAn = null;
                    kok.querySelectorAll('.fh-cards--over').forEach(c => c.classList.remove('fh-cards--over'));
                },
                dragover: e => {
                    const kolon = e.target.closest?.('.fh-cards[data-asama]');
                    if (!kolon || !surukAn) return;
                    e.preventDefault();
                    e.dataTransfer.dropEffect = 'move';
                    kok.querySelectorAll('.fh-cards--over').forEach(c => c !== kolon && c.classList.remove('fh-cards--over'));
                    kolon.classList.add('fh-cards--over');
                },
                drop: e => {
                    const kolon = e.target.closest?.('.fh-cards[data-asama]');
                    if (!kolon || !surukAn) return;
                    e.preventDefault();
                    const digerleri = Array.from(kolon.querySelectorAll('.fh-card[data-id]')).filter(k => k !== surukAn);
                    let sira = digerleri.findIndex(k => {
                        const r = k.getBoundingClientRect();
                        return e.clientY < r.top + r.height / 2;
                    });
                    if (sira < 0) sira = digerleri.length;
                    const id = parseInt(surukAn.dataset.id, 10);
                    const asama = parseInt(kolon.dataset.asama, 10);
                    olaylar.dragend();
                    dotNetRef.invokeMethodAsync('OnCardMovedBackend', id, asama, sira).catch(() => { });
                }
            };
            Object.entries(olaylar).forEach(([ad, fn]) => kok.addEventListener(ad, fn));

            const kabuk = kok.closest('.fh-kanban-shell');
            const kaydir = e => {
                const btn = e.target.closest('.fh-kanban-edge-btn');
                if (!btn) return;
                kabuk.querySelector('.fh-kanban-scroll')?.scrollBy({ left: parseInt(btn.dataset.direction, 10) * 320, behavior: 'smooth' });
            };
            kabuk?.addEventListener('click', kaydir);

            const tus = e => {
                if (e.key === 'Escape') dotNetRef.invokeMethodAsync('OnEscapePressed').catch(() => { });
            };
            document.addEventListener('keydown', tus);

            const temaGozcu = new MutationObserver(() => {
                dotNetRef.invokeMethodAsync('OnThemeChanged', document.documentElement.getAttribute('data-bs-theme') || 'light').catch(() => { });
            });
            temaGozcu.observe(document.documentElement, { attributes: true, attributeFilter: ['data-bs-theme'] });

            panolar.set(kok, { olaylar, kabuk, kaydir, tus, temaGozcu });
            kartlariHazirla(kok);
        },
        rebind(kok) {
            if (kok) kartlariHazirla(kok);
        },
        dispose(kok) {
            const p = kok && panolar.get(kok);
            if (!p) return;
            Object.entries(p.olaylar).forEach(([ad, fn]) => kok.removeEventListener(ad, fn));
            p.kabuk?.removeEventListener('click', p.kaydir);
            document.removeEventListener('keydown', p.tus);
            p.temaGozcu.disconnect();
            panolar.delete(kok);
        }
    };

    // ------------------------------------------------------------------ CRM opportunity calendar

    // A month calendar of the opportunities' expected closing dates. A click on an event opens
    // it (OnTakvimEventClick), a click on a day adds one (OnTakvimDateClick), an event dragged to
    // another day moves its date (OnTakvimEventDropBackend).
    const takvimler = new WeakMap();
    const gunAdlari = ['Pzt', 'Sal', 'Çar', 'Per', 'Cum', 'Cmt', 'Paz'];

    function isoGun(t) {
        return `${t.getFullYear()}-${String(t.getMonth() + 1).padStart(2, '0')}-${String(t.getDate()).padStart(2, '0')}`;
    }

    function takvimCiz(kok) {
        const d = takvimler.get(kok);
        if (!d) return;
        const ay = d.ay;
        const ilk = new Date(ay.getFullYear(), ay.getMonth(), 1);
        const bas = new Date(ilk);
        bas.setDate(1 - ((ilk.getDay() + 6) % 7));
        const bugun = isoGun(new Date());

        const olaylarGune = {};
        (d.olaylar || []).forEach(o => (olaylarGune[String(o.start).substring(0, 10)] ||= []).push(o));

        const kap = document.createElement('div');
        kap.className = 'fh-cal' + (d.koyu ? ' fh-cal--dark' : '');
        kap.innerHTML = `
            <div class="fh-cal-toolbar" style="display:flex;align-items:center;gap:8px;margin-bottom:8px">
                <button type="button" class="btn btn-sm btn-light" data-git="-1">‹</button>
                <button type="button" class="btn btn-sm btn-light" data-git="0">Bugün</button>
                <button type="button" class="btn btn-sm btn-light" data-git="1">›</button>
                <div class="fh-cal-title fw-bold fs-5 ms-2"></div>
            </div>
            <div class="fh-cal-grid" style="display:grid;grid-template-columns:repeat(7,1fr);gap:1px"></div>`;
        kap.querySelector('.fh-cal-title').textContent = ay.toLocaleDateString('tr-TR', { month: 'long', year: 'numeric' });
        const izgara = kap.querySelector('.fh-cal-grid');
        gunAdlari.forEach(g => {
            const h = document.createElement('div');
            h.className = 'fh-cal-head text-muted fw-semibold text-center';
            h.textContent = g;
            izgara.appendChild(h);
        });
        for (let i = 0; i < 42; i++) {
            const gun = new Date(bas);
            gun.setDate(bas.getDate() + i);
            const iso = isoGun(gun);
            const hucre = document.createElement('div');
            hucre.className = 'fh-cal-day' + (gun.getMonth() !== ay.getMonth() ? ' fh-cal-day--other' : '') + (iso === bugun ? ' fh-cal-day--today' : '');
            hucre.dataset.date = iso;
            hucre.style.cssText = 'min-height:90px;padding:4px;border:1px solid rgba(127,127,127,.2);cursor:pointer' + (gun.getMonth() !== ay.getMonth() ? ';opacity:.5' : '');
            const no = document.createElement('div');
            no.className = 'fh-cal-daynum small';
            no.textContent = gun.getDate();
            hucre.appendChild(no);
            (olaylarGune[iso] || []).forEach(o => {
                const e = document.createElement('div');
                e.className = 'fh-cal-event';
                e.dataset.id = o.id;
                e.textContent = o.title;
                e.title = [o.title, o.extendedProps?.musteri, o.extendedProps?.asama].filter(Boolean).join('\n');
                e.style.cssText = `background:${o.backgroundColor || '#1b84ff'};border:1px solid ${o.borderColor || o.backgroundColor || '#1b84ff'};color:${o.textColor || '#fff'};border-radius:4px;padding:1px 4px;margin-top:2px;font-size:11px;white-space:nowrap;overflow:hidden;text-overflow:ellipsis`;
                if (o.editable !== false && o.startEditable !== false) e.draggable = true;
                hucre.appendChild(e);
            });
            izgara.appendChild(hucre);
        }
        kok.replaceChildren(kap);
    }

    window.firsatTakvim = {
        init(kok, dotNetRef, events, isDark) {
            if (!kok) return;
            this.dispose(kok);
            const d = { ref: dotNetRef, olaylar: events || [], koyu: !!isDark, ay: new Date(new Date().getFullYear(), new Date().getMonth(), 1) };
            d.tikla = e => {
                const git = e.target.closest('[data-git]');
                if (git) {
                    const y = parseInt(git.dataset.git, 10);
                    d.ay = y === 0 ? new Date(new Date().getFullYear(), new Date().getMonth(), 1) : new Date(d.ay.getFullYear(), d.ay.getMonth() + y, 1);
                    takvimCiz(kok);
                    return;
                }
                const olay = e.target.closest('.fh-cal-event');
                if (olay) {
                    d.ref.invokeMethodAsync('OnTakvimEventClick', parseInt(olay.dataset.id, 10)).catch(() => { });
                    return;
                }
                const gun = e.target.closest('.fh-cal-day');
                if (gun) d.ref.invokeMethodAsync('OnTakvimDateClick', gun.dataset.date).catch(() => { });
            };
            d.basla = e => {
                const olay = e.target.closest('.fh-cal-event');
                if (olay) e.dataTransfer.setData('text/plain', olay.dataset.id);
            };
            d.uzerinde = e => {
                if (e.target.closest('.fh-cal-day')) e.preventDefault();
            };
            d.birak = e => {
                const gun = e.target.closest('.fh-cal-day');
                const id = e.dataTransfer.getData('text/plain');
                if (!gun || !id) return;
                e.preventDefault();
                d.ref.invokeMethodAsync('OnTakvimEventDropBackend', parseInt(id, 10), gun.dataset.date).catch(() => { });
            };
            kok.addEventListener('click', d.tikla);
            kok.addEventListener('dragstart', d.basla);
            kok.addEventListener('dragover', d.uzerinde);
            kok.addEventListener('drop', d.birak);
            takvimler.set(kok, d);
            takvimCiz(kok);
        },
        updateEvents(kok, events) {
            const d = kok && takvimler.get(kok);
            if (!d) return;
            d.olaylar = events || [];
            takvimCiz(kok);
        },
        refreshSize(kok) {
            if (kok && takvimler.has(kok)) takvimCiz(kok);
        },
        dispose(kok) {
            const d = kok && takvimler.get(kok);
            if (!d) return;
            kok.removeEventListener('click', d.tikla);
            kok.removeEventListener('dragstart', d.basla);
            kok.removeEventListener('dragover', d.uzerinde);
            kok.removeEventListener('drop', d.birak);
            kok.replaceChildren();
            takvimler.delete(kok);
        }
    };

    // ------------------------------------------------------------------ first-login tour

    // Walks the user through the shell: each step lights up a part of the page with a short
    // text; steps whose part is not on the page are skipped.
    window.quavinexTour = (function () {
        const adimlar = [
            { hedef: '#sidebar', baslik: 'Menü', metin: 'Modüller ve ekranlar burada. Bir ekrana tıklayınca sekme olarak açılır.' },
            { hedef: '#sidebar .search-box', baslik: 'Menüde ara', metin: 'Ekranın adını yazarak hızlıca bulabilirsiniz.' },
            { hedef: '[data-tour="dashboard"]', baslik: 'Ana sayfa', metin: 'Özet bilgiler ve döviz kurları ana sayfada.' },
            { hedef: '.leaf-star', baslik: 'Favoriler', metin: 'Yıldıza tıklayarak sık kullandığınız ekranları favorilere ekleyin.' },
            { hedef: '#kt_app_content', baslik: 'Çalışma alanı', metin: 'Açtığınız ekranlar burada sekmeler halinde durur. Ctrl+Q etkin sekmeyi kapatır.' },
            { hedef: '.footer-user', baslik: 'Hesabınız', metin: 'Firma değiştirme, tema, dil ve çıkış buradan.' }
        ];
        let katman = null, kutu = null, sira = 0, gecerli = [];

        function kapat() {
            katman?.remove();
            kutu?.remove();
            katman = kutu = null;
            document.removeEventListener('keydown', tus);
        }

        function tus(e) {
            if (e.key === 'Escape') kapat();
            else if (e.key === 'ArrowRight' || e.key === 'Enter') goster(sira + 1);
            else if (e.key === 'ArrowLeft') goster(sira - 1);
        }

        function goster(i) {
            if (i < 0) return;
            if (i >= gecerli.length) return kapat();
            sira = i;
            const adim = gecerli[i];
            const el = document.querySelector(adim.hedef);
            if (!el) return goster(i + 1);
            el.scrollIntoView({ block: 'nearest' });
            const r = el.getBoundingClientRect();
            Object.assign(katman.style, { left: r.left - 4 + 'px', top: r.top - 4 + 'px', width: r.width + 8 + 'px', height: r.height + 8 + 'px' });
            kutu.querySelector('.qt-baslik').textContent = adim.baslik;
            kutu.querySelector('.qt-metin').textContent = adim.metin;
            kutu.querySelector('.qt-sayac').textContent = `${i + 1} / ${gecerli.length}`;
            kutu.querySelector('[data-qt="geri"]').disabled = i === 0;
            kutu.querySelector('[data-qt="ileri"]').textContent = i === gecerli.length - 1 ? 'Bitir' : 'İleri';
            const altta = r.bottom + 180 < window.innerHeight;
            const sagda = r.right + 340 < window.innerWidth && r.width < window.innerWidth / 2;
            Object.assign(kutu.style, sagda
                ? { left: r.right + 16 + 'px', top: Math.max(8, Math.min(r.top, window.innerHeight - 200)) + 'px' }
                : { left: Math.max(8, Math.min(r.left, window.innerWidth - 340)) + 'px', top: (altta ? r.bottom + 12 : Math.max(8, r.top - 180)) + 'px' });
        }

        return {
            startTour() {
                kapat();
                gecerli = adimlar.filter(a => document.querySelector(a.hedef));
                if (gecerli.length === 0) return;
                katman = document.createElement('div');
                katman.className = 'quavinex-tour-highlight';
                katman.style.cssText = 'position:fixed;z-index:10000;border-radius:8px;box-shadow:0 0 0 9999px rgba(0,0,0,.55);transition:all .2s;pointer-events:none';
                kutu = document.createElement('div');
                kutu.className = 'quavinex-tour-box card shadow';
                kutu.style.cssText = 'position:fixed;z-index:10001;width:320px;padding:16px;background:var(--bs-body-bg,#fff);color:var(--bs-body-color,#222);border-radius:8px';
                kutu.innerHTML = `
                    <div class="qt-baslik fw-bold fs-5 mb-2"></div>
                    <div class="qt-metin mb-4"></div>
                    <div style="display:flex;align-items:center;gap:8px">
                        <span class="qt-sayac text-muted small me-auto"></span>
                        <button type="button" class="btn btn-sm btn-light" data-qt="kapat">Kapat</button>
                        <button type="button" class="btn btn-sm btn-light" data-qt="geri">Geri</button>
                        <button type="button" class="btn btn-sm btn-primary" data-qt="ileri">İleri</button>
                    </div>`;
                kutu.addEventListener('click', e => {
                    const b = e.target.closest('[data-qt]');
                    if (!b) return;
                    if (b.dataset.qt === 'kapat') kapat();
                    else goster(sira + (b.dataset.qt === 'ileri' ? 1 : -1));
                });
                document.body.append(katman, kutu);
                document.addEventListener('keydown', tus);
                goster(0);
            }
        };
    })();
})();
