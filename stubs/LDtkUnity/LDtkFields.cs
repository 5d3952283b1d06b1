// Stand-in for LDtkUnity's LDtkFields and ILDtkImportedFields: an entity's field values by name, which the host
// fills and hands to OnLDtkImportFields as LDtk's importer would. It is not LDtkUnity and holds none of its code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LDtkUnity
{
    public interface ILDtkImportedFields
    {
        void OnLDtkImportFields(LDtkFields fields);
    }

    public class LDtkFields : MonoBehaviour
    {
        // Each field's value as LDtk writes it: a number, an enum value's name, a text.
        public readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public int GetInt(string identifier)
        {
            return int.Parse(values[identifier]);
        }

        public TEnum GetEnum<TEnum>(string identifier) where TEnum : struct
        {
            return Enum.Parse<TEnum>(values[identifier]);
        }

        public string GetMultiline(string identifier)
        {
            return values[identifier];
        }
    }
}
