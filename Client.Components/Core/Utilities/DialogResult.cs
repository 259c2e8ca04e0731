namespace Client.Components.Utilities
{
    /// <summary>
    /// The button a message box was closed with. The upper-case and synonym names are the ones some
    /// screens compare with; they carry the value of the button they mean.
    /// </summary>
    public enum DialogResult
    {
        None,
        Yes,
        No,
        Cancel,
        Ok,
        Copy,
        Mail,
        WhatsApp,
        YES = Yes,
        NO = No,
        Right = Yes,
        Dismiss = Cancel,
        SaveAsync = Copy,
        SendMail = Mail,
        SendWhatsapp = WhatsApp
    }
}
