// Stand-in for the Android permissions plug-in. There is no Android device here: nothing is granted, and a
// request answers denied for each permission.
using System;

public class AndroidPermissionCallback
{
    internal readonly Action<string> denied;

    public AndroidPermissionCallback(Action<string> onGranted, Action<string> onDenied)
    {
        denied = onDenied;
    }
}

public class AndroidPermissionsManager
{
    public static bool IsPermissionGranted(string permission) => false;

    public static void RequestPermission(string[] permissions, AndroidPermissionCallback callback)
    {
        foreach (string permission in permissions) callback.denied(permission);
    }
}
