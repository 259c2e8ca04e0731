/*
 * Renders the page as one Popup whose body is a DevExpress tree view bound to raporList and whose
 * footer holds a single select button. Picking a node copies that entry's full_name and id into
 * selectedData and selectedId. The button only calls popup.Close, while the popup's Closed
 * callback is wired to OpenEditor, which reads those two fields. The Popup instance is captured
 * into the popup field, and OnAfterRender uses that field to show the dialog.
 */
using Client.Components.General;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Authorization;
using System.Linq.Expressions;

namespace Client.Pages.TestPages
{
    public partial class RaporOlusturucu
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<global::Client.Components.General.Popup>(0);
            // OpenEditor is bound to Closed rather than to the button, so the editor opens through
            // the popup's close path; creating the callback with this as receiver makes this
            // component re-render after the handler runs.
            __builder.AddComponentParameter(1, "Closed", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::DevExpress.Blazor.PopupClosedEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::DevExpress.Blazor.PopupClosedEventArgs>(this, OpenEditor)));
            __builder.AddAttribute(2, "Body", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.IPopupElementInfo>)((context) => (__builder2) => {
                __builder2.OpenComponent<global::DevExpress.Blazor.DxTreeView>(3);
                // The tree reads raporList, which starts empty and is filled by OnAfterRender
                // after the first render.
                __builder2.AddComponentParameter(4, "Data", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.IEnumerable>((global::System.Collections.IEnumerable)(raporList)));
                __builder2.AddComponentParameter(5, "AnimationType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.LayoutAnimationType>(global::DevExpress.Blazor.LayoutAnimationType.Fade));
                __builder2.AddComponentParameter(6, "AllowSelectNodes", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                // The handler assumes each node's DataItem is a RaporList; for example, selecting
                // an entry with id 5 sets selectedId to 5 and selectedData to that entry's full
                // type name.
                __builder2.AddComponentParameter(7, "SelectionChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::DevExpress.Blazor.TreeViewNodeEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::DevExpress.Blazor.TreeViewNodeEventArgs>(this, (global::DevExpress.Blazor.TreeViewNodeEventArgs e) => { selectedData = ((RaporList?)e.NodeInfo?.DataItem)!.full_name; selectedId = ((RaporList?)e.NodeInfo?.DataItem)!.id; })));
                __builder2.AddAttribute(8, "DataMappings", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxTreeViewDataMapping>(9);
                    // The default node text comes from the adi property of each entry.
                    __builder3.AddComponentParameter(10, "Text", "adi");
                    __builder3.CloseComponent();
                }
                ));
                // The template overrides the node text with name then id, so an entry with adi Foo
                // and id 3 shows as "Foo - 3".
                __builder2.AddAttribute(11, "NodeTextTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.ITreeViewNodeInfo>)((Node) => (__builder3) => {
                    var Data = (RaporList)Node.DataItem;
                    __builder3.OpenElement(12, "span");
                    __builder3.AddContent(13, Data.adi);
                    __builder3.AddContent(14, " - ");
                    __builder3.AddContent(15, Data.id);
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.AddAttribute(16, "FooterTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.IPopupElementInfo>)((context) => (__builder2) => {
                __builder2.OpenComponent<global::Client.Components.General.QuavinexTooltipButton>(17);
                __builder2.AddComponentParameter(18, "Text", "Seç");
                // Seç only closes the popup; the null-conditional call skips Close when no Popup
                // reference has been captured.
                __builder2.AddComponentParameter(19, "Click", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => { popup?.Close(); })));
                __builder2.CloseComponent();
            }
            ));
            // Stores the rendered Popup in popup so that OnAfterRender and the select button can
            // reach it.
            __builder.AddComponentReferenceCapture(20, (__value) => {
                popup = (global::Client.Components.General.Popup)__value;
            }
            );
            __builder.CloseComponent();
        }
    }
}
