using System;
using UnityEngine;

namespace ValreVo.EnumedArray
{
    [Serializable]
    public class EnumedArray<T, TEnum> 
        where TEnum : struct, Enum
    {
        [SerializeField] private T[] _array;

        public int Length => _array.Length;

        public static EnumedArray<T, TEnum> Create()
        {
            return new EnumedArray<T, TEnum>
            {
                _array = new T[Enum.GetValues(typeof(TEnum)).Length]
            };
        }
        
        public void SetValue(int index, T value)
        {
            _array[index] = value;
        }

        public T GetValue(int index)
        {
            return _array[index];
        }

        public virtual void SetValue(TEnum enumValue, T value)
        {
            // The slot is the member's numeric value, so negative or out-of-range values throw.
            _array[Convert.ToInt32(enumValue)] = value;
        }

        public virtual T GetValue(TEnum enumValue)
        {
            return _array[Convert.ToInt32(enumValue)];
        }
    }
}
