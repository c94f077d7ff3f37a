/*
 * Reads the plug-in's private catalogue array by reflection and wraps each element so that tests
 * can compare entries with what the game registered. Of copies the array into new wrappers on each
 * call. Each property looks up a public field of the same name on the element's runtime type at
 * every read.
 */
using System.Linq;
using System.Reflection;

namespace MelriVex.Tests
{
    /// <summary>One entry of the plug-in's own catalogue, read from its private data.</summary>
    public sealed class Entry
    {
        private readonly object data;

        private Entry(object data) => this.data = data;

        /// <summary>
        /// The field is cast to object[] and the null-forgiving marks only silence warnings. A
        /// renamed or missing field throws at run time instead of giving an empty catalogue.
        /// </summary>
        public static Entry[] Of(MelriVexPlugin plugin) =>
            ((object[])typeof(MelriVexPlugin).GetField("clutterItems", BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(plugin)!)
            .Select(data => new Entry(data)).ToArray();

        public string PrefabName => Get<string>(nameof(PrefabName));
        public string IconName => Get<string>(nameof(IconName));
        public string NameKey => Get<string>(nameof(NameKey));
        public string DescriptionKey => Get<string>(nameof(DescriptionKey));
        public string Category => Get<string>(nameof(Category));
        public string Material => Get<string>(nameof(Material));
        public int Amount => Get<int>(nameof(Amount));
        public int Comfort => Get<int>(nameof(Comfort));
        public float CloneScale => Get<float>(nameof(CloneScale));
        public string CloneSourcePrefab => Get<string>(nameof(CloneSourcePrefab));

        /// <summary>
        /// The cast unboxes value fields, so T must match the field's declared type exactly. An int
        /// field read as float throws InvalidCastException.
        /// </summary>
        private T Get<T>(string field) => (T)data.GetType().GetField(field)!.GetValue(data)!;
    }
}
