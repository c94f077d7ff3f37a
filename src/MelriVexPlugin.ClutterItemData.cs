/*
 * Declares a private nested data holder on the plugin class that groups string, integer and float
 * settings for one item, with no behavior of its own.
 */
using BepInEx;
using HarmonyLib;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using Jotunn.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace MelriVex
{
    public partial class MelriVexPlugin : BaseUnityPlugin
    {
        private class ClutterItemData
        {
            /// <summary>
            /// There is no constructor, so any field left unset keeps its C# default: null for the
            /// strings, and zero for Amount, Comfort and CloneScale.
            /// </summary>
            public string PrefabName;
            public string AssetName;
            public string IconName;
            public string NameKey;
            public string DescriptionKey;
            public string DisplayName;
            public string Description;
            public string Category;
            public string Material;
            public int Amount;
            public int Comfort;
            public float CloneScale;
            public string CloneSourcePrefab;
        }
    }
}
