public static class BuildSettings
{
#if DEBUG
    public static bool isDebug = true;
#else
    public static bool isDebug = false;
#endif
}
