using System.Collections.Generic;
using System.Configuration;
using System.Linq;

/// <summary>
/// The program's settings, read by Load from the appSettings of its config file; each key is named
/// as the member it sets.
/// </summary>
public static class Config {

    public static List<string> Projects = new List<string>();
    public static string ColorScheme = "Default";

    public static bool ShowEolMarkers;
    public static bool ShowFoldMargin;
    public static bool ShowIconMargin;
    public static bool ShowInvalidLines;
    public static bool ShowLineNumberMargin;
    public static bool ShowRuler;
    public static bool ShowSpaces;
    public static bool ShowTabs;
    public static bool TabsToSpaces;
    public static bool HighlightCaretLine;
    public static bool RemoveTrailingWhitespaces;

    public static void Load() {
        var settings = ConfigurationManager.AppSettings;
        // Projects is a ';'-separated list of folders.
        Projects = (settings["Projects"] ?? "").Split(';').Select(p => p.Trim()).Where(p => p.Length > 0).ToList();
        ColorScheme = settings["ColorScheme"] ?? ColorScheme;
        // A missing flag keeps its value.
        foreach (var flag in typeof(Config).GetFields().Where(f => f.FieldType == typeof(bool))) {
            if (settings[flag.Name] != null)
                flag.SetValue(null, bool.Parse(settings[flag.Name]));
        }
    }
}
