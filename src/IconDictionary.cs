using System.Collections.Generic;

/// <summary>
/// Sprite names of the item icons, by item name.
/// </summary>
public static class IconDictionary {
    public static Dictionary<string, string> icons;

    public static void Init(){
        icons = new Dictionary<string, string>();
    }
}
