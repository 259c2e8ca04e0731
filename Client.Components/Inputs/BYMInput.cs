/*
 * Extends QUAVINEXInput: when Focus is true, it focuses the element once after the first render,
 * when its reference exists.
 */
using Microsoft.AspNetCore.Components;

namespace Client.Components.InputGroups
{
    public class BYMInput<TInput> : QUAVINEXInput<TInput>
    {
        [Parameter] public bool Focus { get; set; }
        [Parameter] public string ColClass { get; set; }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender && Focus) await FocusAsync();
        }
    }
}
