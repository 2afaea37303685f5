// Stand-ins for the Asset Store packages the scripts use: ControlFreak2's input, I2 Localization's
// current language and the first-person weapons asset, with only the members the scripts call.
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        // Filled by the host while it holds a key.
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => heldKeys.Contains(key);
    }
}

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage { get; set; } = "English";
    }
}

public class WeaponBehavior : MonoBehaviour
{
    public bool haveWeapon;
}

public class PlayerWeapons : MonoBehaviour
{
    public int firstWeapon;
}
