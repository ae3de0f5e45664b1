// Stand-in for the Rotorz collections plug-in: an insertion-ordered dictionary and the editor
// entry types that the game names for it.
using System;
using System.Collections.Generic;

namespace Rotorz.Extras.Collections
{
    /// <summary>A dictionary whose keys keep the order they were added in.</summary>
    [Serializable]
    public class OrderedDictionary<TKey, TValue>
    {
        private readonly List<TKey> _keys = new List<TKey>();
        private readonly Dictionary<TKey, TValue> _values = new Dictionary<TKey, TValue>();

        public int Count => _keys.Count;

        /// <summary>The keys in the order they were added.</summary>
        public ICollection<TKey> Keys => _keys.AsReadOnly();

        public TValue this[TKey key] => _values[key];

        /// <summary>Throws, as a dictionary does, when the key is already present.</summary>
        public void Add(TKey key, TValue value)
        {
            _values.Add(key, value);
            _keys.Add(key);
        }

        public bool ContainsKey(TKey key)
        {
            return _values.ContainsKey(key);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _values.TryGetValue(key, out value);
        }
    }

    /// <summary>Editor wrapper that lets the inspector edit a value of type T.</summary>
    public abstract class EditableEntry<T>
    {
    }

    /// <summary>Names the editor wrapper type of a serializable collection.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EditableEntryAttribute : Attribute
    {
        public EditableEntryAttribute(Type entryType)
        {
            EntryType = entryType;
        }

        public Type EntryType { get; private set; }
    }
}
