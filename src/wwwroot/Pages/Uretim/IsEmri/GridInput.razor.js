// Module of Uretim/IsEmri/GridInput: Enter in the grid cell editor with the given id commits the
// value (as leaving the cell does) instead of submitting the form, then reports the key to the
// component through its reference.
export function HandleEnterKeyPress(id, dotNetRef) {
    const kap = document.getElementById(id);
    if (!kap) return;
    const input = kap.tagName === 'INPUT' ? kap : kap.querySelector('input');
    if (!input || input.dataset.enter) return;
    input.dataset.enter = '1';
    input.addEventListener('keydown', e => {
        if (e.key !== 'Enter') return;
        e.preventDefault();
        input.dispatchEvent(new Event('change', { bubbles: true }));
        input.blur();
        dotNetRef?.invokeMethodAsync('HandleEnterKeyPress', e.key);
    });
}
