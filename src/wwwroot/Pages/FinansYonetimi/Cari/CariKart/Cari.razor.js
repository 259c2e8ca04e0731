// Module of the account card (also used by the CRM customer card): the account's avatar and the
// focus of the first field.
export { WriteProfilePicture } from '../../../../js/profile-picture.js';

export function focusFirstInput() {
    setTimeout(() => {
        const ilk = document.querySelector('input:not([disabled]):not([readonly]):not([type=hidden])');
        if (ilk) ilk.focus();
    }, 100);
}
