/*
 * Exposes QUAVINEXInput under different parameter names: before the base runs, each alternate name
 * is copied onto the base's label, read-only flag or display format.
 */
using Client.Components.InputGroups;
using Microsoft.AspNetCore.Components;

namespace Client.Components.General
{
    // Solda etiketli gösterim girdisi; QUAVINEXInput'un etiket, kilit ve biçim adlarını başka adlarla alır.
    public class QuavinexInput<TInput> : QUAVINEXInput<TInput>
    {
        [Parameter] public string LeftLabelText { get; set; }
        [Parameter] public bool LeftLabelReadOnly { get; set; }
        [Parameter] public string DxMaskCheckType { get; set; }

        /// <summary>
        /// Copies run before base.OnParametersSet so the base sees the copied values; a false
        /// LeftLabelReadOnly leaves ReadOnly as it is, and this override never clears it.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (LeftLabelText != null) Label = LeftLabelText;
            if (LeftLabelReadOnly) ReadOnly = true;
            if (!string.IsNullOrEmpty(DxMaskCheckType)) DisplayFormat = DxMaskCheckType;
            base.OnParametersSet();
        }
    }
}
