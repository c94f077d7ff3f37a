using System;
using System.IO;
using System.Linq;
using Jotunn.Managers;
using MelriVex.Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelriVex.Tests
{
    /// <summary>
    /// Starts the plug-in through the host's part in a fresh current folder (so a fresh config
    /// file), with the console log captured; a changed asset bundle beside MelriVex.dll is put
    /// back, and the plug-in unloaded, on Dispose.
    /// </summary>
    public sealed class Game : IDisposable
    {
        private static readonly string BundlePath =
            Path.Combine(Path.GetDirectoryName(typeof(MelriVexPlugin).Assembly.Location)!, MelriVexPlugin.ASSET_BUNDLE_NAME);

        private readonly StringWriter log = new StringWriter();
        private readonly TextWriter console = Console.Out;
        private readonly string previousFolder = Environment.CurrentDirectory;
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;
        private readonly string[] bundle = File.ReadAllLines(BundlePath);

        /// <param name="config">The plug-in's config file as written before the start, if any.</param>
        /// <param name="bundleWithout">Asset names left out of the bundle.</param>
        /// <param name="noBundle">No bundle beside MelriVex.dll at all.</param>
        public Game(string language = "English", string config = null, string[] bundleWithout = null, bool noBundle = false)
        {
            Environment.CurrentDirectory = folder;
            if (config != null)
            {
                Directory.CreateDirectory(Path.Combine("BepInEx", "config"));
                File.WriteAllText(Path.Combine("BepInEx", "config", MelriVexPlugin.PluginGUID + ".cfg"), config);
            }
            if (noBundle) File.Delete(BundlePath);
            else if (bundleWithout != null) File.WriteAllLines(BundlePath, bundle.Except(bundleWithout));
            Console.SetOut(log);
            Plugin = Host.Load(language);
        }

        /// <summary>The five tabs of MelriVexTable, in their order.</summary>
        public static readonly string[] Tabs = { "Doll", "Hobby", "Foods", "Garden", "Other" };

        public static Piece.PieceCategory[] Categories => Tabs.Select(tab => PieceManager.Instance.GetPieceCategory(tab)!.Value).ToArray();

        public MelriVexPlugin Plugin { get; private set; }
        public string Log => log.ToString();
        public PieceTable Table => PieceManager.Instance.GetPieceTable(MelriVexPlugin.PIECE_TABLE_NAME);

        public Game Announce()
        {
            Host.AnnouncePrefabs();
            return this;
        }

        public void Unload()
        {
            Host.Unload(Plugin);
            Plugin = null;
        }

        public void Dispose()
        {
            if (Plugin != null) Unload();
            Console.SetOut(console);
            File.WriteAllLines(BundlePath, bundle);
            Environment.CurrentDirectory = previousFolder;
            Directory.Delete(folder, true);
        }
    }
}
