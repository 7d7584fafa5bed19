// Stand-in for the haptics call of the vibration plug-in: there is no vibrator here, so it prints the
// haptic type (HapticTypes itself is in src/, which builds on this project).
using System;

namespace MoreMountains.NiceVibrations;

public static class MMVibrationManager
{
    public static void Haptic(Enum type) => Console.WriteLine("[haptic] " + type);
}
