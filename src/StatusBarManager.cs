/// <summary>
/// Offers three static calls that need no instance and take a visibility flag, a style number and
/// an animation number.
/// </summary>
public static class StatusBarManager {
    public static void Show(bool isShow) {
    }
    public static void BarStyle(int style) {
    }
    public static void BarAnim(int anim) {
    }
}
