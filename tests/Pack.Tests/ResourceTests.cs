using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace Pack.Tests
{
    // Reads 004_Pack's sources and dictionaries as text (no WPF on Mono): FindResource throws for a
    // key that no merged dictionary holds, and a pack URI to a missing image fails at run time.
    public class ResourceTests
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        static Dictionary<string, string> Keys(XContainer doc) =>
            doc.Descendants().Where(e => e.Attribute(X + "Key") != null)
               .ToDictionary(e => e.Attribute(X + "Key").Value, e => e.Value);

        // 004_Pack in the checkout the test exe was built in
        internal static string PackDir()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "004_Pack"))) dir = dir.Parent;
            return Path.Combine(dir.FullName, "004_Pack");
        }

        [Fact]
        public void EveryKeyAndImageTheCodeNamesIsInEachDictionary()
        {
            string pack = PackDir();

            // App.UpdateSkin/UpdateCulture only reorder what App.xaml merges; the default goes last.
            var app = XDocument.Load(Path.Combine(pack, "src", "App.xaml"));
            var merged = app.Descendants().Select(e => (string)e.Attribute("Source")).Where(s => s != null)
                .Select(s => s.Replace("pack://application:,,,/", "")).ToList();
            Assert.Equal(new[] { "Style/StyleLightMode.xaml", "Style/StyleDarkMode.xaml", "ResourceLang/fr-FR.xaml",
                "ResourceLang/nl-NL.xaml", "ResourceLang/en-US.xaml", "ResourceLang/zh-CN.xaml" }, merged);
            var appKeys = Keys(app);
            var groups = merged.GroupBy(p => p.Split('/')[0])
                .Select(g => g.ToDictionary(p => p, p => Keys(XDocument.Load(Path.Combine(pack, p))))).ToList();

            var src = Directory.GetFiles(Path.Combine(pack, "src"), "*", SearchOption.AllDirectories)
                .Where(f => f.EndsWith(".cs") || f.EndsWith(".xaml")).Select(File.ReadAllText).ToList();
            var used = src.SelectMany(t => Regex.Matches(t,
                    @"(?:FindResource|SetResourceReference|DynamicResourceExtension)\((?:[\w.]+,\s*)?""(\w+)""\)|\{(?:Dynamic|Static)Resource (\w+)\}")
                .Cast<Match>()).Select(m => m.Groups[1].Value + m.Groups[2].Value).Distinct().ToList();
            Assert.True(used.Count > 100);

            // A key must be in App.xaml itself or in every dictionary of the kind that holds it.
            var missing = used.Where(k => !appKeys.ContainsKey(k)).SelectMany(k =>
                {
                    var g = groups.FirstOrDefault(d => d.Values.Any(v => v.ContainsKey(k)));
                    return g == null ? new[] { k + " (nowhere)" }
                        : g.Where(d => !d.Value.ContainsKey(k)).Select(d => k + " (" + d.Key + ")").ToArray();
                }).ToList();
            Assert.Empty(missing);

            // lblExcel* texts become the columns of one DataTable, whose names ignore case.
            foreach (var lang in groups.Single(d => d.Keys.First().StartsWith("ResourceLang")).Values)
            {
                var cols = lang.Where(p => p.Key.StartsWith("lblExcel")).Select(p => p.Value.ToLowerInvariant()).ToList();
                Assert.Equal(cols.Count, cols.Distinct().Count());
            }

            // Images named by pack URI or path, in code or in the skins, are files under Resource\.
            var files = Directory.GetFiles(Path.Combine(pack, "Resource")).Select(f => Path.GetFileName(f).ToLowerInvariant());
            var skins = merged.Where(p => p.StartsWith("Style/")).Select(p => File.ReadAllText(Path.Combine(pack, p)));
            var images = src.Concat(skins).SelectMany(t => Regex.Matches(t, @"[/\\""][Rr]esource[/\\]([\w.]+\.png)").Cast<Match>())
                .Select(m => m.Groups[1].Value).Distinct().ToList();
            Assert.True(images.Count >= 21);
            Assert.Empty(images.Where(i => !files.Contains(i.ToLowerInvariant())));
        }
    }
}
