// Tests of the program's browser functions (src/wwwroot/js/app.js) and of the theme stand-in
// (stubs/theme/theme.js), run with `node --test tests/js` on a small fake page.
import { test } from 'node:test';
import assert from 'node:assert/strict';
import fs from 'node:fs';
import vm from 'node:vm';
import path from 'node:path';
import { fileURLToPath } from 'node:url';

const kok = path.resolve(path.dirname(fileURLToPath(import.meta.url)), '../..');

function sayfa() {
    const ozellikler = () => {
        const a = {};
        return {
            setAttribute: (k, v) => { a[k] = String(v); },
            getAttribute: k => (k in a ? a[k] : null),
            removeAttribute: k => { delete a[k]; }
        };
    };
    const elemanlar = {};
    const eklenen = [];
    const olustur = ad => ({
        tagName: ad.toUpperCase(), style: {}, dataset: {}, ...ozellikler(),
        click() { this.tiklandi = true; }, remove() { this.silindi = true; },
        classList: { add() { }, remove() { }, toggle() { } }, addEventListener() { }
    });
    const belge = {
        baseURI: 'http://127.0.0.1:5000/',
        documentElement: { ...ozellikler(), lang: 'tr-TR' },
        body: { ...ozellikler(), appendChild: e => eklenen.push(e), append: (...e) => eklenen.push(...e), classList: { remove() { } } },
        createElement: olustur,
        getElementById: id => elemanlar[id] || null,
        querySelector: () => null,
        querySelectorAll: () => [],
        addEventListener() { }
    };
    const depo = {};
    const nesneler = [];
    const w = {
        console, Uint8Array, Array, Number, String, Math, Date, JSON, Promise, Object, Error,
        atob: s => Buffer.from(s, 'base64').toString('binary'),
        Blob, setTimeout: () => 0, requestAnimationFrame: () => 0, performance: { now: () => 0 },
        MutationObserver: class { observe() { } disconnect() { } },
        URL: class extends URL { static createObjectURL(b) { nesneler.push(b); return 'blob:' + nesneler.length; } static revokeObjectURL() { } },
        localStorage: { getItem: k => depo[k] ?? null, setItem: (k, v) => { depo[k] = String(v); } },
        matchMedia: () => ({ matches: false, addEventListener() { } }),
        document: belge
    };
    w.window = w;
    vm.createContext(w);
    return { w, elemanlar, eklenen, nesneler };
}

function yukle(s, ...dosyalar) {
    for (const d of dosyalar) vm.runInContext(fs.readFileSync(path.join(kok, d), 'utf8'), s.w, { filename: d });
    return s;
}

test('downloadFileFromBytes saves the base64 content under the given name', async () => {
    const s = yukle(sayfa(), 'src/wwwroot/js/app.js');
    const baytlar = Buffer.from([0x50, 0x4b, 0x03, 0x04, 0xff, 0x00]);
    s.w.downloadFileFromBytes('Uretim_Detay_Raporu-01-01-2026.xlsx', baytlar.toString('base64'));

    const a = s.eklenen.find(e => e.tagName === 'A');
    assert.equal(a.download, 'Uretim_Detay_Raporu-01-01-2026.xlsx');
    assert.ok(a.tiklandi);
    const blob = s.nesneler[0];
    assert.equal(blob.type, 'application/vnd.openxmlformats-officedocument.spreadsheetml.sheet');
    assert.deepEqual(Buffer.from(await blob.arrayBuffer()), baytlar);
});

test('downloadPdfContent and downloadXmlContent save what they are given', async () => {
    const s = yukle(sayfa(), 'src/wwwroot/js/app.js');
    s.w.downloadPdfContent(new Uint8Array([37, 80, 68, 70]), 'EFATURA_20260101_101010.pdf');
    s.w.downloadXmlContent('<Invoice/>', 'EFATURA_20260101_101010.xml');

    assert.equal(s.nesneler[0].type, 'application/pdf');
    assert.equal(Buffer.from(await s.nesneler[0].arrayBuffer()).toString(), '%PDF');
    assert.equal(await s.nesneler[1].text(), '<Invoice/>');
    assert.deepEqual(s.eklenen.filter(e => e.tagName === 'A').map(a => a.download), ['EFATURA_20260101_101010.pdf', 'EFATURA_20260101_101010.xml']);
});

test('printIframe prints the frame with the given id', () => {
    const s = yukle(sayfa(), 'src/wwwroot/js/app.js');
    let basildi = 0;
    s.elemanlar['iframe-eirsaliye'] = { tagName: 'IFRAME', contentWindow: { focus() { }, print() { basildi++; } } };
    s.w.printIframe('iframe-eirsaliye');
    s.w.printIframe('yok');
    assert.equal(basildi, 1);
});

test('ws carries the session messages over the hub', async () => {
    const s = sayfa();
    const cagrilar = [];
    let sunucudan;
    s.w.signalR = {
        HubConnectionState: { Connected: 'Connected' },
        HubConnectionBuilder: class {
            withUrl(u) { cagrilar.push(['url', u]); return this; }
            withAutomaticReconnect() { return this; }
            build() {
                return {
                    state: 'Disconnected',
                    on(ad, fn) { if (ad === 'message') sunucudan = fn; },
                    onclose() { }, onreconnected() { },
                    async start() { this.state = 'Connected'; },
                    async stop() { this.state = 'Disconnected'; },
                    async invoke(ad, m) { cagrilar.push([ad, m]); }
                };
            }
        }
    };
    yukle(s, 'src/wwwroot/js/app.js');
    const net = [];
    const ref = { invokeMethodAsync: (m, ...a) => { net.push([m, ...a]); return Promise.resolve(); } };

    s.w.ws.newWs();
    s.w.ws.setOnMessage(ref);
    s.w.ws.setOnConnected(ref);
    await s.w.ws.connect();
    await s.w.ws.send('BYMTKN:abc');
    sunucudan('BYMCONFLICT');

    assert.deepEqual(cagrilar[0], ['url', 'http://127.0.0.1:5000/usersessionhub']);
    assert.deepEqual(cagrilar[1], ['Message', 'BYMTKN:abc']);
    assert.deepEqual(net, [['OnConnected', 'connected'], ['ReceiveMessage', 'BYMCONFLICT']]);
});

test('a dropped picture is kept until it is cleared', () => {
    const s = yukle(sayfa(), 'src/wwwroot/js/app.js');
    s.w.tempDroppedFileBase64 = 'data:image/png;base64,AAAA';
    assert.equal(s.w.blazorExtensions.hasDroppedFile('drop-zone-1'), true);
    assert.equal(s.w.blazorExtensions.getDroppedFileBase64(), 'data:image/png;base64,AAAA');
    s.w.blazorExtensions.clearDroppedFileData();
    assert.equal(s.w.blazorExtensions.hasDroppedFile('drop-zone-1'), false);
    assert.equal(s.w.blazorExtensions.getDroppedFileBase64(), null);
});

test('theme stand-in keeps and applies the chosen mode', () => {
    const s = yukle(sayfa(), 'stubs/theme/theme.js');
    assert.equal(s.w.KTThemeMode.getMode(), 'light');
    s.w.KTThemeMode.setMode('dark');
    assert.equal(s.w.document.documentElement.getAttribute('data-bs-theme'), 'dark');
    assert.equal(s.w.KTThemeMode.getMode(), 'dark');
    s.w.KTThemeMode.setMode('system');
    assert.equal(s.w.KTThemeMode.getMode(), 'system');
    assert.equal(s.w.document.documentElement.getAttribute('data-bs-theme'), 'light');
    for (const ad of ['KTMenu', 'KTComponents', 'KTAppSidebar', 'KTLayoutSearch', 'KTModalUserSearch', 'KTModalUpgradePlan', 'KTModalNewTarget', 'KTCreateApp']) {
        assert.equal(typeof s.w[ad].init, 'function', ad);
    }
});
