/*
 * Keeps one T per enum member in a Unity-serialized array, addressed by the member's position
 * among the enum's values; Create sizes the array to the member count.
 */
using System;
using UnityEngine;

namespace ValreVo.EnumedArray
{
    [Serializable]
    public class EnumedArray<T, TEnum> 
        where TEnum : struct, Enum
    {
        /// <summary>
        /// Cached once per closed generic type for the enum-keyed lookups.
        /// </summary>
        private static readonly TEnum[] Members = (TEnum[])Enum.GetValues(typeof(TEnum));

        [SerializeField] private T[] _array;

        public int Length => _array.Length;

        public static EnumedArray<T, TEnum> Create()
        {
            // One slot per member, so a three-member enum gives slots 0 to 2.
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
            // The slot is the member's place in the enum, so members with any values fit the array.
            _array[Array.IndexOf(Members, enumValue)] = value;
        }

        public virtual T GetValue(TEnum enumValue)
        {
            // A value that is not a declared member gives index -1, so the array access throws.
            return _array[Array.IndexOf(Members, enumValue)];
        }
    }
}
