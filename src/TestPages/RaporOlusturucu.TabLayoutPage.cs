/*
 * Implements the tab-layout page contract for the report picker page. Most members are plain
 * settable properties, SinglePage is fixed to true, FooterFragment reads and writes a private
 * field, and Title and Id start with fixed default values.
 */
using Client.Components.Interface;
using Client.Components.Models;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;

namespace Client.Pages.TestPages
{
    public partial class RaporOlusturucu : ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Backing store for FooterFragment; it stays null until the property is assigned.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <inheritdoc/>
        public Client.Components.Interface.ITabLayoutPage Parent { get; set; }
        /// <inheritdoc/>
        public System.Guid GUID { get; set; }
        /// <inheritdoc/>
        public bool SinglePage { get { return true; } }
        /// <inheritdoc/>
        public Client.Components.Models.TabPageFooterType FooterType { get; set; }
        /// <inheritdoc/>
        public Client.Components.Models.TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        /// <inheritdoc/>
        public System.Collections.Generic.Dictionary<string, object?> PageParameters { get; set; }
        /// <inheritdoc/>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get { return _footerFragment; } set { _footerFragment = value; } }
        /// <inheritdoc/>
        public void Dispose()
        {
        }
        /// <inheritdoc/>
        public bool FromPopup { get; set; }
        public string Title { get; set; } = "TEST";
        /// <summary>
        /// Every instance starts with the same Id unless it is assigned.
        /// </summary>
        public string Id { get; set; } = "rapor_raporcreator";
    }
}
