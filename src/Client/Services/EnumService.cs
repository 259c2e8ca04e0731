/*
 * Lists the members of two enums and pairs each member with a fixed Turkish display text,
 * producing model objects for selection lists. The member arrays are built on the first request
 * and kept in static fields, so every instance shares them. The class also offers int-typed
 * shortcuts over generic helpers that convert between a numeric value and enum values.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Utilities;
using Client.Models.Objects;
using System.Numerics;

namespace Client.Services
{
    public partial class EnumService
    {
        /// <summary>
        /// Filled on the first call to GetOperasyonButtons and then handed out as the same array to
        /// every caller, so writing into the returned array changes what later callers see.
        /// </summary>
        private static OPERASYON_BUTTONS[] OperasyonButtonsCache;
        private static URETIM_GEREKCE_SECIM[] GerekceTurCache;
        public OPERASYON_BUTTONS[] GetOperasyonButtons()
        {
            if (OperasyonButtonsCache != null)
                return OperasyonButtonsCache;
            // Enum.GetValues returns an untyped Array, so each element is cast one at a time into
            // a typed array, keeping the order that Enum.GetValues gives.
            var arr = Enum.GetValues(typeof(OPERASYON_BUTTONS));
            var retArr = new OPERASYON_BUTTONS[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                retArr[i] = (OPERASYON_BUTTONS)arr.GetValue(i);
            }
            return OperasyonButtonsCache = retArr;
        }

        public string GetOperasyonButtonTextForGerekce(OPERASYON_BUTTONS btn)
        {
            // Any member without a case here gets an empty string as its text instead of an
            // exception.
            return btn switch
            {
                OPERASYON_BUTTONS.PASIF => "Bekleme",
                OPERASYON_BUTTONS.TAMAMLANDI => "Tamamlandı",
                OPERASYON_BUTTONS.AKTIF => "Başlat",
                OPERASYON_BUTTONS.IPTAL => "İptal",
                OPERASYON_BUTTONS.DURDURULDU => "Durdur",
                OPERASYON_BUTTONS.PARK_EDILDI => "Park",
                _ => ""
            };
        }

        public IEnumerable<UretimOpersayonButonlariModel> GetOpersayonButonlariModelsForGerekce()
        {
            // Builds one model per enum member, in cached order, each holding its display text and
            // the member itself.
            return GetOperasyonButtons().Select(p => new UretimOpersayonButonlariModel(GetOperasyonButtonTextForGerekce(p), p));
        }

        public URETIM_GEREKCE_SECIM[] GetGerekceTur()
        {
            // Works the same way as the OPERASYON_BUTTONS cache: it is built once, then the same
            // array is returned on every later call.
            if (GerekceTurCache != null)
                return GerekceTurCache;
            var arr = Enum.GetValues(typeof(URETIM_GEREKCE_SECIM));
            var retArr = new URETIM_GEREKCE_SECIM[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                retArr[i] = (URETIM_GEREKCE_SECIM)arr.GetValue(i);
            }
            return GerekceTurCache = retArr;
        }

        public string GetGerekceTurText(URETIM_GEREKCE_SECIM btn)
        {
            return btn switch
            {
                URETIM_GEREKCE_SECIM.YAZI => "Yazı",
                URETIM_GEREKCE_SECIM.TAM_SAYI => "Tam Sayı",
                URETIM_GEREKCE_SECIM.VIRGUL_SAYI => "Virgüllü Sayı",
                URETIM_GEREKCE_SECIM.EVET_HAYIR => "Evet/Hayır",
                URETIM_GEREKCE_SECIM.TARIH => "Tarih",
                URETIM_GEREKCE_SECIM.SECENEK => "Secenek",
                _ => ""
            };
        }

        public IEnumerable<GerekceTurModel> GetGerekceTurModels()
        {
            return GetGerekceTur().Select(p => new GerekceTurModel(GetGerekceTurText(p), p));
        }

        public List<TType> GetEnumValuesFromValue<TEnum, TType>(TType? value)
           where TEnum : Enum where TType : struct, INumber<TType>, IBitwiseOperators<TType, TType, TType>
        {
            // A null value yields an empty list instead of being passed on to the non-nullable
            // overload.
            if (value is null)
                return new List<TType>();
            return GetEnumValuesFromValue<TEnum, TType>(value.Value);

        }

        /// <summary>
        /// Fixes the numeric type to int and forwards to the generic overload.
        /// </summary>
        public List<int> GetEnumValuesFromValue<TEnum>(int value) where TEnum : Enum
        {
            return GetEnumValuesFromValue<TEnum, int>(value);
        }

        public TEnum GetEnumValueFromValues<TEnum>(IEnumerable<int> values) where TEnum : Enum
        {
            return GetEnumValueFromValues<TEnum, int>(values);
        }
    }
}
