/*
 * Supplies Turkish texts for DevExpress Blazor component strings. A fixed table maps resource keys
 * to translations, and any key missing from the table falls through to the base DevExpress
 * service. Each lookup tries the table first and the base service second. A table hit is returned
 * even when its text is empty. The table sits in a nested static class, so it can be read without
 * an instance.
 */
using DevExpress.Blazor.Localization;

namespace Client.Services
{
    /// <summary>
    /// Derives from the DevExpress service and re-implements its interface so that key lookups pass
    /// through the local table first.
    /// </summary>
    public class LocalizationService : DxLocalizationService, IDxLocalizationService
    {
        /// <summary>
        /// This is an explicit interface implementation, so only calls made through
        /// IDxLocalizationService reach it. A call on the class type itself goes to the inherited
        /// GetString and skips the table.
        /// </summary>
        string IDxLocalizationService.GetString(string key)
        {
            // The local table is checked first, so any key listed there overrides the text
            // DevExpress would give.
            string localized = LocalizationProvider.GetString(key);
            // Only null means the key was not found. An entry whose text is the empty string, such
            // as the pager page-of label or the scheduler form title, is returned as is and hides
            // the DevExpress default.
            if (localized is null)
            {
                // Falls back to the base service for keys missing from the table, so component
                // strings without a translation here still get a text.
                localized = base.GetString(key);
            }
            return localized;
        }
        /// <summary>
        /// Public and static, so one table and one lookup are shared by all instances and can be
        /// reached from elsewhere. The dictionary can be changed at run time, and any change shows
        /// in every later lookup.
        /// </summary>
        public static class LocalizationProvider
        {
            /// <summary>
            /// Keys take the form DxBlazorStringId followed by a member name and are matched
            /// exactly, with the default case-sensitive comparer. The collection initializer adds
            /// entries one by one, so a repeated key throws when the class is first used. Texts
            /// with {0} or {1} are composite-format strings, and those placeholders must be kept
            /// when a text is edited.
            /// </summary>
            public static Dictionary<string, string> localization = new Dictionary<string, string>()
            {
                {"DxBlazorStringId.Calendar_TodayButton","Bugün"},
                {"DxBlazorStringId.Calendar_ClearButton","Temizle"},
                {"DxBlazorStringId.Scheduler_CancelButton","İptal"},
                {"DxBlazorStringId.Grid_EmptyDataRow","Gösterilecek satır yok."},
                {"DxBlazorStringId.Grid_PageSizeSelector_Caption","Sayfa Sayısı"},
                {"DxBlazorStringId.A11y_Pager_CurrentPage","Sayfa {0} - {1}"},
                {"DxBlazorStringId.A11y_Tabs_HeaderButtonPrev","Önceki Sayfa"},
                {"DxBlazorStringId.A11y_Tabs_HeaderButtonNext","Sonraki sayfa"},
                {"DxBlazorStringId.A11y_Pager_NavigateToPage","{0}. sayfaya git"},
                {"DxBlazorStringId.SpinEdit_UpButton","{0} göre azalan"},
                {"DxBlazorStringId.SpinEdit_DownButton","{0} göre çoğalan"},
                {"DxBlazorStringId.A11y_Pager_FirstPage","İlk sayfa"},
                {"DxBlazorStringId.A11y_Pager_PreviousPage","Önceki sayfa"},
                {"DxBlazorStringId.Pager_PageOfLabel",""},
                {"DxBlazorStringId.A11y_Pager_NextPage","Sonraki sayfa"},
                {"DxBlazorStringId.A11y_Pager_LastPage","Son sayfa"},
                {"DxBlazorStringId.Grid_ColumnChooser_HeaderText","Kolon Seçimi"},
                {"DxBlazorStringId.Grid_ClearFilterButton","Sil"},
                {"DxBlazorStringId.Grid_ColumnChooser_CommandColumn","Satır Ekle"},
                {"DxBlazorStringId.Grid_ColumnChooser_SelectionColumn","Satır Seçimi"},
                {"DxBlazorStringId.Grid_Editing_SaveButton","Kaydet"},
                {"DxBlazorStringId.Grid_Editing_CancelButton","İptal"},

                {"DxBlazorStringId.Scheduler_TodayButton","Bugün"},
                {"DxBlazorStringId.A11y_Scheduler_Toolbar_NavigateBackwardFormat","Önceki {0}"},
                {"DxBlazorStringId.A11y_Scheduler_Toolbar_NavigateForwardFormat","Sonraki {0}"},
                {"DxBlazorStringId.Scheduler_ResourcesButton","Kaynaklar"},
                {"DxBlazorStringId.Scheduler_MonthViewName","Aylık"},
                {"DxBlazorStringId.Scheduler_TimelineViewName","Zaman Çizelgesi"},
                {"DxBlazorStringId.A11y_Toolbar_EllipsisButton","Daha fazla..."},
                {"DxBlazorStringId.Scheduler_WeekDays_Day","gün"},
                {"DxBlazorStringId.Scheduler_WeekDays_Weekend","hafta sonu"},
                {"DxBlazorStringId.Scheduler_WeekDays_WorkDay","iş günü"},
                {"DxBlazorStringId.Scheduler_Form_Save","Kaydet"},
                {"DxBlazorStringId.Scheduler_Form_Discard","İptal"},
                {"DxBlazorStringId.Scheduler_Form_StartDate","Başlangıç"},
                {"DxBlazorStringId.Scheduler_Form_EndDate","Bitiş"},
                {"DxBlazorStringId.Scheduler_Form_Description","Açıklama"},
                {"DxBlazorStringId.Scheduler_WeekViewName","Haftalık"},
                {"DxBlazorStringId.Scheduler_NoSubject","Başlık Yok"},
                {"DxBlazorStringId.Scheduler_RecurrenceType_Never","Asla"},
                {"DxBlazorStringId.Scheduler_RecurrenceType_Daily","Günlük"},
                {"DxBlazorStringId.Scheduler_RecurrenceType_Weekly","Haftalık"},
                {"DxBlazorStringId.Scheduler_RecurrenceType_Monthly","Aylık"},
                {"DxBlazorStringId.Scheduler_RecurrenceType_Yearly","Yıllık"},
                {"DxBlazorStringId.Scheduler_Form_Title",""},
                {"DxBlazorStringId.Scheduler_Color_Light","Aydınlık"},
                {"DxBlazorStringId.Scheduler_ToolTip_Edit","Düzenle"},
                {"DxBlazorStringId.Scheduler_ToolTip_Delete","Sil"},
                {"DxBlazorStringId.Scheduler_ToolTip_Close","Kapat"},
                {"DxBlazorStringId.Scheduler_Color_Pink","Pembe"},
                {"DxBlazorStringId.Scheduler_Form_Repeat","Tekrarla"},
                {"DxBlazorStringId.Scheduler_Form_Subject","Konu"},
                {"DxBlazorStringId.Scheduler_Form_AllDay","Tüm gün"},
                {"DxBlazorStringId.Scheduler_Form_RepeatAppointment","Tüm gün"},
                {"DxBlazorStringId.Scheduler_Form_RepeatEvery","Tekrar sıklığı"},
                {"DxBlazorStringId.Scheduler_Form_RepeatEnd","Tekrar bitişi"},
                {"DxBlazorStringId.Scheduler_Form_Days","gün"},
                {"DxBlazorStringId.Scheduler_RecurrenceRange_NoEndDate","Bitirme"},
                {"DxBlazorStringId.Scheduler_RecurrenceRange_EndAfter","Tekrar"},
                {"DxBlazorStringId.Scheduler_RecurrenceRange_EndBy","Tarih"},
                {"DxBlazorStringId.Scheduler_Form_Occurrences","kez"},

                {"DxBlazorStringId.Grid_ContextMenu_SortColumnAscending","Artan Sıra"},
                {"DxBlazorStringId.Grid_ContextMenu_SortColumnDescending","Azalan Sıra"},
                {"DxBlazorStringId.Grid_ContextMenu_ClearColumnSorting","Sıralamayı Temizle"},
                {"DxBlazorStringId.Grid_ContextMenu_GroupByColumn","Grupla"},
                {"DxBlazorStringId.Grid_ContextMenu_ShowGroupPanel","Grup Panelini Göster"},
                {"DxBlazorStringId.Grid_ContextMenu_HideColumn","Kolonu Gizle"},
                {"DxBlazorStringId.Grid_ContextMenu_ShowColumnChooser","Kolon Seçici"},
                {"DxBlazorStringId.Grid_ContextMenu_AutoFitAll","Kolonları Otomatik Sığdır"},
                {"DxBlazorStringId.Grid_ContextMenu_ShowFilterBuilder","Filtre Düzenleyicisi"},
                {"DxBlazorStringId.Grid_GroupPanel","Gruplamak için kolon sürükleyiniz"},
                {"DxBlazorStringId.A11y_Grid_SelectionColumn_SelectAll","Tümünü Seç"},
                {"DxBlazorStringId.Grid_ContextMenu_HideGroupPanel","Gruplama Panelini Gizle"},
                {"DxBlazorStringId.Grid_ContextMenu_ClearGrouping","Gruplamayı Sıfırla"},
                {"DxBlazorStringId.A11y_Grid_ExpandButton","Genişlet"},
                {"DxBlazorStringId.Grid_ContextMenu_ExpandAll","Tümünü Genişlet"},
                {"DxBlazorStringId.Grid_ContextMenu_CollapseAll","Tümünü Azalt"}
           };

            /// <summary>
            /// Returns the text stored for an exact key, or null when the key is absent. A missing
            /// key does not throw, but a null key makes TryGetValue throw ArgumentNullException.
            /// </summary>
            public static string GetString(string key)
            {
                // TryGetValue sets value to null on a miss, and that null is what tells the caller
                // to fall back to the base service.
                localization.TryGetValue(key, out string value);

                return value;
            }
        }
    }
}
