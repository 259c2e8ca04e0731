/*
 * Holds the state a tab layout expects of this report page: its parent, identifier, parameters,
 * footer settings and popup flag, all kept as plain settable properties.
 */
using System;
using System.Collections.Generic;
using Client.Components.FilterComponent;
using Client.Components.Interface;
using Client.Components.Models;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;

namespace Client.Pages.BI.SatinAlmaYonetimi;

public partial class UrunBazliAlmRaporu : ITabLayoutPage, IDisposable
{
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

    public ITabLayoutPage Parent { get; set; }

    public Guid GUID { get; set; }

    /// <summary>
    /// Fixed at true, and with no setter nothing can change it.
    /// </summary>
    public bool SinglePage => true;

    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

    public Dictionary<string, object> PageParameters { get; set; }

    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        // Reads and writes pass straight through to the private field, with no checks or change
        // notification.
        get => _footerFragment;
        set => _footerFragment = value;
    }

    public bool FromPopup { get; set; }

    public void Dispose()
    {
    }
}
