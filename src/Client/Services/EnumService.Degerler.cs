using System.Numerics;

namespace Client.Services
{
    public partial class EnumService
    {
        /// <summary>
        /// The values of TEnum whose bits are all set in value (a flag sum), as TType.
        /// </summary>
        public List<TType> GetEnumValuesFromValue<TEnum, TType>(TType value)
           where TEnum : Enum where TType : struct, INumber<TType>, IBitwiseOperators<TType, TType, TType>
        {
            return Enum.GetValues(typeof(TEnum)).Cast<object>()
                .Select(e => TType.CreateChecked(Convert.ToInt64(e)))
                .Where(e => e != TType.Zero && (value & e) == e)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// The flag sum of values, as TEnum.
        /// </summary>
        public TEnum GetEnumValueFromValues<TEnum, TType>(IEnumerable<TType> values)
           where TEnum : Enum where TType : struct, INumber<TType>, IBitwiseOperators<TType, TType, TType>
        {
            TType toplam = TType.Zero;
            foreach (var deger in values ?? Enumerable.Empty<TType>())
                toplam |= deger;
            return (TEnum)Enum.ToObject(typeof(TEnum), long.CreateChecked(toplam));
        }
    }
}
