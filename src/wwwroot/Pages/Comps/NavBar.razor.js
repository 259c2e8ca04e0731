// Module of Comps/NavBar: the user's avatar.
export { WriteProfilePicture } from '../../js/profile-picture.js';
